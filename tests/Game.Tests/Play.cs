using System.IO;
using UnityEngine;

/// <summary>Starts the game as the player does, on a fresh install: no saved preferences. A scene
/// name starts that scene instead of the boot scene, as the host's first argument does.</summary>
public static class Play
{
	public static void NewGame(string scene = null)
	{
		Engine.Reset();
		string prefs = Path.GetTempFileName();
		File.Delete(prefs);
		System.Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		PlayerPrefs.Reload();
		Host.Start(scene);
	}
}
