/*
 * Defines item-related records: a rating group that holds a list of items, the item itself with
 * ability type and min, max and value, crafting materials, single abilities, and a
 * rating-to-percent pair.
 */
using System.Collections.Generic;

public class ItemRatingScript
{
	[EditorGUI(enable = false)]
	public int index;
	public List<ItemScript> list;

	/// <summary>
	/// Each group creates its own IdPool in the constructor, and PopId and CheckId only pass calls
	/// on to it.
	/// </summary>
	private IdPool idpool;

	public ItemRatingScript()
	{
		// The list is created here, and ScriptLoader.LoadItem adds its parsed items to this list.
		list = new List<ItemScript>();
		idpool = new IdPool();
	}

	public int PopId()
	{
		return idpool.PopId();
	}

	public void CheckId(int id)
	{
		idpool.CheckId(id);
	}
}

public class ItemScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;
	public AbilityType type;
	public float min;
	public float max;
	public float value;

	public ItemScript()
	{
	}
	
	/// <summary>
	/// Copies all nine fields from source one by one; a null source throws NullReferenceException.
	/// </summary>
	public ItemScript(ItemScript source)
	{
		index = source.index;
		image = source.image;
		name = source.name;
		type = source.type;
		min = source.min;
		max = source.max;
		value = source.value;
		nameEng = source.nameEng;
		nameJap = source.nameJap;
	}
}

public class MaterialScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;

	public bool isGetCha;
	public int selectstage;

	public int getchaIndex;
}

public class AbilityScript
{
	[EditorGUI(enable = false)]
	public int index;
	public AbilityType type;
	public float value;
}

public class ItemRatingPercentScript
{
	public ItemRating rating;
	public float value;
}
