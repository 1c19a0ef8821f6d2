/*
 * Picks item scripts from ScriptMgr's table. The table maps each ItemParts to a list of rating
 * buckets indexed by (int)rating, and each bucket holds the item variants.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemMgr : Singleton<ItemMgr>
{
    public ItemScript CreateParts (ItemParts parts, ItemRating rating, int index)
    {
        List<ItemRatingScript> scripts = ScriptMgr.Instance.itemMap[parts];

		ItemRatingScript itemScripts = scripts [(int)rating];

		return itemScripts.list [index];
    }

 

    public ItemScript CreateParts (ItemParts parts, ItemRating rating)
    {
        List<ItemRatingScript> scripts = ScriptMgr.Instance.itemMap[parts];

        ItemRatingScript itemScripts = scripts[(int)rating];

        int rand = Util.Rand(0, itemScripts.list.Count);

       
        return itemScripts.list[rand];
    }

    /// <summary>
    /// Relies on ItemParts values running from 0 to count-1, because a random int is cast straight
    /// back to the enum.
    /// </summary>
    public ItemScript CreateRand ()
    {
        int len = Enum.GetValues(typeof(ItemParts)).Length;
        int rand = Util.Rand(0, len);
        ItemRating rating = GetRating(ItemRating.RATING_6, ItemRating.RATING_1);
        ItemScript script = CreateParts((ItemParts)rand, rating);

        return script;
    }

    /// <summary>
    /// Walks the percent table from index (int)maxRating up to, but not including, (int)minRating,
    /// subtracting each entry's value from the roll until the roll fits. For example, a roll of 30
    /// over values 5, 10 and 20 becomes 25, then 15, and the third entry is chosen. If no entry
    /// fits or the range is empty, minRating is returned.
    /// </summary>
    public ItemRating GetRating(ItemRating maxRating, ItemRating minRating = ItemRating.RATING_1)
    {
        var list = ScriptMgr.Instance.GetItemRatingPercentScript();

        float r = Util.Rand(1, 100);

        ItemRating rating = minRating;

        for (int i = (int)maxRating; i < (int)minRating; i++)
        {
            ItemRatingPercentScript script = list[i];
            if (r <= script.value)
            {
                rating = script.rating;
                break;
            }
            r -= script.value;
        }
       

        return rating;
    }
}
