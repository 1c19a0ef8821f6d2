using System.Collections.Generic;

/// <summary>
/// A craftable thing: a scroll (MakingItemScript table, row i is MakingItemType i, list holds its
/// costs) or a relic (MakingRelicsScript table, row i needs material pieces of relic material i
/// and gold).
/// </summary>
public class MakingItemScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;
	public string ex;
	public string exEng;
	public string exJap;
	public int gold;
	public int material;
	public List<RewardScript> list;

	/// <summary>
	/// Strings start empty: the scroll loader calls ToString on the value of a missing element.
	/// </summary>
	public MakingItemScript()
	{
		image = string.Empty;
		name = string.Empty;
		nameEng = string.Empty;
		nameJap = string.Empty;
		ex = string.Empty;
		exEng = string.Empty;
		exJap = string.Empty;
		list = new List<RewardScript>();
	}
}
