// Stand-in for the game's own web server (the .php endpoints the scripts call; not that server):
// an HttpListener on 127.0.0.1 that answers each endpoint in the JSON shape its caller reads,
// computed from what earlier requests stored. What it stores is kept in one JSON file (setting
// GAME_SERVER_DATA, default gameserver.json in the working folder), read again when it was changed
// from outside (an operator's edit: rewards sent to a player, the day of a stored date).
// An endpoint is a static method of this class named as the .php file (any case), taking the
// request's form fields and returning the answer (JSON, or a string for the endpoints that answer
// in plain text); each job adds its own in a partial file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LitJson;

public static partial class GameServer
{
	static readonly object sync = new object();
	static JsonData data;
	// The file's text as this server last wrote it.
	static string written;

	public static string FilePath
	{
		get
		{
			string v = Environment.GetEnvironmentVariable("GAME_SERVER_DATA");
			return string.IsNullOrEmpty(v) ? "gameserver.json" : v;
		}
	}

	/// <summary>Starts listening on a free port of 127.0.0.1 and returns the server's base URL.</summary>
	public static string Start()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string url = "http://127.0.0.1:" + port + "/";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		Thread t = new Thread(() => {
			while (listener.IsListening) Serve(listener.GetContext());
		});
		t.IsBackground = true;
		t.Start();
		return url;
	}

	static void Serve(HttpListenerContext context)
	{
		string answer;
		int status = 200;
		try
		{
			string name = Path.GetFileNameWithoutExtension(context.Request.Url.AbsolutePath);
			MethodInfo endpoint = typeof(GameServer).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.IgnoreCase,
				null, new[] { typeof(Dictionary<string, string>) }, null);
			if (endpoint == null || (endpoint.ReturnType != typeof(JsonData) && endpoint.ReturnType != typeof(string)))
			{
				status = 404;
				answer = "{\"error\":404}";
			}
			else
			{
				Dictionary<string, string> form;
				using (StreamReader r = new StreamReader(context.Request.InputStream, Encoding.UTF8)) form = Form(r.ReadToEnd());
				lock (sync)
				{
					// Read again when someone else changed the file (an operator's edit) or it is another file.
					string text = File.Exists(FilePath) ? File.ReadAllText(FilePath, Encoding.UTF8) : null;
					if (data == null || text != written) data = text != null ? JsonMapper.ToObject(text) : Child(null, null);
					object result = endpoint.Invoke(null, new object[] { form });
					answer = result is string ? (string)result : ((JsonData)result).ToJson();
					JsonWriter w = new JsonWriter { PrettyPrint = true };
					data.ToJson(w);
					written = w.ToString();
					if (written != text) File.WriteAllText(FilePath, written, new UTF8Encoding(false));
				}
			}
		}
		catch (Exception e)
		{
			status = 500;
			answer = "{\"error\":500}";
			Console.Error.WriteLine("[GameServer] " + (e.InnerException ?? e).Message);
		}
		byte[] body = Encoding.UTF8.GetBytes(answer);
		context.Response.StatusCode = status;
		context.Response.ContentType = "application/json; charset=utf-8";
		context.Response.ContentLength64 = body.Length;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	static Dictionary<string, string> Form(string body)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&'))
		{
			if (pair.Length == 0) continue;
			int eq = pair.IndexOf('=');
			string key = eq < 0 ? pair : pair.Substring(0, eq), value = eq < 0 ? "" : pair.Substring(eq + 1);
			form[Uri.UnescapeDataString(key.Replace('+', ' '))] = Uri.UnescapeDataString(value.Replace('+', ' '));
		}
		return form;
	}

	/// <summary>The member of an object, made when missing (with a null parent: a new object).</summary>
	static JsonData Child(JsonData parent, string key)
	{
		if (parent != null && parent.ContainsKey(key)) return parent[key];
		JsonData o = new JsonData();
		o.SetJsonType(JsonType.Object);
		if (parent != null) parent[key] = o;
		return o;
	}

	/// <summary>An answer: keys and values in turn.</summary>
	static JsonData Answer(params object[] pairs)
	{
		JsonData a = Child(null, null);
		for (int i = 0; i < pairs.Length; i += 2) a[(string)pairs[i]] = new JsonData(pairs[i + 1]);
		return a;
	}

	static string Field(Dictionary<string, string> form, string name)
	{
		string v;
		return form.TryGetValue(name, out v) ? v : "";
	}

	static string Setting(string name, string fallback)
	{
		string v = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(v) ? fallback : v;
	}

	/// <summary>The stored account of a player id, or null.</summary>
	static JsonData FindAccount(string id)
	{
		JsonData accounts = Child(data, "accounts");
		return id.Length > 0 && accounts.ContainsKey(id) ? accounts[id] : null;
	}

	static JsonData NewAccount(string id)
	{
		JsonData a = Child(Child(data, "accounts"), id);
		a["nick"] = "";
		a["block"] = "0";
		a["fixlv"] = "0";
		return a;
	}

	static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }

	static double Number(string s)
	{
		double d;
		return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
	}
}
