// Stand-in for the server SDK's raw requests (not the SDK itself): ServerNetWork answers the chat
// URLs that GameChat asks for (channel lists, chat status, word filter, reports) in-process from
// the store's "chat" member, and Probability's from its "probability" files; FinishChecker hands an asynchronous answer to the caller's callback.
// A channel of the lists runs on the chat server stand-in (stubs/ChatServer), which the answer
// names with the count of players in it now.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Remoting.Messaging;
using System.Security.Cryptography;
using System.Text;
using LitJson;

namespace BackEnd
{
	public class RequestArgument
	{
		public string RequestUrl { get; set; }
		public Dictionary<string, object> parameterList { get; set; }
	}

	public static class Value
	{
		public static class URLS
		{
			const string Base = "https://backend.example/v1/";
			public static readonly string GET_CHANNEL_LIST = Base + "chat/channels";
			public static readonly string GET_GUILD_CHANNEL = Base + "chat/guild-channels";
			public static readonly string GET_CHAT_STATUS = Base + "chat/status";
			public static readonly string Get_CHAT_FilterVer = Base + "chat/filter/version";
			public static readonly string Get_CHAT_FilterList = Base + "chat/filter";
			public static readonly string CHAT_REPORT_USER = Base + "chat/report";
			public static readonly string CHAT_METHOD_NAME = "GET";
			public static readonly string CHAT_REQUEST_URL = Base + "chat/join";
			public static readonly string GET_PROBABILITY_CARD_V2 = Base + "probability/v2";
			public static readonly string GET_PROBABILITY = Base + "probability/";
			public static readonly string GET_PROBABILITY_V2 = Base + "probability/v2/";
			public static readonly string GET_PROBABILITYS_V2 = Base + "probability/v2/{1}/get?count={0}";
		}

		public static class Token
		{
			/// <summary>The signed-in user's token, set at sign-in.</summary>
			public static string accessToken;
		}
	}

	public class ServerNetWork
	{
		static readonly ServerNetWork instance = new ServerNetWork();

		public static ServerNetWork GetInstance() { return instance; }

		public string CurrentDateString { get { return DateTime.UtcNow.ToString("R", CultureInfo.InvariantCulture); } }
		public string AppSignatureKey { get { return "stand-in-signature-key"; } }

		public BackendReturnObject GET(RequestArgument arg)
		{
			string url = arg.RequestUrl;
			bool signedIn = url != Value.URLS.Get_CHAT_FilterVer && url != Value.URLS.Get_CHAT_FilterList;
			return Backend.Run(signedIn, data => {
				JsonData chat = BackendStore.Child(data, "chat", false);
				JsonData answer = BackendStore.NewObject();
				if (url == Value.URLS.GET_CHANNEL_LIST) answer["rows"] = Rows(Channels("channels"));
				else if (url == Value.URLS.GET_GUILD_CHANNEL) answer["rows"] = Rows(Channels("guildChannels"));
				else if (url == Value.URLS.GET_CHAT_STATUS)
				{
					JsonData rows = BackendStore.NewArray();
					foreach (JsonData b in BackendStore.Child(chat, "bans", true))
						if ((string)b["gamerInDate"] == (string)Backend.User["inDate"]) rows.Add(b);
					answer["rows"] = rows;
				}
				else if (url == Value.URLS.Get_CHAT_FilterVer)
					answer["LastModified"] = chat.ContainsKey("filterModified") ? chat["filterModified"] : "0";
				else if (url == Value.URLS.Get_CHAT_FilterList) answer["invalidString"] = BackendStore.Child(chat, "filter", true);
				else if (url.StartsWith(Value.URLS.GET_PROBABILITY)) return Probability(url.Substring(Value.URLS.GET_PROBABILITY.Length), data);
				else return BackendReturnObject.Fail(404, "NotFoundException", "the stand-in does not answer " + url);
				return BackendReturnObject.Ok(200, answer);
			});
		}

