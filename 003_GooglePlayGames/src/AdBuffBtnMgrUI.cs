/*
 * Builds one ad-buff button under parent for every entry in the script manager's adbuff list
 * during Awake, and passes a package purchase on to every button it made.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AdBuffBtnMgrUI : MonoBehaviour {
    List<AdBuffBtnUI> uis = new List<AdBuffBtnUI>();
    
    public Transform parent;

    void Awake() {
        List<AdBuffScript> list = Singleton<ScriptMgr>.Instance.adbuffScript;
        for (int i = 0; i < list.Count; i++) {
            var obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/AdBuffBtn");
            obj.transform.SetParent(parent, false);
            AdBuffBtnUI c_UI = obj.GetComponent<AdBuffBtnUI>();
            c_UI.Init(list[i]);
            uis.Add(c_UI);
        }
    }

    /// <summary>
    /// Each button decides for itself whether the purchase applies; those with index 2 and above
    /// ignore it.
    /// </summary>
    public void Buyed() {
        uis.ForEach((u) => {
            u.Buyed();
        });
    }
}
