/*
 * Two checks on core game code: the scene manager's kind follows whichever scene Unity loads, even
 * one it is never told about, and the gold widget writes an amount with group separators.
 */
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CoreTests
{
	[Fact]
	public void SceneKindFollowsTheSceneLoaded()
	{
		Play.NewGame();
		Engine.RegisterScene("main", () => new GameObject("Canvas"));
		Engine.RegisterScene("ingame", () => new GameObject("Canvas"));
		SceneMgr scenes = new SceneMgr();
		scenes.Initialize();
		Assert.Equal(SceneType.INTRO, scenes.GetSceneType());

		SceneManager.LoadScene("main");
		Engine.Frame();
		scenes.ChangeScene(SceneType.MAIN);
		Assert.Equal(SceneType.MAIN, scenes.GetSceneType());

		// Nothing says "ingame" when a fight scene opens: the kind must still change.
		SceneManager.LoadScene("ingame");
		Engine.Frame();
		Assert.Equal(SceneType.INGAME, scenes.GetSceneType());
	}

	[Fact]
	public void AnAmountShowsWithGroupSeparators()
	{
		Play.NewGame();
		CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		// Group separators depend on the thread culture, so en-US is pinned to make 1234567 read
		// 1,234,567; the finally block restores the caller's culture even when an assertion
		// throws.
		Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
		try
		{
			GoldImageValueUI ui = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/GoldImageValueUI").GetComponent<GoldImageValueUI>();
			ui.Set(new Sprite(), 1234567);
			Assert.Equal("1,234,567", ui.valueStr.text);
		}
		finally
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}
	}
}
