/*
 * Draws five opponents at random from the top of the ranking list, reveals them one by one, and
 * starts the winning stage through a server-timed button. On enable it either requests a fresh
 * ranking or replays the five stored in GameOption, so a drawn set persists until it is replaced.
 * A rewarded ad lets the player redraw from the list GetRankingList already holds.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

public class WinningUI : SingletonMonoBehaviour<WinningUI>
{
	public Button btn;
	public Button findAgainbtn;
	LockTimerServerUI timerUI;
	public WinningFindCharUI[] uis;
	public RankCharInfoUI infoUI;

	public Text exStr;

	int maxfind = 50;
	int maxWin = 5;

	void Awake ()
	{
		// The caption shows maxfind, the size of the pool the draw picks from.
		exStr.text = string.Format ("상위 랭커 {0}위 중에서", maxfind);
		btn.onClick.AddListener (() => OnClicked ());
		findAgainbtn.onClick.AddListener (OnFindAgain);
		timerUI = btn.GetComponent<LockTimerServerUI> ();
		// The timer component receives Active as its callback, while a button click only forwards
		// to CheckClicked.
		timerUI.Init (Define.STAGE_WINNING_CLEAR_TERM, "WINNING_STAGE", Active);
	}

	void OnEnable ()
	{
		btn.gameObject.SetActive (false);
		StopAllCoroutines ();
		Array.ForEach (uis, (u) => u.gameObject.SetActive (false));
		int count = GameOption.Instance.winningList.Count;
		// Fewer than maxWin stored opponents means there is no full set yet, so a new ranking is
		// requested and Find runs through UpdateList.
		if (count < maxWin) {
			GetRankingList.Instance.GetRanking (UpdateList);
		} else {
			StartCoroutine ("Reserve");
		}
	}

	/// <summary>
	/// Replays the stored opponents with a 0.3 second gap between them. uis needs at least as many
	/// entries as winningList.
	/// </summary>
	IEnumerator Reserve ()
	{
		List<RankingListInfo> winningList = GameOption.Instance.winningList;
		for (int i = 0; i < winningList.Count; i++) {
			RankingListInfo info = winningList [i];
			uis [i].gameObject.SetActive (true);
			uis [i].Set (info);
			yield return new WaitForSeconds (0.3f);
		}
		btn.gameObject.SetActive (true);
	}

	void UpdateList (List<RankingListInfo> list)
	{
		StartCoroutine ("Find", list);
	}

	public void OnInfo (string name, int ranking, ItemInfo[] equips, ItemInfo relics)
	{
		infoUI.gameObject.SetActive (true);
		infoUI.Set (name, ranking, equips, relics);
	}

	void OnFindAgain ()
	{
		// The redraw runs only in the ad's first callback. It stops any reveal in progress before
		// starting Find again.
		AdmobRewardScript.Instance.OnShowAds (() => {
			btn.gameObject.SetActive (false);
			StopAllCoroutines ();
			StartCoroutine ("Find", GetRankingList.Instance.GetReadyList ());
		}, null);
	}

	IEnumerator Find (List<RankingListInfo> list)
	{
		// On an empty list a message is shown and a new ranking request starts with no callback,
		// so nothing is redrawn automatically.
		if (list.Count <= 0) {			
			UImgr.Instance.ShowEx (LanguageMgr.Instance.GetLanguage ("리스트를 불러오지 못했습니다"));
			GetRankingList.Instance.GetRanking (null);
			yield break;
		}
		string id = GSGSLoginMgr.Instance.GetNameGPGS ();
		// Removes the player's own entry so it is never offered as an opponent.
		list = list.FindAll ((RankingListInfo l) => l.id != id);
		// With fewer than five distinct ids among the first maxfind, the draw below could never end.
		if (list.GetRange (0, Math.Min (maxfind, list.Count)).ConvertAll ((l) => l.id).Distinct ().Count () < maxWin) {
			UImgr.Instance.ShowEx (LanguageMgr.Instance.GetLanguage ("리스트를 불러오지 못했습니다"));
			yield break;
		}
		Array.ForEach (uis, (u) => u.gameObject.SetActive (false));
		List<RankingListInfo> infolist = new List<RankingListInfo> ();

		// The loop draws indices below maxfind (50), within the list, until five distinct ids are
		// collected.
		while (true) {
			int i = Util.Rand (0, Math.Min (maxfind, list.Count));
			RankingListInfo info = list [i];
			RankingListInfo found = infolist.Find ((f) => f.id == info.id);
			if (found == null) {
				infolist.Add (info);
			}
			if (infolist.Count >= maxWin) {
				break;
			}
		}
		// Storing the set makes the next OnEnable replay it through Reserve instead of drawing
		// again.
		GameOption.Instance.SetWinningList (infolist);
		for (int i = 0; i < infolist.Count; i++) {
			RankingListInfo info = infolist [i];
			uis [i].gameObject.SetActive (true);
			uis [i].Set (info);
			yield return new WaitForSeconds (0.3f);
		}
		btn.gameObject.SetActive (true);
	}

	/// <summary>
	/// Consumes the timer, sets the mode to WINNING and loads the winning scene.
	/// </summary>
	void Active ()
	{		
		timerUI.UpdateTimer ();
		AudioMgr.Instance.OnButtonClicked ();
		GameOption.Instance.mode = GameModeType.WINNING;
		Main.Instance.LoadingScene ("winning");
	}

	void OnClicked ()
	{		
		timerUI.CheckClicked ();
	}
}
