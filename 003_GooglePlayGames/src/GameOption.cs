using System;
using System.Collections.Generic;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using LitJson;
using UnityEngine;

/// <summary>
/// The player's options and counters: currencies, entries, tower progress, the winning-streak
/// draw, the stage chosen for the next fight and the scene the loading scene goes to. What must
/// outlive a restart is kept in PlayerPrefs, as the other managers keep theirs; the choice of the
/// next fight lives only in memory.
/// </summary>
public class GameOption : SingletonMonoBehaviour<GameOption>
{
	// PvP entries come back one every 5 minutes, up to 10 (RankHelpUI).
	const int MAX_BATTLE_ENTER = 10;
	const int BATTLE_ENTER_MINUTES = 5;
	// Five tower keys a day; each failed try weakens the floor's monsters by 1%, up to 20% (TowerHelpUI).
	const int MAX_TOWER_ENTER = 5;
	const int MAX_TOWER_FAILED = 20;
	// Infinity tries and event timer resets are shown out of 3 (InfinityEnterUI, EventTimerResetUI).
	const int MAX_INFINITY_ENTER = 3;
	const int MAX_EVENT_ENTER = 3;

	public BigInteger gold { get; private set; }
	public BigInteger dia { get; private set; }
	public BigInteger tiket { get; private set; }
	public BigInteger reinforcement { get; private set; }
	public BigInteger dragonPoint { get; private set; }

	public string nick { get; private set; }

	// The next fight: set by the enter and result screens, read by the game modes.
	public GameModeType mode;
	public int selectStage;
	public int stage;
	public int stagelv;
	public StageRepeatType stageRepeatType;

	public int battleEnter { get; private set; }
	public int addRankScore { get; private set; }
	public int towerEnter { get; private set; }
	public int infinityEnter { get; private set; }
	int eventEnter;

	public int tower { get; private set; }
	public int towerFailed { get; private set; }

	public List<RankingListInfo> winningList { get; private set; }
	public RankingListInfo pvpNpc { get; private set; }

	// Set by the chat when it joins the public channel.
	public bool isJoinChannel;

	/// <summary>The scene the loading scene goes to next.</summary>
	public string loadScene { get; private set; }

	float dragonDamage;
	DateTime battleEnterTime;
	Action checkRankScore;

	public int dragonScore { get { return Convert.ToInt32(dragonDamage); } }
	public int legendScore { get; private set; }

	void Awake()
	{
		DontDestroyOnLoad(this);
		nick = string.Empty;
		loadScene = string.Empty;
		Read();
	}

	/// <summary>
	/// Reads the saved values back; Main calls it once the first-run wipe is done, and again after
	/// the cloud rows are copied into PlayerPrefs.
	/// </summary>
	public void Init(bool isLoading = true)
	{
		Read();

		if (isLoading)
			SingletonMonoBehaviour<Main>.Instance.Loaded();
	}

	void Read()
	{
		gold = ReadMoney("GOLD");
		dia = ReadMoney("DIA");
		tiket = ReadMoney("TIKET");
		reinforcement = ReadMoney("REINFORCEMENT");
		dragonPoint = ReadMoney("DRAGON_POINT");

		nick = PlayerPrefs.GetString("NICK", nick);

		battleEnter = PlayerPrefs.GetInt("BATTLE_ENTER", MAX_BATTLE_ENTER);
		battleEnterTime = new DateTime(long.Parse(PlayerPrefs.GetString("BATTLE_ENTER_TIME", DateTime.Now.Ticks.ToString())));
		towerEnter = PlayerPrefs.GetInt("TOWER_ENTER", MAX_TOWER_ENTER);
		infinityEnter = PlayerPrefs.GetInt("INFINITY_ENTER", MAX_INFINITY_ENTER);
		eventEnter = PlayerPrefs.GetInt("EVENT_ENTER", MAX_EVENT_ENTER);

		tower = PlayerPrefs.GetInt("TOWER");
		towerFailed = PlayerPrefs.GetInt("TOWER_FAILED");

		string list = PlayerPrefs.GetString("WINNING_LIST");
		winningList = string.IsNullOrEmpty(list) ? new List<RankingListInfo>() : JsonMapper.ToObject<List<RankingListInfo>>(list);

		ChargeBattleEnter();
	}

	void Update()
	{
		ChargeBattleEnter();
	}

	BigInteger ReadMoney(string key)
	{
		return BigInteger.Parse(PlayerPrefs.GetString(key, "0"));
	}

