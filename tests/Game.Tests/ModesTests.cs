/*
 * Drives the game the way a player does: each test starts a new game in the lobby (Play.Lobby, the
 * local Lobby, or Play.Lobby inside OnNewServer), taps through menus with Click, and uses Until to
 * run game time until a scene loads or a result panel opens. Results are then read back from
 * shared singletons such as GameOption.Instance and UImgr.Instance, and from PlayerPrefs and UI
 * text. Strong edits the InvenMgr state of the game the lobby call has just started, so it must
 * come after that call. Battles run with no input from the test, and the Until limits of 20 to 130
 * seconds bound how long each may take.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// The boss, dragon raid, event, infinity and legend boss modes, entered from the lobby.
/// </summary>
public class ModesTests
{
	/// <summary>A player well equipped: a weapon and a helmet of high value.</summary>
	static void Strong()
	{
		// Raises only the value field of equips[0] and equips[1]; nothing else about the equipment
		// changes.
		InvenMgr.Instance.equips[0].value = 3000;
		InvenMgr.Instance.equips[1].value = 50000;
	}

	/// <summary>A new player in the lobby whose nickname the server holds, as choosing it stores it.</summary>
	static void Lobby(string nick)
	{
		// Play.Lobby gives the player a new PLAYER_ID; the form then posts that player's id, as
		// GSGSLoginMgr.Instance.GetNameGPGS returns it, together with the nick to the checkNick
		// endpoint.
		Play.Lobby(nick);
		WWWForm form = new WWWForm();
		form.AddField("id", GSGSLoginMgr.Instance.GetNameGPGS());
		form.AddField("nick", nick);
		// The reply must contain isalready 0, meaning the nick was free; a nick already stored
		// fails the test, which is why callers add a random four-character suffix.
		Assert.Contains("\"isalready\":0", new WWW("http://gameserver.example/item/checkNick.php", form).text);
	}

	static T Find<T>(string path)
	{
		return (T)Host.Find(path);
	}

	/// <summary>
	/// activeInHierarchy is false when the object or any parent is inactive, unlike the activeSelf
	/// checks used elsewhere.
	/// </summary>
	static bool Shown(string path)
	{
		return ((Component)Host.Find(path)).gameObject.activeInHierarchy;
	}

	[Fact]
	public void ClearingTheFirstBossPaysItsDiamondsAndOpensTheSecond()
	{
		Play.Lobby();
		Strong();
		Click("Canvas/BossMenu");
		Host.Run("wait 0.5");
		// Until the first boss is cleared, the second boss's button can't be pressed; the host
		// answers with that refusal instead of an empty string, so Host.Run is used here rather
		// than Click.
		Assert.Equal("the button BossUI#1.btn can't be pressed now\n", Host.Run("click BossUI#1.btn"));

		Click("BossUI.btn");
		Until(() => Engine.activeScene == "boss", 5);
		Until(() => UImgr.Instance.bossResultUI.gameObject.activeSelf, 20);
		// The first clear pays 10 diamonds, and the balance equals that reward, so the new player
		// starts with none.
		Assert.Equal("x10", UImgr.Instance.bossResultUI.diaStr.text);
		Assert.Equal(10, (int)GameOption.Instance.dia);

		Click("BossResultUI.exit");
		Until(() => Engine.activeScene == "main", 5);
		Click("Canvas/BossMenu");
		Host.Run("wait 0.5");
		// After the clear the same button can be pressed, and the boss scene then shows the second
		// boss's title.
		Click("BossUI#1.btn");
		Until(() => Engine.activeScene == "boss", 5);
		Host.Run("wait 0.5");
		Assert.Equal("얼음 여왕", StageMgr.Instance.titleStr.text);
	}

	[Fact]
	public void FinishingTheEasyDragonRaidOpensNormal()
	{
		Play.Lobby();
		Strong();
		Click("Canvas/DragonMenu");
		Host.Run("wait 0.5");
		// A new player has all five raid entries.
		Assert.Equal("도전횟수 5/5", Find<Text>("DragonEnterUI.enterStr").text);
		// Next moves to the normal difficulty; entering it before easy is cleared shows a refusal
		// message and the main scene stays loaded.
		Click("DragonEnterUI.next");
		Click("DragonEnterUI.btn");
		Assert.Equal("[쉬움] 난이도를 클리어해야 합니다", UImgr.Instance.exUI.str.text);
		Host.Run("wait 1");
		Assert.Equal("main", Engine.activeScene);

		Click("DragonEnterUI.prev");
		Click("DragonEnterUI.btn");
		Until(() => Engine.activeScene == "dragon", 5);
		Until(() => UImgr.Instance.dragonResultUI.gameObject.activeSelf, 70);
		int score = GameOption.Instance.dragonScore;
		Assert.True(score > 0);
		// The current score shows at once; the best score is read after half a second and, on a
		// first raid, equals it.
		Assert.Equal(score.ToString(), UImgr.Instance.dragonResultUI.currStr.text);
		Host.Run("wait 0.5");
		Assert.Equal(score.ToString(), UImgr.Instance.dragonResultUI.bestStr.text);

		Click("DragonResultUI.exit");
		Until(() => Engine.activeScene == "main", 5);
		Click("Canvas/DragonMenu");
		Host.Run("wait 0.5");
		// The finished raid spent one entry, and normal now opens: GameOption.stage records 1 for
		// it.
		Assert.Equal("도전횟수 4/5", Find<Text>("DragonEnterUI.enterStr").text);
		Click("DragonEnterUI.next");
		Click("DragonEnterUI.btn");
		Until(() => Engine.activeScene == "dragon", 5);
		Assert.Equal(1, GameOption.Instance.stage);
	}

	[Fact]
	public void TheDragonRankingListsTheScoreOfARaid()
	{
		string nick = "raider" + Guid.NewGuid().ToString("N").Substring(0, 4);
		Lobby(nick);
		Click("Canvas/DragonMenu");
		Host.Run("wait 0.5");
		Click("DragonEnterUI.btn");
		Until(() => Engine.activeScene == "dragon", 5);
		Until(() => UImgr.Instance.dragonResultUI.gameObject.activeSelf, 70);
		Host.Run("wait 0.5");
		string score = UImgr.Instance.dragonResultUI.currStr.text;
		Click("DragonResultUI.exit");
		Until(() => Engine.activeScene == "main", 5);

		Click("Canvas/DragonRankingMenu");
		Host.Run("wait 0.5");
		RankingUI mine = Find<RankingUI>("DragonRankingMgrUI.myRank");
		// The myRank row holds this player's nick and the raid score followed by the unit suffix.
		Assert.Equal(nick, mine.idStr.text);
		Assert.Equal(score + "점", mine.scoreStr.text);
	}

	[Fact]
	public void APlayerWithNoDragonScoreSeesTheRankingOfTheOthers()
	{
		Lobby("raider" + Guid.NewGuid().ToString("N").Substring(0, 4));
		Click("Canvas/DragonMenu");
		Host.Run("wait 0.5");
		Click("DragonEnterUI.btn");
		Until(() => Engine.activeScene == "dragon", 5);
		Until(() => UImgr.Instance.dragonResultUI.gameObject.activeSelf, 70);
		Host.Run("wait 0.5");

		// The second Lobby starts a new game with a new PLAYER_ID, so this nick has no raid score
		// while the first player's does.
		string nick = "new" + Guid.NewGuid().ToString("N").Substring(0, 4);
		Lobby(nick);
		Click("Canvas/DragonRankingMenu");
		Host.Run("wait 0.5");
		RankingUI mine = Find<RankingUI>("DragonRankingMgrUI.myRank");
		// At least one active row besides myRank shows a score, and no row names the new player.
		Assert.Contains(Resources.FindObjectsOfTypeAll<RankingUI>(), r => r != mine && r.gameObject.activeInHierarchy && r.scoreStr.text.EndsWith("점"));
		Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<RankingUI>(), r => r.idStr.text == nick);
	}

	[Fact]
	public void TheDragonRaidIsRefusedJustBeforeTheRankingIsComputed()
	{
		Play.Lobby();
		// The ranking time is set three minutes ahead, as HH:mm, which falls inside the window in
		// which entry is refused.
		Environment.SetEnvironmentVariable("GAME_SERVER_RANKING_TIME", DateTime.Now.AddMinutes(3).ToString("HH:mm"));
		try
		{
			Click("Canvas/DragonMenu");
			Host.Run("wait 0.5");
			Click("DragonEnterUI.btn");
			Host.Run("wait 0.5");
			Assert.Equal("랭킹 계산 5분전에는 입장할 수 없습니다!", UImgr.Instance.exUI.str.text);
			Host.Run("wait 1");
			Assert.Equal("main", Engine.activeScene);
		}
		finally
		{
			// The finally block clears the variable even when an assertion fails, so the entry
			// below and later tests see no ranking time.
			Environment.SetEnvironmentVariable("GAME_SERVER_RANKING_TIME", null);
		}
		Host.Run("click DragonEnterUI.btn");
		Until(() => Engine.activeScene == "dragon", 5);
	}

	[Fact]
	public void TheEventStageCountsThePocketsPickedUp()
	{
		Play.Lobby();
		Click("Canvas/eventEnterUI");
		Until(() => Engine.activeScene == "event", 5);
		Until(() => UImgr.Instance.eventResultUI.gameObject.activeSelf, 120);
		// The count is read from PlayerPrefs as a string under MAT26, with 0 when missing, and
		// must match both the in-game material count and the result panel's text.
		int pockets = int.Parse(PlayerPrefs.GetString("MAT26", "0"));
		Assert.Equal(pockets, GameMgr.Instance.GetIngameInfo().material);
		Assert.Equal("x" + pockets, UImgr.Instance.eventResultUI.countStr.text);

		Click("EventResultUI.exit");
		Until(() => Engine.activeScene == "main", 5);
		Host.Run("wait 0.5");
		// One run locks the event entry button until its cooldown ends.
		Assert.Equal("the button Canvas/eventEnterUI can't be pressed now\n", Host.Run("click Canvas/eventEnterUI"));
	}

	[Fact]
	public void TheEventCooldownIsResetOnlyWithEnoughDiamonds()
	{
		Play.Lobby();
		Click("Canvas/eventEnterUI");
		Until(() => Engine.activeScene == "event", 5);
		Until(() => UImgr.Instance.eventResultUI.gameObject.activeSelf, 120);
		Click("EventResultUI.exit");
		Until(() => Engine.activeScene == "main", 5);
		Host.Run("wait 0.5");

		Click("Canvas/EventResetMenu");
		Assert.Equal("초기화 횟수 3/3", Find<Text>("EventTimerResetUI.enterStr").text);
		// With no diamonds the reset does nothing: its button stays shown, GetCurrEventEnter stays
		// 3 and event entry stays locked.
		Click("EventTimerResetUI.btn");
		Host.Run("wait 0.5");
		Assert.True(Shown("EventTimerResetUI.btn"));
		Assert.Equal(3, GameOption.Instance.GetCurrEventEnter());
		Assert.Equal("the button Canvas/eventEnterUI can't be pressed now\n", Host.Run("click Canvas/eventEnterUI"));

		// Adding 1200 and ending with 200 means one reset costs 1000 from a zero balance; it also
		// lowers GetCurrEventEnter from 3 to 2 and unlocks entry.
		GameOption.Instance.AddDia(1200);
		Click("EventTimerResetUI.btn");
		Host.Run("wait 0.5");
		Assert.Equal("시간이 초기화되었습니다!", UImgr.Instance.exUI.str.text);
		Assert.Equal(200, (int)GameOption.Instance.dia);
		Assert.Equal(2, GameOption.Instance.GetCurrEventEnter());
		Click("Canvas/eventEnterUI");
		Until(() => Engine.activeScene == "event", 5);
	}

	[Fact]
	public void InfinityModeGivesABoxForEveryNpcBeaten()
	{
		Play.Lobby();
		Click("Canvas/InfinityMenu");
		Assert.Equal("3/3", Find<Text>("InfinityEnterUI.countStr").text);
		Click("InfinityEnterUI.btn");
		Until(() => Engine.activeScene == "infinity", 5);
		Until(() => UImgr.Instance.eventResultUI.gameObject.activeSelf, 120);
		// Boxes are counted in PlayerPrefs under MAT27 and must be at least one; the result panel
		// and the in-game counter show the same number.
		int boxes = int.Parse(PlayerPrefs.GetString("MAT27", "0"));
		Assert.True(boxes > 0);
		Assert.Equal("x" + boxes, UImgr.Instance.eventResultUI.countStr.text);
		Assert.Equal("x" + boxes, InfinityIngameUI.Instance.countStr.text);

		Click("EventResultUI.exit");
		Until(() => Engine.activeScene == "main", 5);
		Click("Canvas/InfinityMenu");
		Assert.Equal("2/3", Find<Text>("InfinityEnterUI.countStr").text);
	}

	[Fact]
	public void ALegendBossChallengeBesideARankedPlayerPaysStonesForItsScore()
	{
		// OnNewServer swaps in a new server data file, so the only ranked players are the three
		// added below.
		OnNewServer(() => {
			Play.Lobby();
			Strong();
			// The legend boss opens at level 60.
			Click("Canvas/LegendBossMenu");
			// Below level 60 the menu tap leaves the enter panel hidden; ServerFixLv(60) then
			// opens it.
			Assert.False(LegendBossEnterUI.Instance.gameObject.activeSelf);
			Singleton<LvMgr>.Instance.ServerFixLv(60);
			// With one ranked player at level 120, loading opponents fails: the toast says so and
			// no select slot is shown.
			string third = TowerPvPTests.OtherPlayer("rival", 120, 0);
			Click("Canvas/LegendBossMenu");
			Host.Run("wait 0.5");
			Assert.Equal("도전횟수 3/3", Find<Text>("LegendBossEnterUI.enterStr").text);
			// The opponents are three players of level 100 or more (loadRanking): one is too few.
			Assert.Equal("리스트를 불러오지 못했습니다", Toast());
			Assert.DoesNotContain(LegendBossEnterUI.Instance.selects, s => s.gameObject.activeSelf);
			string second = TowerPvPTests.OtherPlayer("rival", 120, 1);
			string first = TowerPvPTests.OtherPlayer("rival", 120, 2);
			// After two more players are added, btn reloads the list and every select slot
			// appears.
			Click("LegendBossEnterUI.btn");
			Host.Run("wait 0.5");
			Assert.All(LegendBossEnterUI.Instance.selects, s => Assert.True(s.gameObject.activeSelf));
			// Their ranks follow the scores, not the server's order.
			for (int n = 0; n < 3; n++)
			{
				// For each opponent the rank text is its position in first, second, third plus
				// one, then the rank suffix: first shows 1 and third shows 3, though third was
				// added first.
				Click("LegendPlayerUI#" + n + ".infobtn");
				RankCharInfoUI info = LegendBossEnterUI.Instance.infoUI;
				Assert.Equal(Array.IndexOf(new[] { first, second, third }, info.nameStr.text) + 1 + "위", info.rankStr.text);
			}
			string rival = Find<Text>("LegendPlayerUI.nameStr").text;
			Click("LegendPlayerUI.btn");
			Until(() => Engine.activeScene == "legendboss", 5);
			// The opponent named by the first LegendPlayerUI becomes GameOption.pvpNpc.
			Assert.Equal(rival, GameOption.Instance.pvpNpc.nick);
			Until(() => UImgr.Instance.legendbossResultUI.gameObject.activeSelf, 130);
			int score = GameOption.Instance.legendScore;
			Assert.True(score > 0);
			Assert.Equal(score.ToString("N0"), UImgr.Instance.legendbossResultUI.scoreStr.text);
			LegendBoss boss = Resources.FindObjectsOfTypeAll<LegendBoss>().Single();
			int gold = ScriptMgr.Instance.legendbossScript[boss.scriptIndex].gold;
			int stones = int.Parse(PlayerPrefs.GetString("MAT28", "0"));
			// Stones are gold × min(score, maxHp) / maxHp in integer division: with gold 100 and
			// maxHp 1000, a score of 450 pays 45 and any score past 1000 pays the full 100.
			Assert.Equal(gold * Math.Min(score, (int)boss.maxHp) / (int)boss.maxHp, stones);
			Assert.Equal("x" + stones, UImgr.Instance.legendbossResultUI.GetComponentsInChildren<StageRewardUI>()[0].countStr.text);

			Click("LegendBossResultUI.exit");
			Until(() => Engine.activeScene == "main", 5);
			Click("Canvas/LegendBossMenu");
			Host.Run("wait 0.5");
			Assert.Equal("도전횟수 2/3", Find<Text>("LegendBossEnterUI.enterStr").text);
		});
	}
}
