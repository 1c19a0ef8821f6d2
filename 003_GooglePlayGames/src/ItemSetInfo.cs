/// <summary>
/// How many equipped pieces belong to one item set (index and rating).
/// </summary>
public class ItemSetInfo
{
	public int index;
	public ItemRating rating;
	public int count;
}
