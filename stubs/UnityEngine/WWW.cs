// Stand-in for Unity's WWW (not Unity itself): sends a real HTTP request. The game names fixed
// server hosts; the setting GAME_SERVER_URL (e.g. http://127.0.0.1:8080) takes the place of the
// scheme and host of every URL, so the requests reach the stand-in server on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

		internal byte[] Encode()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> p in fields)
			{
				if (sb.Length > 0) sb.Append('&');
				sb.Append(Uri.EscapeDataString(p.Key)).Append('=').Append(Uri.EscapeDataString(p.Value));
			}
			return Encoding.UTF8.GetBytes(sb.ToString());
		}
	}

	/// <summary>The request is made when the WWW is created, so it is done by the next frame.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public string url { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public override bool keepWaiting { get { return false; } }

		public WWW(string url) : this(url, (WWWForm)null) { }

		public WWW(string url, WWWForm form)
		{
			this.url = Rewrite(url);
			text = "";
			try
			{
				HttpWebRequest req = (HttpWebRequest)WebRequest.Create(this.url);
				req.Timeout = 15000;
				if (form != null)
				{
					byte[] body = form.Encode();
					req.Method = "POST";
					req.ContentType = "application/x-www-form-urlencoded";
					req.ContentLength = body.Length;
					using (Stream s = req.GetRequestStream()) s.Write(body, 0, body.Length);
				}
				using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
				using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
					text = r.ReadToEnd();
			}
			catch (WebException e)
			{
				error = e.Message;
				HttpWebResponse res = e.Response as HttpWebResponse;
				if (res != null)
					using (StreamReader r = new StreamReader(res.GetResponseStream(), Encoding.UTF8)) text = r.ReadToEnd();
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public static string Rewrite(string url)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			if (string.IsNullOrEmpty(server)) return url;
			Uri u;
			if (!Uri.TryCreate(url, UriKind.Absolute, out u)) return url;
			return server.TrimEnd('/') + u.PathAndQuery;
		}

		public void Dispose() { }
	}
}
