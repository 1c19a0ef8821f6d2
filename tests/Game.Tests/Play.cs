using System;
using System.IO;
using UnityEngine;
using Xunit;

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

	/// <summary>Runs the steps on a new web server with no players but the ones they add, then goes
	/// back to the run's own.</summary>
	public static void OnNewServer(Action steps)
	{
		string old = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
		string data = Path.GetTempFileName();
		File.Delete(data);
		Environment.SetEnvironmentVariable("GAME_SERVER_DATA", data);
		try
		{
			steps();
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_DATA", old);
		}
	}

	/// <summary>A tap the game takes: the host answers nothing.</summary>
	public static void Click(string path)
	{
		Assert.Equal("", Host.Run("click " + path));
	}

	/// <summary>Runs the game until done holds, as long as it takes and no longer than the limit.</summary>
	public static void Until(Func<bool> done, float seconds = 40)
	{
		for (float t = 0; t < seconds && !done(); t += 0.25f) Host.Run("wait 0.25");
		Assert.True(done(), "still waiting in scene " + Engine.activeScene);
	}

	/// <summary>The last message the game showed (UImgr.ShowEx).</summary>
	public static string Toast()
	{
		return UImgr.Instance.exUI.str.text;
	}
}
