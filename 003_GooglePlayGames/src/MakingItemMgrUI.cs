/*
 * Builds one crafting button per making item script on awake, with this manager's OnClicked as
 * each button's callback. The callback opens the crafting info panel and loads the chosen item
 * into it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakingItemMgrUI : SingletonMonoBehaviour<MakingItemMgrUI>
{
    List<MakingItemUI> uis = new List<MakingItemUI>();
    public Transform parent;
    public MakingItemMakeInfoUI infoUI;

    private void Awake()
    {
        List<MakingItemScript> scripts = Singleton<ScriptMgr>.Instance.GetMakingItemScript();
        for (int i = 0; i < scripts.Count; i++)
        {
            GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MakingItemBtn");
            obj.transform.SetParent(parent, false);
            MakingItemUI inven = obj.GetComponent<MakingItemUI>();
            inven.Init(scripts[i], OnClicked);
            uis.Add(inven);

        }
    }

    public void OnClicked(MakingItemScript _script)
    {
        infoUI.gameObject.SetActive(true);
        infoUI.Set(_script);
    }
}
