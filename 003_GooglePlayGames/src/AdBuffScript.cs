/// <summary>
/// One ad buff, in AdBuffType order: row i must have type i. value is the multiplier while the
/// buff runs, basicValue the one otherwise, and time the buff's length in minutes.
/// </summary>
public class AdBuffScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;
	public string ex;
	public string exEng;
	public string exJap;
	/// <summary>
	/// An empty second line hides its text.
	/// </summary>
	public string ex2;
	public string ex2Eng;
	public string ex2Jap;
	public AdBuffType type;
	public float time;
	public float value;
	public float basicValue;
}
