/*
 * Runs the PvP defeat panel. Each time it is enabled, it plays a sound, requests the ranking list
 * with UpdateList as the callback, and reveals the aniObj entries half a second apart. Set writes
 * the score line. The info button rebuilds the opponent's gear through ConverEquips and opens
 * infoUI. Exit returns to main through the loading scene, with a chance of an interstitial decided
 * by Util.Rand.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
public class PvPDefeatUI : MonoBehaviour {
	public Text scoreStr;
	public Text rankStr;
	public Button exit;
	public GameObject[] aniObj;
	public RankCharInfoUI infoUI;
	public Button npcinfo;
	ItemInfo[] items;
	ItemInfo relics;
	void Awake()
	{
		exit.onClick.AddListener(()=> {
			OnMain();
		});
		npcinfo.onClick.AddListener(()=> {
			OnInfo();
		});
	}
	void OnMain()
	{
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();
		SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
		SceneManager.LoadScene("loading");
		// The scene load is requested before the interstitial roll.
		if(Util.Rand(70f))
		{
			SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
		}
	}

	/// <summary>
	/// Runs on every enable, so the animation and ranking request restart each time the panel
	/// reopens.
	/// </summary>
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
		// ranking is zero-based, so 0 is shown as 1, followed by the localized suffix.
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
		// The change is shown in green without an added plus sign, so a negative add displays its
		// own minus.
		scoreStr.text = string.Format("{0} <color=#00ff00>({1})</color>{2}", curr,add,SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("점")); 
	}
	void OnInfo()
	{
		var npc = SingletonMonoBehaviour<StageMgr>.Instance.GetNpcInfo();
		ConverEquips(npc.equips,npc.relics);
		infoUI.gameObject.SetActive(true);
		infoUI.Set(npc.nick,npc.ranking,items,relics);
	}

	/// <summary>
	/// Parses the same '&amp;' and '|' format as DefeatUI.ConverEquips, with the same defaults:
	/// NECK and RING at -1, other slots at their script's min value.
	/// </summary>
	void ConverEquips(string equips,string relicsStr)
	{
		var parts = Enum.GetValues(typeof(ItemParts)).Length;
		items = new ItemInfo[parts];
		for(int i = 0; i < items.Length; i++)
		{
			var item = new ItemInfo();
			item.index = 0;
			item.parts = (ItemParts)i;
			items[i] = item;
		}

		items[(int)ItemParts.NECK].index = -1;
		items[(int)ItemParts.RING].index = -1;

		for(int i = 0; i < items.Length; i++)
		{
			var item = items[i];

			if(item.index != -1)
			{
				var script = Singleton<ScriptMgr>.Instance.GetItem(item.parts,item.rating,item.index);
				item.value = script.min;
			}
		}

		var splits = equips.Split('&');
		for(int i = 0; i < splits.Length -1; i++)
		{
			var split = splits[i];
			var arrs = split.Split('|');
			var queue = new Queue<int>();
			for(int j = 0; j < arrs.Length -1; j++)
			{
				arrs[j] = arrs[j].Replace(",",string.Empty);
				queue.Enqueue(int.Parse(arrs[j]));
			}

			var info = new ItemInfo();
			info.parts = (ItemParts)i;
			info.rating = (ItemRating)queue.Dequeue();
			info.index = queue.Dequeue();
			info.lv = queue.Dequeue();
			info.value = queue.Dequeue();

			if(queue.Count > 0)
			{
				info.add1 = queue.Dequeue();
			}

			if(queue.Count > 0)
			{
				info.awakening = queue.Dequeue();
			}

			if(queue.Count > 0)
			{
				info.add2 = queue.Dequeue();
			}

			items[i] = info;
		}


		relics = new ItemInfo();
		relics.index = -1;
		if(!string.IsNullOrEmpty(relicsStr))
		{
			splits = relicsStr.Split('&');
			var arrs = splits[0].Split('|');
			var queue = new Queue<int>();
			// Unlike the equipment loop, every relics field is scanned, and empty ones, such as
			// after a trailing '|', are skipped. The first two numbers become index and lv.
			for(int j = 0; j < arrs.Length; j++)
			{
				arrs[j] = arrs[j].Replace(",",string.Empty);
				if(!string.IsNullOrEmpty(arrs[j]))
				{
					queue.Enqueue(int.Parse(arrs[j]));
				}
			}
			relics.index = queue.Dequeue();
			relics.lv = queue.Dequeue();
		}
	}
}
