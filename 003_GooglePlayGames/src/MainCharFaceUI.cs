/*
 * Sets the main character's helmet sprite from the equipped helmet. A helmet whose awakening
 * equals RebirthType.LAST uses the legend item script looked up by index; any other helmet uses
 * the regular item script looked up by rating and index.
 */
using UnityEngine;

public class MainCharFaceUI : SingletonMonoBehaviour<MainCharFaceUI> {
    public SpriteRenderer helmet;

    public void SetHelmet()
    {
        ItemInfo info = SingletonMonoBehaviour<InvenMgr>.Instance.equips[(int)ItemParts.HELMET];
        if (info.awakening == (int)RebirthType.LAST)
        {
            LegendItemScript script = Singleton<ScriptMgr>.Instance.GetItemLegend(ItemParts.HELMET, info.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
        else
        {
            ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(ItemParts.HELMET, info.rating, info.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
    }
}
