/*
 * Holds the server calls for the dragon and legend-boss modes. Each call runs as a coroutine
 * started by name, posts the player's id from GSGSLoginMgr, and parses a JSON reply whose "error"
 * number is 0 on success. Results come back through callbacks: counts and scores as ints, and
 * entry checks as a parameterless Action run only when the server allows entry. CheckTime chains
 * into CheckEnter, so dragon entry first checks the time left before the ranking calculation and
 * then calls the entry endpoint. Because of DontDestroyOnLoad, the object and its running
 * coroutines outlive scene changes.
 */
using UnityEngine;
using System.Collections;
using System;
using Boomlagoon.JSON;

public class UpdateDragonDB : SingletonMonoBehaviour<UpdateDragonDB>
{
    /// <summary>
    /// Held in a field because the string form of StartCoroutine passes one argument, here the
    /// score. If RefreshDragonAccumScore is called again before the first reply arrives, both
    /// replies go to the newer callback.
    /// </summary>
    private Action<int> dragonResultfunc;

    private string dragonAccumScoreUrl = "http://game-server.example/item/updateDragonAccumScore.php";
    private string timeTermUrl = "http://game-server.example/item/timeTerm.php";
    private string enterUrl = "http://game-server.example/item/dragonEnter.php";
    private string legendEnterUrl = "http://game-server.example/item/legendEnter.php";
    private string getDragonEnterUrl = "http://game-server.example/item/getDragonEnter.php";
    private string getLegendBossEnterUrl = "http://game-server.example/item/getLegendBossEnter.php";
    private string loadDragonScoreUrl = "http://game-server.example/item/loadDragonScore.php";

    private void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void GetLegendBossCount(Action<int> func)
    {
        // The string must match the coroutine method's name exactly; func is passed as its single
        // argument.
        StartCoroutine("StartGetLegendBossCount", func);
    }

    IEnumerator StartGetLegendBossCount(Action<int> func)
    {
        WWWForm form = new WWWForm();
        var id = string.Empty;
        // An empty id is still posted here, unlike GetDragonDB, which stops on an empty id.
        id = GSGSLoginMgr.Instance.GetNameGPGS();
        form.AddField("id", id);

        WWW www = new WWW(getLegendBossEnterUrl, form);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);

