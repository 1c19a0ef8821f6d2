// Stand-in for the server SDK's server side (not the SDK itself): what the SDK's service would
// keep (users, game tables with typed rows, logs, charts, chat settings) is kept in one JSON file
// in the working folder (setting BACKEND_DATA) and read again at each start.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using LitJson;

namespace BackEnd
{
	internal static class BackendStore
	{
		internal static readonly object Lock = new object();
		static JsonData data;
		static string lastInDate = "";

		public static string FilePath
		{
			get
			{
				string v = Environment.GetEnvironmentVariable("BACKEND_DATA");
				return string.IsNullOrEmpty(v) ? "backend.json" : v;
			}
		}

		public static JsonData Data
		{
			get
			{
				if (data == null)
					data = File.Exists(FilePath) ? JsonMapper.ToObject(File.ReadAllText(FilePath, Encoding.UTF8)) : NewObject();
				return data;
			}
		}

		/// <summary>Forgets what was read, so the next call reads the file again (a restart).</summary>
		public static void Reload()
		{
			lock (Lock) data = null;
		}

		public static void Save()
		{
			JsonWriter w = new JsonWriter { PrettyPrint = true };
			Data.ToJson(w);
			File.WriteAllText(FilePath, w.ToString(), new UTF8Encoding(false));
		}

		public static JsonData NewObject()
		{
			JsonData o = new JsonData();
			o.SetJsonType(JsonType.Object);
			return o;
		}

		public static JsonData NewArray()
		{
			JsonData a = new JsonData();
			a.SetJsonType(JsonType.Array);
			return a;
		}

		/// <summary>The member of an object, made (an array or an object) when it is missing.</summary>
		public static JsonData Child(JsonData parent, string key, bool array)
		{
			if (!parent.ContainsKey(key)) parent[key] = array ? NewArray() : NewObject();
			return parent[key];
		}

		/// <summary>A time stamp that names a row or a user, unique and growing, as the service's inDate.</summary>
		public static string NewInDate()
		{
			string s = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
			if (string.CompareOrdinal(s, lastInDate) <= 0)
				s = DateTime.ParseExact(lastInDate, "yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal)
					.AddMilliseconds(1).ToString("yyyy-MM-ddTHH:mm:ss.fffZ", CultureInfo.InvariantCulture);
			lastInDate = s;
			return s;
		}

		/// <summary>A value in the service's typed form: S string, N number (as text), M map, L list.</summary>
		public static JsonData Typed(object v)
		{
			JsonData t = NewObject();
			if (v is Param) v = ((Param)v).GetValue();
			if (v is string) t["S"] = (string)v;
			else if (v is int || v is long || v is float || v is double) t["N"] = Convert.ToString(v, CultureInfo.InvariantCulture);
			else if (v is bool) t["BOOL"] = (bool)v;
			else if (v is IDictionary)
			{
				JsonData m = NewObject();
				foreach (DictionaryEntry e in (IDictionary)v) m[(string)e.Key] = Typed(e.Value);
				t["M"] = m;
			}
			else if (v is IEnumerable)
			{
				JsonData l = NewArray();
				foreach (object x in (IEnumerable)v) l.Add(Typed(x));
				t["L"] = l;
			}
			else t["NULL"] = true;
			return t;
		}

		public static string S(JsonData typed)
		{
			return typed != null && typed.ContainsKey("S") ? (string)typed["S"] : null;
		}
	}
}
