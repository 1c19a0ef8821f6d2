/// <summary>
/// One set-bonus row: set type, percent, buff link, ability type, value and add.
/// </summary>
public class SetAbilityScript
{
	[EditorGUI(enable = false)]
	public int index;
	public ItemSetType type;
	public float percent;
	public int buff;

	public AbilityType ability;
	public float value;
	public float add;
}
