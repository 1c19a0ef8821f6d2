/*
 * Builds one inventory button per equipment slot in Awake, in the same order as InvenMgr's equips
 * array. Later resets, equips and upgrades find a slot's button by casting its ItemParts value to
 * a list index.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipMgrUI : SingletonMonoBehaviour<EquipMgrUI>
{
    public Transform parent;
    /// <summary>
    /// Position i holds the button for equips[i], so the ItemParts integer value doubles as the
    /// index here.
    /// </summary>
    private List<InvenUI> uis = new List<InvenUI>();

    // Awake
    void Awake()
    {
        ItemInfo[] equips = SingletonMonoBehaviour<InvenMgr>.Instance.equips;
        for (int i = 0; i < equips.Length; i++)
        {
            GameObject result = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/InvenBtn");
            result.transform.SetParent(parent, false);
            InvenUI invenUI = result.GetComponent<InvenUI>();
            invenUI.Init(equips[i], true);
            uis.Add(invenUI);
        }
    }

    // 옵션 리셋
    public void ResetOption(ItemParts parts)
    {
        // Rereads the stored item for the slot and fully re-initializes its button, rather than
        // patching only the changed option.
        ItemInfo info = SingletonMonoBehaviour<InvenMgr>.Instance.equips[(int)parts];
        uis[(int)parts].Init(info, true);
    }

    // 장착
    public void Equip(ItemInfo info)
    {
        uis[(int)info.parts].Set(info);
    }

    // 강화
    public void Upgrade(ItemInfo info)
    {
        uis[(int)info.parts].Upgrade(info);
    }
}
