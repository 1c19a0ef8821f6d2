/*
 * Tests the boot path from the intro scene to the lobby. This covers new players choosing a
 * nickname, a restart or new install getting its state back, the version lock, and the option
 * panel's language, sound, link, tutorial and help controls. The assembly attribute turns off
 * parallel runs because these tests drive shared static game state, environment variables, the
 * current culture and PlayerPrefs. NewProcess, NewNick and TapStartAndGiveNick combine to create a
 * fresh account. Play.Restart and Host.Quit separate a run from the next, so the tests can check
 * what was kept.
 */
using System;
using System.Globalization;
using System.Reflection;
using BackEnd;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void BootSceneLoadsIntro()
	{
		Play.NewGame();
		Assert.Equal("intro", Engine.activeScene);
	}

	/// <summary>A new install in a new process: the plain singletons (tables, level) start empty too.</summary>
	static void NewProcess()
	{
		// Each of the three singletons keeps its object in a private static field named instance;
		// nulling these fields keeps state from earlier tests from carrying over, as in a new
		// process.
		foreach (Type t in new[] { typeof(Singleton<ScriptMgr>), typeof(Singleton<LvMgr>), typeof(Singleton<QuestMgr>) })
			t.GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		Play.NewGame();
	}

	static string NewNick()
	{
		// The name is "n" plus the first eight hex digits of a new GUID, nine characters in all,
		// so each call gives a nickname the shared server store has not seen.
		return "n" + Guid.NewGuid().ToString("N").Substring(0, 8);
	}

	/// <summary>Taps start and gives the nickname on the panel that opens.</summary>
	static void TapStartAndGiveNick(string nick)
	{
		Host.Run("click IntroUI.btn");
		// The wait lets the nickname panel open after the tap; the check fails early if start went
		// anywhere else.
		Host.Run("wait 1");
		Assert.True(IntroUI.Instance.nickUI.gameObject.activeInHierarchy);
		Host.Run("set Canvas/nickUI/NickInput " + nick);
		Host.Run("click NickAccountUI.btn");
	}

	static string Toast()
	{
		ExTextUI ex = UImgr.Instance.exUI;
		// Returns an empty string while the message box is hidden, so an old text is not read as a
		// new message.
		return ex.gameObject.activeInHierarchy ? ex.str.text : "";
	}

	[Fact]
	public void NewPlayerReachesTheLobbyAndComesBackToTheSameState()
	{
		NewProcess();
		string nick = NewNick();
		TapStartAndGiveNick(nick);
		// Allows two seconds to reach the lobby once the nickname is accepted.
		Host.Run("wait 2");

		Assert.Equal("main", Engine.activeScene);
		Assert.Contains("Canvas/TopBar/nickStr: " + nick, Host.Show());
		Assert.Contains("Canvas/TopBar/lvStr: 1", Host.Show());
		string gold = GameOption.Instance.gold.ToString();
		Assert.Contains("Canvas/TopBar/Gold: " + gold, Host.Show());
		// The equipped weapon index is kept to compare after the restart.
		int weapon = InvenMgr.Instance.equips[(int)ItemParts.WEAPON].index;
		// The chosen nickname is the chat's nickname from the first start.
		Assert.Equal(nick, Backend.BMember.GetUserInfo().GetReturnValuetoJSON()["row"]["nickname"].ToString());

		// Play.Restart keeps the saved data, so the second start goes to the lobby without the
		// nickname panel.
		Play.Restart();
		Host.Run("click IntroUI.btn");
		Host.Run("wait 2");
		Assert.Equal("main", Engine.activeScene);
		Assert.Contains("Canvas/TopBar/nickStr: " + nick, Host.Show());
		Assert.Contains("Canvas/TopBar/Gold: " + gold, Host.Show());
		Assert.Contains("Canvas/TopBar/lvStr: 1", Host.Show());
		Assert.Equal(weapon, InvenMgr.Instance.equips[(int)ItemParts.WEAPON].index);
	}

	/// <summary>The level, quests and items go to the server SDK when the game closes, and a new
	/// install on the same account gets them back at start, also on a device whose language
	/// writes a decimal comma.</summary>
	[Fact]
	public void NewInstallGetsTheSavedLevelBack()
	{
		NewProcess();
		TapStartAndGiveNick(NewNick());
		Host.Run("wait 2");
		Singleton<LvMgr>.Instance.AddExp(100000);
		int lv = Singleton<LvMgr>.Instance.lv;
		float exp = Singleton<LvMgr>.Instance.GetExpRate();
		Assert.True(lv > 1);
		// Quit is the step that sends the level, quests and items to the server before the local
		// data is dropped.
		Host.Quit();

		string prefs = System.IO.Path.GetTempFileName();
		System.IO.File.Delete(prefs);
		// A temp path that is created and then deleted gives an empty PlayerPrefs file, so the
		// restart is a new install and only the server copy can bring the level back.
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		CultureInfo culture = CultureInfo.CurrentCulture;
		// German culture writes 1,5 for 1.5, so a float parsed with the current culture during
		// start would be misread.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Play.Restart();
			Host.Run("click IntroUI.btn");
			Host.Run("wait 2");
		}
		finally
		{
			// The culture is restored in finally so that later tests run under the original one.
			CultureInfo.CurrentCulture = culture;
		}
		Assert.Equal("main", Engine.activeScene);
		Assert.Contains("Canvas/TopBar/lvStr: " + lv, Host.Show());
		// The exp rate is compared to four decimal places.
		Assert.Equal(exp, Singleton<LvMgr>.Instance.GetExpRate(), 4);
	}

	[Fact]
	public void NewerVersionKeepsStartLockedAndOffersTheStore()
	{
		// The server reports 1.0.1 against the app's 1.0.0.
		Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", "1.0.1");
		try
		{
			Play.NewGame();
			string shown = Host.Show();
			Assert.Contains("_textVersion: 현재 버전 1.0.0", shown);
			Assert.Contains("_playStoreVersion: 최신 버전 1.0.1", shown);
			Host.Run("click IntroUI.btn");
			Host.Run("wait 1");
			// Start stays locked: no nickname panel opens and the scene is still intro.
			Assert.False(IntroUI.Instance.nickUI.gameObject.activeInHierarchy);
			Assert.Equal("intro", Engine.activeScene);

			Host.Run("click UpdateCheckUI.btn");
			Assert.Contains("play.google.com", Application.lastOpenedURL);
		}
		finally
		{
			// Cleared in finally, so the other tests see no newer version.
			Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", null);
		}
	}

	/// <summary>Versions are compared part by part, whatever the number of digits in each.</summary>
	[Fact]
	public void VersionsAreComparedPartByPart()
	{
		try
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", "1.1.0");
			// Server 1.1.0 against app 1.0.10: the second parts, 1 against 0, make the server
			// newer, so the store version line is shown.
			Environment.SetEnvironmentVariable("APP_VERSION", "1.0.10");
			Play.NewGame();
			Assert.Contains("_playStoreVersion: 최신 버전 1.1.0", Host.Show());

			Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", "1.0.10");
			// With the versions reversed the app is ahead, so the store version line is absent.
			Environment.SetEnvironmentVariable("APP_VERSION", "1.1.0");
			Play.NewGame();
			Assert.DoesNotContain("_playStoreVersion", Host.Show());
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_SERVER_VERSION", null);
			Environment.SetEnvironmentVariable("APP_VERSION", null);
		}
	}

	[Fact]
	public void NicknameMustBeValidAndFree()
	{
		NewProcess();
		string taken = NewNick();
		TapStartAndGiveNick(taken);
		Host.Run("wait 2");
		Assert.Equal("main", Engine.activeScene);

		// A second game on the same server store, where the first nickname is already taken.
		Play.NewGame();
		TapStartAndGiveNick("");
		// An empty nickname is refused with a message straight away.
		Assert.Equal("잘못된 아이디입니다", Toast());
		Host.Run("set Canvas/nickUI/NickInput " + taken);
		Host.Run("click NickAccountUI.btn");
		// The taken nickname is refused once the server has answered, and the scene stays intro.
		Host.Run("wait 0.5");
		Assert.Equal("중복된 아이디입니다", Toast());
		Assert.Equal("intro", Engine.activeScene);

		string free = NewNick();
		Host.Run("set Canvas/nickUI/NickInput " + free);
		Host.Run("click NickAccountUI.btn");
		Host.Run("wait 2");
		Assert.Equal("main", Engine.activeScene);
		Assert.Equal(free, GameOption.Instance.nick);
	}

	[Fact]
	public void LanguageButtonSwitchesTheLobbyTexts()
	{
		NewProcess();
		Play.Lobby();
		Host.Run("click Canvas/OptionBtn");
		Host.Run("click Canvas/OptionPanel/Language/ENGLISH");
		Assert.Contains("Canvas/WinningMenu/Text: Winning", Host.Show());
		// The choice is stored under LANGUAGE_TYPE.
		Assert.Equal("ENGLISH", PlayerPrefs.GetString("LANGUAGE_TYPE"));

		Host.Run("click Canvas/OptionPanel/Language/KOREAN");
		Assert.Contains("Canvas/WinningMenu/Text: 연승전", Host.Show());
		// The Language control also takes an index: 1 gives the English text and 2 the Japanese.
		Host.Run("set Canvas/OptionPanel/Language 1");
		Assert.Contains("Canvas/WinningMenu/Text: Winning streak", Host.Show());
		Host.Run("set Canvas/OptionPanel/Language 2");
		Assert.Contains("Canvas/WinningMenu/Text: 連勝戦", Host.Show());
	}

	/// <summary>The screens of a scene that is left, and a panel opened twice, leave the language
	/// change once.</summary>
	[Fact]
	public void LanguageChangeReachesNoScreenOfALeftScene()
	{
		Play.Lobby();
		// Opens the lobby's panels and then the stage enter panel twice, so each registers its
		// language handler, one of them a second time.
		foreach (string tap in new[] { "Canvas/ShopBtn", "Canvas/GetChaBtn", "Canvas/BossMenu", "Canvas/DragonMenu",
			"Canvas/Stage", "Canvas/StageMgrUI/Area0", "StageUI#0.btn", "Canvas/StageEnterUI/Close", "StageUI#0.btn" })
			Host.Run("click " + tap);
		// Reads the handlers of the private static OnChangeLanguage event by reflection.
		Func<Delegate[]> handlers = () => ((Delegate)typeof(LanguageMgr).GetField("OnChangeLanguage",
			BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).GetInvocationList();
		// Exactly one StageEnterUI handler remains, even though the panel was opened twice.
		Assert.Single(handlers(), h => h.Target is StageEnterUI);
		Assert.Contains(handlers(), h => h.Target is BossUI);

		Host.Run("click StageEnterUI.enterbtn");
		Host.Run("wait 2");
		Assert.Equal("ingame", Engine.activeScene);
		// After the scene change, no handler's target is a destroyed Unity object; such an object
		// compares equal to null.
		Assert.DoesNotContain(handlers(), h => h.Target is UnityEngine.Object o && o == null);
	}

	[Fact]
	public void SoundSwitchAndVolumesAreKept()
	{
		Play.Lobby();
		Host.Run("click Canvas/OptionBtn");
		Host.Run("click Canvas/OptionPanel/Sound");
		Host.Run("set Canvas/OptionPanel/BGVolume 0.25");
		// The Sound button mutes the audio; the volume slider is set separately and keeps its
		// value.
		Assert.True(AudioMgr.Instance.bgAudio.mute);
		Assert.Equal(0.25f, AudioMgr.Instance.bgAudio.volume);

		Play.Restart();
		// After a restart, both mute flags and the volume come back.
		Assert.True(AudioMgr.Instance.bgAudio.mute);
		Assert.True(AudioMgr.Instance.effectAudio.mute);
		Assert.Equal(0.25f, AudioMgr.Instance.bgAudio.volume);
	}

	[Fact]
	public void LinkButtonOpensItsPage()
	{
		Play.Lobby();
		Host.Run("click Canvas/OptionBtn");
		Host.Run("click Canvas/OptionPanel/Cafe");
		Assert.Equal("https://cafe.example/", Application.lastOpenedURL);
	}

	[Fact]
	public void TutorialsPageThroughAndShowOnce()
	{
		Play.NewGame();
		TapStartAndGiveNick(NewNick());
		Host.Run("wait 2");
		Assert.Contains("Canvas/howto/Page1/Text: HowTo 1/3", Host.Show());
		// Close cannot be pressed on page 1, so the reply starts with the refusal.
		Assert.StartsWith("the button", Host.Run("click HowToUI.close"));
		Host.Run("click HowToUI.next");
		Host.Run("click HowToUI.next");
		Assert.Contains("HowTo 3/3", Host.Show());
		Host.Run("click HowToUI.close");
		Assert.DoesNotContain("HowTo 3/3", Host.Show());

		Host.Run("click Canvas/OptionBtn");
		Assert.Contains("ExplainBtn/New/Text: NEW", Host.Show());
		Host.Run("click Canvas/OptionPanel/ExplainBtn");
		Host.Run("wait 0.1");
		// The explain panel pauses the game with timeScale 0 and puts it back to 1 after its last
		// page.
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("Explain 1/2", Host.Show());
		Host.Run("click HowToUIButtonExplain.next");
		Assert.Contains("Explain 2/2", Host.Show());
		Host.Run("click HowToUIButtonExplain.next");
		Assert.Equal(1f, Time.timeScale);
		Assert.DoesNotContain("Explain 2/2", Host.Show());

		Play.Restart();
		Host.Run("click IntroUI.btn");
		Host.Run("wait 2");
		Assert.Equal("main", Engine.activeScene);
		// Both tutorials are marked as seen, so neither the first page nor the NEW badge shows
		// after a restart.
		Assert.DoesNotContain("HowTo 1/3", Host.Show());
		Host.Run("click Canvas/OptionBtn");
		Assert.DoesNotContain("NEW", Host.Show());
	}

	[Fact]
	public void HelpPanelShowsItsTextAndTheHintOnce()
	{
		Play.Lobby();
		Host.Run("click Canvas/OptionBtn");
		Host.Run("click Canvas/OptionPanel/HelpBtn");
		Assert.Equal("도움말", Toast());
		Host.Run("click Canvas/OptionPanel/HelpPanel/TowerHelpBtn");
		Assert.Contains("TowerHelpUI/value1: ", Host.Show());

		// After 1.5 seconds the first hint is gone, and pressing help twice more shows no hint.
		Host.Run("wait 1.5");
		Host.Run("click Canvas/OptionPanel/HelpBtn");
		Host.Run("click Canvas/OptionPanel/HelpBtn");
		Assert.Equal("", Toast());
	}

	[Fact]
	public void PetHelpInJapaneseColoursItsWords()
	{
		Play.Lobby();
		Host.Run("click Canvas/OptionBtn");
		Host.Run("set Canvas/OptionPanel/Language 2");
		Host.Run("click Canvas/OptionPanel/HelpBtn");
		Host.Run("click Canvas/OptionPanel/HelpPanel/PetHelpBtn");
		string shown = Host.Show();
		// The Japanese help keeps its colour tags in the shown text.
		Assert.Contains("PetHelpUI/value1: <color=#ff0000>2.5秒</color>に / <color=#00ff00>バフ</color>", shown);
		Assert.Contains("PetHelpUI/value2: 同じペットを孵化させる / レベルアップをし / <color=#ff0000>", shown);
		Assert.Contains("PetHelpUI/value3: レベルアップ時 / <color=#00ff00>能力値が上昇</color>し", shown);
	}

	[Fact]
	public void LockedMenuOpensFromItsLevel()
	{
		Play.Lobby();
		Host.Run("click Canvas/PvPMenu");
		Assert.Equal("10레벨에 오픈", Toast());
		GameObject panel = Host.Find("MainLvLockUI.panel") as GameObject;
		// Below level 10 the PvP menu shows only the message, and its panel stays shut.
		Assert.False(panel.activeSelf);

		while (Singleton<LvMgr>.Instance.lv < 10) Singleton<LvMgr>.Instance.AddExp(100000);
		// The level is raised directly through AddExp, so SetLv refreshes the lobby's level before
		// the menu is pressed again.
		LvMgrUI.Instance.SetLv();
		Host.Run("click Canvas/PvPMenu");
		Assert.True(panel.activeSelf);
	}
}
