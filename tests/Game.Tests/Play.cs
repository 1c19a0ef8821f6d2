using System.IO;
using UnityEngine;

/// <summary>Starts the game as the player does, on a fresh install: no saved preferences.</summary>
public static class Play
{
	public static void NewGame()
	{
		Engine.Reset();
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		PlayerPrefs.Reload();
		Host.Start();
	}
}
