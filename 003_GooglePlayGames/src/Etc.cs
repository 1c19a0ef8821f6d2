/*
 * Plain data holders: an index with a rating, and a pet's index with its level.
 */
using UnityEngine;

public class CheckSetInfo
{
    public int index;
    public ItemRating rating;
}

public class PetInfo
{
    public int index;
    public int lv;
}
