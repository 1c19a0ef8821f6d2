/// <summary>
/// One item a collection asks for, named by part, rating and item index as in itemScript, at an
/// upgrade level and awakening (the COLLECTION key InvenMgr writes).
/// </summary>
public class CollectionItemScript
{
	public ItemParts parts;
	public ItemRating rating;
	public int index;
	public int lv;
	public int awakening;
}
