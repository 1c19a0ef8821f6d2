// Stand-in for the server SDK's answer object and request parameters (not the SDK itself).
using System.Collections.Generic;
using LitJson;

namespace BackEnd
{
	public delegate void BackendCallback(BackendReturnObject bro);

	public class BackendReturnObject
	{
		string statusCode = "", errorCode = "", message = "", returnValue = "", inDate = "";

		public BackendReturnObject() { }

		internal BackendReturnObject(int status, string errorCode, string message, JsonData value, string inDate)
		{
			statusCode = status.ToString();
			this.errorCode = errorCode ?? "";
			this.message = message ?? "";
			returnValue = value == null ? "" : value.ToJson();
			this.inDate = inDate ?? "";
		}

		internal static BackendReturnObject Ok(int status, JsonData value) { return new BackendReturnObject(status, null, null, value, null); }

		internal static BackendReturnObject Fail(int status, string errorCode, string message)
		{
			return new BackendReturnObject(status, errorCode, message, null, null);
		}

		public bool IsSuccess() { return statusCode.StartsWith("2"); }

		/// <summary>The answer parsed anew at each call, so a caller's changes stay its own.</summary>
		public JsonData GetReturnValuetoJSON()
		{
			return returnValue.Length == 0 ? null : JsonMapper.ToObject(returnValue);
		}

		public string GetInDate() { return inDate; }

		public void Clear()
		{
			statusCode = errorCode = message = returnValue = inDate = "";
		}

		public override string ToString()
		{
			return string.Format("StatusCode : {0}\nErrorCode : {1}\nMessage : {2}\nReturnValue : {3}\n", statusCode, errorCode, message, returnValue);
		}
	}

	public class Param
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		/// <summary>A column and its value: a number, a string, an array or list, a dictionary or a nested Param.</summary>
		public void Add(string key, object value) { values.Add(key, value); }

		public Dictionary<string, object> GetValue() { return values; }
	}
}
