/// <summary>
/// An amount of one reward type; index names the material for MATERIAL.
/// </summary>
public class RewardScript
{
	[EditorGUI(enable = false)]
	public int index;
	public RewardType reward;
	public int count;
}
