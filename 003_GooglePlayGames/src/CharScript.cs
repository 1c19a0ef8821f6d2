/*
 * Defines the character, pet and character-set records. A character has combat stats, pet and
 * skill links, gold, a rating with item index, and names. A pet has skins, an attack animation and
 * a buff with its add value. A set has only an index and a name.
 */
using UnityEngine;

public class CharScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string prefab;
	public string image;
	public string name;

	public float crichance;
	public float critical;
	public float attspd;

	public int hp;
	public int att;
	public int def;

	public int pet;
	public int petlv;

	public int skill;

	public int gold;

	public float avoid;

	public ItemRating rating;
	public int itemindex;

	public string nameEng;
	public string nameJap;

	/// <summary>
	/// Starting values are no avoid, critical 5, crichance 10 and attack speed 1, with -1 for skill
	/// and pet so an unset link stays apart from index 0.
	/// </summary>
	public CharScript()
	{
		avoid = 0f;

		critical = 5f;
		crichance = 10f;

		skill = -1;

		attspd = 1f;
		
		pet = -1;
	}
}

public class PetScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;

	public int skin;

	public string attanimation;

	public int buff;
	public float add;

	public int skin2;
	public string image2;
}

public class CharSetScript
{
	public int index;
	public string name;
}
