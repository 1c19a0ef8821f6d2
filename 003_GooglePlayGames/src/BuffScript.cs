/*
 * Describes one buff record: its names, type, duration, target, effect link, value, once flag,
 * multiplier and display colors. A default constructor sets starting values, and a second
 * constructor builds a record from another one.
 */
using UnityEngine;

public class BuffScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;
	public BuffType type;
	public float time;
	public BuffTarget target;
	public int effect;
	public float value;
	public bool isOnce;
	public int multi;
	public Color color;
	public AttTextColorType attTextColor;

	public BuffScript()
	{
		// A new buff starts with effect -1 and multi 1 instead of zero.
		effect = -1;
		multi = 1;
	}

	/// <summary>
	/// Copies the listed fields one at a time from source; a null source throws
	/// NullReferenceException on the first read.
	/// </summary>
	public BuffScript(BuffScript source)
	{
		index = source.index;
		image = source.image;
		name = source.name;
		type = source.type;
		time = source.time;
		target = source.target;
		effect = source.effect;
		value = source.value;
		isOnce = source.isOnce;
		multi = source.multi;
		color = source.color;
		attTextColor = source.attTextColor;
	}
}
