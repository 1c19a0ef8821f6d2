/*
 * Lists relics from InvenMgr.relicsInven as InvenRelicsBtn slots, created once in Awake, one per
 * array entry. Reset redraws every slot from the current array each time the panel is enabled and
 * after sorting. Equip and Upgrade refresh a single slot, chosen by the item's id.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InvenRelicsMgrUI : SingletonMonoBehaviour<InvenRelicsMgrUI>
{
    public Transform parent;
    public Button sortBtn;

    List<InvenRelicsUI> uis = new List<InvenRelicsUI>();

    void Awake()
    {
        uis.ForEach(l => l.gameObject.SetActive(false));

        // The number of slots is fixed at the array length read here, and Reset indexes uis by the
        // same positions.
        ItemInfo[] infos = InvenMgr.Instance.relicsInven;
        for (int i = 0; i < infos.Length; i++)
        {
            var obj = Resource.Instance.Instantiate("UI/InvenRelicsBtn");
            obj.transform.SetParent(parent, false);
            InvenRelicsUI ui = obj.GetComponent<InvenRelicsUI>();
            ui.Init(infos[i]);
            uis.Add(ui);
        }

        sortBtn.onClick.AddListener(() =>
        {
            OnSort();
        });
    }

    void OnSort()
    {
        // The sorting itself happens in InvenMgr; the slots are then redrawn in the new order.
        InvenMgr.Instance.SortRelics();
        InvenRelicsMgrUI.Instance.Reset();
    }

    /// <summary>
    /// Redraws on each enable so that changes made while the panel was hidden show up.
    /// </summary>
    void OnEnable()
    {
        Reset();
    }

    public void Reset()
    {
        if (0 < uis.Count)
        {
            ItemInfo[] infos = InvenMgr.Instance.relicsInven;
            for (int i = 0; i < infos.Length; i++)
            {
                uis[i].Set(infos[i]);
            }
        }  
    }

    public void Equip(ItemInfo info)
    {
        uis[info.id].Set(info);
    }

    public void Upgrade(ItemInfo info)
    {
        uis[info.id].Upgrade(info);
    }
}
