using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of the ad reward buttons with a cooldown kept on the device. A click while the cooldown
/// runs does nothing; otherwise a rewarded ad is shown and, when it completes, the LockTimerUI
/// stores the end time (now plus its lock time in minutes) in PlayerPrefs under str and starts
/// counting down, and then Reward runs. Subclasses give the reward.
/// </summary>
public class PlayerPrefsTimer : MonoBehaviour
{
    protected Button btn;
    protected LockTimerUI timerUI;

    /// <summary>
    /// Cooldown in minutes.
    /// </summary>
    public float time = 20f;
    public string str;

    /// <summary>
    /// Set when time and str come from the inspector, so the timer starts in Awake; otherwise a
    /// subclass starts it once it knows its key.
    /// </summary>
    public bool isAwakeInit;

    protected virtual void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
        timerUI = GetComponentInChildren<LockTimerUI>();
        if (isAwakeInit)
        {
            timerUI.Init(time, str);
        }
    }

    public virtual void OnClicked()
    {
        if (timerUI.IsTimeCheck())
        {
            return;
        }
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() =>
        {
            // The end time is stored before the reward, which may read it (the ad buffs do).
            timerUI.OnClicked();
            Reward();
        });
    }

    protected virtual void Reward()
    {
    }
}
