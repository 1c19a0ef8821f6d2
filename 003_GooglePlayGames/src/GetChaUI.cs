using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Result panel of a single draw. The callers only say what may be drawn (part and rating range);
/// this panel rolls the item, puts it in the bag and shows it. Tapping the panel closes it.
/// </summary>
public class GetChaUI : MonoBehaviour
{
    public GetChaItemUI itemUI;
    public Text nameStr;
    public Text valueStr;
    private Button btn;

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
    }

    void OnClicked()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Every entry is drawn and stored; the panel shows the last one. isAudio false skips the
    /// sound for callers that already played it.
    /// </summary>
    public void SetList(List<GetChaInfo> list, bool isAudio)
    {
        ItemScript item = null;
        ItemRating rating = ItemRating.RATING_1;
        for (int i = 0; i < list.Count; i++)
        {
            item = GetCha(list[i], out rating);
        }
        Show(item, list[list.Count - 1].parts, rating);
        if (isAudio)
        {
            SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        }
    }

    void Show(ItemScript item, ItemParts parts, ItemRating rating)
    {
        itemUI.Set(item, parts, rating, 0, 0, true);
        nameStr.text = GetName(item);
        valueStr.text = string.Format("{0} {1}{2}", Util.GetAbilityName(item.type), item.value.ToString("N0"), Util.GetAbilitySuffix(item.type));
        SingletonMonoBehaviour<EffectMgr>.Instance.LaunchGetCha(Util.GetRatingColor(rating));
    }

    /// <summary>
    /// One draw: the rating between the info's bounds, a random item of that part and rating, and
    /// its value (NECK and RING within min..max, other parts up to max + 1), stored in the bag.
    /// </summary>
    public static ItemScript GetCha(GetChaInfo info, out ItemRating rating)
    {
        rating = Singleton<ItemMgr>.Instance.GetRating(info.maxRating, info.minRating);
        ItemScript script = Singleton<ItemMgr>.Instance.CreateParts(info.parts, rating);
        ItemScript item = new ItemScript(script);
        if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
        {
            item.value = Util.Rand(script.min, script.max);
        }
        else
        {
            item.value = Util.Rand(script.min, script.max + 1f);
        }
        SingletonMonoBehaviour<InvenMgr>.Instance.GetItem(item.index, info.parts, rating, item.value);
        return item;
    }

    static string GetName(ItemScript item)
    {
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                return item.nameJap;
            case LanguageType.ENGLISH:
                return item.nameEng;
        }
        return item.name;
    }
}
