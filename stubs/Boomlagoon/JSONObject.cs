// Stand-in for Boomlagoon.JSON's JSONObject (not the library itself): parses with LitJson and
// reads the members the game's web-server callers ask for.
using System;
using LitJson;

namespace Boomlagoon.JSON
{
	public class JSONObject
	{
		readonly JsonData data;

		JSONObject(JsonData data) { this.data = data; }

		/// <summary>The object in the text, or null when the text is not a JSON object.</summary>
		public static JSONObject Parse(string jsonString)
		{
			try
			{
				JsonData d = JsonMapper.ToObject(jsonString);
				return d != null && d.IsObject ? new JSONObject(d) : null;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>The number under the key; NaN when it is missing or not a number.</summary>
		public double GetNumber(string key)
		{
			if (!data.ContainsKey(key) || data[key] == null) return double.NaN;
			JsonData v = data[key];
			if (v.IsInt) return (int)v;
			if (v.IsLong) return (long)v;
			if (v.IsDouble) return (double)v;
			return double.NaN;
		}

		/// <summary>The string under the key; null when it is missing or not a string.</summary>
		public string GetString(string key)
		{
			if (!data.ContainsKey(key) || data[key] == null || !data[key].IsString) return null;
			return (string)data[key];
		}
	}
}
