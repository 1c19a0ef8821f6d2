/// <summary>
/// The reward of one attendance day; the row count is the length of the attendance cycle.
/// </summary>
public class AttendanceScript
{
	[EditorGUI(enable = false)]
	public int index;
	public RewardType reward;
	public int count;
}
