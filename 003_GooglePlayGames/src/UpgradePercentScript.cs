/// <summary>
/// The chance in percent of upgrading a relic from level index.
/// </summary>
public class UpgradePercentScript
{
	[EditorGUI(enable = false)]
	public int index;
	public float relics;
}
