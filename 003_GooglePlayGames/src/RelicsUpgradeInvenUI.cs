/*
 * One relic slot in the upgrade inventory grid shows a relic's sprite and +level, or goes blank
 * when the ItemInfo index is -1. A click passes the slot's info and id to RelicsUpgradeInvenMgrUI.
 * This only happens when the relic's kind equals the index given at Init; otherwise a localized
 * message appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicsUpgradeInvenUI : MonoBehaviour
{
    public GameObject seleted;
    public Image image;
    Button btn;
    ItemInfo info;
    public Text lvStr;

    int index;
    int id;

    void Awake()
    {
        btn = GetComponent<Button>();
        btn.onClick.AddListener(() => OnClicked());

        // Clear the level text so nothing shows before Init or Set.
        lvStr.text = string.Empty;
    }

    /// <summary>
    /// Hides the slot and disables its button; info is left as it was.
    /// </summary>
    public void Release()
    {
        btn.enabled = false;
        image.enabled = false;
        lvStr.text = string.Empty;
    }

    void OnClicked()
    {
        // index is fixed at Init, while info can be replaced later by Set or Upgrade.
        if (info.index != index)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("같은 종류의 유물만 가능합니다!"));
            return;
        }
       
        SingletonMonoBehaviour<RelicsUpgradeInvenMgrUI>.Instance.OnClicked(info, id);
    }

    public void ActiveSelected(bool _selected)
    {
        seleted.gameObject.SetActive(_selected);
    }

    public void Upgrade(ItemInfo _info)
    {
        info = _info;
        // Only the level label changes; the sprite stays as it is.
        lvStr.text = string.Format("+{0}", info.lv);
    }

    public void Init(ItemInfo _info, int _index, int _id)
    {
        info = _info;
        index = _index;
        id = _id;

        btn.enabled = !(info.index == -1);

        Set(info);
    }

    public void Set(ItemInfo _info)
    {
       
        info = _info;

        // An index of -1 marks an empty slot, so its button is disabled.
        btn.enabled = !(info.index == -1);

        if (info.index == -1)
        {
            image.enabled = false;
            lvStr.text = string.Empty;
            return;
        }

        lvStr.text = string.Format("+{0}", info.lv);
        image.enabled = true;

        // info.index selects the entry in the making-relics script list that names the sprite.
        MakingItemScript s = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[info.index];
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(s.image, SpritesType.SPRITES);
    }
}