	/// <summary>
	/// Saves an amount with a check value made from it and the device, so an amount edited in the
	/// saved preferences no longer matches its check (CheckGoldHack).
	/// </summary>
	void SaveMoney(string key, BigInteger v)
	{
		PlayerPrefs.SetString(key, v.ToString());
		PlayerPrefs.SetString(key + "_CHECK", MoneyCheck(key, v.ToString()));
		PlayerPrefs.Save();
	}

	string MoneyCheck(string key, string v)
	{
		using (MD5 md5 = MD5.Create())
		{
			byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(key + v + SystemInfo.deviceUniqueIdentifier));
			return BitConverter.ToString(hash).Replace("-", string.Empty);
		}
	}

	/// <summary>
	/// True when a saved amount is negative or does not match the check it was saved with; the
	/// server is then not sent the amounts (UpdateDB).
	/// </summary>
	public bool CheckGoldHack()
	{
		foreach (string key in new string[] { "GOLD", "DIA", "TIKET", "REINFORCEMENT", "DRAGON_POINT" })
		{
			if (!PlayerPrefs.HasKey(key))
				continue;

			string v = PlayerPrefs.GetString(key);
			BigInteger amount;
			if (!BigInteger.TryParse(v, out amount) || amount < 0)
				return true;
			if (PlayerPrefs.GetString(key + "_CHECK") != MoneyCheck(key, v))
				return true;
		}

		return false;
	}

	public void AddGold(BigInteger add)
	{
		gold += add;
		SaveMoney("GOLD", gold);
		Array.ForEach(Resources.FindObjectsOfTypeAll<GoldUI>(), u => u.UpdateGold());
	}

	public void AddDia(BigInteger add)
	{
		dia += add;
		SaveMoney("DIA", dia);
		Array.ForEach(Resources.FindObjectsOfTypeAll<GoldUI>(), u => u.UpdateDia());
	}

	public void AddTiket(BigInteger add)
	{
		tiket += add;
		SaveMoney("TIKET", tiket);
		Array.ForEach(Resources.FindObjectsOfTypeAll<GoldUI>(), u => u.UpdateTiket());
	}

	public void AddReinforcement(BigInteger add)
	{
		reinforcement += add;
		SaveMoney("REINFORCEMENT", reinforcement);
		Array.ForEach(Resources.FindObjectsOfTypeAll<GoldUI>(), u => u.UpdateReinforcement());
	}

	public void AddDragonPoint(BigInteger add)
	{
		dragonPoint += add;
		SaveMoney("DRAGON_POINT", dragonPoint);
		Array.ForEach(Resources.FindObjectsOfTypeAll<GoldUI>(), u => u.UpdateDragonPoint());
	}

	public void SetNick(string _nick)
	{
		nick = _nick;
	}

	public void SetStage(int _stage)
	{
		stage = _stage;
	}

	/// <summary>
	/// Names the scene the loading scene goes to. Leaving a scene also ends its fight's score, drops
	/// the listeners its screens added and forgets the chosen opponent (the screens that choose one
	/// store it after asking for the scene).
	/// </summary>
	public void SetLoad(string scene)
	{
		loadScene = scene;
		dragonDamage = 0;
		legendScore = 0;
		checkRankScore = null;
		pvpNpc = null;
	}

	/// <summary>
	/// One PvP entry is used with no argument; the ad charge adds 10. Going below the maximum
	/// starts the 5-minute charge.
	/// </summary>
	public void AddBattleEnter(int add = -1)
	{
		if (battleEnter >= MAX_BATTLE_ENTER && battleEnter + add < MAX_BATTLE_ENTER)
		{
			battleEnterTime = DateTime.Now;
			PlayerPrefs.SetString("BATTLE_ENTER_TIME", battleEnterTime.Ticks.ToString());
		}

		battleEnter += add;
		PlayerPrefs.SetInt("BATTLE_ENTER", battleEnter);
		PlayerPrefs.Save();
		BattleEnterChanged();
	}

	void ChargeBattleEnter()
	{
		if (battleEnter >= MAX_BATTLE_ENTER)
			return;

		int count = (int)((DateTime.Now - battleEnterTime).TotalMinutes / BATTLE_ENTER_MINUTES);
		if (count <= 0)
			return;

		battleEnter = Math.Min(MAX_BATTLE_ENTER, battleEnter + count);
		battleEnterTime = battleEnterTime.AddMinutes(count * BATTLE_ENTER_MINUTES);
		PlayerPrefs.SetInt("BATTLE_ENTER", battleEnter);
		PlayerPrefs.SetString("BATTLE_ENTER_TIME", battleEnterTime.Ticks.ToString());
		PlayerPrefs.Save();
		BattleEnterChanged();
	}

	void BattleEnterChanged()
	{
		Array.ForEach(Resources.FindObjectsOfTypeAll<GoldUI>(), u => u.UpdateBattleEnter());
		if (checkRankScore != null)
			checkRankScore();
	}

	/// <summary>
	/// Registers a screen's refresh, called whenever the PvP entries or the bonus score change.
	/// </summary>
	public void AddCheckRankScore(Action func)
	{
		checkRankScore += func;
	}

	/// <summary>One tower key is used with no argument; rewards add keys.</summary>
	public void AddTowerEnter(int add = -1)
	{
		towerEnter += add;
		PlayerPrefs.SetInt("TOWER_ENTER", towerEnter);
		PlayerPrefs.Save();
	}

	public void AddInfinityEnter(int add)
	{
		infinityEnter += add;
		PlayerPrefs.SetInt("INFINITY_ENTER", infinityEnter);
		PlayerPrefs.Save();
	}

	/// <summary>The event timer resets left today.</summary>
	public int GetCurrEventEnter()
	{
		return eventEnter;
	}

	public void UseEventEnter()
	{
		eventEnter--;
		PlayerPrefs.SetInt("EVENT_ENTER", eventEnter);
		PlayerPrefs.Save();
	}

	/// <summary>The floor is cleared: the next floor opens and its weakening starts from 0.</summary>
	public void TowerClear()
	{
		tower++;
		towerFailed = 0;
		SaveTower();
	}

	public void TowerFailed()
	{
		towerFailed = Math.Min(towerFailed + 1, MAX_TOWER_FAILED);
		SaveTower();
	}

	/// <summary>Bought with dragon points: the climb starts again from the first floor.</summary>
	public void TowerReset()
	{
		tower = 0;
		towerFailed = 0;
		SaveTower();
	}

	void SaveTower()
	{
		PlayerPrefs.SetInt("TOWER", tower);
		PlayerPrefs.SetInt("TOWER_FAILED", towerFailed);
		PlayerPrefs.Save();
	}

	/// <summary>Keeps the five drawn opponents until the streak is fought, across restarts too.</summary>
	public void SetWinningList(List<RankingListInfo> list)
	{
		winningList = new List<RankingListInfo>(list);
		PlayerPrefs.SetString("WINNING_LIST", JsonMapper.ToJson(winningList));
		PlayerPrefs.Save();
	}

	public void ClearWinningList()
	{
		winningList.Clear();
		PlayerPrefs.DeleteKey("WINNING_LIST");
		PlayerPrefs.Save();
	}

	/// <summary>The opponent chosen for PvP or the legend boss.</summary>
	public void SetPvpNpc(RankingListInfo info)
	{
		pvpNpc = info;
	}

	public void AddDragonScore(float att)
	{
		dragonDamage += att;
	}

	public void AddLegendScore(int att)
	{
		legendScore += att;
	}

	public void ActiveAudio(bool isOn)
	{
		PlayerPrefs.SetInt("AUDIO_ON", isOn ? 1 : 0);
		PlayerPrefs.Save();
	}

	public bool IsAudioOn()
	{
		return PlayerPrefs.GetInt("AUDIO_ON", 1) == 1;
	}

	/// <summary>
	/// The day's allowances come back with the ranking reward (RankRewardUI): tower keys, infinity
	/// tries, event timer resets and each daily exchange's uses.
	/// </summary>
	public void DailyReset()
	{
		towerEnter = MAX_TOWER_ENTER;
		infinityEnter = MAX_INFINITY_ENTER;
		eventEnter = MAX_EVENT_ENTER;
		PlayerPrefs.SetInt("TOWER_ENTER", towerEnter);
		PlayerPrefs.SetInt("INFINITY_ENTER", infinityEnter);
		PlayerPrefs.SetInt("EVENT_ENTER", eventEnter);

		foreach (ShopDailyGoldExScript script in Singleton<ScriptMgr>.Instance.ShopDailyGoldExScript)
			PlayerPrefs.SetInt(script.str, script.count);

		PlayerPrefs.Save();
	}

	/// <summary>
	/// Marks each collection whose every entry is owned (the COLLECTION key InvenMgr writes for an
	/// item at a level and awakening) as complete, the key Player and UpdateDB read.
	/// </summary>
	public void CheckCollection()
	{
		List<CollectionScript> list = Singleton<ScriptMgr>.Instance.collectionScript;
		for (int i = 0; i < list.Count; i++)
		{
			bool complete = list[i].list.TrueForAll(c => PlayerPrefs.GetString("COLLECTION" + (int)c.parts + (int)c.rating + c.index + c.lv + c.awakening) == "COMPLETE");
			if (complete)
				PlayerPrefs.SetString("COLLECTION_COMPLETE" + i, "COMPLETE");
		}

		PlayerPrefs.Save();
	}
}
