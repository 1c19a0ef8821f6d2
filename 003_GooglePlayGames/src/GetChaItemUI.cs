using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Item card: sprite, border colour, rating stars, level and awakening mark of one item. It only
/// draws; the cell it sits on handles the clicks.
/// </summary>
public class GetChaItemUI : MonoBehaviour
{
    public Image image;
    public Image edge;
    public Image awakingimage;
    public Image[] ratings = new Image[6];
    public Text lvStr;

    /// <summary>
    /// An owned item; an empty slot (index -1) blanks the card.
    /// </summary>
    public void Set(ItemInfo info, bool isRating)
    {
        if (info.index == -1)
        {
            Reset();
            return;
        }
        ItemScript script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
        Set(script, info.parts, info.rating, info.awakening, info.lv, isRating);
    }

    /// <summary>
    /// awaking is the ItemAwakeningType value, lv shows as "+lv" when above 0, and isRating shows
    /// the stars.
    /// </summary>
    public void Set(ItemScript script, ItemParts parts, ItemRating rating, int awaking, int lv, bool isRating)
    {
        ItemAwakeningType awakening = (ItemAwakeningType)awaking;
        image.enabled = true;
        image.transform.localScale = Vector3.one;
        if (parts == ItemParts.ARMOR)
        {
            if (awakening == ItemAwakeningType.LEGEND)
            {
                LegendItemScript legend = Singleton<ScriptMgr>.Instance.GetItemLegend(parts, script.index);
                image.sprite = Singleton<ScriptMgr>.Instance.GetSpriteArmorLegend(legend.image);
            }
            else
            {
                image.sprite = Singleton<ScriptMgr>.Instance.GetSpriteArmor(script.image, rating);
            }
            // Armor sprites are drawn at double scale, as in the bag.
            image.transform.localScale = Vector3.one * 2;
        }
        else
        {
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);
            if (awakening == ItemAwakeningType.LEGEND)
            {
                LegendItemScript legend = Singleton<ScriptMgr>.Instance.GetItemLegend(parts, script.index);
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(legend.image, SpritesType.ITEM);
            }
        }

        // Awakened items take the awakening colour instead of the rating colour.
        if (awakening > ItemAwakeningType.NORMAL)
        {
            edge.color = Util.GetAwakeningColor(awakening);
        }
        else
        {
            edge.color = Util.GetRatingColor(rating);
        }

        lvStr.text = lv > 0 ? string.Format("+{0}", lv) : string.Empty;

        // Same star layout as the bag cell: stars 1 to rating are hidden, so RATING_6 shows six
        // and RATING_1 one.
        Color color = Util.GetAwakeningColor(awakening);
        for (int i = 0; i < ratings.Length; i++)
        {
            ratings[i].gameObject.SetActive(isRating && (i == 0 || i > (int)rating));
            ratings[i].color = color;
        }

        awakingimage.sprite = Util.GetAwakeningImage(awakening);
        awakingimage.enabled = awakening > ItemAwakeningType.NORMAL;
    }

    public void Reset()
    {
        image.enabled = false;
        edge.color = Color.white;
        lvStr.text = string.Empty;
        Array.ForEach(ratings, r => r.gameObject.SetActive(false));
        awakingimage.enabled = false;
    }
}
