// The game web server stand-in's endpoints for the level ranking, the recommendations between
// players and the lookup of a player by nickname, answered from the accounts and the snapshot
// updateDB stored for each player.
using System.Collections.Generic;
using System.Text;
using LitJson;

public static partial class GameServer
{
	/// <summary>The level ranking as GetRankingList reads it: a line "id%nick%lv%block" for each player
	/// with a nickname (level 1 until the player's game sent a snapshot).</summary>
	static string LoadLvRanking(Dictionary<string, string> form)
	{
		StringBuilder sb = new StringBuilder();
		JsonData accounts = Child(data, "accounts");
		foreach (string id in accounts.Keys)
		{
			JsonData a = accounts[id];
			if (Stored(a, "nick", "").Length == 0) continue;
			sb.Append(string.Join("%", id, Stored(a, "nick", ""), Stored(a, "lv", "1"), Stored(a, "block", "0"))).Append('\n');
		}
		return sb.ToString();
	}

	/// <summary>The id of the account holding the nickname, or null.</summary>
	static string FindNick(string nick)
	{
		JsonData accounts = Child(data, "accounts");
		foreach (string id in accounts.Keys)
			if (nick.Length > 0 && Stored(accounts[id], "nick", "") == nick) return id;
		return null;
	}

	/// <summary>One more recommendation for the player holding the nickname; error 1 when no one does.</summary>
	static JsonData Recommend(Dictionary<string, string> form)
	{
		string id = FindNick(Field(form, "nick"));
		if (id == null) return Answer("error", 1);
		JsonData account = FindAccount(id);
		account["recommendation"] = ((int)Number(Stored(account, "recommendation", "0")) + 1).ToString();
		return Answer("error", 0);
	}

	/// <summary>The recommendations the player received and has not claimed yet.</summary>
	static JsonData GetRecommendation(Dictionary<string, string> form)
	{
		JsonData account = FindAccount(Field(form, "id"));
		if (account == null) return Answer("error", 1);
		return Answer("error", 0, "recommendation", Stored(account, "recommendation", "0"));
	}

	/// <summary>The player claims the recommendations received: the count starts again at 0.</summary>
	static JsonData ResetRecommend(Dictionary<string, string> form)
	{
		JsonData account = FindAccount(Field(form, "id"));
		if (account == null) return Answer("error", 1);
		account["recommendation"] = "0";
		return Answer("error", 0);
	}

	/// <summary>The player holding the nickname, as UserFindInvenTotalMgr reads it: one line
	/// "nick%lv%equips%currpet%petlist%collection%relics" from the last snapshot; empty when no one holds it.</summary>
	static string UserFind(Dictionary<string, string> form)
	{
		string id = FindNick(Field(form, "nick"));
		if (id == null) return "";
		JsonData a = FindAccount(id);
		return string.Join("%", Stored(a, "nick", ""), Stored(a, "lv", "1"), Stored(a, "equips", ""), Stored(a, "currpet", "-1"),
			Stored(a, "petlist", ""), Stored(a, "collection", ""), Stored(a, "relicsEquips", "")) + "\n";
	}
}
