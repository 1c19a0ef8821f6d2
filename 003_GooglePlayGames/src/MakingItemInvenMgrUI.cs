/*
 * Builds one inventory button per making item script when first awakened. It refreshes every
 * button's count each time the panel is enabled, so counts changed elsewhere show on reopening;
 * OnClicked opens the info panel for an item.
 */
using System.Collections.Generic;
using UnityEngine;

public class MakingItemInvenMgrUI : SingletonMonoBehaviour<MakingItemInvenMgrUI>
{
    List<MakingItemInvenUI> uis = new List<MakingItemInvenUI>();
    public Transform parent;
    public MakingItemInfoUI infoUI;

    private void Awake()
    {
        List<MakingItemScript> scripts = Singleton<ScriptMgr>.Instance.GetMakingItemScript();
        for (int i = 0; i < scripts.Count; i++)
        {
            GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/MakingItemInvenBtn");
            obj.transform.SetParent(parent, false);
            MakingItemInvenUI inven = obj.GetComponent<MakingItemInvenUI>();
            inven.Init(scripts[i]);
            uis.Add(inven);

        }
    }


    public void OnClicked(MakingItemScript _script)
    {
        infoUI.gameObject.SetActive(true);
        infoUI.Set(_script);
    }

    private void OnEnable()
    {
        uis.ForEach(u => u.Check());
    }
}
