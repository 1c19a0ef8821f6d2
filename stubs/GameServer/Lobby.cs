// The game web server stand-in's endpoints that the lobby calls when it opens: the attendance day,
// the season rewards (ranked from the stored scores when a season ends) and the operator's rewards
// waiting for the player (stored by an operator under "masterRewards": id -> reward string).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LitJson;

public static partial class GameServer
{
	/// <summary>
	/// The player's attendance day, once a day: 1 on the first day, one more on each later day the
	/// player comes, starting again at 1 after max. A second call on the same day answers error 1.
	/// </summary>
	static JsonData GetAttendanceReward(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		int max = (int)Number(Field(form, "max"));
		if (id.Length == 0 || max <= 0) return Answer("error", 1);
		JsonData a = Child(Child(data, "attendance"), id);
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		if (a.ContainsKey("date") && (string)a["date"] == today) return Answer("error", 1);
		int count = a.ContainsKey("count") ? (int)Number((string)a["count"]) : 0;
		a["date"] = today;
		a["count"] = (count + 1).ToString();
		return Answer("error", 0, "day", count % max + 1);
	}

	/// <summary>
	/// The season rewards of the player, handed over once; an empty reward when none. A season ends
	/// each day at the ranking time (GAME_SERVER_RANKING_TIME); the first request after it ranks the
	/// players by their stored PvP and dragon scores and stores each one's rewards (under
	/// "rankRewards"). The end of the last season ranked is kept under "season".
	/// </summary>
	static JsonData GetReward(Dictionary<string, string> form)
	{
		SettleSeason();
		JsonData reward = TakeStored("rankRewards", Field(form, "id"));
		if (reward == null) return Answer("error", 0, "reward", "");
		return Answer("error", 0, "reward", (string)reward["reward"], "ranking", (string)reward["ranking"],
			"dragonreward", (string)reward["dragonreward"], "dragonranking", (string)reward["dragonranking"]);
	}

	/// <summary>Ranks the season that ended last, unless it is ranked already. A server with no season
	/// ranked yet opened during the current one: it only notes when that ends.</summary>
	static void SettleSeason()
	{
		DateTime now = DateTime.Now;
		TimeSpan at = TimeSpan.ParseExact(Setting("GAME_SERVER_RANKING_TIME", "00:00"), @"hh\:mm", CultureInfo.InvariantCulture);
		DateTime end = now.Date + at;
		if (end > now) end = end.AddDays(-1);
		string endStr = end.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		JsonData season = Child(data, "season");
		bool first = !season.ContainsKey("end");
		if (!first && string.CompareOrdinal((string)season["end"], endStr) >= 0) return;
		season["end"] = endStr;
		if (first) return;

		// The players as the rankings list them: a nickname, not banned, not the operator.
		JsonData accounts = Child(data, "accounts");
		JsonData raid = Child(data, "raid");
		List<string> ids = new List<string>();
		foreach (string id in accounts.Keys)
		{
			string nick = Stored(accounts[id], "nick", "");
			if (nick.Length > 0 && nick != "운영자" && Number(Stored(accounts[id], "block", "0")) <= 0) ids.Add(id);
		}
		List<string> pvp = ids.OrderByDescending(id => Number(Stored(accounts[id], "score", StartScore))).ToList();
		// The dragon ranking lists only the players with a raid score; one without comes after them, with no reward.
		List<string> dragon = ids.Where(id => raid.ContainsKey(id) && raid[id].ContainsKey("score"))
			.OrderByDescending(id => Number((string)raid[id]["score"])).ToList();
		JsonData rewards = Child(data, "rankRewards");
		foreach (string id in ids)
		{
			int rank = pvp.IndexOf(id), dragonRank = dragon.IndexOf(id);
			JsonData r = Child(rewards, id);
			// The rewards RankingHelpUI tells: 1st, 2nd-10th, the others.
			r["reward"] = "REINFORCEMENT," + (rank == 0 ? 100 : rank < 10 ? 50 : 10) + "|";
			r["ranking"] = rank.ToString();
			r["dragonreward"] = dragonRank < 0 ? "" : "DRAGON_POINT," + (dragonRank == 0 ? 1000 : dragonRank < 10 ? 500 : 100) + "|";
			r["dragonranking"] = (dragonRank < 0 ? dragon.Count : dragonRank).ToString();
		}
	}

	/// <summary>The reward an operator stored for the player (under "masterRewards"), handed over once.</summary>
	static JsonData GetMasterReward(Dictionary<string, string> form)
	{
		JsonData reward = TakeStored("masterRewards", Field(form, "id"));
		return Answer("error", 0, "masterReward", reward == null ? "" : (string)reward);
	}

	static JsonData TakeStored(string table, string id)
	{
		JsonData stored = Child(data, table);
		if (id.Length == 0 || !stored.ContainsKey(id)) return null;
		JsonData v = stored[id];
		((System.Collections.IDictionary)stored).Remove(id);
		return v;
	}
}
