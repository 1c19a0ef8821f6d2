/*
 * Drives the stage flow end to end through the game's own buttons: picking an area and stage in
 * the lobby, fighting in the "ingame" scene, and what the clear, defeat, ticket, pause and
 * level-up panels do afterwards. The private helpers build on each other. PickStage opens the
 * enter panel, Fight enters and waits for the scene, Cleared waits for the clear panel's exit
 * button, and ToLobby leaves through that button. Progress is seeded by writing
 * STAGE_CLEARSELECT{area}STAGE{index} keys as "CLEAR" in PlayerPrefs; as the tests use them, a
 * cleared index opens the one after it. Strong makes fights that must be won certain.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>Issue 5: the stage menu in the lobby, the fight in the "ingame" scene, its clear and defeat
/// panels, tickets, pause, and the level reward.</summary>
public class StageTests
{
	/// <summary>
	/// True while an object of type T can be found; the tests use it both to wait for a panel to
	/// appear and to check that one has closed.
	/// </summary>
	static bool Open<T>() where T : MonoBehaviour
	{
		return UnityEngine.Object.FindObjectOfType<T>() != null;
	}

	static string Ex()
	{
		// Empty unless an ExTextUI is present, so a message check fails when no message was shown;
		// otherwise it returns the whole shown screen text, which callers search for the message.
		return UnityEngine.Object.FindObjectOfType<ExTextUI>() == null ? "" : Host.Show();
	}

	/// <summary>From the lobby: the stage menu, the area, the stage, its enter panel.</summary>
	static void PickStage(int area, int stage)
	{
		Click("Canvas/Stage");
		Click("Canvas/StageMgrUI/Area" + area);
		// Stage buttons are addressed by index from zero, while the enter panel counts from one:
		// StageUI#0 shows as STAGE 1.
		Click("StageUI#" + stage + ".btn");
	}

	static void Fight(int area, int stage)
	{
		PickStage(area, stage);
		Click("StageEnterUI.enterbtn");
		// Entering loads another scene, so the helper blocks until the active scene has switched
		// before any test looks for fight objects.
		Until(() => Engine.activeScene == "ingame");
	}

	static void Cleared()
	{
		// Waiting for the exit button as well as the panel means the clicks that follow, on exit,
		// restart or next, find those buttons shown.
		Until(() => Open<StageClearUI>() && UnityEngine.Object.FindObjectOfType<StageClearUI>().exit.gameObject.activeSelf);
	}

	/// <summary>A weapon that wins any fight, for the tests of what comes after one.</summary>
	static void Strong()
	{
		// The equip value for slot 0 is written first, then Init(false) rebuilds the inventory, so
		// the raised value is in place when the next fight starts.
		PlayerPrefs.SetFloat("EQUIP_VALUE0", 100000);
		InvenMgr.Instance.Init(false);
	}

	static void ToLobby()
	{
		Click("StageClearUI.exit");
		// Back in the main scene, the lobby's own checks (top bar, level-up panel) can run.
		Until(() => Engine.activeScene == "main");
	}

	[Fact]
	public void PickAnAreaAndAStage()
	{
		Play.Lobby();
		Click("Canvas/Stage");
		// A new player has only area 0 open; area 1 stays unpressable until area 0's last stage is
		// cleared, as TheLastStageOpensTheNextArea shows.
		Assert.Contains("can't be pressed", Host.Run("click Canvas/StageMgrUI/Area1"));
		Click("Canvas/StageMgrUI/Area0");
		Assert.Contains("Canvas/StageMgrUI/nameStr: 고요한 초원", Host.Show());
		// Stage index 1 stays locked until index 0 is cleared.
		Assert.Contains("can't be pressed", Host.Run("click StageUI#1.btn"));
		Click("StageUI#0.btn");
		Assert.Contains("Canvas/StageEnterUI/stageStr: STAGE 1", Host.Show());
		Assert.Contains("획득 경험치 : 30", Host.Show());
		Click("Canvas/StageEnterUI/Close");
		Assert.DoesNotContain("Canvas/StageEnterUI/stageStr", Host.Show());
		Click("StageUI#0.btn");

		// An uncleared stage keeps its difficulty.
		Click("StageLvUI.right");
		Assert.Contains("스테이지를 클리어해야 합니다!", Ex());
		Assert.Equal("1", UnityEngine.Object.FindObjectOfType<StageLvUI>().lvStr.text);

		Click("StageEnterUI.enterbtn");
		Until(() => Engine.activeScene == "ingame");
		// Entering area 0's first stage leaves mode NORMAL, stage 0 and difficulty 1 on the shared
		// GameOption.
		Assert.Equal(GameModeType.NORMAL, GameOption.Instance.mode);
		Assert.Equal(0, GameOption.Instance.stage);
		Assert.Equal(1, GameOption.Instance.stagelv);
	}

	[Fact]
	public void AStageIsFoughtToAClear()
	{
		Play.Lobby();
		Fight(0, 0);
		// The wait gives the round title time to appear; the first stage has a single round.
		Host.Run("wait 2.5");
		Assert.Contains("StageMgr/titleStr: ROUND 1/1", Host.Show());
		Npc npc = UnityEngine.Object.FindObjectOfType<Npc>();
		// The clear is checked only after the one enemy dies and the player is still alive.
		Until(() => npc.isDie);
		Assert.False(GameMgr.Instance.GetPlayer().isDie);
		Cleared();
		// Clearing writes the same key the other tests set by hand to open later stages.
		Assert.Equal("CLEAR", PlayerPrefs.GetString("STAGE_CLEARSELECT0STAGE0"));
	}

	[Fact]
	public void AnEquippedPetsBuffTakesEffectInTheFight()
	{
		Play.Lobby();
		// The pet is upgraded once before it is equipped; the fight then has five seconds to show
		// an attack buff on the player.
		InvenMgr.Instance.UpgradePet(0);
		InvenMgr.Instance.SetPet(0);
		Fight(0, 0);
		Until(() => GameMgr.Instance.GetPlayer().GetComponent<BuffMgr>().IsActive(BuffType.ATT), 5);
	}

	[Fact]
	public void AClearGivesRewardsAndExpAndOpensTheNextStage()
	{
		Play.Lobby();
		Fight(0, 0);
		Cleared();
		string shown = Host.Show();
		Assert.Contains("Canvas/stageClearUI/stageStr: STAGE 1", shown);
		Assert.Contains("Canvas/stageClearUI/Reward0/countStr: x", shown);
		// Stage 1's 30 exp fills 48.4% of level 1; TheHardestDifficultyShowsItsBonus checks the
		// raised figure against this.
		Assert.Contains("Canvas/LvMgrUI/expStr: 48.4%", shown);

		ToLobby();
		shown = Host.Show();
		// The gold line, including the newline after the figure, must not read exactly 0. Which
		// reward drops varies, so the next check accepts a gain in any one kind.
		Assert.DoesNotContain("Canvas/TopBar/Gold: 0\n", shown);
		Assert.True(GameOption.Instance.gold > 0 || GameOption.Instance.dia > 0 || GameOption.Instance.reinforcement > 0
			|| GameOption.Instance.tiket > 0 || PlayerPrefs.HasKey("MAT0"));
		// Stage index 1 opens its enter panel only because index 0 was just cleared.
		PickStage(0, 1);
		Assert.Contains("Canvas/StageEnterUI/stageStr: STAGE 2", Host.Show());
	}

	[Fact]
	public void TheLastStageOpensTheNextArea()
	{
		Play.Lobby();
		// Marking index 3 cleared opens index 4, the area's last stage, without fighting the ones
		// before it.
		PlayerPrefs.SetString("STAGE_CLEARSELECT0STAGE3", "CLEAR");
		Strong();
		Fight(0, 4);
		Cleared();
		// The last stage has no next button; its clear opens area 1 instead.
		Assert.False(UnityEngine.Object.FindObjectOfType<StageClearUI>().next.gameObject.activeSelf);
		ToLobby();
		Click("Canvas/Stage");
		Click("Canvas/StageMgrUI/Area1");
		Assert.Contains("Canvas/StageMgrUI/nameStr: 바람의 언덕", Host.Show());
	}

	[Fact]
	public void AfterAClearRestartNextAndExit()
	{
		Play.Lobby();
		Fight(0, 0);
		Cleared();
		// Restart plays the same stage again; the wait needs both the ingame scene and the clear
		// panel gone.
		Click("StageClearUI.restart");
		Until(() => Engine.activeScene == "ingame" && !Open<StageClearUI>());
		Assert.Equal(0, GameOption.Instance.stage);
		Cleared();

		Click("StageClearUI.next");
		Until(() => Engine.activeScene == "ingame" && !Open<StageClearUI>());
		Assert.Equal(1, GameOption.Instance.stage);
		// Next moves on to stage index 1 at difficulty 2, which has two rounds.
		Assert.Equal(2, GameOption.Instance.stagelv);
		Assert.Contains("StageMgr/titleStr: ROUND 1/2", Host.Show());
		Cleared();
		Assert.Contains("Canvas/stageClearUI/stageStr: STAGE 2", Host.Show());

		ToLobby();
		// Leaving the stage resets the repeat mode to NONE.
		Assert.Equal(StageRepeatType.NONE, GameOption.Instance.stageRepeatType);
	}

	[Fact]
	public void AutoRepeatGoesOnByItselfUntilSwitchedOff()
	{
		Play.Lobby();
		Fight(0, 0);
		Cleared();
		// The repeat toggle sets CURR at once; the restart click then begins the first repeated
		// run.
		Click("StageClearUI.repeat");
		Assert.Equal(StageRepeatType.CURR, GameOption.Instance.stageRepeatType);
		Click("StageClearUI.restart");
		Until(() => !Open<StageClearUI>());
		Cleared();
		// The next clear starts the stage again by itself.
		Until(() => !Open<StageClearUI>());
		// Still stage 0: CURR repeats the same stage rather than advancing.
		Assert.Equal(0, GameOption.Instance.stage);
		Cleared();

		// Switched off, the clear panel stays.
		Click("StageClearUI.repeat");
		Assert.Equal(StageRepeatType.NONE, GameOption.Instance.stageRepeatType);
		// Five seconds gives an automatic restart time to close the panel, had the repeat still
		// been on.
		Host.Run("wait 5");
		Assert.True(Open<StageClearUI>());
	}

	[Fact]
	public void AutoRepeatNextGoesToTheNextStageAtItsDifficulty()
	{
		Play.Lobby();
		PlayerPrefs.SetString("STAGE_CLEARSELECT0STAGE1", "CLEAR");
		Fight(0, 2);
		Cleared();
		Click("StageClearUI.repeatNext");
		// With repeatNext on, restart goes on to the next stage rather than the same one: from
		// index 2 to index 3.
		Click("StageClearUI.restart");
		Until(() => Engine.activeScene == "ingame" && !Open<StageClearUI>());
		// Stage 3 cleared: on to stage 4, at the number of rounds stage 4 has.
		Assert.Equal(3, GameOption.Instance.stage);
		// The difficulty follows the stage index: index 3 plays at level 3.
		Assert.Equal(3, GameOption.Instance.stagelv);
		Assert.Contains("StageMgr/titleStr: ROUND 1/3", Host.Show());
	}

	[Fact]
	public void AutoRepeatNextStopsAtTheLastStage()
	{
		Play.Lobby();
		PlayerPrefs.SetString("STAGE_CLEARSELECT0STAGE2", "CLEAR");
		// Strong makes sure the last stage, index 4, is won as well.
		Strong();
		Fight(0, 3);
		Cleared();
		Click("StageClearUI.repeatNext");
		Click("StageClearUI.restart");
		Until(() => Engine.activeScene == "ingame" && !Open<StageClearUI>());
		Assert.Equal(4, GameOption.Instance.stage);
		Cleared();
		// No stage after the last one: the panel stays, and restart plays the last stage again.
		Host.Run("wait 5");
		Assert.True(Open<StageClearUI>());
		// With no next stage, restart plays index 4 again.
		Click("StageClearUI.restart");
		Until(() => Engine.activeScene == "ingame" && !Open<StageClearUI>());
		Assert.Equal(4, GameOption.Instance.stage);
	}

	[Fact]
	public void TheHardestDifficultyShowsItsBonus()
	{
		Play.Lobby();
		PlayerPrefs.SetString("STAGE_CLEARSELECT0STAGE0", "CLEAR");
		PickStage(0, 0);
		// Three presses from difficulty 1 still show 3, so the level stops at its top value.
		Click("StageLvUI.right");
		Click("StageLvUI.right");
		Click("StageLvUI.right");
		Assert.Equal("3", UnityEngine.Object.FindObjectOfType<StageLvUI>().lvStr.text);
		Click("StageEnterUI.enterbtn");
		Until(() => Engine.activeScene == "ingame");
		Cleared();
		// The bonus object on the clear panel is shown at this difficulty. The exp becomes 30 ×
		// 1.5 = 45, so the bar reads 48.4% × 1.5 = 72.6%.
		Assert.True(UnityEngine.Object.FindObjectOfType<StageClearUI>().addObj.activeSelf);
		// 30 exp and half again.
		Assert.Contains("Canvas/LvMgrUI/expStr: 72.6%", Host.Show());
	}

	[Fact]
	public void ATooStrongStageIsLost()
	{
		Play.Lobby();
		// The area 9 key with index -1 opens that area's first stage without clearing what comes
		// before it; its enemies are far beyond a new player.
		PlayerPrefs.SetString("STAGE_CLEARSELECT9STAGE-1", "CLEAR");
		Fight(9, 0);
		// The player is given up to 60 seconds to die.
		Until(() => Open<DefeatUI>(), 60);
		Assert.True(GameMgr.Instance.GetPlayer().isDie);
		// A defeat writes no clear key.
		Assert.NotEqual("CLEAR", PlayerPrefs.GetString("STAGE_CLEARSELECT9STAGE0"));
		Assert.False(Open<StageClearUI>());

		// Repeat after a defeat starts the same stage again, which is lost again.
		Click("DefeatUI.repeat");
		Until(() => Engine.activeScene == "ingame" && !Open<DefeatUI>());
		Until(() => Open<DefeatUI>(), 60);
		Click("DefeatUI.exit");
		Until(() => Engine.activeScene == "main");
	}

	[Fact]
	public void TheForestOpensOnceTheTombIsCleared()
	{
		Play.Lobby();
		Click("Canvas/Stage");
		Click("Canvas/StageMgrUI/Forest");
		Assert.Contains("[죽은 자들의 무덤]을 클리어해야합니다!", Ex());
		Assert.False(Open<StageForestMgrUI>());

		// The area 10 key with index -1 is the clear the forest button checks before it opens the
		// forest menu.
		PlayerPrefs.SetString("STAGE_CLEARSELECT10STAGE-1", "CLEAR");
		Click("Canvas/StageMgrUI/Forest");
		Assert.True(Open<StageForestMgrUI>());
		Click("StageUI#0.btn");
		Assert.Contains("Canvas/StageForestEnterUI/percentStr: 유물 조각 드랍확률 : 10%", Host.Show());
		Strong();
		Click("StageForestEnterUI.enterbtn");
		Until(() => Engine.activeScene == "ingame");
		// The forest is entered as selectStage 10 at difficulty 2 and fought over two rounds.
		Assert.Equal(10, GameOption.Instance.selectStage);
		Assert.Equal(2, GameOption.Instance.stagelv);
		Assert.Contains("StageMgr/titleStr: ROUND 1/2", Host.Show());
		Cleared();
		Assert.Contains("Canvas/stageClearUI/selectStr: 고대의 숲", Host.Show());
		Assert.True(GameOption.Instance.gold >= 100);
		Assert.Equal("CLEAR", PlayerPrefs.GetString("STAGE_CLEARSELECT10STAGE0"));
	}

	[Fact]
	public void ACleardStageIsClearedAtOnceWithTickets()
	{
		Play.Lobby();
		PlayerPrefs.SetString("STAGE_CLEARSELECT0STAGE0", "CLEAR");
		GameOption.Instance.AddTiket(20);
		PickStage(0, 0);
		// The first ticket panel is closed unused, to check that it opens again afterwards.
		Click("StageEnterUI.tiketbtn");
		Click("Canvas/tiketUI/Close");
		Assert.False(Open<TiketUseUI>());
		Click("StageUI#0.btn");
		Click("StageEnterUI.tiketbtn");
		// Setting the count returns an empty reply when the value is accepted.
		Assert.Equal("", Host.Run("set Canvas/tiketUI/count0 20"));
		Click("TiketUseUI.btn");
		Cleared();
		// All twenty are spent; what is left came with the rewards (a ticket drop, the level reward).
		Assert.True(GameOption.Instance.tiket < 20);
		Assert.Contains("Canvas/stageClearUI/stageStr: STAGE 1", Host.Show());
		Assert.True(UnityEngine.Object.FindObjectOfType<StageClearUI>().addObj.activeSelf);
		// A ticket clear gives the same exp as a fought one, so the level rises past 1.
		Assert.True(LvMgr.Instance.lv > 1);
	}

	[Fact]
	public void TooFewTicketsAreRefused()
	{
		Play.Lobby();
		PlayerPrefs.SetString("STAGE_CLEARSELECT0STAGE0", "CLEAR");
		GameOption.Instance.AddTiket(1);
		PickStage(0, 0);
		Click("StageEnterUI.tiketbtn");
		// Two tickets are asked for with only one held; the clear is refused and the count stays
		// at 1.
		Host.Run("set Canvas/tiketUI/count0 2");
		Click("TiketUseUI.btn");
		Assert.Contains("토벌권이 부족합니다", Ex());
		Assert.Equal(1, (int)GameOption.Instance.tiket);
		Assert.False(Open<StageClearUI>());
	}

	[Fact]
	public void TicketsNeedAClearedStageBelowTheUndeadAreas()
	{
		Play.Lobby();
		GameOption.Instance.AddTiket(5);
		PickStage(0, 0);
		// An uncleared stage refuses tickets outright, before the count panel can open.
		Click("StageEnterUI.tiketbtn");
		Assert.Contains("스테이지를 클리어해야 합니다!", Ex());
		Assert.False(Open<TiketUseUI>());
	}

	[Fact]
	public void PauseStopsTheFightAndExitLeavesIt()
	{
		Play.Lobby();
		Fight(0, 0);
		Host.Run("wait 3");
		Click("Canvas/Pause");
		// Pause sets timeScale to 0, so the NPC's hp must stay the same over two seconds of
		// waiting.
		Assert.Equal(0f, Time.timeScale);
		Npc npc = UnityEngine.Object.FindObjectOfType<Npc>();
		float hp = npc.currHp;
		Host.Run("wait 2");
		Assert.Equal(hp, npc.currHp);
		Click("PauseUI.resume");
		Assert.Equal(1f, Time.timeScale);

		Click("Canvas/Pause");
		Click("PauseUI.exit");
		Until(() => Engine.activeScene == "main");
		// Leaving from pause restores timeScale to 1; otherwise the lobby would stay frozen.
		Assert.Equal(1f, Time.timeScale);
		// Exiting mid-fight records no clear.
		Assert.NotEqual("CLEAR", PlayerPrefs.GetString("STAGE_CLEARSELECT0STAGE0"));
	}

	[Fact]
	public void ALevelUpGivesItsRewardTwiceWithAnAd()
	{
		Play.Lobby();
		Fight(0, 0);
		Cleared();
		Click("StageClearUI.next");
		// Clearing stages 1 and 2 gives enough exp for level 2.
		Until(() => !Open<StageClearUI>());
		Cleared();
		Assert.Equal(2, LvMgr.Instance.lv);
		ToLobby();
		Assert.True(Open<LvUpUI>());
		Assert.Contains("Canvas/lvUpUI/Gold: x500", Host.Show());
		System.Numerics.BigInteger gold = GameOption.Instance.gold;
		Click("LvUpUI.adbtn");
		// Watching the ad gives the 500 gold again, and the panel then shows the doubled x1000.
		Assert.Equal(gold + 500, GameOption.Instance.gold);
		Assert.Contains("Canvas/lvUpUI/Gold: x1000", Host.Show());
	}
}
