/*
 * Defines crafting and progression records: a rating group of crafting entries with its own id
 * pool, a material-and-count pair, level rewards, level experience and a stage-set name.
 */
using System.Collections.Generic;

public class MakingItemRatingScript
{
	[EditorGUI(enable = false)]
	public int index;
	public List<MakingDummyScript> list;

	private IdPool idpool;

	public MakingItemRatingScript()
	{
		// ScriptLoader.LoadMaking adds its parsed entries to this list, so the list must exist
		// before loading.
		list = new List<MakingDummyScript>();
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

public class MakingScript
{
	public int material;
	public int count;
}

public class LvRewardScript
{
	[EditorGUI(enable = false)]
	public int index;
	public int tiket;
	public int gold;
	public int dia;
}

public class LvExpScript
{
	[EditorGUI(enable = false)]
	public int index;
	public float exp;
	public float example;
}

public class StageSetScript
{
	public int index;
	public string name;
}
