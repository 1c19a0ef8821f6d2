/// <summary>
/// The cost and chance of upgrading an item of one rating from level index to index + 1. Weapons,
/// helmets and armor pay gold, necklaces and rings reinforcement. The level 0 row also gives the
/// rating's value-reset price and sell price.
/// </summary>
public class ItemUpgradeScript
{
	[EditorGUI(enable = false)]
	public int index;
	public int gold;
	public int reinforcement;
	public int percent;
	public int reset;
	public int sell;
}