        // A null parse result gets the same network message as a server-side error.
        if (json != null)
        {
            var error = json.GetNumber("error");
            if (error == 0)
            {
                var legendbosscount = json.GetString("legendbosscount");
                // The count arrives as a string; int.Parse turns "3" into 3 and throws on text
                // that is not a number.
                func(int.Parse(legendbosscount));
            }
            else
            {
                UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
                Debug.Log(www.error);
            }
        }
        else
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
        }
    }

    public void GetCount(Action<int> func)
    {
        StartCoroutine("StartGetCount", func);
    }

    IEnumerator StartGetCount(Action<int> func)
    {
        WWWForm form = new WWWForm();
        var id = string.Empty;
        id = GSGSLoginMgr.Instance.GetNameGPGS();
        form.AddField("id", id);

        WWW www = new WWW(getDragonEnterUrl, form);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);

        if (json != null)
        {
            var error = json.GetNumber("error");
            if (error == 0)
            {
                var dragoncount = json.GetString("dragoncount");
                // As with the legend-boss count, the value is read as a string and parsed, so the
                // callback gets an int.
                func(int.Parse(dragoncount));
            }
            else
            {
                UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
                Debug.Log(www.error);
            }
        }
        else
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
        }
    }

    public void CheckTime(Action func)
    {
        StartCoroutine("StartCheckTime", func);
    }

    IEnumerator StartCheckTime(Action func)
    {
        // A plain request with no form and no id; only the server's clock matters for this check.
        WWW www = new WWW(timeTermUrl);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);

        if (json != null)
        {
            var error = json.GetNumber("error");
            if (error == 0)
            {
                var nowTime = json.GetString("now_time");
                var endTime = json.GetString("end_time");
                // Example: end_time 12:30 and now_time 12:00 give 30 minutes, so entry is refused
                // whenever MAX_DRAGON_TIME_TERM is 30 or more. An end time already past gives a
                // negative span, which is also refused.
                var subtractDateTime = DateTime.Parse(endTime) - DateTime.Parse(nowTime);
                if (subtractDateTime.TotalMinutes <= Define.MAX_DRAGON_TIME_TERM)
                {
                    var text = string.Format(LanguageMgr.Instance.GetLanguage("랭킹 계산 {0}분전에는 입장할 수 없습니다!"), Define.MAX_DRAGON_TIME_TERM);
                    UImgr.Instance.ShowEx(text);
                    // Leaving here means func is never called; the player sees only the message
                    // with the minute limit filled in.
                    yield break;
                }

                // The entry call starts as a separate coroutine, only after the time window
                // passes.
                CheckEnter(func);
            }
            else
            {
                Debug.Log(www.error);
                UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
            }
        }
        else
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
        }
    }

    void CheckEnter(Action func)
    {
        StartCoroutine("StartCheckEnter", func);
    }

    IEnumerator StartCheckEnter(Action func)
    {

        WWWForm form = new WWWForm();

        var id = string.Empty;
        id = GSGSLoginMgr.Instance.GetNameGPGS();

        form.AddField("id", id);

        WWW www = new WWW(enterUrl, form);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);

        if (json != null)
        {
            var error = json.GetNumber("error");
            // A non-zero error here shows no message and skips func, so the player gets no
            // feedback.
            if (error == 0)
            {
                func();
            }
        }
        else
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
        }
    }

    public void CheckLegendEnter(Action func)
    {
        StartCoroutine("StartCheckLegendEnter", func);
    }

    IEnumerator StartCheckLegendEnter(Action func)
    {

        WWWForm form = new WWWForm();

        var id = string.Empty;
        id = GSGSLoginMgr.Instance.GetNameGPGS();

        form.AddField("id", id);

        WWW www = new WWW(legendEnterUrl, form);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);

        if (json != null)
        {
            var error = json.GetNumber("error");
            // Same rule as dragon entry: only error 0 runs func, and any other value is silent.
            if (error == 0)
            {
                func();
            }
        }
        else
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("네트워크가 불안합니다"));
        }
    }

    public void RefreshDragonAccumScore(int score, Action<int> _dragonResultfunc)
    {
        dragonResultfunc = _dragonResultfunc;

        Debug.Log("RefreshDragonAccumScore");
        StartCoroutine("StartRefreshDragonAccumScore", score);
    }

    IEnumerator StartRefreshDragonAccumScore(int s)
    {
        WWWForm form = new WWWForm();

        var id = string.Empty;
        id = GSGSLoginMgr.Instance.GetNameGPGS();

        form.AddField("id", id);
        // The score is sent as a form field next to the id; the server replies with the resulting
        // accumulated total.
        form.AddField("score", s);

        WWW www = new WWW(dragonAccumScoreUrl, form);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);

        if (json != null)
        {
            var error = json.GetNumber("error");
            if (error == 0)
            {
                var resscore = json.GetNumber("dragonscore");
                Debug.Log(resscore);
                // GetNumber yields a double, and Convert.ToInt32 rounds it to the nearest int,
                // with halves going to the even number (2.5 becomes 2).
                dragonResultfunc(Convert.ToInt32(resscore));
            }
            else
            {
                Debug.Log(www.error);
            }
        }
    }

    public void GetDragonScore(Action<int> func)
    {
        StartCoroutine("GetDragonDB", func);
    }

    IEnumerator GetDragonDB(Action<int> func)
    {
        WWWForm form = new WWWForm();
        var id = string.Empty;
        id = GSGSLoginMgr.Instance.GetNameGPGS();

        // With no logged-in name, the intro UI is reset and no request is sent.
        if(string.IsNullOrEmpty(id))
        {
            IntroUI.Instance.Reset();
            yield break;
        }
        form.AddField("id", id);

        WWW www = new WWW(loadDragonScoreUrl, form);
        yield return www;

        JSONObject json = JSONObject.Parse(www.text);

        if (json != null)
        {
            var error = json.GetNumber("error");
            if (error == 0)
            {
                var isalready = json.GetNumber("isalready");
                // isalready must be 1 for a stored score to exist; any other value only logs and
                // never calls func.
                if (isalready == 1)
                {
                    var totalscore = json.GetString("dragonscore");
                    // The same "dragonscore" key is read as a string here but as a number in
                    // StartRefreshDragonAccumScore.
                    func(int.Parse(totalscore));
                }
                else
                {
                    Debug.Log("DB 로드에 실패하였습니다");
                }
            }
            else
            {
                Debug.Log(www.error);
            }
        }
        else
        {
            Debug.Log("DB 로드에 실패하였습니다");
        }
    }
}
