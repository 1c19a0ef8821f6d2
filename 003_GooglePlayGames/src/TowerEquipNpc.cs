/*
 * Builds a tower NPC that also wears a full equipment set. After TowerNpc's setup, every part gets
 * the item index and rating from the tower script at that item's maximum value. The NPC's sprites
 * are dressed and the stats are applied with no relic.
 */
using UnityEngine;

public class TowerEquipNpc : TowerNpc
{
    PlayerParts spriteParts;

    protected override void Awake()
    {
        base.Awake();
        spriteParts = GetComponent<PlayerParts>();
    }

    public override void Initialize()
    {
        // base.Initialize runs first, so TowerNpc's failed-tries reduction is computed before the
        // equipment here is applied.
        base.Initialize();

        CharScript script = ScriptMgr.Instance.towerNpcScript[scriptIndex];

        int index = script.itemindex;
        ItemRating rating = script.rating;
        int count = System.Enum.GetValues(typeof(ItemParts)).Length;
        ItemInfo[] items = new ItemInfo[count];
        for (int i = 0; i < items.Length; i++)
        {
            ItemInfo temp = new ItemInfo();
            temp.index = index;
            temp.parts = (ItemParts)i;
            temp.rating = rating;
            ItemScript itemScript = ScriptMgr.Instance.GetItem(temp.parts, temp.rating, temp.index);
            temp.value = itemScript.max;
            items[i] = temp;
        }

        spriteParts.EquipApply(items);
        EquipApply(items);
        SetHp(0);
    }

    void LvApply(int lv)
    {
        int mul = lv / 5;

        int temp = System.Convert.ToInt32((float)info.hp * mul * 0.01f);
        AddHp(temp);
        temp = System.Convert.ToInt32((float)info.att * mul * 0.01f);
        AddAtt(temp);
        temp = System.Convert.ToInt32((float)info.def * mul * 0.01f);
        AddDef(temp);

        AddCritical(mul);

        info.hp += System.Convert.ToInt32((float)info.hp * info.hpPer * 0.01f);
        info.maxHp = info.hp;
    }

    void EquipApply(ItemInfo[] items)
    {
        ItemInfo relics = new ItemInfo();
        // Index -1 is the no-relic marker passed to InvenMgr.EquipApply.
        relics.index = -1;

        InvenMgr.Instance.EquipApply(this, items, relics);
    }
}
