/*
 * Runs the defeat screen. Awake wires the repeat, exit and optional info buttons, hides every
 * aniObj entry and starts Animation to reveal them. The info button asks StageMgr for the opponent
 * NPC and rebuilds its gear from text into the items and relics fields through ConverEquips. It
 * then opens infoUI with that gear. Exit shows an interstitial, releases pooled objects and sends
 * the game through the loading scene to main. Repeat reloads the ingame scene through Main.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Networking;
public class DefeatUI : MonoBehaviour {
	public Button repeat;
	public Button exit;
	public Button npcinfo;
	/// <summary>
	/// Each entry is hidden in Awake, then switched on in order by Animation.
	/// </summary>
	public GameObject[] aniObj;
	public RankCharInfoUI infoUI;
	ItemInfo[] items;
	ItemInfo relics;
	void Awake()
	{
		repeat.onClick.AddListener(()=> {
			OnRepeat();
		});
		exit.onClick.AddListener(()=> {
			OnMain();
		});
		// npcinfo may be left unassigned, so the info listener is only added when it exists.
		if(npcinfo != null)
		{
			npcinfo.onClick.AddListener(()=> {
				OnInfo();
			});
		}
		Array.ForEach (aniObj, (a) => {
			a.SetActive(false);
		});
		StartCoroutine("Animation");
	}

	/// <summary>
	/// Entries are split on '&amp;', and the text after the last '&amp;' is ignored. Inside an
	/// entry, fields are split on '|', the last field is dropped and commas are stripped before
	/// parsing. Values are read as rating, index, lv and value, then optionally add1, awakening and
	/// add2. For example, "1|5|3|1,200|&amp;" yields rating 1, index 5, lv 3 and value 1200.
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

		// NECK and RING start at index -1 to mark them empty. Every other slot starts at index 0
		// with its script's min value, unless the string overwrites it.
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
		// Entry i fills slot i, so entries must appear in ItemParts order.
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
		// A null or empty relics string leaves index -1.
		relics = new ItemInfo();
		relics.index = -1;
		if(!string.IsNullOrEmpty(relicsStr))
		{
			splits = relicsStr.Split('&');
			var arrs = splits[0].Split('|');
			var queue = new Queue<int>();
			// The final '|' field is skipped and empty fields are ignored. The first two numbers
			// become index and lv.
			for(int j = 0; j < arrs.Length -1; j++)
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

	void OnInfo()
	{
		var npc = SingletonMonoBehaviour<StageMgr>.Instance.GetNpcInfo();
		ConverEquips(npc.equips,npc.relics);
		infoUI.gameObject.SetActive(true);
		infoUI.Set(npc.nick,npc.ranking,items,relics);
	}

	public void OnInfo(string name,int ranking,ItemInfo[] equips,ItemInfo relics)
	{
		infoUI.gameObject.SetActive(true);
		infoUI.Set(name,ranking,equips,relics);
	}
	void OnMain()
	{
		SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();
		SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
		SceneManager.LoadScene("loading");
	}

	void OnRepeat()
	{
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<Main>.Instance.LoadingScene("ingame");
	}


	/// <summary>
	/// Each object waits 0.5 seconds after the previous one, so with three objects the last appears
	/// after one second.
	/// </summary>
	IEnumerator Animation()
	{
		int index = 0;
		for (int i = 0; i < aniObj.Length; i++) {
			aniObj [index++].SetActive (true);
			yield return new WaitForSeconds (0.5f);
		}
	}
}
