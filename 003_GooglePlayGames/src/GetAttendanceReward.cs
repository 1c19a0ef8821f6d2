/*
 * Posts the player's Google Play Games name and the number of attendance script entries to the
 * server. When the JSON reply has error 0, its day value is converted to int and passed to UImgr
 * to show the attendance reward. The object survives scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Networking;
using Boomlagoon.JSON;
public class GetAttendanceReward : SingletonMonoBehaviour<GetAttendanceReward> {
	string url = "http://game-server.example/item/getAttendanceReward.php";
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
		form.AddField ("max",Singleton<ScriptMgr>.Instance.AttendanceScript.Count);
		WWW www = new WWW (url, form);
		yield return www;
		var json = JSONObject.Parse(www.text);
		// A reply that doesn't parse leaves json null, and nothing is shown.
		if(json != null)
		{
			var error = json.GetNumber("error");
			if(error == 0)
			{
				var day = json.GetNumber("day");
				SingletonMonoBehaviour<UImgr>.Instance.ShowAttendanceReward(System.Convert.ToInt32(day));
			}
		}
	}
}
