/*
 * Makes this button the event-mode entry. Clicks go to a child LockTimerServerUI, which is set up
 * with the event term, the "EVENT_ENTER" key and Active as its callback. Active restarts that
 * timer and loads the event scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class EventEnterUI : MonoBehaviour
{

    LockTimerServerUI timerUI;
    Button btn;


    public EventTimerResetUI timerReset;

    void Awake()
    {
        btn = GetComponent<Button>();


        btn.onClick.AddListener(() => { OnClicked(); });

        timerUI = GetComponentInChildren<LockTimerServerUI>();
        // A LockTimerServerUI must be among the children; without one, timerUI is null and this
        // line throws.
        timerUI.Init(Define.EVENT_TERM,"EVENT_ENTER", Active);
    }
    
    void Active()
    {
        timerUI.UpdateTimer();
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();

        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.EVENT;

        SingletonMonoBehaviour<Main>.Instance.LoadingScene("event");
    }

    public void EventTimerReset()
    {
        timerUI.Reset();
    }

    void OnClicked()
    {
        timerUI.CheckClicked();
    }
}
