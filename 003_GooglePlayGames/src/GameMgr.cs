using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a fight scene: loads the tables the mode needs, spawns the player, makes the game mode that
/// GameOption.mode names and hands it the fight. It keeps both sides, starts and stops them
/// together and tells the mode when a whole side has died.
/// </summary>
public class GameMgr : SingletonMonoBehaviour<GameMgr>
{
	public List<BaseCharacter> playerlist = new List<BaseCharacter>();
	public List<BaseCharacter> npclist = new List<BaseCharacter>();

	public BaseGameMode gameMode;

	Player player;
	IngameInfo ingameInfo = new IngameInfo();

	void Awake()
	{
		ScriptMgr.Instance.GetBuffScript();

		switch (GameOption.Instance.mode)
		{
			case GameModeType.NORMAL:
				ScriptMgr.Instance.LoadIngame();
				ScriptMgr.Instance.LoadStage();
				break;
			case GameModeType.TOWER:
			case GameModeType.INFINITY:
				ScriptMgr.Instance.LoadIngame();
				ScriptMgr.Instance.GetTowerScript();
				break;
			case GameModeType.BOSS:
				ScriptMgr.Instance.LoadIngame();
				ScriptMgr.Instance.LoadBoss();
				break;
			case GameModeType.EVENT:
				ScriptMgr.Instance.LoadIngame();
				ScriptMgr.Instance.LoadEvent();
				break;
			case GameModeType.DRAGON:
				ScriptMgr.Instance.LoadDragon();
				break;
			case GameModeType.LEGEND_BOSS:
				ScriptMgr.Instance.LoadDragon();
				ScriptMgr.Instance.LoadLegendBoss();
				break;
			default:
				ScriptMgr.Instance.LoadIngame();
				break;
		}
	}

	/// <summary>
	/// Waits for Start so that the whole scene (StageMgr, IngameUI, UImgr) is there.
	/// </summary>
	void Start()
	{
		SpawnPlayer();

		switch (GameOption.Instance.mode)
		{
			case GameModeType.NORMAL: gameMode = gameObject.AddComponent<NormalGameMode>(); break;
			case GameModeType.TOWER: gameMode = gameObject.AddComponent<TowerGameMode>(); break;
			case GameModeType.PVP: gameMode = gameObject.AddComponent<PvPGameMode>(); break;
			case GameModeType.WINNING: gameMode = gameObject.AddComponent<WinningGameMode>(); break;
			case GameModeType.BOSS: gameMode = gameObject.AddComponent<BossGameMode>(); break;
			case GameModeType.DRAGON: gameMode = gameObject.AddComponent<DragonGameMode>(); break;
			case GameModeType.EVENT: gameMode = gameObject.AddComponent<EventGameMode>(); break;
			case GameModeType.INFINITY: gameMode = gameObject.AddComponent<InfinityGameMode>(); break;
			case GameModeType.LEGEND_BOSS: gameMode = gameObject.AddComponent<LegendBossGameMode>(); break;
			default:
				Debug.LogError("[GameMgr] No game mode for " + GameOption.Instance.mode);
				return;
		}

		gameMode.Init();
	}

	void SpawnPlayer()
	{
		GameObject obj = ObjectPoolMgr.Instance.GetChar();
		player = obj.GetComponent<Player>();
		player.position = StageMgr.Instance.playerPoint.position;
		player.Initialize();
		// Equipment and levels are in only now, so the hp is filled after them.
		player.SetHp(0);
		player.IngameInit();
		AddPlayer(player);
	}

	public void AddPlayer(BaseCharacter character)
	{
		playerlist.Add(character);
		character.SetHp(character.currHp);
	}

	public void AddNpc(BaseCharacter character)
	{
		npclist.Add(character);
		character.SetHp(character.currHp);
	}

	public BaseCharacter GetPlayer()
	{
		return player;
	}

	public IngameInfo GetIngameInfo()
	{
		return ingameInfo;
	}

	/// <summary>
	/// One more material picked up in this fight.
	/// </summary>
	public void AddMaterial()
	{
		ingameInfo.material++;
	}

	/// <summary>
	/// Both sides and every pet begin to fight.
	/// </summary>
	public void GameStart()
	{
		for (int i = 0; i < playerlist.Count; i++)
		{
			if (!playerlist[i].isDie)
			{
				playerlist[i].GameStart();
			}
		}

		for (int i = 0; i < npclist.Count; i++)
		{
			if (!npclist[i].isDie)
			{
				npclist[i].GameStart();
			}
		}

		List<Pet> pets = ObjectPoolMgr.Instance.GetPetList();
		for (int i = 0; i < pets.Count; i++)
		{
			pets[i].GameStart();
		}
	}

	/// <summary>
	/// A new round is set up: the players get ready, the pets stand.
	/// </summary>
	public void NextInit()
	{
		for (int i = 0; i < playerlist.Count; i++)
		{
			if (!playerlist[i].isDie)
			{
				playerlist[i].NextInit();
			}
		}

		List<Pet> pets = ObjectPoolMgr.Instance.GetPetList();
		for (int i = 0; i < pets.Count; i++)
		{
			pets[i].Next();
		}
	}

	/// <summary>
	/// The mode moves on to its next round after the fallen enemies have lain a while.
	/// </summary>
	public void Next()
	{
		Invoke("NextRound", 1.5f);
	}

	void NextRound()
	{
		List<BaseCharacter> list = new List<BaseCharacter>(npclist);
		npclist.Clear();
		for (int i = 0; i < list.Count; i++)
		{
			list[i].ReleaseObject();
		}

		gameMode.NextInit();
	}

	public void NpcDie(BaseCharacter npc)
	{
		if (npclist.Exists(n => !n.isDie))
		{
			return;
		}

		EndBattle();
		gameMode.NpcDie(npc);
	}

	public void PlayerDie(BaseCharacter character)
	{
		if (playerlist.Exists(p => !p.isDie))
		{
			return;
		}

		EndBattle();

		List<Pet> pets = ObjectPoolMgr.Instance.GetPetList();
		for (int i = 0; i < pets.Count; i++)
		{
			pets[i].PlayerDie();
		}

		gameMode.PlayerDie(character);
	}

	/// <summary>
	/// The fight stops here: leaving it, or its result. Nothing the mode had waiting runs any more.
	/// </summary>
	public void GameEnd()
	{
		CancelInvoke();
		EndBattle();
		if (gameMode != null)
		{
			gameMode.CancelInvoke();
		}
	}

	/// <summary>
	/// Nobody attacks, no buff keeps ticking on the living, the pets stand.
	/// </summary>
	void EndBattle()
	{
		List<BaseCharacter> list = new List<BaseCharacter>(playerlist);
		list.AddRange(npclist);
		for (int i = 0; i < list.Count; i++)
		{
			list[i].StopBattle();
			if (!list[i].isDie)
			{
				list[i].ClearBuff();
			}
		}

		List<Pet> pets = ObjectPoolMgr.Instance.GetPetList();
		for (int i = 0; i < pets.Count; i++)
		{
			pets[i].GameEnd();
		}
	}
}
