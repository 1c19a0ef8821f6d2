// The game web server stand-in's PvP ranking endpoints: the players' scores (updateScore) and the
// ranking list GetRankingList reads (loadRanking), made from the accounts and what updateDB stored.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LitJson;

public static partial class GameServer
{
	/// <summary>The PvP score of a player who has not fought yet, as RankHelpUI tells.</summary>
	const string StartScore = "1000";

	/// <summary>Adds the fight's points (score, negative on a defeat) to the player's PvP score.</summary>
	static JsonData UpdateScore(Dictionary<string, string> form)
	{
		JsonData account = FindAccount(Field(form, "id"));
		if (account == null) return Answer("error", 1);
		double score = Number(Stored(account, "score", StartScore)) + Number(Field(form, "score"));
		account["score"] = score.ToString(CultureInfo.InvariantCulture);
		return Answer("error", 0);
	}

	/// <summary>Every player with a nickname, one a line, fields joined by '%':
	/// id, nick, lv, equips, score, block, currpet, petlist, collection, relics (the last snapshot
	/// updateDB stored; a player who sent none yet has level 1, no items and no pet).</summary>
	static string LoadRanking(Dictionary<string, string> form)
	{
		StringBuilder sb = new StringBuilder();
		JsonData accounts = Child(data, "accounts");
		foreach (string id in accounts.Keys)
		{
			JsonData a = accounts[id];
			if (Stored(a, "nick", "").Length == 0) continue;
			sb.Append(string.Join("%", id, Stored(a, "nick", ""), Stored(a, "lv", "1"), Stored(a, "equips", ""),
				Stored(a, "score", StartScore), Stored(a, "block", "0"), Stored(a, "currpet", "-1"), Stored(a, "petlist", ""),
				Stored(a, "collection", ""), Stored(a, "relicsEquips", ""))).Append('\n');
		}
		return sb.ToString();
	}

	static string Stored(JsonData account, string key, string fallback)
	{
		return account.ContainsKey(key) && account[key] != null ? account[key].ToString() : fallback;
	}
}
