/*
 * Stores configuration rows as string key/value pairs and returns them as strings, ints or floats.
 * SDataGame keeps one global table. SDataBase<TKey> keeps one table for each key that a subclass
 * returns from IDictionaryItem_GetKey. SetData must run before any lookup. Field names come from
 * ToString on the value passed in. Int and float reads parse the stored string on first use and
 * cache the result in a separate map.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SDataGame
{
	/// <summary>
	/// The string map is the only source of data; the int and float maps are caches filled lazily
	/// by the getters.
	/// </summary>
	static Dictionary<string, string> _mapDataConfig_String = new Dictionary<string, string>();
	static Dictionary<string, int> _mapDataConfig_Int = new Dictionary<string, int>();
	static Dictionary<string, float> _mapDataConfig_Float = new Dictionary<string, float>();

	public string strKey;
	public string strValue;

	public static void SetData(SDataGame[] arrData)
	{
		// The caches are cleared as well, so parsed values from an earlier load cannot outlive a
		// reload.
		_mapDataConfig_String.Clear();
		_mapDataConfig_Int.Clear();
		_mapDataConfig_Float.Clear();
		for (int i = 0; i < arrData.Length; ++i)
		{
			// Dictionary.Add throws if the same strKey appears twice in arrData.
			_mapDataConfig_String.Add(arrData[i].strKey, arrData[i].strValue);
		}
	}
	public static string GetString<Enum_FieldName>(Enum_FieldName eFieldName)
	{
		string strFieldName = eFieldName.ToString();
		if (_mapDataConfig_String.ContainsKey(strFieldName))
		{
			return _mapDataConfig_String[strFieldName];
		}
		else
		{
			return string.Empty;
		}
	}
	public static int GetInt<Enum_FieldName>(Enum_FieldName eFieldName)
	{
		string strFieldName = eFieldName.ToString();
		if (_mapDataConfig_Int.ContainsKey(strFieldName))
		{
			return _mapDataConfig_Int[strFieldName];
		}
		else if (_mapDataConfig_String.ContainsKey(strFieldName))
		{
			// For example, "12" is parsed once and cached as 12. A non-numeric string throws from
			// int.Parse, and nothing is cached.
			var iValue = int.Parse(_mapDataConfig_String[strFieldName]);
			_mapDataConfig_Int.Add(strFieldName, iValue);
			return iValue;
		}
		else
		{
			Debug.LogWarning("SGameConfig에 " + strFieldName + " 이 존재하지 않습니다.");
			// A missing field gives -1, which looks the same as a stored "-1".
			return -1;
		}
	}
	public static float GetFloat<Enum_FieldName>(Enum_FieldName eFieldName)
	{
		string strFieldName = eFieldName.ToString();
		if (_mapDataConfig_Float.ContainsKey(strFieldName))
		{
			return _mapDataConfig_Float[strFieldName];
		}
		else if (_mapDataConfig_String.ContainsKey(strFieldName))
		{
			// Invariant culture makes "1.5" parse as 1.5 whatever the device locale.
			var fValue = float.Parse(_mapDataConfig_String[strFieldName], System.Globalization.CultureInfo.InvariantCulture);
			_mapDataConfig_Float.Add(strFieldName, fValue);
			return fValue;
		}
		else
		{
			Debug.LogWarning("SGameConfig에 " + strFieldName + " 이 존재하지 않습니다.");
			return -1.0f;
		}
	}
}

[System.Serializable]
public abstract class SDataBase<TKey> : IDictionaryItem<TKey>
{
	/// <summary>
	/// These maps are static in a generic class, so each TKey type has its own separate set.
	/// </summary>
	static Dictionary<TKey, Dictionary<string, string>> _mapDataConfig_String = new Dictionary<TKey, Dictionary<string, string>>();
	static Dictionary<TKey, Dictionary<string, int>> _mapDataConfig_Int = new Dictionary<TKey, Dictionary<string, int>>();
	static Dictionary<TKey, Dictionary<string, float>> _mapDataConfig_Float = new Dictionary<TKey, Dictionary<string, float>>();

	public string strKey;
	public string strValue;

	public abstract TKey IDictionaryItem_GetKey();

	/// <summary>
	/// Nothing is cleared here, so repeated calls add to earlier data, and a repeated strKey under
	/// the same tKey throws.
	/// </summary>
	public static void SetData(SDataBase<TKey>[] arrData)
	{
		for (int i = 0; i < arrData.Length; ++i)
		{
			TKey tKey = arrData[i].IDictionaryItem_GetKey();
			if (!_mapDataConfig_String.ContainsKey(tKey))
			{
				_mapDataConfig_String.Add(tKey, new Dictionary<string, string>());
			}

			_mapDataConfig_String[tKey].Add(arrData[i].strKey, arrData[i].strValue);
		}
	}

	public static int GetInt<Enum_FieldName>(TKey tKey, Enum_FieldName eFieldName)
	{
		return GetValue(tKey, eFieldName.ToString(), _mapDataConfig_Int, ConvertStringToInt);
	}

	public static float GetFloat<Enum_FieldName>(TKey tKey, Enum_FieldName eFieldName)
	{
		return GetValue(tKey, eFieldName.ToString(), _mapDataConfig_Float, ConvertStringToFloat);
	}

	/// <summary>
	/// Checks the cache first, then parses from the string map and stores the result, so each field
	/// is converted at most once per tKey.
	/// </summary>
	public static T GetValue<T>(TKey tKey, string strFieldName, Dictionary<TKey, Dictionary<string, T>> mapData, System.Func<string, T> OnConvert)
	{
		if (!_mapDataConfig_String.ContainsKey(tKey))
		{
			Debug.Log(tKey + strFieldName + "은 아직 DB에서 로딩을 안했습니다.");
			// An unloaded tKey yields default(T), for example 0 for int.
			return default(T);
		}
		else if (mapData.ContainsKey(tKey) && mapData[tKey].ContainsKey(strFieldName))
		{
			return mapData[tKey][strFieldName];
		}

		// The inner cache map is created before the field check, so it may exist even when the
		// field is missing.
		if (!mapData.ContainsKey(tKey))
		{
			mapData.Add(tKey, new Dictionary<string, T>());
		}

		if (_mapDataConfig_String[tKey].ContainsKey(strFieldName))
		{
			var Value = OnConvert(_mapDataConfig_String[tKey][strFieldName]);
			mapData[tKey].Add(strFieldName, Value);
			return Value;
		}
		else
		{
			Debug.LogWarning(strFieldName + " 이 존재하지 않습니다.");
			return default(T);
		}
	}

	static int ConvertStringToInt(string strValue)
	{
		return int.Parse(strValue);
	}

	static float ConvertStringToFloat(string strValue)
	{
		return float.Parse(strValue, System.Globalization.CultureInfo.InvariantCulture);
	}
}
