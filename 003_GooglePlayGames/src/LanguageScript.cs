/// <summary>
/// One text in each language, looked up by its Korean text.
/// </summary>
public class LanguageScript
{
	public string korean;
	public string english;
	public string japanese;
}
