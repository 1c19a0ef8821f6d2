/*
 * Creates one AdBuffCollTimeUI child per adbuff script in Awake and serves as the lookup by buff
 * type for activating a buff, reading its current value and applying a package purchase.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class AdBuffCollTimeMgr : SingletonMonoBehaviour<AdBuffCollTimeMgr> {
    List<AdBuffCollTimeUI> uis = new List<AdBuffCollTimeUI>();
    
    void Awake() {
        List<AdBuffScript> list = Singleton<ScriptMgr>.Instance.adbuffScript;
        for (int i = 0; i < list.Count; i++) {
            var obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/AdBuffCollTimeUI");
            obj.transform.SetParent(transform, false);
            AdBuffCollTimeUI c_UI = obj.GetComponent<AdBuffCollTimeUI>();
            c_UI.Init(list[i]);
            uis.Add(c_UI);
        }
    }

    public void Active(AdBuffType type) {
        // The type's int value is the list index, so the adbuff list must be ordered by type with
        // no gaps; a type beyond the list end throws.
        uis[(int)type].Active();
    }

    public float Get(AdBuffType type) {
        // Returns either the buff's basic value or its boosted value, depending on that entry's
        // state.
        return uis[(int)type].Get();
    }

    public void Buyed() {
        uis.ForEach((u) => {
            u.Buyed();
        });
    }
}
