using System.Collections.Generic;

/// <summary>
/// One stage of a stage set: the exp a clear gives, the material it drops, and its rounds (the
/// entry count is the stage's starting difficulty). The loader appends to list, so the
/// constructor must create it.
/// </summary>
public class StageScript
{
	[EditorGUI(enable = false)]
	public int index;
	public int exp;
	public int material;
	public List<SpawnScript> list;

	public StageScript()
	{
		list = new List<SpawnScript>();
	}
}
