/*
 * Plain data holder for a count of items of one rating and part.
 */
using UnityEngine;

public class GetItemInfo
{
    public int count;
    public ItemRating rating;
    public ItemParts parts;
}
