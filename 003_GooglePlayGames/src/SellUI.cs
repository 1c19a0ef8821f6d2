/*
 * Sell confirmation. Set prices the item from the upgrade table, and OK removes the item from the
 * inventory, refreshes the inventory UI, closes the panel, grants the gold and shows the gain.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SellUI : MonoBehaviour
{
    public Text goldStr;
    public Button okbtn;

    int gold;
    ItemInfo info;

    private void Awake()
    {
        okbtn.onClick.AddListener(() => { OnOk(); });
        Singleton<ScriptMgr>.Instance.LoadItemUpgrade();
    }

    public void Set(ItemInfo _info)
    {
        info = _info;
        // The price is read at level 0 for the item's rating, so the item's upgrade level doesn't
        // change it; Set must run before OnOk.
        ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, 0);
        gold = script.sell;
        goldStr.text = gold.ToString();
    }

    void OnOk()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");

        SingletonMonoBehaviour<InvenMgr>.Instance.Release(info);
        SingletonMonoBehaviour<InvenMgrUI>.Instance.Reset();
        
        gameObject.SetActive(false);

        RewardType type = RewardType.GOLD;
        string str = string.Empty;

        Util.GetReward(gold, type);
        str = string.Format("{0} +{1}", Util.GetRewardName(type), gold);
        Color color = Util.GetRewardColor(type);
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str, color);
    }
}
