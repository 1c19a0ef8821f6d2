using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the free rewards on an ad cooldown: one UI/AdFreeGoldTimerBtn per row of
/// AdFreeGoldTimerScript (loaded with the shop tables).
/// </summary>
public class AdFreeGoldTimerMgrUI : MonoBehaviour {
    public Transform parent;

    void Awake() {
        Singleton<ScriptMgr>.Instance.LoadShop();
        List<AdFreeGoldTimerScript> list = Singleton<ScriptMgr>.Instance.AdFreeGoldTimerScript;
        for (int i = 0; i < list.Count; i++) {
            var obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/AdFreeGoldTimerBtn");
            obj.transform.SetParent(parent, false);
            obj.GetComponent<AdFreeGoldTimerUI>().Init(list[i]);
        }
    }
}
