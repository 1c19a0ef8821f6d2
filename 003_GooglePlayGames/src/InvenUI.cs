/*
 * Draws one inventory slot: sprite, level text, edge color, rating stars and an awakening badge.
 * Init records whether the slot belongs to the equip view, and clicks go to UImgr's equip info or
 * inventory info depending on that flag. Set can run again on a reused slot, so it resets every
 * visual it touches.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InvenUI : MonoBehaviour
{
    public GameObject awakingimage;
    /// <summary>
    /// Image on the awakingimage object, fetched in Awake and given the awakening sprite in Set.
    /// </summary>
    Image awakingIcon;
    public Image image;
    public Image edge;
    public Image[] ratings;
    
    bool isEquip = false;
    Button btn;

    ItemInfo info;
    ItemScript script;
    public Text lvStr;

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });

        lvStr.text = string.Empty;
        awakingimage.SetActive(false);
        // Set reads awakingIcon, so it cannot run before Awake.
        awakingIcon = awakingimage.GetComponent<Image>();
    }

    void OnClicked()
    {
        if(isEquip == true)
        {
            UImgr.Instance.SetEquipItemInfo(info);
        }
        else
        {
            UImgr.Instance.SetInvenInfo(info);
        }
    }

    /// <summary>
    /// Only the level text changes; sprite, edge and stars keep their last state.
    /// </summary>
    public void Upgrade(ItemInfo _info)
    {
        info = _info;
        lvStr.text = string.Format("+{0}", info.lv);
    }

    public void Init(ItemInfo _info, bool _isEquip = false)
    {
        info = _info;
        btn.enabled = info.index != -1;

        isEquip = _isEquip;
        Set(info);
    }

    public void Set(ItemInfo _info)
    {
        awakingimage.SetActive(false);
        info = _info;
        btn.enabled = info.index != -1;

        // An index of -1 marks an empty slot: every visual is cleared and the button is disabled.
        if(info.index == -1)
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
            script = Singleton<ScriptMgr>.Instance.GetItem(info.parts, info.rating, info.index);
            ItemAwakeningType awakening = (ItemAwakeningType)info.awakening;
            // Awakening counts as present when its int value is above 0, and this then decides the
            // edge color.
            bool isAwakning = 0 < (int)awakening;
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
                    // Armor sprites depend on the rating as well as the image name, and they are
                    // drawn at double scale.
                    image.sprite = Singleton<ScriptMgr>.Instance.GetSpriteArmor(script.image, info.rating);
                }
                
                image.transform.localScale = Vector3.one * 2;
            }
            else
            {
                image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.ITEM);

                // The legend sprite replaces the regular one already assigned.
                if (info.awakening == (int)ItemAwakeningType.LEGEND)
                {
                    LegendItemScript legend = Singleton<ScriptMgr>.Instance.GetItemLegend(info.parts, info.index);
                    image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(legend.image, SpritesType.ITEM);
                }
            }

            // Awakened items use the awakening color for the edge; the rest use the rating color.
            if(isAwakning)
            {
                edge.color = Util.GetAwakeningColor(awakening);
            }
            else
            {
                edge.color = Util.GetRatingColor(info.rating);
            }
            

            // Every star is shown, then indices from the rating value down to 1 are hidden. With
            // rating 3, stars 1 to 3 are hidden, and 0 plus any above 3 stay visible.
            Array.ForEach(ratings, r => r.gameObject.SetActive(true));
            for (int i = (int)info.rating; 0 < i; i--)
            {
                ratings[i].gameObject.SetActive(false);
            }

            awakingIcon.sprite = Util.GetAwakeningImage(awakening);
            awakingimage.SetActive(0 < (int)awakening);
            // Stars take the awakening color even when the item has no awakening.
            Color color = Util.GetAwakeningColor(awakening);
            for (int i = 0; i < ratings.Length; i++)
            {
                ratings[i].color = color;
            }
        }
    }
}
