/*
 * Shows the inventory grid for one item part, reusing InvenBtn slots across part switches. Set
 * picks the part and rebuilds the grid from InvenMgr's array for that part. Reset redraws the
 * existing slots after the data changes. Equip and Upgrade refresh a single slot, chosen by the
 * item's id. The sort button flips the direction and asks InvenMgr to reorder that part.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InvenMgrUI : SingletonMonoBehaviour<InvenMgrUI>
{
    public Transform parent;
    /// <summary>
    /// Part last given to Set; Reset and OnSort work on it, so Set must run before either.
    /// </summary>
    private ItemParts parts;
    public ButtonOnOffArrMgrUI buttons;
    public Button closeBtn;
    public Button sortBtn;
    private bool sortDesc = false;

    List<InvenUI> uis = new List<InvenUI>();

    void Awake()
    {
        closeBtn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        sortBtn.onClick.AddListener(() =>
        {
            OnSort();
        });
    }

    void OnClicked()
    {
        buttons.DeActive();
    }

    void OnDisable()
    {
        buttons.DeActive();
    }

    void OnSort()
    {
        // The first press sorts with sortDesc true, and each later press flips it. No redraw is
        // called here.
        sortDesc = !sortDesc;
        InvenMgr.Instance.SortRating(parts, sortDesc);
    }

    public void Set(int index)
    {
        parts = (ItemParts)index;      
        uis.ForEach(l => l.gameObject.SetActive(false));

        ItemInfo[] infos = InvenMgr.Instance.invens[index];
        for (int i = 0; i < infos.Length; i++)
        {            
            var info = infos[i];
            // Slot i always shows array entry i; slots past the array length stay hidden from the
            // reset above.
            if (uis.Count <= i)
            {
                var obj = Resource.Instance.Instantiate("UI/InvenBtn");
                obj.transform.SetParent(parent, false);
                InvenUI ui = obj.GetComponent<InvenUI>();
                ui.Init(infos[i]);
                uis.Add(ui);
            }
            else
            {
                uis[i].gameObject.SetActive(true);
                uis[i].Init(infos[i]);
            }

        }
    }

    public void Reset()
    {
        // Before the first Set has built any slots, there is nothing to redraw.
        if (uis.Count <= 0)
            return;

        ItemInfo[] infos = InvenMgr.Instance.invens[(int)parts];
        for (int i = 0; i < infos.Length; i++)
        {
            uis[i].Set(infos[i]);
        }
    }

    public void Equip(ItemInfo info)
    {
        // info.id is used as the slot index, so it must match the item's position in the array.
        uis[info.id].Set(info);
    }

    public void Upgrade(ItemInfo info)
    {
        uis[info.id].Upgrade(info);
    }
}
