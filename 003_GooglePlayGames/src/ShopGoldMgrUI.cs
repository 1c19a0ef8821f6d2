using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists the store products of one kind (DIA, REINFORCEMENT or MATERIAL): one UI/ShopGoldBtn per
/// row of its shop table, in table order.
/// </summary>
public class ShopGoldMgrUI : MonoBehaviour {
    public RewardType type;
    public Transform parent;

    void Awake() {
        Singleton<ScriptMgr>.Instance.LoadShop();
        List<ShopGoldScript> list = Singleton<ScriptMgr>.Instance.ShopDiaScript;
        if (type == RewardType.REINFORCEMENT) {
            list = Singleton<ScriptMgr>.Instance.ShopReinforcementScript;
        } else if (type == RewardType.MATERIAL) {
            list = Singleton<ScriptMgr>.Instance.ShopMatScript;
        }
        for (int i = 0; i < list.Count; i++) {
            var obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/ShopGoldBtn");
            obj.transform.SetParent(parent, false);
            obj.GetComponent<ShopGoldUI>().Init(list[i]);
        }
    }
}
