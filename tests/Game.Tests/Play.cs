using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the game as the player does, on a fresh install: no saved preferences and a new
/// signed-in player. A scene name starts that scene instead of the boot scene, as the host's first
/// argument does.</summary>
public static class Play
{
	/// <summary>The servers' data files are new for each run of the tests, as on a new machine.</summary>
	static Play()
	{
		foreach (string setting in new[] { "GAME_SERVER_DATA", "BACKEND_DATA" })
		{
			string file = Path.GetTempFileName();
			File.Delete(file);
			Environment.SetEnvironmentVariable(setting, file);
		}
	}

	public static void NewGame(string scene = null)
	{
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		Environment.SetEnvironmentVariable("PLAYER_ID", "player-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		Restart(scene);
	}

	/// <summary>Closes the game and starts it again, with what it saved.</summary>
	public static void Restart(string scene = null)
	{
		Engine.Reset();
		BackEnd.Backend.Reload();
		PlayerPrefs.Reload();
		Host.Start(scene);
	}

	/// <summary>A new player who has chosen a nickname, in the lobby: Main.OnStart after the intro.</summary>
	public static void Lobby(string nick = "tester")
	{
		NewGame();
		PlayerPrefs.SetString("NICK", nick);
		GameOption.Instance.SetNick(nick);
		Main.Instance.OnStart();
		Host.Run("wait 3");
	}
}
