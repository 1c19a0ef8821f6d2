/*
 * Sets up the main screen on wake: it reports the scene change, shows the how-to panel only while
 * the "TUTO" preference is empty, spawns and initialises the player, asks the three reward
 * singletons to check rewards, then hides the event panel and fetches the event status in a
 * coroutine. ChangeEquip, Upgrade and EventTimerReset forward to the spawned player and the event
 * panel, so they rely on Awake having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainUI : SingletonMonoBehaviour<MainUI> {

	#region Inspecter
	public HowToUI howto;
	public EventEnterUI eventEnterUI;

	private string url = "http://events.example/item/checkEventEnter.php";
	#endregion

	// Use this for initialization
	void Awake () {
		SingletonMonoBehaviour<Main>.Instance.ChangeScene(SceneType.MAIN);
		
		string tuto				= PlayerPrefs.GetString("TUTO");
		howto.gameObject.SetActive(string.IsNullOrEmpty(tuto));

		SpawnChar();

		SingletonMonoBehaviour<GetRankReward>.Instance.CheckReward();
		SingletonMonoBehaviour<GetMasterReward>.Instance.CheckReward();
		SingletonMonoBehaviour<GetAttendanceReward>.Instance.CheckReward();

		CheckEventEnter();
	}

	public Player player { get; private set; }
	void SpawnChar()
	{
		GameObject obj			= SingletonMonoBehaviour<ObjectPoolMgr>.Instance.GetChar();
		player					= obj.GetComponent<Player>();
		// Parks the character far off at (999, 999, 999) before Initialize runs.
		player.position			= Vector3.one * 999;
		player.Initialize();
		SingletonMonoBehaviour<MainCharFaceUI>.Instance.SetHelmet();
	}

	void OnDisable ()
	{
	}

	public void ChangeEquip ()
	{
		player.ChangeEquip();
	}

	public void Upgrade ()
	{
		player.Upgrade();
	}

	public void EventTimerReset ()
	{
		eventEnterUI.EventTimerReset();
	}


	void CheckEventEnter(){
		eventEnterUI.gameObject.SetActive (false);
		// The panel stays hidden unless the reply parses and its "event" value is a positive
		// integer, e.g. "0" keeps it hidden and "3" shows it.
		StartCoroutine ("StartCheckEventEnter");
	}

	IEnumerator StartCheckEventEnter(){
	
		WWW www = new WWW (url);
		yield return www;

		Boomlagoon.JSON.JSONObject json = Boomlagoon.JSON.JSONObject.Parse (www.text);


		if (json != null) {
			string strEvent = json.GetString ("event");
			if (int.Parse (strEvent) > 0) {
				eventEnterUI.gameObject.SetActive (true);
			}
		}
	}

}
