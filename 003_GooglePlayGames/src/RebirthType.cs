/// <summary>
/// Awakening steps as ItemInfo.awakening counts them: LAST is the legend step
/// (ItemAwakeningType.LEGEND), after which an item's look comes from the legend table.
/// </summary>
public enum RebirthType
{
	LAST = (int)ItemAwakeningType.LEGEND,
}
