/*
 * Runs the stage-clear panel. Awake wires the buttons and, if GameOption holds a repeat mode,
 * schedules Restart after three seconds. Set is the entry point: it hides the buttons and reward
 * slots, reads stage and selection from GameOption and calls Clear to learn whether a next stage
 * exists. It then starts the forest or the normal reward coroutine and grants experience. Each
 * coroutine reveals reward slots and then shows the buttons, with next-stage buttons only when
 * isNext. The repeat toggles store their choice in GameOption, so it carries into the next clear.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Networking;
public class StageClearUI : MonoBehaviour {
	public Button restart;
	public Button next;
	public Button exit;
	public Button repeat;
	public Button repeatNext;
	public Image repeatimage;
	public Image repeatNextimage;
	public Transform parent;
	public Text selectStr;
	public Text stageStr;
	/// <summary>
	/// Filled in Awake from the StageRewardUI children of parent. The reward coroutines index it by
	/// position, so it needs a slot for every reward shown.
	/// </summary>
	StageRewardUI[] rewardList;
	public Button close;
	public GameObject addObj;

	/// <summary>
	/// Set by Set. When true, it shows addObj, forces a reward multiplier of 2 and adds the 50%
	/// experience bonus.
	/// </summary>
	bool istiket;
	int stage;
	int select;
	StageScript script;
	/// <summary>
	/// Set by Clear, and true only when another stage follows in the current selection.
	/// </summary>
	bool isNext;
	void Awake()
	{
		restart.onClick.AddListener(()=> {
			OnRestart();
		});
		next.onClick.AddListener(()=> {
			OnNext();
		});

		exit.onClick.AddListener(()=> {
			OnMain();
		});

		repeat.onClick.AddListener(()=> {
			OnRepeat();
		});

		repeatNext.onClick.AddListener(()=> {
			OnRepeatNext();
		});

		rewardList = parent.GetComponentsInChildren<StageRewardUI>();

		// In auto-repeat mode, the matching checkbox is lit and Restart fires after three seconds.
		// A toggle press cancels it, and so does Clear on the last stage in NEXT mode.
		switch(SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType)
		{
		case StageRepeatType.CURR:
			repeatimage.enabled = true;
			Invoke("Restart",3f);
			break;
		case StageRepeatType.NEXT:
			repeatNextimage.enabled = true;
			Invoke("Restart",3f);
			break;
		}
	}


	void OnMain()
	{
		SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType = StageRepeatType.NONE;
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();
		SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");

		SceneManager.LoadScene("loading");

		// The load is requested first, then the interstitial roll.
		if(Util.Rand(20f))
		{
			SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
		}
	}

	void OnNext()
	{
		// NEXT repeat mode is kept only while its checkbox is lit. Otherwise the repeat mode is
		// cleared.
		if(repeatNextimage.enabled)
		{

		}else{
			SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType = StageRepeatType.NONE;
		}
		if(Util.Rand(20f))
		{
			SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
		}
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		var currStage = SingletonMonoBehaviour<GameOption>.Instance.stage;
		currStage++;
		SingletonMonoBehaviour<GameOption>.Instance.SetStage(currStage);
		// stagelv is the entry count of the next stage's list. For example, three entries give
		// stagelv 3, which turns on the doubled rewards and experience bonus.
		var stagelist = Singleton<ScriptMgr>.Instance.GetStageScript(select);
		var stagelv = stagelist[currStage].list.Count;
		SingletonMonoBehaviour<GameOption>.Instance.stagelv = stagelv;
		SingletonMonoBehaviour<Main>.Instance.LoadingScene("ingame");
	}

	void OnRepeatNext()
	{
		// Pressing either toggle stops the pending auto-restart. The two toggles exclude each
		// other, and turning one off stores NONE.
		CancelInvoke("Restart");
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		repeatNextimage.enabled = !repeatNextimage.enabled;
		repeatimage.enabled = false;
		SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType = repeatNextimage.enabled ? StageRepeatType.NEXT : StageRepeatType.NONE;

	}

	void OnRepeat()
	{
		CancelInvoke("Restart");
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		repeatimage.enabled = !repeatimage.enabled;
		repeatNextimage.enabled = false;
		SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType = repeatimage.enabled ? StageRepeatType.CURR : StageRepeatType.NONE;

	}

	/// <summary>
	/// In NEXT mode the stage advances and stagelv is refreshed before reloading. CURR and NONE
	/// reload the same stage.
	/// </summary>
	void Restart()
	{
		if(SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType == StageRepeatType.NEXT)
		{
			SingletonMonoBehaviour<GameOption>.Instance.stage++;
			var stagelist = Singleton<ScriptMgr>.Instance.GetStageScript(select);
			var stagelv = stagelist[SingletonMonoBehaviour<GameOption>.Instance.stage].list.Count;
			SingletonMonoBehaviour<GameOption>.Instance.stagelv = stagelv;
		}
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<Main>.Instance.LoadingScene("ingame");
	}
	void OnRestart()
	{
		Restart();
		if(Util.Rand(20f))
		{
			SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();
		}
	}

	/// <summary>
	/// count multiplies the stage experience, and when above 1 it also sets how many reward rounds
	/// are rolled. addObj shows for a ticket run, or for a non-forest run with stagelv of at least
	/// 3.
	/// </summary>
	public void Set(int count,bool _istiket)
	{
		istiket = _istiket;
		addObj.SetActive(istiket);

		var isForestStage = SingletonMonoBehaviour<GameOption>.Instance.selectStage >= Define.STAGE_FOREST_START_INDEX;

		if(!istiket && !isForestStage)
		{
			var stagelv = SingletonMonoBehaviour<GameOption>.Instance.stagelv;
			addObj.SetActive(stagelv >= 3);
		}
		restart.gameObject.SetActive(false);
		exit.gameObject.SetActive(false);
		repeat.gameObject.SetActive(false);
		repeatNext.gameObject.SetActive(false);
		next.gameObject.SetActive(false);
		if(close != null)
		{
			close.gameObject.SetActive(false);
		}
		Array.ForEach (rewardList, (r) => {
			r.gameObject.SetActive(false);
		});

		SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("Victory");

		stage = SingletonMonoBehaviour<GameOption>.Instance.stage;
		select = SingletonMonoBehaviour<GameOption>.Instance.selectStage;
		var selectscript = Singleton<ScriptMgr>.Instance.StageSelectScript[select];
		selectStr.text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage(selectscript.name); 
		stageStr.text = string.Format("STAGE {0}",stage + 1);
		// script must be set before Clear and the coroutines, because both the reward material and
		// the experience read from it.
		script = Singleton<ScriptMgr>.Instance.GetStageScript(select)[stage];
		Clear();

		var isForest = select >= Define.STAGE_FOREST_START_INDEX;
		if(isForest)
		{
			StartCoroutine("GetForestReward");
		}else{
			StartCoroutine("GetStageReward",count);
		}
		SingletonMonoBehaviour<EffectMgr>.Instance.Launch(EffDefine.ConfettiBlast);

		// Example: with script.exp 100 and count 2, exp starts at 200. A buff value of 0.5 raises
		// it to 300, and a ticket run then adds 150 for 450.
		float exp = script.exp * count;
		exp += exp * SingletonMonoBehaviour<AdBuffCollTimeMgr>.Instance.Get(AdBuffType.EXP);

		if(istiket || SingletonMonoBehaviour<GameOption>.Instance.stagelv >= 3)
		{
			exp += Convert.ToInt32(exp * 0.5f);
		}

		Singleton<LvMgr>.Instance.AddExp(exp);
		SingletonMonoBehaviour<LvMgrUI>.Instance.SetLv();

	}

	/// <summary>
	/// The first list entry (gold) is always shown in slot 0. The second is shown in slot 1 only if
	/// the roll at its percent plus stage times ADD_RELICS_PERCENT succeeds. Both waits run even
	/// when the second roll fails.
	/// </summary>
	IEnumerator GetForestReward()
	{
		var selectscript = Singleton<ScriptMgr>.Instance.StageSelectScript[select];

		var index = selectscript.rewardScriptIndex;

		var list = Singleton<ScriptMgr>.Instance.StageRewardPercentSetScript[index].list;

		var goldreward = list[0];

		var rewardindex = 0;
		var ui = rewardList[rewardindex];
		ui.Set(goldreward,-1,1,false);

		rewardList[rewardindex].gameObject.SetActive(true);
		rewardindex++;
		yield return new WaitForSeconds(0.2f);

		var relicsreward = list[1];
		var percent = relicsreward.percent;
		var relicsadd = stage * Define.ADD_RELICS_PERCENT;
		if(Util.Rand(percent + relicsadd))
		{
			ui = rewardList[rewardindex];
			ui.Set(relicsreward,-1,1,false);

			rewardList[rewardindex].gameObject.SetActive(true);
		}
		yield return new WaitForSeconds(0.2f);

		restart.gameObject.SetActive(true);
		exit.gameObject.SetActive(true);
		repeat.gameObject.SetActive(true);
		repeatNext.gameObject.SetActive(isNext);
		next.gameObject.SetActive(isNext);
		if(close != null)
		{
			close.gameObject.SetActive(true);
		}
	}

	IEnumerator GetStageReward(int count)
	{
		// The number of rolls depends on the selection: 2 to 5 use their own ranges. An undead
		// selection forces 2, and a forest selection forces 1, since that check comes last.
		var max = Util.Rand(1,4);

		switch(select)
		{
		case 2:
			max = Util.Rand(2,5);
			break;
		case 3:
			max = Util.Rand(3,6);
			break;
		case 4:
			max = Util.Rand(4,7);
			break;
		case 5:
			max = Util.Rand(4,9);
			break;
		}

		var isUndeadStage = select >= Define.STAGE_UNDEAD_START_INDEX;
		if(isUndeadStage)
		{
			max = 2;
		}

		var isForest = select >= Define.STAGE_FOREST_START_INDEX;
		if(isForest)
		{
			max = 1;
		}

		// Seeded with zero-count GOLD and DIA entries. Entries that end at 0 are not displayed.
		Dictionary<RewardType,StageRewardInfo> infomap = new Dictionary<RewardType, StageRewardInfo>();

		infomap.Add(RewardType.GOLD, new StageRewardInfo());
		infomap.Add(RewardType.DIA, new StageRewardInfo());

		var selectscript = Singleton<ScriptMgr>.Instance.StageSelectScript[select];

		var index = selectscript.rewardScriptIndex;

		var list = Singleton<ScriptMgr>.Instance.StageRewardPercentSetScript[index].list;

		if(count > 1)
		{
			for(int c = 0; c < count; c++)
			{
				for(int i = 0; i < max; i++)
				{
					var ui = rewardList[i];
					StageRewardPercentScript drop = null;
					// The roll walks the list, subtracting each percent. For example, with
					// percents 60, 30 and 10, a roll of 75 passes 60, leaves 15, and picks the
					// second entry.
					var rand = Util.Rand(0f,100f);
					foreach(var l in list)
					{
						if(rand <= l.percent)
						{
							drop = l;
							break;
						}
						rand -= l.percent;
					}
					StageRewardInfo info = new StageRewardInfo();
					switch(drop.reward)
					{
					case RewardType.GOLD:
						var gold = Util.Rand(drop.min,drop.max +1);
						gold = ui.GetGold(gold);
						info.count = gold;
						break;
					case RewardType.DIA:
						info.count = Util.Rand(drop.min,drop.max +1);
						break;
					case RewardType.TIKET:
						info.count = Util.Rand(drop.min,drop.max +1);
						break;
					case RewardType.REINFORCEMENT:
						info.count = Util.Rand(drop.min,drop.max +1);
						break;
					case RewardType.MATERIAL:
						info.count = Util.Rand(drop.min,drop.max +1);
						info.index = script.material;
						break;
					}

					// Repeat drops of one type are summed. Material drops keep the index of the
					// first info added.
					if(infomap.ContainsKey(drop.reward) == false)
					{
						infomap.Add(drop.reward,info);
					}else{
						var curr = infomap[drop.reward];
						curr.count += info.count;
						infomap[drop.reward] = curr;
					}
				}
			}
			var infoindex = 0;
			foreach(var kvp in infomap)
			{
				var type = kvp.Key;
				var info = kvp.Value;
				if(info.count > 0)
				{

					// Merged rewards fill slots from 0 in the dictionary's enumeration order, with
					// one slot per non-empty type.
					var ui = rewardList[infoindex];
					ui.Set(type,info.count,info.index,2);
					rewardList[infoindex].gameObject.SetActive(true);
					yield return new WaitForSeconds(0.2f);
					infoindex++;
				}
			}
		}else{
			for(int i = 0; i < max; i++)
			{
				var ui = rewardList[i];
				StageRewardPercentScript drop = null;
				var rand = Util.Rand(0f,100f);
				foreach(var l in list)
				{
					if(rand <= l.percent)
					{
						drop = l;
						break;
					}
					rand -= l.percent;
				}
				// The multiplier is 2 when stagelv is at least 3 or on a ticket run, and 1
				// otherwise. Without a ticket, stagelv 1 replaces every drop with the gold entry.
				var stagelv = SingletonMonoBehaviour<GameOption>.Instance.stagelv;
				var multi = stagelv >= 3 ? 2 : 1;
				if(!istiket)
				{
					if(stagelv == 1)
					{
						drop = list.Find(l => l.reward == RewardType.GOLD);
					}
				}else{
					multi = 2;
				}
				// A null drop leaves its slot hidden, but the wait still runs.
				if(drop != null)
				{
					ui.Set(drop,script.material,multi,istiket);
					rewardList[i].gameObject.SetActive(true);
				}
				yield return new WaitForSeconds(0.2f);
			}
		}

		restart.gameObject.SetActive(true);
		exit.gameObject.SetActive(true);
		repeat.gameObject.SetActive(true);
		repeatNext.gameObject.SetActive(isNext);
		next.gameObject.SetActive(isNext);
		if(close != null)
		{
			close.gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// isNext is true when stage + 1 is below the stage count. For example, stage index 9 of 10 has
	/// no next stage. On the last stage, a CLEAR flag is saved under a key built from select + 1,
	/// and NEXT repeat mode is ended with its pending Restart cancelled.
	/// </summary>
	void Clear()
	{
		var count =Singleton<ScriptMgr>.Instance.GetStageScript(select).Count;
		isNext = (this.stage + 1) < count;
		if(isNext == false)
		{
			PlayerPrefs.SetString("STAGE_CLEARSELECT"+(select + 1) +"STAGE" + (-1).ToString(),"CLEAR");
			PlayerPrefs.Save();
			if(SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType == StageRepeatType.NEXT)
			{
				CancelInvoke("Restart");
				SingletonMonoBehaviour<GameOption>.Instance.stageRepeatType = StageRepeatType.NONE;
			}
		}
	}
}
/// <summary>
/// Holds a merged reward total. index carries the stage material for MATERIAL drops.
/// </summary>
public class StageRewardInfo
{
	public int count;
	public int index;
}
