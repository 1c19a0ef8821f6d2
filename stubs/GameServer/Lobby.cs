// The game web server stand-in's endpoints that the lobby calls when it opens: the attendance day,
// and the season and operator rewards waiting for the player.
using System;
using System.Collections.Generic;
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
	/// The season rewards stored for the player (under "rankRewards", as the season's end would store
	/// them: reward, ranking, dragonreward, dragonranking), handed over once; an empty reward when none.
	/// </summary>
	static JsonData GetReward(Dictionary<string, string> form)
	{
		JsonData reward = TakeStored("rankRewards", Field(form, "id"));
		if (reward == null) return Answer("error", 0, "reward", "");
		return Answer("error", 0, "reward", (string)reward["reward"], "ranking", (string)reward["ranking"],
			"dragonreward", (string)reward["dragonreward"], "dragonranking", (string)reward["dragonranking"]);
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
