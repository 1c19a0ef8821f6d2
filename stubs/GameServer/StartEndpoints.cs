// The game web server stand-in's endpoints for the start chain (version check, account, nickname,
// the player's data sync, level fix, rank reward check, event flag) and the server timers.
using System.Collections.Generic;
using LitJson;

public static partial class GameServer
{
	/// <summary>The latest version of the game (setting GAME_SERVER_VERSION, default 1.0.0).</summary>
	static JsonData VersionCheck2(Dictionary<string, string> form)
	{
		return Answer("error", 0, "version", Setting("GAME_SERVER_VERSION", "1.0.0"));
	}

	/// <summary>A known id answers with its ban flag and nickname; an unknown one is recorded as a new account.</summary>
	static JsonData Account(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		JsonData account = FindAccount(id);
		if (account == null)
		{
			NewAccount(id);
			return Answer("error", 0, "isalready", 0);
		}
		return Answer("error", 0, "isalready", 1, "block", (string)account["block"], "nick", (string)account["nick"]);
	}

	/// <summary>Gives the nickname to the id, unless another id holds it (isalready 1).</summary>
	static JsonData CheckNick(Dictionary<string, string> form)
	{
		string id = Field(form, "id"), nick = Field(form, "nick");
		if (id.Length == 0 || nick.Length == 0) return Answer("error", 1);
		JsonData accounts = Child(data, "accounts");
		foreach (string other in accounts.Keys)
			if (other != id && (string)accounts[other]["nick"] == nick) return Answer("error", 0, "isalready", 1);
		(FindAccount(id) ?? NewAccount(id))["nick"] = nick;
		return Answer("error", 0, "isalready", 0);
	}

	/// <summary>Stores the player's snapshot (level, items, currencies...) with the account.</summary>
	static JsonData UpdateDB(Dictionary<string, string> form)
	{
		string id = Field(form, "id");
		if (id.Length == 0) return Answer("error", 1);
		JsonData account = FindAccount(id) ?? NewAccount(id);
		foreach (KeyValuePair<string, string> f in form)
			if (f.Key != "id") account[f.Key] = f.Value;
		return Answer("error", 0);
	}

	/// <summary>A level set for the account by the operator (fixlv), handed over once; "0" when none.</summary>
	static JsonData CheckFixLv(Dictionary<string, string> form)
	{
		JsonData account = FindAccount(Field(form, "id"));
		if (account == null) return Answer("error", 1);
		string fixlv = (string)account["fixlv"];
		account["fixlv"] = "0";
		return Answer("error", 0, "fixlv", fixlv);
	}

	/// <summary>The caller only logs the answer; the season rewards are read through getReward.php.</summary>
	static JsonData CheckRankReward(Dictionary<string, string> form)
	{
		return Answer("error", 0);
	}

	/// <summary>Whether the event stage is open (setting GAME_SERVER_EVENT, default 1).</summary>
	static JsonData CheckEventEnter(Dictionary<string, string> form)
	{
		return Answer("error", 0, "event", Setting("GAME_SERVER_EVENT", "1"));
	}

	/// <summary>Starts the player's cooldown named timer: time minutes from now.</summary>
	static JsonData UpdateTimer(Dictionary<string, string> form)
	{
		string id = Field(form, "id"), timer = Field(form, "timer");
		if (id.Length == 0 || timer.Length == 0) return Answer("error", 1);
		JsonData t = Child(Child(Child(data, "timers"), id), timer);
		t["start"] = Now().ToString();
		t["minutes"] = Field(form, "time");
		return Answer("error", 0);
	}

	/// <summary>The seconds left on the player's named cooldown (timeover 0), or timeover 1 when it has run out or never ran.</summary>
	static JsonData CheckTimer(Dictionary<string, string> form)
	{
		string id = Field(form, "id"), timer = Field(form, "timer");
		if (id.Length == 0 || timer.Length == 0) return Answer("error", 1);
		JsonData timers = Child(Child(data, "timers"), id);
		if (timers.ContainsKey(timer))
		{
			JsonData t = timers[timer];
			double left = Number((string)t["start"]) + Number((string)t["minutes"]) * 60 - Now();
			if (left > 0) return Answer("error", 0, "timeover", 0, "time", left);
		}
		return Answer("error", 0, "timeover", 1, "time", 0);
	}
}
