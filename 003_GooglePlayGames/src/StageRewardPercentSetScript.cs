using System.Collections.Generic;

/// <summary>
/// One drop table: its entries' percents add up to 100. The loader appends to list, so the
/// constructor must create it.
/// </summary>
public class StageRewardPercentSetScript
{
	[EditorGUI(enable = false)]
	public int index;
	public List<StageRewardPercentScript> list;

	public StageRewardPercentSetScript()
	{
		list = new List<StageRewardPercentScript>();
	}
}
