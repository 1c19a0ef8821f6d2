using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using BackEnd;
using BackEnd.Game;
using BackEnd.Chat;
using BackEnd.Util;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The public chat (H1-H4): the game's chat joins the chat server stand-in from the lobby;
/// a second player in the same run is a bare SDK ChatClient signed in as another user.</summary>
public class ChatTests : IDisposable
{
	readonly List<ChatClient> others = new List<ChatClient>();

	/// <summary>The tests write to the SDK store before they start the game, so the run's own store
	/// (Play's) is set first.</summary>
	static ChatTests()
	{
		System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Play).TypeHandle);
	}

	public void Dispose()
	{
		foreach (ChatClient c in others) c.LeaveChannel();
		Backend.Reload();
	}

	static string NewNick(string prefix) { return prefix + Guid.NewGuid().ToString("N").Substring(0, 5); }

	/// <summary>Runs frames (the game polls its chat in Update) and polls the other clients until the
	/// condition holds; the server answers in real time.</summary>
	void Until(Func<bool> condition)
	{
		Stopwatch w = Stopwatch.StartNew();
		while (!condition())
		{
			Assert.True(w.ElapsedMilliseconds < 15000, "timed out");
			Engine.Frame();
			foreach (ChatClient c in others) c.Poll();
			Thread.Sleep(5);
		}
	}

	/// <summary>A second player: a new user with this nickname, joined to the first public channel.
	/// The game's own user is signed in again afterwards.</summary>
	ChatClient Other(string nick)
	{
		string id = "other-" + nick;
		Assert.True(Backend.BMember.CustomSignUp(id, id, "").IsSuccess());
		Assert.True(Backend.BMember.CreateNickname(nick).IsSuccess());
		JsonData channel = Backend.Chat.GetChannelList().GetReturnValuetoJSON()["rows"][0];
		AuthClientInfo auth = new AuthClientInfo {
			ClientAppId = "other", AccessToken = Value.Token.accessToken, OsVersion = "os", Device = "device",
			ClientDate = ServerNetWork.GetInstance().CurrentDateString,
			Signature = OAUTH.GenerateSignature(ServerNetWork.GetInstance().AppSignatureKey, Value.URLS.CHAT_METHOD_NAME, Value.URLS.CHAT_REQUEST_URL, "os", "device")
		};
		string me = Environment.GetEnvironmentVariable("PLAYER_ID");
		Assert.True(Backend.BMember.CustomLogin(me, me, "").IsSuccess());

		ChatClient c = new ChatClient();
		others.Add(c);
		ErrorInfo error;
		Assert.True(c.JoinChannel(new ChatClientJoinArgs {
			ServerAddress = channel["serverHostName"].ToString(), ServerPort = ushort.Parse(channel["serverPort"].ToString()),
			ChannelUUID = channel["uuid"].ToString(), AuthInfo = auth, ChannelType = ChannelType.Public
		}, out error), error == null ? "" : error.ToString());
		Until(() => c.IsJoinedChannel);
		return c;
	}

	static string[] Online()
	{
		return Resources.FindObjectsOfTypeAll<MyChatListUserUI>().Where(u => u.gameObject.activeInHierarchy).Select(u => u.GetName()).ToArray();
	}

	static string[] Lines()
	{
		return MyChatScroll.Instance().publicContent.GetComponentsInChildren<MyChatItemUI>().Select(l => l.msgStr.text).ToArray();
	}

	[Fact]
	public void JoinPublicChatShowsWhoIsOnline()
	{
		lock (BackendStore.Lock)
		{
			JsonData channels = ServerNetWork.Channels("channels");
			if (channels.Count == 1) channels.Add(JsonMapper.ToObject("{\"uuid\":\"second\",\"alias\":\"second\",\"maxUserCount\":30}"));
			BackendStore.Save();
		}
		string me = NewNick("a"), other = NewNick("b");
		Play.Lobby(me);
		Until(() => GameOption.Instance.isJoinChannel && Online().Contains(me));
		Assert.Equal("main", Engine.activeScene);
		string cell = "chatMgrPrefab(Clone)/ChatWindow/Channels/Content/channelCell(Clone)", at = Regex.Escape(cell);
		Assert.Matches(at + "/Alias: public\n" + at + @"/Participants: \d+/100\n" + at + "/Alias: second\n" + at + "/Participants: 0/30\n", Host.Run("show"));

		List<string> seen = new List<string>();
		ChatClient b = Other(other);
		b.OnSessionListInChannel = args => seen.AddRange(args.SessionList.Select(s => s.NickName));
		Until(() => Online().Contains(other) && seen.Contains(me));
		Assert.Contains(other, seen);

		b.LeaveChannel();
		Until(() => !Online().Contains(other));
		Assert.Contains(me, Online());

		// The second channel's cell moves the player there; a player left in the first gets none of its lines.
		ChatClient c = Other(NewNick("c"));
		List<string> got = new List<string>();
		c.OnChat = args => got.Add(args.Message);
		Play.Click(cell + "/Join#1");
		Until(() => Online().SequenceEqual(new[] { me }));
		Host.Run("set MyChatScript.publicMessage in second");
		Host.Run("click MyChatScript.btn");
		Until(() => Lines().Length == 1);
		Assert.EndsWith("in second", Lines()[0]);
		c.ChatToChannel("in first");
		Until(() => got.Contains("in first"));
		Assert.Equal(new[] { "in first" }, got);
	}

	[Fact]
	public void ChatLineComesBackFilteredAndEmptyIsRefused()
	{
		lock (BackendStore.Lock)
		{
			JsonData chat = BackendStore.Child(BackendStore.Data, "chat", false);
			JsonData filter = BackendStore.Child(chat, "filter", true);
			if (!filter.Cast<JsonData>().Any(w => (string)w == "badword")) filter.Add("badword");
			chat["filterModified"] = "v" + filter.Count;
			BackendStore.Save();
		}
		string me = NewNick("a"), other = NewNick("b");
		Play.Lobby(me);
		Until(() => GameOption.Instance.isJoinChannel && Online().Contains(me));
		List<string> got = new List<string>();
		ChatClient b = Other(other);
		b.OnChat = args => got.Add(args.From.NickName + ":" + args.Message);

		Host.Run("set MyChatScript.publicMessage hello 시발 badword world");
		Host.Run("click MyChatScript.btn");
		Until(() => Lines().Length == 1 && got.Count == 1);
		Assert.EndsWith("hello * ******* world", Lines()[0]);
		Assert.Contains(me, Lines()[0]);
		Assert.Equal(me + ":hello 시발 badword world", got[0]);
		Assert.Equal("", UnityEngine.Object.FindObjectOfType<MyChatScript>().publicMessage.text);

		Host.Run("click MyChatScript.btn");
		b.ChatToChannel("from b");
		Until(() => Lines().Length == 2 && got.Count == 2);
		Assert.EndsWith("from b", Lines()[1]);
		Assert.Equal(other + ":from b", got[1]);

		// A start that finds the word list's version saved but no words saved downloads the words
		// (a new process holds no words in memory).
		PlayerPrefs.DeleteKey("FilteringData");
		PlayerPrefs.Save();
		Play.Restart();
		GlobalChatFilter.Clear();
		Main.Instance.OnStart();
		Until(() => GameOption.Instance.isJoinChannel && Online().Contains(me));
		Host.Run("set MyChatScript.publicMessage badword");
		Host.Run("click MyChatScript.btn");
		Until(() => Lines().Length == 1);
		Assert.EndsWith(" *******", Lines()[0]);
	}

	[Fact]
	public void TapItemLinkInChatLineOpensTheItem()
	{
		string me = NewNick("a");
		Play.Lobby(me);
		Until(() => GameOption.Instance.isJoinChannel && Online().Contains(me));
		Host.Run("set MyChatScript.publicMessage look at this|ITEM,0,WEAPON,RATING_1");
		Host.Run("click MyChatScript.btn");
		Until(() => Lines().Length == 1);
		Assert.EndsWith("look at this", Lines()[0]);

		MyChatItemUI line = MyChatScroll.Instance().publicContent.GetComponentsInChildren<MyChatItemUI>()[0];
		line.GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
		Assert.True(UImgr.Instance.itemInfoUI.gameObject.activeInHierarchy);
	}

	[Fact]
	public void WhisperBlockUnblockAndReport()
	{
		string me = NewNick("a"), other = NewNick("b");
		Play.Lobby(me);
		Until(() => GameOption.Instance.isJoinChannel && Online().Contains(me));
		ChatClient b = Other(other);
		List<string> whispers = new List<string>(), toB = new List<string>();
		Backend.Chat.OnWhisper = args => whispers.Add(args.From.NickName + ">" + args.To.NickName + ":" + args.Message);
		b.OnWhisper = args => toB.Add(args.From.NickName + ">" + args.To.NickName + ":" + args.Message);

		Backend.Chat.Whisper(other, "psst");
		b.Whisper(me, "hi back");
		Until(() => whispers.Count == 2 && toB.Count == 2);
		Assert.Equal(new[] { me + ">" + other + ":psst", other + ">" + me + ":hi back" }, whispers.OrderBy(x => x != me + ">" + other + ":psst"));
		Assert.Equal(whispers.OrderBy(x => x), toB.OrderBy(x => x));

		bool? blocked = null;
		Backend.Chat.BlockUser(other, ok => blocked = ok);
		Until(() => blocked != null);
		Assert.True(blocked.Value);
		Assert.True(Backend.Chat.IsUserBlocked(other));
		List<string> bChat = new List<string>();
		b.OnChat = args => bChat.Add(args.Message);
		b.ChatToChannel("hidden");
		b.Whisper(me, "hidden too");
		// The server sends each line to the first player before the sender, so once b has its own
		// line back, the first player's next line comes after it.
		Until(() => bChat.Contains("hidden") && toB.Count == 3);
		Backend.Chat.ChatToChannel(ChannelType.Public, "mine");
		Until(() => Lines().Length == 1);
		Assert.EndsWith("mine", Lines()[0]);
		Assert.Equal(2, whispers.Count);

		Assert.True(Backend.Chat.UnblockUser(other));
		b.ChatToChannel("seen");
		Until(() => Lines().Length == 2);
		Assert.EndsWith("seen", Lines()[1]);

		Assert.True(Backend.Chat.ReportUser(other, "spam", "repeated lines").IsSuccess());
		lock (BackendStore.Lock)
			Assert.Contains(BackendStore.Data["chat"]["reports"].Cast<JsonData>(), r => (string)r["reportedUserNickname"] == other && (string)r["reason"] == "spam");
		Assert.Equal(0, Backend.Chat.GetChatStatus().GetReturnValuetoJSON()["rows"].Count);
	}

	/// <summary>The SDK's probability tables: the list, one table, and cards drawn by their percent.</summary>
	[Fact]
	public void ProbabilityTableListsAndDrawsItsCards()
	{
		Play.Lobby(NewNick("p"));
		lock (BackendStore.Lock)
		{
			JsonData files = BackendStore.Child(BackendStore.Data, "probability", true);
			if (!files.Cast<JsonData>().Any(f => f["id"].ToString() == "77"))
				files.Add(JsonMapper.ToObject("{\"id\":\"77\",\"rows\":[{\"name\":{\"S\":\"sword\"},\"percent\":{\"N\":\"100\"}},{\"name\":{\"S\":\"rock\"},\"percent\":{\"N\":\"0\"}}]}"));
			BackendStore.Save();
		}
		Probability probability = new Probability();
		Assert.Contains(probability.GetProbabilityCardList().GetReturnValuetoJSON()["rows"].Cast<JsonData>(), r => r["selectedProbabilityFileId"]["N"].ToString() == "77");
		Assert.Equal(2, probability.GetProbability("77").GetReturnValuetoJSON()["rows"].Count);
		JsonData drawn = probability.GetProbabilitys(3, "77").GetReturnValuetoJSON()["elements"];
		Assert.Equal(3, drawn.Count);
		Assert.All(drawn.Cast<JsonData>(), c => Assert.Equal("sword", c["name"]["S"].ToString()));
		Assert.False(probability.GetProbability("404").IsSuccess());
	}

	/// <summary>A block list holds whole nicknames: blocking "x" hides neither "xy" nor, after unblocking
	/// "x", does "x" stay blocked because "xy" is.</summary>
	[Fact]
	public void BlockingANicknameLeavesLongerNicknamesAlone()
	{
		string longer = NewNick("c"), shorter = longer.Substring(0, 4);
		foreach (string nick in new[] { longer, shorter })
		{
			Assert.True(Backend.BMember.CustomSignUp("block-" + nick, "pw", "").IsSuccess());
			Assert.True(Backend.BMember.CreateNickname(nick).IsSuccess());
		}
		Play.NewGame();
		Backend.Initialize(() => { });
		int done = 0;
		Backend.Chat.BlockUser(shorter, ok => { Assert.True(ok); done++; });
		Until(() => done == 1);
		Assert.False(Backend.Chat.IsUserBlocked(longer));

		Backend.Chat.BlockUser(longer, ok => { Assert.True(ok); done++; });
		Until(() => done == 2);
		Assert.True(Backend.Chat.UnblockUser(shorter));
		Assert.False(Backend.Chat.IsUserBlocked(shorter));
		Assert.True(Backend.Chat.IsUserBlocked(longer));
		Assert.True(Backend.Chat.UnblockUser(longer));
		Assert.False(Backend.Chat.IsUserBlocked(longer));
	}

	/// <summary>A chat server that cuts the connection during the TLS handshake: the join is reported as
	/// failed, as a refused handshake is, and the client is left connecting no longer.</summary>
	[Fact]
	public void HandshakeCutOffReportsTheFailedJoin()
	{
		TcpListener server = new TcpListener(IPAddress.Loopback, 0);
		server.Start();
		new Thread(() => { Socket s = server.AcceptSocket(); s.Receive(new byte[1]); s.LingerState = new LingerOption(true, 0); s.Close(); server.Stop(); }) { IsBackground = true }.Start();
		ChatClient c = new ChatClient();
		others.Add(c);
		ErrorInfo error, failed = null;
		c.OnJoinChannel = args => failed = args.ErrInfo;
		Assert.True(c.JoinChannel(new ChatClientJoinArgs { ServerAddress = "127.0.0.1", ServerPort = (ushort)((IPEndPoint)server.LocalEndpoint).Port, ChannelUUID = "x" }, out error));
		Until(() => failed != null);
		Assert.Equal(ErrorCode.OperationFailed_Category_Local, failed.Detail);
		Assert.False(c.Connected);
	}
}
