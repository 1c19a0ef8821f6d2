/*
 * Sends a GET request to the ranking server's reward-check endpoint in a coroutine and only logs
 * the outcome. The object survives scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
public partial class CheckRankReward : SingletonMonoBehaviour<CheckRankReward>
{

    string url = "http://ranking-server.example/item/checkRankReward.php";
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void Check()
    {
        // The coroutine is started by its method name as a string, so renaming
        // StartCheckRankReward without updating this string stops it from running.
        StartCoroutine("StartCheckRankReward");
    }
    IEnumerator StartCheckRankReward()
    {
        WWW www = new WWW(url);
        yield return www;
        // A non-null error means the request failed. Otherwise the response body is not read and
        // only a fixed log line is written.
        if(www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {

            Debug.Log("StartCheckRankReward");
        }
    }
}
