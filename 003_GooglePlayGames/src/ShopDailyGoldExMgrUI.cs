using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the daily exchanges: one UI/ShopDailyGoldExBtn per row of ShopDailyGoldExScript.
/// </summary>
public class ShopDailyGoldExMgrUI : MonoBehaviour {
    public Transform parent;

    void Awake() {
        List<ShopDailyGoldExScript> list = Singleton<ScriptMgr>.Instance.ShopDailyGoldExScript;
        for (int i = 0; i < list.Count; i++) {
            var obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/ShopDailyGoldExBtn");
            obj.transform.SetParent(parent, false);
            obj.GetComponent<ShopDailyGoldExUI>().Init(list[i]);
        }
    }
}
