using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Xml;
using UnityEngine;

/// <summary>
/// Reads the XML tables under Resources/Xml. A plain table is Root with one INFO element per row,
/// and each child element of a row is named after a public field of the row class.
/// </summary>
public class XmlSerialize
{
	/// <summary>
	/// Loads "Xml/" + addfolder + scriptName and appends one T per Root/INFO row. An element the
	/// row leaves out keeps the value T's constructor gave the field. List fields are left alone:
	/// nested tables are read by ScriptLoader.
	/// </summary>
	public void XmlLoad<T>(List<T> scripts, string scriptName, string addfolder = "") where T : new()
	{
		XmlDocument xmlDocument = new XmlDocument();

		FieldInfo[] fields = typeof(T).GetFields();

		var data = (TextAsset)Resources.Load("Xml/" + addfolder + scriptName);
		xmlDocument.LoadXml(data.text);

		XmlNodeList itemList = xmlDocument.SelectNodes("Root/INFO");
		foreach (XmlNode node in itemList)
		{
			// Boxed once, so that SetField writes into this object and not into a copy.
			object script = new T();
			for (int m = 0; m < fields.Length; ++m)
			{
				if (fields[m].FieldType.Name == "List`1")
					continue;

				XmlNode element = node.SelectSingleNode(fields[m].Name);
				if (element == null)
					continue;

				SetField(element.InnerText, fields[m], script);
			}

			scripts.Add((T)script);
		}
	}

	/// <summary>
	/// Converts the text of one element to the field's type and stores it. Numbers are read with
	/// '.' as the decimal point; enums by member name (or number); Vector3 and Color as
	/// comma-separated numbers, with or without the "(x, y, z)" and "RGBA(r, g, b, a)" wrapping
	/// their ToString gives. A Color with three numbers is opaque. Empty text leaves a number,
	/// enum, bool, Vector3 or Color field as it is.
	/// </summary>
	public void SetField(string str, FieldInfo field, object script)
	{
		Type type = field.FieldType;
		if (type == typeof(string))
		{
			field.SetValue(script, str);
			return;
		}

		str = str.Trim();
		if (str.Length == 0)
			return;

		object value;
		if (type.IsEnum)
		{
			value = Enum.Parse(type, str, true);
		}
		else if (type == typeof(int))
		{
			value = int.Parse(str, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}
		else if (type == typeof(float))
		{
			value = float.Parse(str, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		else if (type == typeof(bool))
		{
			value = bool.Parse(str);
		}
		else if (type == typeof(Vector3))
		{
			float[] v = ParseFloats(str);
			value = new Vector3(v[0], v[1], v[2]);
		}
		else if (type == typeof(Color))
		{
			float[] v = ParseFloats(str);
			value = new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
		}
		else
		{
			value = Convert.ChangeType(str, type, CultureInfo.InvariantCulture);
		}

		field.SetValue(script, value);
	}

	float[] ParseFloats(string str)
	{
		int open = str.IndexOf('(');
		if (open >= 0)
			str = str.Substring(open + 1).TrimEnd(')');

		string[] parts = str.Split(',');
		float[] values = new float[parts.Length];
		for (int i = 0; i < parts.Length; ++i)
			values[i] = float.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		return values;
	}
}
