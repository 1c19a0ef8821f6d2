// The game web server stand-in's endpoints for the dragon raid (the day's entries, the time the
// ranking is computed, the accumulated score and its ranking), the legend boss entries and the
// event timer reset. Entries are counted per player and per day of the server's clock.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using LitJson;

public static partial class GameServer
{
	// Five dragon raids and three legend boss challenges a day (DragonEnterUI, LegendBossEnterUI).
	const int DRAGON_ENTER = 5;
	const int LEGEND_ENTER = 3;

	/// <summary>The player's raid record; the day's entries start again on a new day.</summary>
	static JsonData Raid(string id)
	{
		JsonData r = Child(Child(data, "raid"), id);
		string today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		if (!r.ContainsKey("day") || (string)r["day"] != today)
		{
			r["day"] = today;
			r["dragon"] = "0";
			r["legend"] = "0";
		}
		return r;
	}

	static int Used(JsonData r, string key) { return (int)Number((string)r[key]); }

	/// <summary>The dragon raids left today.</summary>
	static JsonData GetDragonEnter(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		return Answer("error", 0, "dragoncount", (DRAGON_ENTER - Used(Raid(id), "dragon")).ToString());
	}

	/// <summary>Spends one of today's dragon raids; error 1 when none is left.</summary>
	static JsonData DragonEnter(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		JsonData r = Raid(id);
		int used = Used(r, "dragon");
		if (used >= DRAGON_ENTER) return Answer("error", 1);
		r["dragon"] = (used + 1).ToString();
		return Answer("error", 0);
	}

	static JsonData GetLegendBossEnter(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		return Answer("error", 0, "legendbosscount", (LEGEND_ENTER - Used(Raid(id), "legend")).ToString());
	}

	static JsonData LegendEnter(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		JsonData r = Raid(id);
		int used = Used(r, "legend");
		if (used >= LEGEND_ENTER) return Answer("error", 1);
		r["legend"] = (used + 1).ToString();
		return Answer("error", 0);
	}

	/// <summary>The server's time and the next time the ranking is computed: each day at
	/// GAME_SERVER_RANKING_TIME (HH:mm, default 00:00).</summary>
	static JsonData TimeTerm(Dictionary<string, string> form)
	{
		DateTime now = DateTime.Now;
		TimeSpan at = TimeSpan.ParseExact(Setting("GAME_SERVER_RANKING_TIME", "00:00"), @"hh\:mm", CultureInfo.InvariantCulture);
		DateTime end = now.Date + at;
		if (end <= now) end = end.AddDays(1);
		const string format = "yyyy-MM-dd HH:mm:ss";
		return Answer("error", 0, "now_time", now.ToString(format, CultureInfo.InvariantCulture), "end_time", end.ToString(format, CultureInfo.InvariantCulture));
	}

	/// <summary>The player's accumulated dragon score (isalready 0 when the player has none).</summary>
	static JsonData LoadDragonScore(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		JsonData r = Raid(id);
		if (!r.ContainsKey("score")) return Answer("error", 0, "isalready", 0);
		return Answer("error", 0, "isalready", 1, "dragonscore", (string)r["score"]);
	}

	/// <summary>Adds a raid's score to the player's accumulated score and answers the new total.</summary>
	static JsonData UpdateDragonAccumScore(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		JsonData r = Raid(id);
		long total = (long)Number(r.ContainsKey("score") ? (string)r["score"] : "0") + (long)Number(Field(form, "score"));
		r["score"] = total.ToString();
		return Answer("error", 0, "dragonscore", (double)total);
	}

	/// <summary>The dragon ranking as GetRankingList reads it: a line "id%nick%score%block" for each
	/// player with a score, the nickname and ban flag from the account.</summary>
	static string LoadDragonRanking(Dictionary<string, string> form)
	{
		StringBuilder sb = new StringBuilder();
		JsonData raid = Child(data, "raid");
		foreach (string id in raid.Keys)
		{
			if (!raid[id].ContainsKey("score")) continue;
			JsonData account = FindAccount(id);
			string nick = account == null ? "" : (string)account["nick"];
			string block = account == null ? "0" : (string)account["block"];
			sb.Append(id).Append('%').Append(nick).Append('%').Append((string)raid[id]["score"]).Append('%').Append(block).Append('\n');
		}
		return sb.ToString();
	}

	/// <summary>Ends the player's event entry cooldown (the timer EventEnterUI starts, EVENT_ENTER).</summary>
	static JsonData EventTimerReset(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		((IDictionary)Child(Child(data, "timers"), id)).Remove("EVENT_ENTER");
		return Answer("error", 0);
	}
}
