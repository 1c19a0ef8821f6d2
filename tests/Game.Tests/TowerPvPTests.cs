/*
 * Drives the game through clicks and checks the tower, PvP and winning-streak results against a
 * game web server reached over HTTP. Post sends form fields to server endpoints. OtherPlayer uses
 * it to seed rival players with a level, equipment and score, and Level sets the player's own
 * level. Each test first enters the lobby with a fresh nickname. Tests that depend on who is on
 * the server run inside Play.OnNewServer, so only the players they seed are there. Until advances
 * frames while polling a condition, and assertions read the texts of active UI objects by their
 * hierarchy path.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tower, PvP and the winning streak (issue 6): the tower's floors, fights and reset, the PvP
/// ranking, opponents, fights and entries, and the winning streak's draw and five rounds.
/// </summary>
public class TowerPvPTests
{
	/// <summary>A request to the game's web server stand-in, as the game's own WWW posts it.</summary>
	static string Post(string endpoint, params string[] fields)
	{
		// Fields alternate name then value, so Post("x", "id", "a", "nick", "b") sends id=a and
		// nick=b.
		NameValueCollection form = new NameValueCollection();
		for (int i = 0; i < fields.Length; i += 2) form.Add(fields[i], fields[i + 1]);
		// The URL is GAME_SERVER_URL, then "item/", the endpoint and ".php". The reply is decoded
		// as UTF-8, and the client is disposed once the upload returns.
		using (WebClient web = new WebClient())
			return System.Text.Encoding.UTF8.GetString(web.UploadValues(Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "item/" + endpoint + ".php", form));
	}

	/// <summary>Another player on the server: a nickname, a level and equipment sent by their game,
	/// and a score won in their fights (on the 1000 a new player starts at). Returns the nickname (made unique).</summary>
	internal static string OtherPlayer(string nick, int lv, int score)
	{
		// The id is "other-" plus the first eight hex digits of a new GUID. Substring(6, 4) takes
		// that GUID's first four digits, so id "other-3fa85f64" turns nick "foe" into "foe3fa8".
		string id = "other-" + Guid.NewGuid().ToString("N").Substring(0, 8);
		nick += id.Substring(6, 4);
		Post("checkNick", "id", id, "nick", nick);
		// Every seeded player gets the same equipment and relic strings, which is why the info
		// panels in later tests show +1 on the first item and +0 on the relic.
		Post("updateDB", "id", id, "lv", lv.ToString(), "currpet", "-1", "equips", "1|0|1|5|0|0|0|&1|0|1|5|0|0|0|&",
			"petlist", "", "collection", "", "relicsEquips", "-1|0|&");
		// The score is stored raw; the tests expect the game to show it added to 1000 (see the
		// ranking and quick PvP checks).
		Post("updateScore", "id", id, "score", score.ToString());
		return nick;
	}

	/// <summary>A new player in the lobby whose nickname the server knows (the nickname screen's check).</summary>
	static string Lobby()
	{
		// Six GUID hex digits give each test its own nickname. checkNick is posted under PLAYER_ID
		// so the server links that nickname to the running game's player.
		string nick = "me" + Guid.NewGuid().ToString("N").Substring(0, 6);
		Play.Lobby(nick);
		Post("checkNick", "id", Environment.GetEnvironmentVariable("PLAYER_ID"), "nick", nick);
		return nick;
	}

	/// <summary>Runs frames until the condition holds (at most the given game seconds).</summary>
	static void Until(Func<bool> done, float seconds = 60)
	{
		// Unscaled time keeps the timeout independent of Time.timeScale. On timeout the loop just
		// returns, so the assertions that follow report the failure.
		float end = Time.unscaledTime + seconds;
		while (!done() && Time.unscaledTime < end) Engine.Frame();
	}

	static bool Active(string path)
	{
		// Matches by path prefix, so any active Text anywhere under the given path counts.
		return Resources.FindObjectsOfTypeAll<Text>().Any(t => t.gameObject.activeInHierarchy && Host.Path(t.transform).StartsWith(path));
	}

	/// <summary>The best score on the server now.</summary>
	static int Top()
	{
		// Each non-empty ranking line is split on '%' and its fifth field is read as the score.
		// DefaultIfEmpty(0) returns 0 for an empty ranking instead of letting Max throw.
		return Post("loadRanking").Split('\n').Where(l => l.Length > 0).Select(l => int.Parse(l.Split('%')[4])).DefaultIfEmpty(0).Max();
	}

	static string Text(string path)
	{
		// Only active texts match, and a missing one yields null. Because null differs from "",
		// waits of the form Text(...) != "" also end once the element is inactive.
		Text t = Resources.FindObjectsOfTypeAll<Text>().FirstOrDefault(x => x.gameObject.activeInHierarchy && Host.Path(x.transform) == path);
		return t == null ? null : t.text;
	}

	static bool Open<T>() where T : Component
	{
		return Resources.FindObjectsOfTypeAll<T>().Any(x => x.gameObject.activeInHierarchy);
	}

	/// <summary>The player's level as the server's level fix hands it over (checkFixLv).</summary>
	static void Level(int lv)
	{
		// The level is set first and then pushed to the level UI, so labels show the new value.
		Singleton<LvMgr>.Instance.ServerFixLv(lv);
		LvMgrUI.Instance.SetLv();
	}

	[Fact]
	public void TowerClimbOneFloorThenLoseTheNext()
	{
		// The first clear grants 1000 gold and sets the tower count to 1. Each entry lowers the
		// shown entry count, 5 then 4 then 3. A loss keeps the count at 1, raises towerFailed to
		// 1, and failedStr shows the text for one failure.
		Lobby();
		Host.Run("click Canvas/TowerBtn");
		Until(() => Engine.activeScene == "towerselect" && Open<TowerInfoUI>(), 10);
		Assert.Equal("1층", Text("Canvas/infoUI/indexStr"));
		Assert.Equal("x5", Text("Canvas/infoUI/enterStr"));
		// Gold is read before the fight so the reward can be checked as exactly +1000.
		int gold = (int)GameOption.Instance.gold;
		Host.Run("click TowerInfoUI.btn");
		Until(() => Engine.activeScene == "tower" && Open<TowerResultUI>());
		Assert.Equal(1, GameOption.Instance.tower);
		Assert.Equal(gold + 1000, (int)GameOption.Instance.gold);
		Host.Run("click TowerResultUI.btn");
		Until(() => Engine.activeScene == "towerselect" && Open<TowerInfoUI>(), 10);
		Assert.Equal("2층", Text("Canvas/infoUI/indexStr"));
		Assert.Equal("x4", Text("Canvas/infoUI/enterStr"));
		Host.Run("click TowerInfoUI.btn");
		Until(() => Engine.activeScene == "tower" && Open<TowerDefeatUI>());
		Assert.Equal(1, GameOption.Instance.tower);
		Assert.Equal(1, GameOption.Instance.towerFailed);
		Host.Run("click TowerDefeatUI.exit");
		Until(() => Engine.activeScene == "towerselect" && Open<TowerInfoUI>(), 10);
		Assert.Equal("x3", Text("Canvas/infoUI/enterStr"));
		Assert.Equal("몬스터 약화 1%", Text("Canvas/infoUI/failedStr"));
	}

	[Fact]
	public void TowerResetCostsDragonPoints()
	{
		Lobby();
		// This sets up one cleared floor and one failure. The first reset click, with no dragon
		// points granted, leaves tower at 1.
		GameOption.Instance.TowerClear();
		GameOption.Instance.TowerFailed();
		Host.Run("click Canvas/ShopDragonBtn");
		Host.Run("click ShopDragonTowerReset.btn");
		Assert.Equal(1, GameOption.Instance.tower);
		// After 350 points are granted, 50 left after the reset means the reset cost 300.
		Util.GetReward(350, RewardType.DRAGON_POINT);
		Host.Run("click ShopDragonTowerReset.btn");
		Assert.Equal(0, GameOption.Instance.tower);
		Assert.Equal(0, GameOption.Instance.towerFailed);
		Assert.Equal(50, (int)GameOption.Instance.dragonPoint);
	}

	[Fact]
	public void RankingShowsMyRankAndTheTopPlayers()
	{
		string nick = Lobby();
		Level(20);
		int top = Top();
		// Scores of top + 2 for the player and top + 1 for a seeded rival put them first and
		// second whatever other data the server holds. If top is 40, the shown score is "1042점".
		Post("updateScore", "id", Environment.GetEnvironmentVariable("PLAYER_ID"), "score", (top + 2).ToString());
		string second = OtherPlayer("top", 1, top + 1);
		Host.Run("click Canvas/PvPMenu");
		Until(() => Text("Canvas/Ranking/rankStr") != "", 5);
		Assert.Equal("1위", Text("Canvas/Ranking/rankStr"));
		Assert.Equal(1000 + top + 2 + "점", Text("Canvas/Ranking/scoreStr"));
		Host.Run("click Canvas/RankingListMenu");
		Until(() => Text("Canvas/RankingList/myRank/idStr") == nick, 5);
		// Collects the idStr of every active row whose name starts with RankingUI, in hierarchy
		// order; the list must hold at most 30 rows.
		List<string> rows = Resources.FindObjectsOfTypeAll<RankingUI>().Where(r => r.gameObject.activeInHierarchy && r.name.StartsWith("RankingUI"))
			.Select(r => r.GetComponentsInChildren<Text>().First(t => t.name == "idStr").text).ToList();
		Assert.True(rows.Count <= 30);
		Assert.Equal(new[] { nick, second }, rows.Take(2));
		Assert.Equal("1위", Text("Canvas/RankingList/myRank/rankingStr"));
	}

	[Fact]
	public void RankingListWithoutMeStillShowsTheOthers()
	{
		// This nickname is never posted to checkNick, yet the list must still show the seeded
		// player.
		Play.Lobby("nobody");
		string other = OtherPlayer("listed", 1, Top() + 1);
		Host.Run("click Canvas/RankingListMenu");
		Until(() => Open<RankingUI>() && Resources.FindObjectsOfTypeAll<Text>().Any(t => t.gameObject.activeInHierarchy && t.text == other), 5);
		Assert.Contains(Resources.FindObjectsOfTypeAll<Text>(), t => t.gameObject.activeInHierarchy && t.text == other);
	}

	[Fact]
	public void PickAnOpponentAndWin()
	{
		Play.OnNewServer(() => {
			Lobby();
			// Level 30000 with three rivals at score 1 should make the fight a win.
			Level(30000);
			for (int i = 0; i < 3; i++) OtherPlayer("foe", 1, 1);
			Host.Run("click Canvas/RankingSelectMenu");
			Until(() => Open<RankingSelectUI>(), 5);
			// The short wait lets the rows fill before the second row's name is read and its info
			// panel opened.
			Host.Run("wait 0.5");
			string chosen = ((UnityEngine.UI.Text)Host.Find("RankingSelectUI#2.nameStr")).text;
			Host.Run("click RankingSelectUI#2.infobtn");
			Assert.Contains("Canvas/RankingSelect/infoUI/nameStr: " + chosen, Host.Show());
			Assert.Contains("Canvas/RankingSelect/infoUI/itemUIs1/lvStr: +1", Host.Show());
			Assert.Contains("Canvas/RankingSelect/infoUI/relicsUI/lvStr: +0", Host.Show());
			Host.Run("click RankingSelectUI#2.btn");
			Until(() => Engine.activeScene == "pvp" && Open<VictoryUI>());
			Assert.Equal(chosen, PvPGameUI.Instance.npcStr.text);
			// A stored score of 0 is shown as 1000. A win adds 3, giving 1003, and uses one entry,
			// leaving 9 of the 10 that the ad recharge also restores.
			Assert.Equal(9, GameOption.Instance.battleEnter);
			Until(() => Text("Canvas/victoryUI/rankStr") != "", 5);
			Assert.StartsWith("1003 <color=#00ff00>(+3)</color>점", Text("Canvas/victoryUI/scoreStr"));
			Assert.Equal(1003, GetRankingList.Instance.myInfo.score);
			Host.Run("click VictoryUI.exit");
			Until(() => Engine.activeScene == "main", 10);
		});
	}

	/// <summary>The up and down buttons draw three opponents from above and below the player's score,
	/// topped up from the other side; with too few other players they say so at once.</summary>
	[Fact]
	public void UpAndDownDrawAboveAndBelowOrSaySo()
	{
		// Names on the active opponent rows; evaluated again at each call, so it reflects the
		// current draw.
		Func<string[]> shown = () => Resources.FindObjectsOfTypeAll<RankingSelectUI>().Where(s => s.gameObject.activeInHierarchy).Select(s => s.nameStr.text).ToArray();
		Play.OnNewServer(() => {
			Lobby();
			Level(30000);
			OtherPlayer("one", 1, 1);
			Host.Run("click Canvas/RankingSelectMenu");
			Host.Run("wait 0.5");
			// The message text is cleared before each click so the assertion sees only what that
			// click wrote.
			UImgr.Instance.exUI.str.text = "";
			Host.Run("click RankingSelectMgrUI.upbtn");
			Assert.Equal("리스트를 불러오지 못했습니다", UImgr.Instance.exUI.str.text);
			UImgr.Instance.exUI.str.text = "";
			Host.Run("click RankingSelectMgrUI.downbtn");
			Assert.Equal("리스트를 불러오지 못했습니다", UImgr.Instance.exUI.str.text);
		});
		Play.OnNewServer(() => {
			Lobby();
			Level(30000);
			// Three players sit above at 2000 and two below at -500 and -501. Up shows three
			// distinct above players. Down finds only two below, so the third slot is filled from
			// above: three distinct names, two of them below.
			for (int i = 0; i < 3; i++) OtherPlayer("above", 1, 2000);
			for (int i = 0; i < 2; i++) OtherPlayer("below", 1, -500 - i);
			Host.Run("click Canvas/RankingSelectMenu");
			Host.Run("wait 0.5");
			Host.Run("click RankingSelectMgrUI.upbtn");
			Host.Run("wait 0.5");
			Assert.Equal(3, shown().Where(n => n.StartsWith("above")).Distinct().Count());
			Host.Run("click RankingSelectMgrUI.downbtn");
			Host.Run("wait 0.5");
			Assert.Equal(3, shown().Distinct().Count());
			Assert.Equal(2, shown().Count(n => n.StartsWith("below")));
		});
	}

	[Fact]
	public void QuickPvPAgainstStrongerNeighboursIsLost()
	{
		Lobby();
		Level(20);
		// bottom is -1,000,000 times (1 + the current second modulo 1000); a second ending in 7
		// gives -8,000,000. This puts this run's scores below those earlier runs left behind.
		int bottom = -1000000 * (1 + (int)(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond % 1000));
		Post("updateScore", "id", Environment.GetEnvironmentVariable("PLAYER_ID"), "score", (bottom - 1000).ToString());
		// The player is stored at bottom - 1000 and so shows bottom. The ten level-5000 rivals sit
		// just above, from bottom - 999 to bottom - 990, so quick PvP meets a stronger neighbour.
		for (int i = 1; i <= 10; i++) OtherPlayer("strong", 5000, bottom - 1000 + i);
		Host.Run("click Canvas/PvPMenu");
		Until(() => Text("Canvas/Ranking/scoreStr") == bottom + "점", 5);
		Host.Run("click RankingMgrUI.btn");
		Until(() => Engine.activeScene == "pvp" && Open<PvPDefeatUI>());
		// The loss costs one point, so the shown score becomes bottom - 1.
		Until(() => GetRankingList.Instance.myInfo.score == bottom - 1, 5);
		Assert.StartsWith((bottom - 1) + " <color=#00ff00>(-1)</color>", Text("Canvas/pvpDefeatUI/scoreStr"));
	}

	[Fact]
	public void NoEntriesLeftAnAdRechargesTen()
	{
		Lobby();
		Level(20);
		// Adding the negative of the current count brings entries to zero. The fight button then
		// stays on the main scene, and the ad restores 10 and closes its panel.
		GameOption.Instance.AddBattleEnter(-GameOption.Instance.battleEnter);
		Host.Run("click Canvas/PvPMenu");
		Host.Run("click RankingMgrUI.btn");
		Assert.Equal("main", Engine.activeScene);
		Host.Run("click Canvas/Ranking/chargeBtn");
		Host.Run("wait 1");
		Assert.Equal(10, GameOption.Instance.battleEnter);
		Assert.False(Open<AdFreeRankCount>());
	}

	/// <summary>A level or dragon ranking fetched meanwhile neither stops the PvP fetch nor replaces its list.</summary>
	[Fact]
	public void OtherRankingsLeaveThePvPListAlone()
	{
		Lobby();
		OtherPlayer("pvp", 1, 1);
		// The callback sets the flag once the PvP list arrives. The level and dragon fetches start
		// right after it, and the extra second lets them finish before the checks.
		bool called = false;
		GetRankingList.Instance.GetRanking(l => called = true);
		GetRankingList.Instance.GetLvRanking();
		GetRankingList.Instance.GetDragonRanking();
		Until(() => called, 5);
		Host.Run("wait 1");
		Assert.True(called);
		// Every entry in the ready list must still carry equipment, as PvP entries do.
		Assert.All(GetRankingList.Instance.GetReadyList(), r => Assert.NotNull(r.equips));
		Assert.NotNull(GetRankingList.Instance.myInfo);
	}

	[Fact]
	public void WinningStreakFiveRoundsGiveStones()
	{
		Play.OnNewServer(() => {
			Lobby();
			Level(30000);
			for (int i = 0; i < 5; i++) OtherPlayer("streak", 1, 2);
			Host.Run("click Canvas/WinningMenu");
			// The fight starts only once five opponents are drawn and the start button is active.
			Until(() => Open<WinningUI>() && GameOption.Instance.winningList.Count == 5 && GetButton("WinningUI.btn"), 5);
			Host.Run("click WinningUI.btn");
			Until(() => Engine.activeScene == "winning" && Open<WinningResultUI>(), 200);
			// Winning all five rounds grants 32 reinforcement, shows it, and empties the drawn
			// list.
			Assert.Equal("32", Text("Canvas/winningResultUI/diaStr"));
			Assert.Equal(32, (int)GameOption.Instance.reinforcement);
			Host.Run("click WinningResultUI.npcinfo");
			Assert.Contains("Canvas/winningResultUI/infoUI/itemUIs1/lvStr: +1", Host.Show());
			Assert.Contains("Canvas/winningResultUI/infoUI/relicsUI/lvStr: +0", Host.Show());
			Assert.Empty(GameOption.Instance.winningList);
		});
	}

	static bool GetButton(string path)
	{
		// Returns false when the path finds nothing, finds something that is not a Button, or the
		// button is inactive.
		Button b = Host.Find(path) as Button;
		return b != null && b.gameObject.activeInHierarchy;
	}

	/// <summary>With fewer than five other players on a new server the streak can't draw its five:
	/// the screen says so instead of drawing forever.</summary>
	[Fact]
	public void WinningStreakWithFewerThanFivePlayersSaysSo()
	{
		Play.OnNewServer(() => {
			Lobby();
			Level(20);
			// Three other players are fewer than five, so the screen shows the failure message and
			// the list stays empty.
			for (int i = 0; i < 3; i++) OtherPlayer("w", 1, 5);
			Host.Run("click Canvas/WinningMenu");
			Host.Run("wait 2");
			Assert.Equal("리스트를 불러오지 못했습니다", UImgr.Instance.exUI.str.text);
			Assert.Empty(GameOption.Instance.winningList);
		});
	}

	[Fact]
	public void WinningStreakDrawsFiveOpponentsAndRedraws()
	{
		Play.OnNewServer(() => {
			Lobby();
			Level(20);
			// Six other players let a redraw pick a different five.
			for (int i = 0; i < 6; i++) OtherPlayer("w", 1, 5);
			Host.Run("click Canvas/WinningMenu");
			Host.Run("wait 2");
			List<RankingListInfo> first = GameOption.Instance.winningList;
			Assert.Equal(5, first.Select(r => r.id).Distinct().Count());
			Assert.DoesNotContain(first, r => r.id == Environment.GetEnvironmentVariable("PLAYER_ID"));
			// The rank label shows ranking + 1, so ranking 0 reads "1위".
			Assert.Equal(first[0].ranking + 1 + "위", Text("Canvas/Winning/Find0/rankStr"));
			Host.Run("click Canvas/Winning/Find0");
			Assert.Contains("Canvas/Winning/infoUI/nameStr: " + first[0].nick, Host.Show());
			Assert.Contains("Canvas/Winning/infoUI/itemUIs1/lvStr: +1", Host.Show());
			Assert.Contains("Canvas/Winning/infoUI/relicsUI/lvStr: +0", Host.Show());
			Host.Run("click WinningUI.findAgainbtn");
			Host.Run("wait 2");
			// NotSame checks that the redraw put a new list object in place, not that the players
			// changed.
			Assert.NotSame(first, GameOption.Instance.winningList);
			Assert.Equal(5, GameOption.Instance.winningList.Select(r => r.id).Distinct().Count());
		});
	}
}
