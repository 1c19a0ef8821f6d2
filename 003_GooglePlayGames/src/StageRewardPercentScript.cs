/// <summary>
/// One stage reward row: reward type, percent, min-to-max range, a linked reward index and
/// localized names.
/// </summary>
public class StageRewardPercentScript
{
	[EditorGUI(enable = false)]
	public int index;
	public RewardType reward;
	public float percent;
	public int min;
	public int max;

	public int rewardindex;
	public string name;
	public string nameEng;
	public string nameJap;
}
