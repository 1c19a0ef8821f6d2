// Stand-in for the server SDK's client (not the SDK itself): Backend and the API objects behind
// its properties answer in-process from BackendStore, in the shapes the callers read. Each call
// has a blocking form and a form with a callback, which is called on a thread-pool thread as the
// SDK's is. Backend.Chat is the project's own GameChat (001_BackEnd).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LitJson;
using BackEnd.Game;

namespace BackEnd
{
	public static class Backend
	{
		static JsonData user;

		public static bool IsInitialized { get; private set; }
		public static GameChat Chat { get; private set; }
		public static readonly BMemberApi BMember = new BMemberApi();
		public static readonly GameInfoApi GameInfo = new GameInfoApi();
		public static readonly ChartApi Chart = new ChartApi();
		public static readonly SocialApi Social = new SocialApi();
		public static readonly ReceiptApi Receipt = new ReceiptApi();

		public static void Initialize(Action callback)
		{
			if (!IsInitialized)
			{
				Chat = new GameChat("stand-in-app", Environment.OSVersion.ToString(), UnityEngine.SystemInfo.deviceUniqueIdentifier);
				IsInitialized = true;
			}
			callback();
		}

		/// <summary>Forgets the session and what the store read, as a restart of the program does; its
		/// chat connections close with it.</summary>
		internal static void Reload()
		{
			if (Chat != null)
			{
				Chat.LeaveChannel(BackEnd.Chat.ChannelType.Public);
				Chat.LeaveChannel(BackEnd.Chat.ChannelType.Guild);
			}
			IsInitialized = false;
			Chat = null;
			user = null;
			Value.Token.accessToken = null;
			BackendStore.Reload();
		}

		/// <summary>The signed-in user's record, or null.</summary>
		internal static JsonData User { get { return user; } }

		/// <summary>Runs a request against the store, signed in or not as it needs.</summary>
		internal static BackendReturnObject Run(bool signedIn, Func<JsonData, BackendReturnObject> request)
		{
			if (signedIn && user == null) return BackendReturnObject.Fail(401, "BadUnauthorizedException", "not signed in");
			lock (BackendStore.Lock) return request(BackendStore.Data);
		}

		/// <summary>The request is made at once, in the order of the calls; its answer reaches the callback later, on a thread-pool thread.</summary>
		internal static void Later(Func<BackendReturnObject> request, BackendCallback callback)
		{
			BackendReturnObject bro = request();
			ThreadPool.QueueUserWorkItem(_ => {
				try { callback(bro); }
				catch (Exception e) { UnityEngine.Debug.LogException(e); }
			});
		}

		static JsonData Users(JsonData data) { return BackendStore.Child(data, "users", true); }

		static JsonData FindUser(JsonData data, string key, string value)
		{
			foreach (JsonData u in Users(data))
				if (u.ContainsKey(key) && u[key] != null && (string)u[key] == value) return u;
			return null;
		}

		static BackendReturnObject SignIn(JsonData u, int status)
		{
			user = u;
			u["accessToken"] = Guid.NewGuid().ToString("N");
			Value.Token.accessToken = (string)u["accessToken"];
			BackendStore.Save();
			return BackendReturnObject.Ok(status, null);
		}

		public class BMemberApi
		{
			public BackendReturnObject CustomSignUp(string id, string pw, string etc)
			{
				return Run(false, data => {
					if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(pw))
						return BackendReturnObject.Fail(400, "BadParameterException", "customId and customPassword must not be empty");
					if (FindUser(data, "customId", id) != null)
						return BackendReturnObject.Fail(409, "DuplicatedParameterException", "the customId is taken");
					JsonData u = BackendStore.NewObject();
					u["customId"] = id;
					u["customPassword"] = pw;
					u["inDate"] = BackendStore.NewInDate();
					Users(data).Add(u);
					return SignIn(u, 201);
				});
			}

			public BackendReturnObject CustomLogin(string id, string pw, string etc)
			{
				return Run(false, data => {
					JsonData u = FindUser(data, "customId", id);
					if (u == null || (string)u["customPassword"] != pw)
						return BackendReturnObject.Fail(401, "BadUnauthorizedException", "wrong customId or customPassword");
					return SignIn(u, 200);
				});
			}

			public BackendReturnObject CreateNickname(string nickname)
			{
				return Run(true, data => {
					if (string.IsNullOrEmpty(nickname))
						return BackendReturnObject.Fail(400, "BadParameterException", "the nickname must not be empty");
					JsonData holder = FindUser(data, "nickname", nickname);
					if (holder != null && holder != user)
						return BackendReturnObject.Fail(409, "DuplicatedParameterException", "the nickname is taken");
					user["nickname"] = nickname;
					BackendStore.Save();
					return BackendReturnObject.Ok(204, null);
				});
			}

			public BackendReturnObject GetUserInfo()
			{
				return Run(true, data => {
					JsonData row = BackendStore.NewObject();
					row["nickname"] = user.ContainsKey("nickname") ? user["nickname"] : null;
					row["inDate"] = user["inDate"];
					JsonData answer = BackendStore.NewObject();
					answer["row"] = row;
					return BackendReturnObject.Ok(200, answer);
				});
			}
		}

