/*
 * Runs the victory panel. Each time it is enabled, it plays the victory sound, requests the
 * ranking list so UpdateList can fill the rank text, and reveals the aniObj entries half a second
 * apart. Set writes the score and its gain. Exit releases pooled objects, sets main as the load
 * target, opens the loading scene and then rolls Util.Rand for an interstitial.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class VictoryUI : MonoBehaviour {
	public Text scoreStr;
	public Text rankStr;
	public Button exit;
	public GameObject[] aniObj;
	void Awake()
	{
		exit.onClick.AddListener(()=> {
			OnMain();
		});
	}
	void OnMain()
	{
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();
		SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
		SceneManager.LoadScene("loading");
		if(Util.Rand(70f))
		{
			SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
		}
	}

	void OnEnable()
	{
		SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("Victory");
		SingletonMonoBehaviour<GetRankingList>.Instance.GetRanking(UpdateList);

		Array.ForEach (aniObj, (a) => {
			a.SetActive(false);
		});
		StartCoroutine("Animation");
	}

	void UpdateList(List<RankingListInfo> list)
	{
		var myInfo = SingletonMonoBehaviour<GetRankingList>.Instance.myInfo;
		// ranking is zero-based, so it is shown plus one before the localized suffix.
		rankStr.text = string.Format("{0}{1}", myInfo.ranking + 1,SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위")); 
	}

	IEnumerator Animation()
	{
		int index = 0;
		for (int i = 0; i < aniObj.Length; i++) {
			aniObj [index++].SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}
	}
	public void Set(int curr,int add)
	{
		// The gain gets a plus sign in green. For example, Set(1200, 15) shows 1200 (+15) followed
		// by the localized suffix.
		scoreStr.text = string.Format("{0} <color=#00ff00>(+{1})</color>{2}", curr,add,SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점")); 
	}
}
