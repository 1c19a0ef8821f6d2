/// <summary>
/// A free reward on an ad timer: each claim pays gold + claims * add of type, the claim count
/// stopping at max.
/// </summary>
public class AdFreeGoldTimerScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public RewardType type;
	public int gold;
	public int add;
	public int max;
}
