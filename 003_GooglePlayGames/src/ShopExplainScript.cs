/// <summary>
/// A row of the shop explanation table. No screen reads its columns yet, so only the index is
/// kept.
/// </summary>
public class ShopExplainScript
{
	[EditorGUI(enable = false)]
	public int index;
}