		public class GameInfoApi
		{
			const int DefaultLimit = 10;

			/// <summary>The table, made (public) at its first insert, as the service's console would declare it.</summary>
			static JsonData Table(JsonData data, string name)
			{
				JsonData table = BackendStore.Child(BackendStore.Child(data, "tables", false), name, false);
				if (!table.ContainsKey("private")) table["private"] = false;
				BackendStore.Child(table, "rows", true);
				return table;
			}

			/// <summary>The table's rows of one owner (null: every owner); a table never written is empty.</summary>
			static IEnumerable<JsonData> Of(JsonData data, string name, string ownerInDate)
			{
				JsonData tables = BackendStore.Child(data, "tables", false);
				if (!tables.ContainsKey(name)) return new JsonData[0];
				return tables[name]["rows"].Cast<JsonData>().Where(r => ownerInDate == null || BackendStore.S(r["owner_inDate"]) == ownerInDate);
			}

			static BackendReturnObject Rows(IEnumerable<JsonData> rows, int limit)
			{
				JsonData list = BackendStore.NewArray();
				foreach (JsonData r in rows.OrderByDescending(r => BackendStore.S(r["inDate"]), StringComparer.Ordinal).Take(limit)) list.Add(r);
				JsonData answer = BackendStore.NewObject();
				answer["rows"] = list;
				return BackendReturnObject.Ok(200, answer);
			}

			static JsonData MyRow(JsonData data, string table, string inDate)
			{
				return Of(data, table, (string)user["inDate"]).FirstOrDefault(r => BackendStore.S(r["inDate"]) == inDate);
			}

			public BackendReturnObject GetTableList()
			{
				return Run(true, data => {
					JsonData answer = BackendStore.NewObject();
					answer["publicTables"] = BackendStore.NewArray();
					answer["privateTables"] = BackendStore.NewArray();
					JsonData tables = BackendStore.Child(data, "tables", false);
					foreach (string name in tables.Keys)
						answer[(bool)tables[name]["private"] ? "privateTables" : "publicTables"].Add(name);
					return BackendReturnObject.Ok(200, answer);
				});
			}

			public BackendReturnObject GetPublicContents(string table) { return GetPublicContents(table, DefaultLimit); }

			public BackendReturnObject GetPublicContents(string table, int limit)
			{
				return Run(true, data => Rows(Of(data, table, null), limit));
			}

			public BackendReturnObject GetPrivateContents(string table)
			{
				return Run(true, data => Rows(Of(data, table, (string)user["inDate"]), DefaultLimit));
			}

			public BackendReturnObject GetPublicContentsByGamerIndate(string table, string gamerInDate)
			{
				return Run(true, data => Rows(Of(data, table, gamerInDate), DefaultLimit));
			}

			public BackendReturnObject GetContentsByIndate(string table, string inDate)
			{
				return Run(true, data => Rows(Of(data, table, null).Where(r => BackendStore.S(r["inDate"]) == inDate), 1));
			}

			public BackendReturnObject Insert(string table, Param param)
			{
				return Run(true, data => {
					JsonData row = Row(param);
					string inDate = BackendStore.NewInDate();
					row["inDate"] = BackendStore.Typed(inDate);
					row["owner_inDate"] = BackendStore.Typed((string)user["inDate"]);
					Table(data, table)["rows"].Add(row);
					BackendStore.Save();
					JsonData answer = BackendStore.NewObject();
					answer["inDate"] = inDate;
					return new BackendReturnObject(200, null, null, answer, inDate);
				});
			}

			public BackendReturnObject Update(string table, string inDate, Param param)
			{
				return Run(true, data => {
					JsonData row = MyRow(data, table, inDate);
					if (row == null) return BackendReturnObject.Fail(404, "NotFoundException", "no row of yours with that inDate in " + table);
					foreach (KeyValuePair<string, object> p in param.GetValue()) row[p.Key] = BackendStore.Typed(p.Value);
					BackendStore.Save();
					return BackendReturnObject.Ok(204, null);
				});
			}

			public BackendReturnObject Delete(string table, string inDate)
			{
				return Run(true, data => {
					JsonData row = MyRow(data, table, inDate);
					if (row == null) return BackendReturnObject.Fail(404, "NotFoundException", "no row of yours with that inDate in " + table);
					Table(data, table)["rows"].Remove(row);
					BackendStore.Save();
					return BackendReturnObject.Ok(204, null);
				});
			}

			public BackendReturnObject InsertLog(string name, Param param)
			{
				return Run(true, data => {
					JsonData row = Row(param);
					row["inDate"] = BackendStore.Typed(BackendStore.NewInDate());
					row["owner_inDate"] = BackendStore.Typed((string)user["inDate"]);
					BackendStore.Child(BackendStore.Child(data, "logs", false), name, true).Add(row);
					BackendStore.Save();
					return BackendReturnObject.Ok(204, null);
				});
			}

			static JsonData Row(Param param)
			{
				JsonData row = BackendStore.NewObject();
				foreach (KeyValuePair<string, object> p in param.GetValue()) row[p.Key] = BackendStore.Typed(p.Value);
				return row;
			}

