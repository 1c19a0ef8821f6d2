/// <summary>
/// A field name and its value, as IDB_Insert gives them for one insert.
/// </summary>
public struct StringPair
{
	public string strKey;
	public string strValue;

	public StringPair(string strKey, string strValue)
	{
		this.strKey = strKey;
		this.strValue = strValue;
	}
}
