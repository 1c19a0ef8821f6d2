/*
 * Draws one relic slot: level text, and a sprite looked up from the making-relics script table by
 * the item's index. Clicking passes the item and the equip flag to UImgr. An index of -1 means an
 * empty slot, which cannot be clicked; it keeps a grey image only in the equip view.
 */
using UnityEngine;
using UnityEngine.UI;

public class InvenRelicsUI : MonoBehaviour
{
    public Image image;
    /// <summary>
    /// Set by Init; it decides how an empty slot looks and is sent along with each click.
    /// </summary>
    bool isEquip = false;
    Button btn;

    ItemInfo info;
    public Text lvStr;
    MakingItemScript script;

    void Awake()
    {
        btn = GetComponent<Button>();

        // The button stays disabled until Init or Set sees a real item.
        if (btn != null)
        {
            btn.onClick.AddListener(() =>
            {
                OnClicked();
            });

            btn.enabled = false;
        }
    }

    void OnClicked()
    {
        UImgr.Instance.SetRelicsItemInfo(info, isEquip);
    }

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

    /// <summary>
    /// Unlike Set, this always shows the level, and for an empty slot it uses a fixed placeholder
    /// sprite instead of hiding the image.
    /// </summary>
    public void SetImage(ItemInfo _info)
    {
        info = _info;
        lvStr.text = string.Format("+{0}", info.lv);

        if (info.index != -1)
        {
            image.color = Color.white;
            script = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[info.index];
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        }
        else
        {
            image.sprite = Singleton<ScriptMgr>.Instance.GetSprite("rune_0", SpritesType.SPRITES);
        }        
    }

    public void Set(ItemInfo _info)
    {
        info = _info;
        image.enabled = true;        
        lvStr.text = string.Format("+{0}", info.lv);
        // Empty slots cannot be clicked.
        btn.enabled = info.index != -1;

        if(info.index == -1)
        {
            // A grey tint marks an empty slot; outside the equip view, the image and level are
            // hidden as well.
            image.color = Color.grey;           
            if(isEquip == false)
            {
                lvStr.text = string.Empty;
                image.enabled = false;
            }
            return;
        }
        // White tint and unit scale undo any grey or scale left by a previous item in this reused
        // slot.
        image.color = Color.white;
        image.transform.localScale = Vector3.one;
        script = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[info.index];
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
    }
}
