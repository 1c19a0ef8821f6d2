/*
 * Builds and keeps a pooled list of AwakingInvenBtn buttons that show candidate inventory items of
 * one part for awakening a chosen target item. Set records the target and its equip flag, then
 * rebuilds the list. Each button reports clicks through OnClicked, which stores the chosen slot
 * and forwards the item to AwakingUpgradeUI. Upgrade then releases that slot and redraws the main
 * inventory grid, so OnClicked must run first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AwakingInvenMgrUI : SingletonMonoBehaviour<AwakingInvenMgrUI>
{
    public Transform parent;
    List<AwakingInvenUI> uis = new List<AwakingInvenUI>();
    bool isEquip= false;

    int id = -1;
    /// <summary>
    /// Position in uis of the clicked button; id holds the clicked item's id. Both stay -1 until
    /// OnClicked sets them.
    /// </summary>
    int seleted = -1;

    ItemInfo info;

    public void Set(ItemInfo _info, bool _isEquip)
    {
        // Clearing id and every highlight drops any earlier choice before the list is rebuilt.
        id = -1;
        uis.ForEach(u => u.ActiveSelected(false));
        info = _info;
        isEquip = _isEquip;

        Set();
    }

    void Set()
    {
        uis.ForEach(l => l.gameObject.SetActive(false));
        ItemInfo[] infos = InvenMgr.Instance.invens[(int)info.parts];
        int idx = 0;
        for (int i = 0; i < infos.Length; i++)
        {
            // Ratings are compared as enum ints: items rated above the target are skipped, and
            // equal or lower ones are listed.
            if ((int)infos[i].rating > (int)info.rating)
                continue;          
            
            // When isEquip is false, the entry whose id matches the target's is left out.
            if (isEquip == false && info.id == infos[i].id)
                continue;

            // A new button is instantiated only when the pool is shorter than the number of items
            // listed so far; otherwise a hidden one is reused. idx counts listed items, not array
            // positions, so a button's index can differ from its item's inventory position.
            if (uis.Count <= idx)
            {
                var obj = Resource.Instance.Instantiate("UI/AwakingInvenBtn");
                obj.transform.SetParent(parent, false);
                AwakingInvenUI ui = obj.GetComponent<AwakingInvenUI>();
                ui.Init(infos[i], info.rating, idx++);
                uis.Add(ui);
            }
            else
            {
                uis[idx].gameObject.SetActive(true);
                uis[idx].Init(infos[i], info.rating, idx++);
            }
        }
    }

    public void Upgrade()
    {
        uis.ForEach(u => u.ActiveSelected(false));
        // Only the button at seleted is blanked here; InvenMgr.Release gets the stored item id,
        // and InvenMgrUI.Reset redraws every grid slot.
        uis[seleted].Release();

        InvenMgr.Instance.Release(info.parts, id, false);
        InvenMgrUI.Instance.Reset();
    }

    public void OnClicked(ItemInfo info, int _seleted)
    {
        id = info.id;
        seleted = _seleted;
        uis.ForEach(u => u.ActiveSelected(false));
        uis[seleted].ActiveSelected(true);
        AwakingUpgradeUI.Instance.Enrollment(info);
    }
}
