/*
 * Draws one candidate slot in the awakening list: item sprite, level text, rating-colored edge,
 * rating stars, and an awakening badge with a particle. AwakingInvenMgrUI calls Init with the
 * item, the target's rating and the slot's position. On a click, the slot checks its rating
 * against the target's and, if allowed, reports that position back to the manager. Release blanks
 * the slot in place.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AwakingInvenUI : MonoBehaviour
{
    public Image awakingimage;
    public GameObject particle;
    public GameObject seleted;
    public Image image;
    public Image edge;
    public Image[] ratings;    

    Button btn;

    ItemInfo info;
    ItemScript script;
    public Text lvStr;

    /// <summary>
    /// Rating of the target item, not of this slot's item; OnClicked compares against it.
    /// </summary>
    ItemRating rating;
    /// <summary>
    /// Position of this button in the manager's list, sent back on click so the manager can
    /// highlight it.
    /// </summary>
    int id;

    void Awake()
    {
        // Init and Set read btn, which is only assigned here.
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        lvStr.text = string.Empty;
    }

    public void Release()
    {
        awakingimage.enabled = false;
        particle.SetActive(false);
        // Disabling the Button component stops clicks on a released slot, while the object itself
        // stays active.
        btn.enabled = false;
        image.enabled = false;
        edge.color = Color.white;
        lvStr.text = string.Empty;
        Array.ForEach(ratings, r => r.gameObject.SetActive(false));
        
    }

    void OnClicked()
    {
        // An item rated higher, as an int, than the target is refused with a localized message,
        // and no selection is made.
        if((int)info.rating > (int)rating)
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("같은 등급의 장비만 가능합니다!"));
            return;
        }
        AwakingInvenMgrUI.Instance.OnClicked(info, id);
    }

    public void ActiveSelected(bool _selected)
    {
        seleted.gameObject.SetActive(_selected);
    }

    public void Upgrade(ItemInfo _info)
    {
        info = _info;
        lvStr.text = string.Format("+{0}", info.lv);
    }

    public void Init(ItemInfo _info, ItemRating _rating,int _id)
    {
        info = _info;
        rating = _rating;
        id = _id;

        // Empty slots, with index -1, are not clickable; Set repeats this check so later redraws
        // keep it.
        btn.enabled = info.index != -1;
        Set(info);
    }

    public void Set(ItemInfo _info)
    {
        awakingimage.enabled = false ;
        particle.SetActive(false);

        info = _info;
        btn.enabled = info.index != -1;

        if (info.index == -1)
        {
            image.enabled = false;
            edge.color = Color.white;
            lvStr.text = string.Empty;
            Array.ForEach(ratings, r => r.gameObject.SetActive(false));
            return;
        }
        else
        {
            lvStr.text = string.Format("+{0}", info.lv);
            image.enabled = true;
            // The item script supplies the sprite name; legend-awakened items take their sprite
            // from the legend table instead.
            script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
            ItemAwakeningType awakening = (ItemAwakeningType)info.awakening;
            image.transform.localScale = Vector3.one;
            if (info.parts == ItemParts.ARMOR)
            {
                if (awakening == ItemAwakeningType.LEGEND)
                {
                    LegendItemScript legend = Singleton<ScriptMgr>.Instance.GetItemLegend(info.parts, info.index);
                    image.sprite = Singleton<ScriptMgr>.Instance.GetSpriteArmorLegend(legend.image);
                }
                else
                {
                    image.sprite = Singleton<ScriptMgr>.Instance.GetSpriteArmor(script.image, info.rating);
                }

                // Armor sprites are drawn at double scale. The reset to one above stops a reused
                // slot from keeping scale 2 after it switches to a non-armor item.
                image.transform.localScale = Vector3.one * 2;
            }
            else
            {
                // Non-armor items first get their regular sprite, which the legend sprite replaces
                // when awakening is LEGEND.
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);

                if (info.awakening == (int)ItemAwakeningType.LEGEND)
                {
                    LegendItemScript legend = Singleton<ScriptMgr>.Instance.GetItemLegend(info.parts, info.index);
                    image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(legend.image, SpritesType.ITEM);
                }
            }
            edge.color = Util.GetRatingColor(info.rating);

            // Every star is shown, then indices from the rating's int value down to 1 are hidden.
            // For example, with five stars and rating 2, indices 1 and 2 are hidden, and 0, 3 and
            // 4 stay visible.
            Array.ForEach(ratings, r => r.gameObject.SetActive(true));
            for (int i = (int)info.rating; 0 < i; i--)
            {
                ratings[i].gameObject.SetActive(false);
            }

            // The badge and particle appear only for an awakening above 0, but the stars take the
            // awakening color in every case.
            awakingimage.enabled = 0 < info.awakening;
            awakingimage.sprite = Util.GetAwakeningImage(awakening);
            particle.SetActive(0 < info.awakening);
            Color color = Util.GetAwakeningColor(awakening);
            for (int i = 0; i < ratings.Length; i++)
            {
                ratings[i].color = color;
            }
        }
    }
}
