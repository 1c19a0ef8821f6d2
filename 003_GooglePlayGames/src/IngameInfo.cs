/// <summary>
/// What the player has picked up in the current fight.
/// </summary>
public class IngameInfo
{
	public int material;
}
