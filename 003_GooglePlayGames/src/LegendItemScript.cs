/// <summary>
/// The legend look of an item, at the same position in its part's list as the item's index.
/// </summary>
public class LegendItemScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
}
