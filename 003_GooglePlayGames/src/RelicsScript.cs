/// <summary>
/// A relic: at level lv it adds (lv + 1) * value of type. Row i is also relic material i, whose
/// pieces craft the relic of MakingRelicsScript row i.
/// </summary>
public class RelicsScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;
	public AbilityType type;
	public int value;
}
