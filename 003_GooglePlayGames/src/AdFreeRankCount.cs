/*
 * Grants 10 extra ranking battle entries after a rewarded ad, limited by a LockTimerServerUI on
 * the same object that uses the ranking charge term. A click plays the button sound and calls
 * CheckClicked, which may call Active; the ad callback restarts the timer, adds the entries and
 * hides the button.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdFreeRankCount : MonoBehaviour {
    Button btn;
    LockTimerServerUI timerUI;

    void Awake() {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            OnCharge();
        });
        // The timer component must be on this same GameObject.
        timerUI = GetComponent<LockTimerServerUI>();
        timerUI.Init(Define.RANKING_CHARGE_TERM, "RANKING_CHARGE_TERM", Active);
    }

    void OnCharge() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        timerUI.CheckClicked();
    }

    void Active() {
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() => {
            timerUI.UpdateTimer();
            SingletonMonoBehaviour<GameOption>.Instance.AddBattleEnter(10);
            // The button hides itself after granting.
            gameObject.SetActive(false);
        });
    }

    void OnClicked() {
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() => {
            Reward();
        });
    }

    void Reward() {
        SingletonMonoBehaviour<GameOption>.Instance.AddBattleEnter(10);
        gameObject.SetActive(false);
    }
}