		/// <summary>The store's probability files, each {"id", "uuid", "v1", "rows": [typed rows with a
		/// "percent" number]}, as the service's console makes them: "v2" lists them, "v2/{id}" or a v1
		/// "{uuid}" gives one file's rows, "v2/{id}/get?count=n" draws n rows by their percent.</summary>
		static BackendReturnObject Probability(string path, JsonData data)
		{
			JsonData files = BackendStore.Child(data, "probability", true);
			JsonData answer = BackendStore.NewObject();
			if (path == "v2")
			{
				JsonData rows = BackendStore.NewArray();
				foreach (JsonData f in files)
				{
					JsonData row = BackendStore.NewObject();
					if (f.ContainsKey("v1") && (bool)f["v1"]) row["selectedProbabilityCardFile"] = BackendStore.Typed(new Dictionary<string, string> { { "uuid", (string)f["uuid"] } });
					else row["selectedProbabilityFileId"] = BackendStore.Typed(int.Parse(f["id"].ToString()));
					rows.Add(row);
				}
				answer["rows"] = rows;
				return BackendReturnObject.Ok(200, answer);
			}
			string[] p = path.Split(new[] { '/', '?', '=' });
			string key = p[0] == "v2" && p.Length > 1 ? p[1] : p[0];
			JsonData file = null;
			foreach (JsonData f in files)
				if ((f.ContainsKey("id") && f["id"].ToString() == key) || (f.ContainsKey("uuid") && f["uuid"].ToString() == key)) file = f;
			if (file == null) return BackendReturnObject.Fail(404, "NotFoundException", "probability file not found");
			JsonData table = BackendStore.Child(file, "rows", true);
			if (p.Length < 5)
			{
				answer["rows"] = table;
				return BackendReturnObject.Ok(200, answer);
			}
			double total = 0;
			foreach (JsonData r in table) total += double.Parse(r["percent"]["N"].ToString(), CultureInfo.InvariantCulture);
			JsonData drawn = BackendStore.NewArray();
			for (int n = int.Parse(p[4]); n > 0 && total > 0; n--)
			{
				double roll = UnityEngine.Random.Range(0f, 1f) * total;
				int i = 0;
				while (i < table.Count - 1 && (roll -= double.Parse(table[i]["percent"]["N"].ToString(), CultureInfo.InvariantCulture)) >= 0) i++;
				drawn.Add(table[i]);
			}
			answer["elements"] = drawn;
			return BackendReturnObject.Ok(200, answer);
		}

		/// <summary>The store's channels of a kind ("channels", the public ones, or "guildChannels"), each
		/// {"uuid", "alias", "maxUserCount"} as the service's console makes them. A project with no
		/// public channel gets one, as the console gives a new project.</summary>
		internal static JsonData Channels(string kind)
		{
			JsonData list = BackendStore.Child(BackendStore.Child(BackendStore.Data, "chat", false), kind, true);
			if (kind == "channels" && list.Count == 0)
			{
				JsonData c = BackendStore.NewObject();
				c["uuid"] = Guid.NewGuid().ToString();
				c["alias"] = "public";
				c["maxUserCount"] = 100;
				list.Add(c);
				BackendStore.Save();
			}
			return list;
		}

		/// <summary>The list reply: each channel with where it runs and how many are in it.</summary>
		static JsonData Rows(JsonData channels)
		{
			JsonData rows = BackendStore.NewArray();
			foreach (JsonData c in channels)
			{
				JsonData row = BackendStore.NewObject();
				string uuid = (string)c["uuid"];
				row["uuid"] = uuid;
				row["alias"] = c.ContainsKey("alias") ? c["alias"] : uuid;
				row["serverHostName"] = "127.0.0.1";
				row["serverPort"] = BackEnd.Chat.ChatServer.Port;
				row["joinedUserCount"] = BackEnd.Chat.ChatServer.Count(uuid);
				row["maxUserCount"] = c.ContainsKey("maxUserCount") ? c["maxUserCount"] : 100;
				rows.Add(row);
			}
			return rows;
		}

		public BackendReturnObject POST(RequestArgument arg)
		{
			if (arg.RequestUrl != Value.URLS.CHAT_REPORT_USER)
				return BackendReturnObject.Fail(404, "NotFoundException", "the stand-in does not answer " + arg.RequestUrl);
			return Backend.Run(true, data => {
				JsonData report = BackendStore.NewObject();
				report["reporterInDate"] = Backend.User["inDate"];
				report["inDate"] = BackendStore.NewInDate();
				foreach (KeyValuePair<string, object> p in arg.parameterList) report[p.Key] = Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				BackendStore.Child(BackendStore.Child(data, "chat", false), "reports", true).Add(report);
				BackendStore.Save();
				return BackendReturnObject.Ok(204, null);
			});
		}
	}

	public class FinishChecker
	{
		public delegate void isCompleted(BackendReturnObject bro);
		public delegate BackendReturnObject OFO2(RequestArgument arg);

		static readonly FinishChecker instance = new FinishChecker();

		public static FinishChecker GetInstance() { return instance; }

		/// <summary>Ends the request begun with OFO2.BeginInvoke and hands its answer to the callback.</summary>
		public void resultCheck2(IAsyncResult ar, isCompleted callback)
		{
			try
			{
				BackendReturnObject bro = ((OFO2)((AsyncResult)ar).AsyncDelegate).EndInvoke(ar);
				if (callback != null) callback(bro);
			}
			catch (Exception e) { UnityEngine.Debug.LogException(e); }
		}
	}
}

namespace BackEnd.Util
{
	public static class OAUTH
	{
		/// <summary>An HMAC-SHA1 signature of the request, keyed with the app's signature key.</summary>
		public static string GenerateSignature(string key, string method, string url, string osVersion, string device)
		{
			using (HMACSHA1 h = new HMACSHA1(Encoding.UTF8.GetBytes(key ?? "")))
				return Convert.ToBase64String(h.ComputeHash(Encoding.UTF8.GetBytes(method + "&" + url + "&" + osVersion + "&" + device)));
		}
	}
}
