/*
 * A button that grants a fixed amount of one reward type after a rewarded ad, gated by the server
 * lock timer of its base class. A click goes to CheckClicked, which may call Reward; Reward plays
 * the ad and, in its callback, restarts the lock and grants the reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdFreeGoldServerTimerUI : LockTimerServerUI {
    public int gold;
    public Text goldStr;
    public RewardType type;
    Button btn;

    void Awake() {
        goldStr.text = string.Format("+ {0}", gold);
        // Item rewards show no amount text.
        if (type == RewardType.ITEM) {
            goldStr.text = string.Empty;
        }
        Init(lockTime, str, Reward);
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            OnClicked();
        });

    }

    void Reward() {
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() => {
            // The lock restarts only when the ad callback runs, together with the grant.
            UpdateTimer();
            string str = string.Empty;
            Util.GetReward(gold, type);
            str = string.Format("{0} +{1}", Util.GetRewardName(type), gold);
            Color color = Util.GetRewardColor(type);
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str, color);
        });
    }

    void OnClicked() {
        CheckClicked();
    }
}
