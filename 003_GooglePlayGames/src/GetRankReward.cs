/*
 * Posts the player's Google Play Games name to the reward endpoint and parses the JSON reply. When
 * the reply reports error 0 and a non-empty reward, it hands both reward strings and both ranking
 * indices to UImgr to show the rank-reward popup.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Boomlagoon.JSON;
public partial class GetRankReward : SingletonMonoBehaviour<GetRankReward>
{

    string url = "http://ranking-server.example/item/getReward.php";
    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    public void CheckReward(  )
    {
        // Started by name, so the string must match the coroutine's method name exactly.
        StartCoroutine("StartGetReward");
    }
    IEnumerator StartGetReward( )
    {
        WWWForm form = new WWWForm();


        string id = GSGSLoginMgr.Instance.GetNameGPGS();

        form.AddField("id", id);

        WWW www = new WWW(url, form);
        yield return www;

        // A reply that fails to parse gives a null JSONObject and nothing happens.
        JSONObject json = JSONObject.Parse(www.text);
        if (json != null)
        {
            double error = json.GetNumber("error");
            if (error == 0)
            {
                string reward = json.GetString("reward");
                // An empty or missing reward string means nothing to claim, and no popup is shown.
                if(!string.IsNullOrEmpty(reward))
                {
                    // The rankings arrive as strings and go through int.Parse, which throws if
                    // either field is not an integer.
                    int rankingIndex = int.Parse(json.GetString("ranking"));
                    string dragonReward = json.GetString("dragonreward"); 
                    int dragonRankingIndex = int.Parse(json.GetString("dragonranking"));
                    SingletonMonoBehaviour<UImgr>.Instance.ShowRankReward(reward, rankingIndex, dragonReward, dragonRankingIndex);
                }
               
            }
            else
            {
                Debug.Log(www.error);
            }


        }
    }
}
