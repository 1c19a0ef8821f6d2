/*
 * Each test gets its own server data file: the constructor points GAME_SERVER_DATA at a new
 * temporary path, and Dispose restores the previous value and deletes the file, since xUnit builds
 * a new instance for each test. Other players are made by posting straight to the server's item
 * endpoints (Post, Other). Operator edits the server's JSON file between sessions, and Return
 * reopens the game with its saved preferences to see what the lobby hands over. The local Click
 * also fails a test once any line starting with "Exception:" has been logged.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Numerics;
using LitJson;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Rankings, rewards, quests and social (issue 11): the level ranking, the attendance, season and
/// operator rewards the lobby hands over, a quest claimed, recommendations and the player lookup.
/// Each test runs on a web server of its own (a new data file), so the players it stores are all
/// there is.
/// </summary>
public class RewardsTests : IDisposable
{
	readonly string oldData = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
	/// <summary>
	/// GetTempFileName creates the file; the constructor deletes it so the server starts with no
	/// data.
	/// </summary>
	readonly string data = Path.GetTempFileName();
	readonly List<string> faults = new List<string>();
	/// <summary>
	/// The handler is kept in a field so Dispose removes the same delegate it added; a new lambda
	/// would not match.
	/// </summary>
	readonly Action<string> onLog;

	public RewardsTests()
	{
		File.Delete(data);
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", data);
		onLog = line => { if (line.StartsWith("Exception:")) faults.Add(line); };
		Debug.logged += onLog;
	}

	public void Dispose()
	{
		Debug.logged -= onLog;
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", oldData);
		File.Delete(data);
	}

	static GameOption GO { get { return GameOption.Instance; } }
	/// <summary>
	/// Play.NewGame sets PLAYER_ID afresh, so Id names the current player only after Lobby.
	/// </summary>
	static string Id { get { return Environment.GetEnvironmentVariable("PLAYER_ID"); } }

	/// <summary>A request to the game's web server stand-in, as another player's game posts it.</summary>
	static string Post(string endpoint, params string[] fields)
	{
		NameValueCollection form = new NameValueCollection();
		// fields alternate name and value; an odd count throws at fields[i + 1].
		for (int i = 0; i < fields.Length; i += 2) form.Add(fields[i], fields[i + 1]);
		using (WebClient web = new WebClient())
			return System.Text.Encoding.UTF8.GetString(web.UploadValues(Environment.GetEnvironmentVariable("GAME_SERVER_URL") + "item/" + endpoint + ".php", form));
	}

	/// <summary>Another player whose game sent a nickname and a snapshot at that level.</summary>
	static string Other(string nick, int lv)
	{
		string id = "other-" + nick;
		// checkNick ties the nick to the id, then updateDB stores the level and an equipment
		// snapshot, which the rankings and the lookup read.
		Post("checkNick", "id", id, "nick", nick);
		Post("updateDB", "id", id, "lv", lv.ToString(), "currpet", "-1", "equips", "1|0|3|5|0|0|0|&", "petlist", "",
			"collection", "", "relicsEquips", "-1|0|&");
		return id;
	}

	/// <summary>A new player in the lobby whose nickname the server holds.</summary>
	void Lobby(string nick = "me")
	{
		Play.Lobby(nick);
		Post("checkNick", "id", Id, "nick", nick);
	}

	/// <summary>The same player opens the game again and goes to the lobby.</summary>
	static void Return()
	{
		// Restart keeps PLAYERPREFS_FILE and PLAYER_ID, so the same player returns; OnStart and
		// the three-second wait repeat what Play.Lobby does.
		Play.Restart();
		Main.Instance.OnStart();
		Host.Run("wait 3");
	}

	/// <summary>What an operator changes in the server's data file.</summary>
	static void Operator(Action<JsonData> change)
	{
		// The whole JSON file is read, changed and written back, so the edit is what the server
		// holds on the game's next request.
		JsonData d = JsonMapper.ToObject(File.ReadAllText(GameServer.FilePath));
		change(d);
		File.WriteAllText(GameServer.FilePath, d.ToJson());
	}

	void Click(string path)
	{
		Assert.Equal("", Host.Run("click " + path));
		Assert.Empty(faults);
	}

	static T[] Shown<T>() where T : Component
	{
		// FindObjectsOfTypeAll also returns inactive objects, so only those active in the
		// hierarchy are kept.
		return Resources.FindObjectsOfTypeAll<T>().Where(x => x.gameObject.activeInHierarchy).ToArray();
	}

	[Fact]
	public void LevelRankingListsTheStoredPlayersByLevel()
	{
		Lobby();
		Other("low", 3);
		Other("high", 40);
		Click("Canvas/LvRankingMenu");
		RankingUI[] rows = Shown<RankingUI>().Where(r => r.name.StartsWith("RankingUI")).ToArray();
		// Rows sort by level, highest first: 40, then 3, then this player's 1.
		Assert.Equal(new[] { "high LV.40 1위", "low LV.3 2위", "me LV.1 3위" }, rows.Select(r => r.idStr.text + " " + r.scoreStr.text + " " + r.rankingStr.text));
		LvRankingMgrUI ui = Shown<LvRankingMgrUI>().Single();
		Assert.Equal("me LV.1 3위", ui.myRank.idStr.text + " " + ui.myRank.scoreStr.text + " " + ui.myRank.rankingStr.text);
	}

	[Fact]
	public void LevelRankingWithoutMeStillListsTheOthers()
	{
		// Play.Lobby is called directly, so nobody is never registered with checkNick and only the
		// two others are listed; Host.Run skips the fault check.
		Play.Lobby("nobody");
		Other("low", 3);
		Other("high", 40);
		Host.Run("click Canvas/LvRankingMenu");
		Assert.Equal(new[] { "high 1위", "low 2위" }, Shown<RankingUI>().Where(r => r.name.StartsWith("RankingUI")).Select(r => r.idStr.text + " " + r.rankingStr.text));
	}

	[Fact]
	public void AttendanceGivesTheFirstDayThenTheSecondOnTheNextDay()
	{
		Lobby();
		AttendanceMgrUI ui = UImgr.Instance.atendanceRewardUI;
		Assert.True(ui.gameObject.activeSelf);
		// The first attendance day pays 1000 gold on reaching the lobby.
		Assert.Equal("1일차", ui.dayStr.text);
		Assert.Equal(new BigInteger(1000), GO.gold);
		Click("AttendanceMgrUI.close");

		// The same day again: nothing more.
		Return();
		Assert.False(UImgr.Instance.atendanceRewardUI.gameObject.activeSelf);

		// The server's stored date of the last attendance is yesterday's: it is the next day.
		Operator(d => d["attendance"][Id]["date"] = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"));
		// The balance is taken after the edit, so the later +10 is the second day's reward alone.
		BigInteger dia = GO.dia;
		Return();
		Assert.True(UImgr.Instance.atendanceRewardUI.gameObject.activeSelf);
		Assert.Equal("2일차", UImgr.Instance.atendanceRewardUI.dayStr.text);
		Assert.Equal(dia + 10, GO.dia);
	}

	[Fact]
	public void SeasonEndRewardsThePlayersRanks()
	{
		Lobby();
		string top = Other("top", 10);
		// Score ranks put top first (30 against 5) and dragon ranks put this player first (900
		// against 500); the season reward then pays 50 reinforcement for 2nd and 1000 dragon
		// points for 1st.
		Post("updateScore", "id", top, "score", "30");
		Post("updateDragonAccumScore", "id", top, "score", "500");
		Post("updateScore", "id", Id, "score", "5");
		Post("updateDragonAccumScore", "id", Id, "score", "900");
		Assert.False(UImgr.Instance.rankRewardUI.gameObject.activeSelf);

		// The season's ranking time passed since the last season was ranked.
		Operator(d => d["season"]["end"] = DateTime.Now.AddDays(-2).ToString("yyyy-MM-dd HH:mm:ss"));
		Return();
		RankRewardUI ui = UImgr.Instance.rankRewardUI;
		Assert.True(ui.gameObject.activeSelf);
		Assert.Equal("2위", ui.rankStr.text);
		Assert.Equal("50", ui.rankRewardStr.text);
		Assert.Equal("1위", ui.dragonRankStr.text);
		Assert.Equal("1000", ui.dragonRewardStr.text);
		Assert.Equal(new BigInteger(50), GO.reinforcement);
		Assert.Equal(new BigInteger(1000), GO.dragonPoint);
		Click("Canvas/rankRewardUI/Close");
		Assert.False(ui.gameObject.activeSelf);

		// Handed over once.
		Return();
		// A second return shows no season panel, so the reward is paid once.
		Assert.False(UImgr.Instance.rankRewardUI.gameObject.activeSelf);
	}

	[Fact]
	public void OperatorRewardIsHandedOverOnce()
	{
		Lobby();
		Operator(d => { d["masterRewards"] = new JsonData(); d["masterRewards"][Id] = "DIA,30|ITEM,0,0,5,2|"; });
		BigInteger dia = GO.dia;
		Return();
		MasterRewardMgrUI ui = UImgr.Instance.masterRewardUI;
		Assert.True(ui.gameObject.activeSelf);
		Assert.Equal(dia + 30, GO.dia);
		// Besides the 30 diamonds, two items of part 0 with index 0, RATING_1 and level 0 arrive.
		Assert.Equal(2, InvenMgr.Instance.invens[0].Count(i => i.index == 0 && i.rating == ItemRating.RATING_1 && i.lv == 0));
		Click("MasterRewardMgrUI.close");

		Return();
		Assert.False(UImgr.Instance.masterRewardUI.gameObject.activeSelf);
	}

	[Fact]
	public void UpgradesCompleteTheQuestAndItsRewardIsClaimed()
	{
		Lobby();
		InvenMgr.Instance.GetItem(0, ItemParts.WEAPON, ItemRating.RATING_1, 10);
		GO.AddGold(100000);
		Click("Canvas/InvenBtn");
		Click("ButtonOnOffArrMgrUI.btns[0]");
		Click("InvenMgrUI.uis[0].btn");
		Click("ItemInfoBtnUI.upgradaebtn");
		// Five upgrades complete the upgrade quest, shown as 5 / 5.
		for (int i = 0; i < 5; i++) Click("UpgradeUI.btn");

		Click("Canvas/QuestMenu");
		QuestUI upgrade = Shown<QuestUI>().Single(q => q.title.text == "장비 강화");
		Assert.Equal("5 / 5", upgrade.valueStr.text);
		BigInteger gold = GO.gold;
		Click("QuestUI#4.btn");
		// Claiming pays 2000 gold, resets the progress to 0 / 5 and locks the claim button.
		Assert.Equal(gold + 2000, GO.gold);
		Assert.Equal("0 / 5", upgrade.valueStr.text);
		Assert.Equal("골드 +2000", Toast());
		Assert.Contains("can't be pressed", Host.Run("click QuestUI#4.btn"));
	}

	[Fact]
	public void RecommendingAStoredPlayerPaysOnceAndOneselfIsRefused()
	{
		Lobby();
		string other = Other("friend", 5);
		BigInteger dia = GO.dia;
		Click("Canvas/RecommendMenu");
		Host.Run("set Canvas/Recommend/Nick me");
		Click("RecommendUI.btn");
		// Recommending oneself or an unknown nick shows a refusal and pays nothing.
		Assert.Equal("자신은 추천할 수 없습니다", Toast());
		Host.Run("set Canvas/Recommend/Nick nobody");
		Click("RecommendUI.btn");
		Assert.Equal("아이디를 찾지 못했습니다", Toast());
		Assert.Equal(dia, GO.dia);

		Host.Run("set Canvas/Recommend/Nick friend");
		Click("RecommendUI.btn");
		Assert.Equal("friend님을 추천했습니다", Toast());
		// A stored player pays 100 diamonds once and the server's count, kept as a string, becomes
		// 1; a second try is refused and the count stays at 1.
		Assert.Equal(dia + 100, GO.dia);
		Assert.Contains("\"recommendation\":\"1\"", Post("getrecommendation", "id", other));
		Click("RecommendUI.btn");
		Assert.Equal("이미 추천했습니다", Toast());
		Assert.Contains("\"recommendation\":\"1\"", Post("getrecommendation", "id", other));
	}

	[Fact]
	public void RecommendationsReceivedAreClaimedAsDiamonds()
	{
		Lobby();
		// Two other players' games recommend this one.
		Post("recommend", "nick", "me");
		Post("recommend", "nick", "me");
		BigInteger dia = GO.dia;
		Click("Canvas/RecommendMenu");
		RecommendUI ui = Shown<RecommendUI>().Single();
		Assert.Equal("추천 받은 횟수 : 2", ui.receiveStr.text);
		Click("RecommendUI.receivebtn");
		// Two received recommendations pay 100 diamonds in all and reset the count to 0 both on
		// screen and on the server.
		Assert.Equal(dia + 100, GO.dia);
		Assert.Equal("추천 받은 횟수 : 0", ui.receiveStr.text);
		Assert.Contains("\"recommendation\":\"0\"", Post("getrecommendation", "id", Id));
	}

	[Fact]
	public void LookingUpANicknameShowsThatPlayerOrSaysNotFound()
	{
		Lobby();
		Other("found", 37);
		Click("Canvas/UserFindMenu");
		Host.Run("set Canvas/UserFind/Nick found");
		Click("UserFindInvenTotalMgr.btn");
		UserFindInvenTotalMgr ui = UserFindInvenTotalMgr.Instance;
		Assert.Equal("유저를 찾았습니다!", Toast());
		// The found player's level 37 and name show, with +3 on the first item slot from the
		// stored snapshot.
		Assert.Equal("LV.37", ui.lvStr.text);
		Assert.Equal("found", ui.nameStr.text);
		Assert.Equal("+3", ui.itemUIs[0].lvStr.text);
		Click("UserFindInvenTotalMgr.infobtn");
		Assert.True(UImgr.Instance.invenMoreInfoMgrUI.gameObject.activeSelf);

		Host.Run("set Canvas/UserFind/Nick nobody");
		Click("UserFindInvenTotalMgr.btn");
		// An unknown nick shows the not-found toast.
		Assert.Equal("찾지 못했습니다!", Toast());
	}

	[Fact]
	public void DrawsCountForTheirPartsDrawQuest()
	{
		Lobby();
		GO.AddGold(100000);
		Click("Canvas/GetChaBtn");
		Click("GetChaBtnUI.btn");
		Click("GetChaBtnGoldUI.goldbtn");
		// One gold draw counts once toward the weapon draw quest.
		Assert.Equal(1, QuestMgr.Instance.GetValue(QuestType.WEAPON_GETCHA));
	}
}
