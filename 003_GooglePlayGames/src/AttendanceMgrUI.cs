using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attendance reward popup. The server counts the days the player came (1 on the first day) and
/// returns the day once per day; the reward of that day is row day-1 of AttendanceScript.
/// </summary>
public class AttendanceMgrUI : MonoBehaviour
{
    public Text dayStr;
    public Text countStr;
    public Image image;
    public Button close;

    void Awake()
    {
        close.onClick.AddListener(() =>
        {
            OnClose();
        });
    }

    /// <summary>
    /// Grants the day's reward and shows it.
    /// </summary>
    public void Set(int day)
    {
        AttendanceScript script = Singleton<ScriptMgr>.Instance.AttendanceScript[day - 1];
        Util.GetReward(script.count, script.reward);

        dayStr.text = string.Format("{0}{1}", day, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("일차"));
        image.sprite = Util.GetRewardImage(script.reward);
        countStr.text = string.Format("{0} x{1}", Util.GetRewardName(script.reward), script.count);
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
    }

    void OnClose()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        gameObject.SetActive(false);
    }
}
