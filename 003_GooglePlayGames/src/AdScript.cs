/// <summary>
/// A row of the ad table. No screen reads its columns yet, so only the index is kept.
/// </summary>
public class AdScript
{
	[EditorGUI(enable = false)]
	public int index;
}
