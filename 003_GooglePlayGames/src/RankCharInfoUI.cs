/*
 * Shows a ranked player's card: the helmet sprite, the name, a one-based rank label, the equipped
 * items and the relic. The helmet sprite comes from the legend item table when the helmet's
 * awakening is LEGEND, and from the normal item table by rating and index otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
public partial class RankCharInfoUI : MonoBehaviour
{
    public SpriteRenderer helmet;
    public Text nameStr;
    public Text rankStr;

    public GetChaItemUI[] itemUIs;
    public InvenRelicsUI relicsUI;

    public void Set(string _name, int _ranking, ItemInfo[] _equips, ItemInfo relics)
    {
        // The equipment array is indexed by ItemParts, so the helmet sits at the HELMET position.
        ItemInfo info = _equips[(int)ItemParts.HELMET];

        if (info.awakening == (int)ItemAwakeningType.LEGEND)
        {
            LegendItemScript script = Singleton<ScriptMgr>.Instance.GetItemLegend(ItemParts.HELMET, info.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
        else
        {
            ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(ItemParts.HELMET, info.rating, info.index);
            helmet.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
        }
        nameStr.text = _name;
        // Ranking is zero-based, so 0 is shown as rank 1 with the localised rank suffix.
        rankStr.text = string.Format("{0}위", _ranking + 1);

        // Every slot is reset first, so slots that are empty in this equipment set do not keep the
        // previous player's items.
        System.Array.ForEach(itemUIs, u => { u.Reset(); });

        for (int i = 0; i < _equips.Length; i ++)
        {
            ItemInfo item = _equips[i];
            // An index of -1 marks an empty slot, which stays in its reset state.
            if (item.index == -1)
                continue;

            // Item UIs are matched to the equipment array by position, so itemUIs must be at least
            // as long as _equips.
            itemUIs[i].Set(item, true);
        }

        relicsUI.SetImage(relics);

    }
}
