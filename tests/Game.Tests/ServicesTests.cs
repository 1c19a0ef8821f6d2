using System;
using System.Collections.Generic;
using System.IO;
using BackEnd;
using UnityEngine;
using Xunit;

/// <summary>The server SDK's sample scenes, on the SDK stand-in.</summary>
public class ServicesTests
{
	/// <summary>An empty SDK store, as a new server.</summary>
	static void NewServer()
	{
		string file = Path.GetTempFileName();
		File.Delete(file);
		Environment.SetEnvironmentVariable("BACKEND_DATA", file);
		Backend.Reload();
	}

	/// <summary>The program is closed and started again in the scene: the SDK's session is gone.</summary>
	static void Restart(string scene)
	{
		Backend.Reload();
		Play.NewGame(scene);
	}

	static List<string> Logged(string command)
	{
		List<string> lines = new List<string>();
		Action<string> add = lines.Add;
		Debug.logged += add;
		try { Host.Run(command); }
		finally { Debug.logged -= add; }
		return lines;
	}

	static void SignUp(string id, string pw)
	{
		Host.Run("set SignUpScript.customid " + id);
		Host.Run("set SignUpScript.custompw " + pw);
		Host.Run("click Canvas/SignUp");
	}

	[Fact]
	public void SigningUpTwiceWithTheSameIdIsRefused()
	{
		NewServer();
		Play.NewGame("signup");
		SignUp("alice", "first");
		Assert.Equal("ChatTest-nickname", Engine.activeScene);

		Restart("signup");
		SignUp("alice", "second");
		Assert.Equal("signup", Engine.activeScene);
	}

	[Fact]
	public void AnInsertedRowIsReadBackAfterARestart()
	{
		NewServer();
		Play.NewGame("gamedata");
		Host.Run("click Canvas/GameInfoInsert");

		Restart("gamedata");
		List<string> lines = Logged("click Canvas/GetContentsByIndate");
		Assert.Contains("score: 99", lines);
		Assert.Contains("yesterday eat chocolate 332", lines);
		Assert.Contains("[\"a\",\"b\"]", lines);
	}
}
