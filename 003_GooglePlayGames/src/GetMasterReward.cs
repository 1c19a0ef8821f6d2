/*
 * Posts the player's Google Play Games name to the master-reward endpoint and logs the raw reply.
 * On error 0, a non-empty masterReward string goes to UImgr for display. Any other error code only
 * logs the request error. The object survives scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using Boomlagoon.JSON;
public class GetMasterReward : SingletonMonoBehaviour<GetMasterReward> {
	string url = "http://game-server.example/item/getMasterReward.php";
	void Awake()
	{
		DontDestroyOnLoad(this);
	}
	public void CheckReward()
	{
		StartCoroutine("StartGetReward");
	}
	IEnumerator StartGetReward()
	{
		WWWForm form = new WWWForm ();
		string id = SingletonMonoBehaviour<GSGSLoginMgr>.Instance.GetNameGPGS();
		form.AddField ("id", id);
		WWW www = new WWW (url, form);
		yield return www;
		Debug.Log(www.text);
		var json = JSONObject.Parse(www.text);
		if(json != null)
		{
			var error = json.GetNumber("error");
			if(error == 0)
			{
				var reward = json.GetString("masterReward");
				// An empty reward string means there is nothing to show.
				if(!string.IsNullOrEmpty(reward))
				{
					SingletonMonoBehaviour<UImgr>.Instance.ShowMasterRankReward(reward);
				}
			}else
			{
				Debug.Log(www.error);
			}
		}
	}
}
