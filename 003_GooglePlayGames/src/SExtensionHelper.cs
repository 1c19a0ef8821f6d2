using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The C* framework's extension methods.
/// </summary>
public static class SExtensionHelper
{
	static private Dictionary<Enum, string> _mapEnumName = new Dictionary<Enum, string>();

	/// <summary>
	/// The enum value's name, made once per value and then reused.
	/// </summary>
	public static string ToString_GarbageSafe(this Enum eEnum)
	{
		string strName;
		if (_mapEnumName.TryGetValue(eEnum, out strName) == false)
		{
			strName = eEnum.ToString();
			_mapEnumName.Add(eEnum, strName);
		}

		return strName;
	}

	/// <summary>
	/// Parses an enum value by its name. A name that is not one throws.
	/// </summary>
	public static TEnum ConvertEnum<TEnum>(this string strText)
	{
		return (TEnum)Enum.Parse(typeof(TEnum), strText);
	}

	/// <summary>
	/// Parses an enum value by its name; false, quietly, when the text names none.
	/// </summary>
	public static bool ConvertEnum_IgnoreError<TEnum>(this string strText, out TEnum eEnum)
	{
		eEnum = default(TEnum);
		if (string.IsNullOrEmpty(strText) || Enum.IsDefined(typeof(TEnum), strText) == false)
		{
			return false;
		}

		eEnum = (TEnum)Enum.Parse(typeof(TEnum), strText);
		return true;
	}

	/// <summary>
	/// Adds each item under the key it gives. An item whose key is already there is logged and left out.
	/// </summary>
	public static void DoAddItem<TValue, TKey>(this Dictionary<TKey, TValue> mapTarget, IEnumerable<TValue> arrItem, UnityEngine.Object pContext = null) where TValue : IDictionaryItem<TKey>
	{
		foreach (TValue pItem in arrItem)
		{
			TKey pKey = pItem.IDictionaryItem_GetKey();
			if (mapTarget.ContainsKey(pKey))
			{
				Debug.LogError("DoAddItem - Already Contain Key : " + pKey + (pContext == null ? "" : " (" + pContext.name + ")"));
				continue;
			}

			mapTarget.Add(pKey, pItem);
		}
	}

	/// <summary>
	/// ContainsKey, logging the key when it is missing.
	/// </summary>
	public static bool ContainKey_PrintOnError<TKey, TValue>(this Dictionary<TKey, TValue> mapTarget, TKey pKey)
	{
		bool bContain = mapTarget.ContainsKey(pKey);
		if (bContain == false)
		{
			Debug.LogError("Dictionary - Not Found Key : " + pKey);
		}

		return bContain;
	}

	/// <summary>
	/// The dictionary's values in a new list.
	/// </summary>
	public static List<TValue> ToList<TKey, TValue>(this Dictionary<TKey, TValue>.ValueCollection pValues)
	{
		return new List<TValue>(pValues);
	}
}