			public void GetTableList(BackendCallback cb) { Later(() => GetTableList(), cb); }
			public void GetPublicContents(string table, BackendCallback cb) { Later(() => GetPublicContents(table), cb); }
			public void GetPublicContents(string table, int limit, BackendCallback cb) { Later(() => GetPublicContents(table, limit), cb); }
			public void GetPrivateContents(string table, BackendCallback cb) { Later(() => GetPrivateContents(table), cb); }
			public void GetPublicContentsByGamerIndate(string table, string gamerInDate, BackendCallback cb) { Later(() => GetPublicContentsByGamerIndate(table, gamerInDate), cb); }
			public void GetContentsByIndate(string table, string inDate, BackendCallback cb) { Later(() => GetContentsByIndate(table, inDate), cb); }
			public void Insert(string table, Param param, BackendCallback cb) { Later(() => Insert(table, param), cb); }
			public void Update(string table, string inDate, Param param, BackendCallback cb) { Later(() => Update(table, inDate, param), cb); }
			public void Delete(string table, string inDate, BackendCallback cb) { Later(() => Delete(table, inDate), cb); }
			public void InsertLog(string name, Param param, BackendCallback cb) { Later(() => InsertLog(name, param), cb); }
		}

		/// <summary>Charts are the store's "charts": each {"chartName", "uuid", "rows": [typed rows]}.</summary>
		public class ChartApi
		{
			public BackendReturnObject GetChartList()
			{
				return Run(true, data => {
					JsonData rows = BackendStore.NewArray();
					foreach (JsonData c in BackendStore.Child(data, "charts", true))
					{
						JsonData file = BackendStore.NewObject();
						file["uuid"] = BackendStore.Typed((string)c["uuid"]);
						JsonData row = BackendStore.NewObject();
						row["chartName"] = BackendStore.Typed((string)c["chartName"]);
						row["selectedChartFile"] = BackendStore.NewObject();
						row["selectedChartFile"]["M"] = file;
						rows.Add(row);
					}
					JsonData answer = BackendStore.NewObject();
					answer["rows"] = rows;
					return BackendReturnObject.Ok(200, answer);
				});
			}

			public BackendReturnObject GetChartContents(string uuid)
			{
				return Run(true, data => {
					foreach (JsonData c in BackendStore.Child(data, "charts", true))
						if ((string)c["uuid"] == uuid)
						{
							JsonData answer = BackendStore.NewObject();
							answer["rows"] = BackendStore.Child(c, "rows", true);
							return BackendReturnObject.Ok(200, answer);
						}
					return BackendReturnObject.Fail(404, "NotFoundException", "no chart file " + uuid);
				});
			}

			/// <summary>The chart list, with each chart's contents saved in PlayerPrefs under its name.</summary>
			public BackendReturnObject GetChartAndSave()
			{
				BackendReturnObject bro = GetChartList();
				SaveChart(bro);
				return bro;
			}

			public void SaveChart(BackendReturnObject bro)
			{
				if (!bro.IsSuccess()) return;
				foreach (JsonData row in bro.GetReturnValuetoJSON()["rows"])
				{
					BackendReturnObject contents = GetChartContents(BackendStore.S(row["selectedChartFile"]["M"]["uuid"]));
					if (contents.IsSuccess())
						UnityEngine.PlayerPrefs.SetString(BackendStore.S(row["chartName"]), contents.GetReturnValuetoJSON().ToJson());
				}
				UnityEngine.PlayerPrefs.Save();
			}

			public void GetChartList(BackendCallback cb) { Later(() => GetChartList(), cb); }
			public void GetChartContents(string uuid, BackendCallback cb) { Later(() => GetChartContents(uuid), cb); }
			public void GetChartAndSave(BackendCallback cb) { Later(() => GetChartList(), cb); }
		}

		public class SocialApi
		{
			public BackendReturnObject GetGamerIndateByNickname(string nickname)
			{
				return Run(false, data => {
					JsonData rows = BackendStore.NewArray();
					foreach (JsonData u in Users(data))
						if (u.ContainsKey("nickname") && (string)u["nickname"] == nickname)
						{
							JsonData row = BackendStore.NewObject();
							row["inDate"] = BackendStore.Typed((string)u["inDate"]);
							rows.Add(row);
						}
					JsonData answer = BackendStore.NewObject();
					answer["rows"] = rows;
					return BackendReturnObject.Ok(200, answer);
				});
			}

			public void GetGamerIndateByNickname(string nickname, BackendCallback cb) { Later(() => GetGamerIndateByNickname(nickname), cb); }
		}

		public class ReceiptApi
		{
			/// <summary>No receipt is valid here: nothing was paid.</summary>
			public BackendReturnObject IsValidateGooglePurchase(string receipt, string receiptDescription)
			{
				// Both arguments are ignored, so every receipt gets this same 400 failure, and no
				// request is made. The real SDK sends the receipt to the service to be checked,
				// and a genuine purchase can succeed there.
				return BackendReturnObject.Fail(400, "BadParameterException", "the receipt is not valid");
			}
		}
	}
}
