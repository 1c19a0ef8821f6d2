/*
 * Restarts its server lock and runs a caller-supplied action each time a rewarded ad completes,
 * with clicks going through CheckClicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdLvServerTimerUI : LockTimerServerUI {
    Button btn;

    void Awake() {
        Init(lockTime, str, Reward);

        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => {
            OnClicked();
        });

    }

    System.Action func;

    /// <summary>
    /// Must be called before the first reward, because Reward invokes func without a null check.
    /// </summary>
    public void Init(System.Action _func) {
        func = _func;
    }

    void Reward() {
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() => {
            UpdateTimer();
            func.Invoke();
        });
    }

    void OnClicked() {
        CheckClicked();
    }
}
