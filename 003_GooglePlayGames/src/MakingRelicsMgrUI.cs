/*
 * Creates one MakingItemUI per relic making script at Awake, each wired to OnClicked. Picking an
 * entry activates the shared infoUI panel and fills it with that recipe.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingRelicsMgrUI : SingletonMonoBehaviour<MakingRelicsMgrUI>
{
    public Transform parent;
    public MakingRelicsMakeInfoUI infoUI;
    List<MakingItemUI> uis = new List<MakingItemUI>();

    private void Awake()
    {
        List<MakingItemScript> list = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript();
        for (int i = 0; i < list.Count; ++i)
        {
            GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MakingItemBtn");
            obj.transform.SetParent(parent, false);
            MakingItemUI ui = obj.GetComponent<MakingItemUI>();
            ui.Init(list[i], OnClicked);
            uis.Add(ui);
        }
    }


    public void OnClicked(MakingItemScript _script)
    {
        // The panel is activated and then filled with the chosen recipe's data.
        infoUI.gameObject.SetActive(true);
        infoUI.Set(_script);
    }
}
