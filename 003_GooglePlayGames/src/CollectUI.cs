using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One item of the collection book. The item counts as collected once InvenMgr.GetItem has
/// stored its ITEM_COLLECT key; until then the cover image hides it. Tapping shows the item's
/// catalogue info.
/// </summary>
public class CollectUI : MonoBehaviour
{
    GetChaItemUI itemUI;
    Button btn;
    public Image closeimage;

    ItemScript script;
    ItemParts parts;
    ItemRating rating;

    void Awake()
    {
        itemUI = GetComponent<GetChaItemUI>();
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
    }

    /// <summary>
    /// itemUI is fetched in Awake, so Init must come after Awake.
    /// </summary>
    public void Init(ItemScript _script, ItemParts _parts, ItemRating _rating)
    {
        script = _script;
        parts = _parts;
        rating = _rating;
        itemUI.Set(script, parts, rating, 0, 0, true);
        Check();
    }

    public void Check()
    {
        // The key is written as the string "True" by InvenMgr.GetItem.
        bool isCollect = Util.ConvertToBoolean(PlayerPrefs.GetString("ITEM_COLLECT" + parts + rating + script.index));
        closeimage.enabled = !isCollect;
    }

    void OnClicked()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<UImgr>.Instance.SetItemInfo(script, parts, rating);
    }
}
