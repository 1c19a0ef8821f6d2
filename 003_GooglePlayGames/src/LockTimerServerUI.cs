/*
 * Runs a lock countdown whose state is kept on a web server, keyed by the player's sign-in name
 * and the timer label in str. Init stores the lock length, the label and a callback, then queries
 * the server, and OnEnable repeats that query once Init has run. When the server reports a lock
 * still running, Check shows timerObj, disables the button if there is one and fires timing, and
 * Update counts the seconds down until Reset hides the timer and fires timeend. UpdateTimer posts
 * a new lock to the server, and CheckClicked runs the active callback only when the server says
 * the lock is over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;

using Boomlagoon.JSON;
public class LockTimerServerUI : MonoBehaviour
{
    protected Button button;
    public Text time;

    /// <summary>
    /// True while a countdown is running; Update only ticks and redraws while it is set.
    /// </summary>
    private bool timecheck;

    private string url = "http://timer-server.example/item/checkTimer.php";
    private string updateurl = "http://timer-server.example/item/updateTimer.php";

    public string str;
    public GameObject timerObj;

    public float lockTime;
    /// <summary>
    /// Keeps OnEnable from querying the server before Init has supplied str, lockTime and the
    /// callback.
    /// </summary>
    private bool isInit;
    private System.Action active;

    public bool connectBtn = true;

    /// <summary>
    /// Seconds left on the lock, taken from the server's "time" field or computed as lockTime * 60,
    /// and reduced by Update each frame.
    /// </summary>
    private float timeRemaining;

    private System.Action timing = null;
    private System.Action timeend = null;

    public bool IsTimeCheck()
    {
        return timecheck;
    }

    public void SetAction(System.Action _timing, System.Action _timeend)
    {
        timing = _timing;
        timeend = _timeend;
    }

    public void Init(float _lockTime, string _str, System.Action _active)
    {
        isInit = true;
        lockTime = _lockTime;
        str = _str;
        active = _active;
        CheckServer();
    }

    public void CheckClicked()
    {
        // Passing true marks the query as user-driven, so an expired lock also runs the active
        // callback.
        StartCoroutine("StartCheckTimer", true);
    }

    void CheckServer()
    {
        StartCoroutine("StartCheckTimer", false);
    }

    void OnEnable()
    {
        if (isInit)
        {
            CheckServer();
        }
    }

    public void Reset()
    {
        timerObj.SetActive(false);
        time.text = string.Empty; 
        timecheck = false;
        if (button != null)
        {
            button.enabled = true;
        }
        if (timeend != null)
        {
            timeend();
        }
    }

    void Update()
    {
        if (timecheck)
        {
            timeRemaining = timeRemaining - Time.deltaTime;
            // N0 rounds to a whole number, so 12.6 seconds shows as "13", followed by the
            // localized unit text.
            time.text = string.Format("{0}{1}", timeRemaining.ToString("N0"), SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("초"));
            // Reset hides the timer, re-enables the button and fires timeend, so the end of a
            // countdown looks the same as an expired lock reported by the server.
            if (timeRemaining <= 0)
            {
                Reset();
            }
        }
    }

    IEnumerator StartCheckTimer(bool isClicked)
    {
        WWWForm form = new WWWForm();
        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        // With no sign-in name no request is sent; the intro UI is reset instead and the coroutine
        // ends.
        if (string.IsNullOrEmpty(id))
        {
            IntroUI.Instance.Reset();
            yield break;
        }
        form.AddField("id", id);
        form.AddField("timer", str);
        WWW www = new WWW(url, form);
        yield return www;

        // If parsing gives null, no branch runs, so the timer state stays as it was and no message
        // is shown.
        JSONObject json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double number = json.GetNumber("error");
            // An error value of 0 means success; any other value shows the localized retry
            // message.
            if (number == 0)
            {
                double timeOver = json.GetNumber("timeover");
                // A timeover value of 0 means the lock is still active, and "time" holds the
                // remaining seconds to count down.
                if (timeOver == 0)
                {
                    double time = json.GetNumber("time");

                    timeRemaining = (float)time;
                    Check(true);
                }
                else
                {
                    Check(false);
                    // Only a check started by CheckClicked runs active on an expired lock; the
                    // automatic checks from Init and OnEnable just clear the timer.
                    if (isClicked)
                    {
                        if (active != null)
                        {
                            active();
                        }
                    }
                }
            }
            else
            {
                UImgr.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("다시 시도해주세요"));
                Debug.Log(www.error);
            }
        }
    }

    /// <summary>
    /// Puts the UI in the running or idle state: it shows or hides timerObj, sets timecheck, fires
    /// timing or timeend, and keeps the button enabled only while no lock is running.
    /// </summary>
    void Check(bool timerActive)
    {
        // The button is looked up lazily and only when connectBtn is set; otherwise it is toggled
        // only if button was assigned elsewhere.
        if(connectBtn && null == button) button = GetComponent<Button>();
        timerObj.SetActive(timerActive);
        timecheck = timerActive;
        if (timerActive)
        {
            if (timing != null)
            {
                timing();
            }
        }
        else
        {
            if (timeend != null)
            {
                timeend();
            }
        }

        if (button != null)
        {
            button.enabled = !timerActive;
        }
    }

    public void UpdateTimer()
    {
        StartCoroutine("StartUpdateTimer");
    }

    /// <summary>
    /// Posts the label and lockTime to the update URL to start a new lock on the server, then
    /// starts the local countdown from lockTime.
    /// </summary>
    IEnumerator StartUpdateTimer()
    {
        WWWForm form = new WWWForm();
        string id = GSGSLoginMgr.Instance.GetNameGPGS();
        if (string.IsNullOrEmpty(id))
        {
            IntroUI.Instance.Reset();
            yield break;
        }
        form.AddField("id", id);
        form.AddField("timer", str);
        form.AddField("time", lockTime.ToString());
        WWW www = new WWW(updateurl, form);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double number = json.GetNumber("error");
            if (number == 0)
            {
                    // The countdown treats lockTime as minutes, so a lockTime of 5 counts down
                    // from 300 seconds, without asking the server for the remaining time.
                    timeRemaining = lockTime * 60; 
             
                    Check(true);
            }
            else
            {
                UImgr.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("다시 시도해주세요"));
                Debug.Log(www.error);
            }
        }
    }
}
