/*
 * Runs a lock countdown stored only on the device: the end time is saved in PlayerPrefs under the
 * key str as a DateTime string. A click disables the button and saves now plus lockTime minutes.
 * Check reads the key back, sets the button and timerObj, and starts the countdown. Update
 * recomputes the remaining seconds each frame, and when they reach zero it clears the key,
 * re-enables the button and fires timeend.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class LockTimerUI : MonoBehaviour
{
    private Button btn;
    public Text time;

    private bool timecheck;

    DateTime lastDateTime;
    public string str;
    public GameObject timerObj;

    public float lockTime;

    private System.Action timing = null;
    private System.Action timeend = null;

    public bool connectBtn = true;

    private void Awake()
    {
        btn = GetComponent<Button>();
        // With connectBtn off, no click listener is added, so a lock only starts when other code
        // calls the public OnClicked.
        if (connectBtn)
        {
            btn.onClick.AddListener(() => { OnClicked(); });
        }
    }

    public bool IsTimeCheck()
    {
        return timecheck;
    }

    public void SetTime(float _lockTime)
    {
        lockTime = _lockTime;
    }
    public void Init(float _lockTime, string _str)
    {
        lockTime = _lockTime;
        str = _str;
        Check();
    }

    public void SetAction(System.Action _timing, System.Action _timeend)
    {
        timing = _timing;
        timeend = _timeend;
    }
    void OnEnable()
    {
        // The check is skipped until Init has supplied a key, so enabling before Init does not
        // touch PlayerPrefs.
        if (!string.IsNullOrEmpty(str))
        {
            Check();
        }
    }
    public void Check()
    {
        string t = PlayerPrefs.GetString(str);

        // An empty or missing stored string means no lock is pending; CheckTime writes an empty
        // string to clear a finished lock.
        bool isActive = !string.IsNullOrEmpty(t);
        if(connectBtn && null == btn) btn = GetComponent<Button>();
        if (btn != null)
        {
            btn.enabled = !isActive;
        }
        timerObj.SetActive(isActive);
        if (isActive)
        {
            // DateTime.Parse reads the string that Save wrote with DateTime.ToString, and both use
            // the current culture.
            lastDateTime = DateTime.Parse(t);
            timecheck = true;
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
    }

    void CheckTime()
    {
        // If the saved end is 10:00:30 and the time now is 10:00:00, TotalSeconds is 30 and the
        // label shows "30" plus the localized unit.
        TimeSpan timeSpan = lastDateTime - DateTime.Now;
        time.text = timeSpan.TotalSeconds.ToString("N0");
        time.text += SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("초");
        if (timeSpan.TotalSeconds <= 0)
        {
            timerObj.SetActive(false);
            time.text = string.Empty;
            timecheck = false;
            PlayerPrefs.SetString(str, string.Empty);
            PlayerPrefs.Save();
            if (btn != null)
            {
                btn.enabled = true;
            }
            if (timeend != null)
            {
                timeend();
            }
        }
    }
    
    private void Update()
    {
        if (timecheck)
        {
            CheckTime();
        }
    }

    public void OnClicked()
    {
        if (btn != null)
        {
            btn.enabled = false;
        }
        Save();
    }

    void Save()
    {
        timerObj.SetActive(true);
        // lockTime is in minutes, so a value of 2 locks the button until two minutes from now.
        DateTime t = DateTime.Now.AddMinutes(lockTime);
        PlayerPrefs.SetString(str, t.ToString());
        PlayerPrefs.Save();
        // Check reads the value just saved, which sets timecheck and fires timing so Update starts
        // the countdown.
        Check();
    }
}
