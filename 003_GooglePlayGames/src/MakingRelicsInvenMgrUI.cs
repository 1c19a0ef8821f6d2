/*
 * Builds one MakingRelicsInvenUI slot per relic script at Awake and refreshes every slot's count
 * each time the object is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingRelicsInvenMgrUI : SingletonMonoBehaviour<MakingRelicsInvenMgrUI>
{
    public Transform parent;
    List<MakingRelicsInvenUI> uis = new List<MakingRelicsInvenUI>();

    private void Awake()
    {
        List<RelicsScript> list = Singleton<ScriptMgr>.Instance.GetRelicsScript();
        for (int i = 0; i < list.Count; ++i)
        {
            GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MakingRuneInvenBtn");
            obj.transform.SetParent(parent, false);
            MakingRelicsInvenUI ui = obj.GetComponent<MakingRelicsInvenUI>();
            ui.Init(list[i]);
            uis.Add(ui);
        }
    }

    private void OnEnable()
    {
        // Awake runs before the first OnEnable, so the slots already exist when this first refresh
        // runs.
        uis.ForEach((u) =>
        {
            u.Check();
        });
    }
}
