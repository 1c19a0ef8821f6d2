/*
 * A dragon-point shop entry that grants reward random items through the gacha display. Check
 * refuses the purchase when the whole inventory lacks room for reward items. Reward builds a map
 * of free slots per part and draws a part for each item only from parts that still have space.
 * Each drawn slot is taken from the map so later draws see it as used.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopDragonItemUI : ShopDragonUI
{
    public ItemRating minRating;
    public ItemRating maxRating;

    int max;
    Dictionary<ItemParts, int> maps = new Dictionary<ItemParts, int>();
   
    protected override void Awake()
    {
        base.Awake();
        // Assumes ItemParts values run contiguously from 0, since parts are made by casting 0 to
        // max-1.
        max = System.Enum.GetValues( typeof( ItemParts ) ).Length;
    }
    protected override bool Check()
    {
        // Check runs before the dragon points are spent, so a full bag costs nothing.
        bool isCheck = SingletonMonoBehaviour<InvenMgr>.Instance.IValidTotalInven( reward );

        if( !isCheck )
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx( SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage( "가방이 꽉 찼습니다" ) );
            return false;
        }
        return true;
    }
    protected override void Reward()
    {
        List<GetChaInfo> list = new List<GetChaInfo>();

        maps.Clear();

        // Free slots are counted per part once, so no part gets more items than it can hold.
        for (int i = 0; i < max; i++)
        {
            // For example, if ARMOR has 2 free slots and NECK has 0, at most two armor items and
            // no necklaces can be drawn.
            maps.Add((ItemParts)i, SingletonMonoBehaviour< InvenMgr>.Instance.GetValidInvenCount((ItemParts)i));
        }

        for( int i = 0; i < reward; i++ )
        {
            GetChaInfo info = new GetChaInfo();
            info.parts = GetRandParts();
            info.minRating = minRating;
            info.maxRating = maxRating;

            list.Add( info );

        }
        // Each entry holds only the part and rating range; ShowGetCha is given the list to produce
        // and show the items.
        SingletonMonoBehaviour<UImgr>.Instance.ShowGetCha( ref list, true );
    }

    /// <summary>
    /// Draws random parts, retrying any part whose map count is 0, and uses up one slot of the part
    /// it returns.
    /// </summary>
    ItemParts GetRandParts()
    {
        int l = System.Enum.GetValues( typeof( ItemParts ) ).Length;

        ItemParts parts;
        while ( true )
        {
            int rand = Util.Rand(0, l);
            parts = (ItemParts)rand;

            int count = maps[parts];

            if (count > 0)
            {
                maps[parts]--;
                break;
            }
        }
        return parts;
    }
}
