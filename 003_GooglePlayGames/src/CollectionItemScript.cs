/// <summary>
/// One item a collection asks for, named by part, rating and item index as in itemScript.
/// </summary>
public class CollectionItemScript
{
	public ItemParts parts;
	public ItemRating rating;
	public int index;
}
