/*
 * Builds one collection button for each item of the chosen part, across every rating list in
 * ScriptMgr's table, and has each button recheck itself whenever the panel is enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class CollectMgrUI : SingletonMonoBehaviour<CollectMgrUI>
{
    public ItemParts parts;
    public Transform parent;
    List<CollectUI> uis = new List<CollectUI>();

    void Awake()
    {
        List<ItemRatingScript> lists = ScriptMgr.Instance.itemMap[parts];

        for (int i = 0; i < lists.Count; i++)
        {
            List<ItemScript> ss = lists[i].list;

            for (int k = 0; k < ss.Count; k++)
            {
                GameObject go = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/CollectBtn");
                go.transform.SetParent(parent, false);

                CollectUI ui = go.GetComponent<CollectUI>();
                // The rating comes from the list's position, so list 2 gives (ItemRating)2.
                ui.Init(ss[k], parts, (ItemRating)i);

                uis.Add(ui);
            }
        }
    }

    void OnEnable()
    {
        // Unity runs Awake before the first OnEnable, so the buttons exist by the first pass.
        uis.ForEach(u=>u.Check());
    }

}
