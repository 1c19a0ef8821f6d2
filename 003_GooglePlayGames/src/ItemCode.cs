/// <summary>
/// Material indexes named for the screens that spend them. InvenMgr takes a material's index as an
/// int, so these are int constants, not an enum.
/// </summary>
public static class ItemCode
{
	public const int SOUL_STONE = (int)MaterialType.SOUL;
}
