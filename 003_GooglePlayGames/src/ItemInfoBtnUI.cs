/*
 * Action bar for one item's info popup: SetEquip or SetInven chooses which buttons show for an
 * equipped or inventory item and keeps a copy of it, and most handlers close the parent popup and
 * pass that copy to the matching screen or manager. SetParent and one of the two setters must run
 * before any click, since the handlers use parent and info. SetSynthesis should follow a setter
 * because it reads info.rating.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemInfoBtnUI : MonoBehaviour {
    public Button equipbtn;
    public Button decompositionbtn;
    public Button synthesisbtn;
    public Button upgradaebtn;
    public Button sellbtn;
    public Button resetbtn;
    public Button addoptionbtn;
    public Button awakeningBtn;

    ItemInfo info;
    GameObject parent;
    bool isEquip;

    /// <summary>
    /// resetbtn and addoptionbtn may be left unassigned, so they are null-checked here and in the
    /// setters; every other button must be assigned or Awake throws.
    /// </summary>
    void Awake() {
        equipbtn.onClick.AddListener( () => { OnEquip(); });
        decompositionbtn.onClick.AddListener( () => { OnDecomposition(); });
        synthesisbtn.onClick.AddListener( () => { OnSynthesisbtn(); });
        upgradaebtn.onClick.AddListener( () => { OnUpgrade(); });
        sellbtn.onClick.AddListener( () => { OnSell(); });
        if (resetbtn != null) {
            resetbtn.onClick.AddListener( () => { OnReset(); });
        }
        if (addoptionbtn != null) {
            addoptionbtn.onClick.AddListener(() => { OnAddOption(); });
        }
        awakeningBtn.onClick.AddListener( () => { OnAwakening(); });
    }
    void OnAwakening() {
        AudioMgr.Instance.OnButtonClicked();
        parent.SetActive(false);
        // NORMAL opens the regular awakening screen and AWAKENING the legend one; any other value
        // does nothing, yet the popup has already been hidden.
        switch ((ItemAwakeningType)info.awakening) {
            case ItemAwakeningType.NORMAL:
                UImgr.Instance.ShowItemAwakening(info, isEquip);
                break;
            case ItemAwakeningType.AWAKENING:
                UImgr.Instance.ShowItemLegendAwakening(info, isEquip);
                break;
        }
    }
    void OnAddOption() {
        AudioMgr.Instance.OnButtonClicked();
        parent.SetActive(false);
        UImgr.Instance.ShowItemAddOption(info, isEquip);
    }
    void OnReset() {
        AudioMgr.Instance.OnButtonClicked();
        parent.SetActive(false);
        UImgr.Instance.ShowItemReset(info, isEquip);
    }
    void OnSell() {
        AudioMgr.Instance.OnButtonClicked();
        parent.SetActive(false);
        UImgr.Instance.ShowItemSell(info);
    }
    public void SetParent(GameObject _parent) {
        parent = _parent;
    }
    public void SetEquip(ItemInfo _info) {
        isEquip = true;
        info = new ItemInfo(_info);

        equipbtn.gameObject.SetActive(false);
        decompositionbtn.gameObject.SetActive(false);
        synthesisbtn.gameObject.SetActive(false);
        sellbtn.gameObject.SetActive(false);
        if (addoptionbtn != null) {
            addoptionbtn.gameObject.SetActive(false);
        }

        ItemAwakeningType awaking = (ItemAwakeningType)info.awakening;
        // Legend items lose upgrade. Add option needs level 10 or any awakening.
        upgradaebtn.gameObject.SetActive( awaking < ItemAwakeningType.LEGEND );

        // This runs after upgrade is set, so add option can still appear on a LEGEND item as long
        // as it is at max level or awakened.
        if (addoptionbtn != null && (info.lv >= Define.MAX_ITEM_LV || info.awakening > 0)) {
            addoptionbtn.gameObject.SetActive(true);
        }
        awakeningBtn.gameObject.SetActive(false);
        // Awakening is offered only at rating 0 or below, level 10 or more, and below LEGEND.
        if (info.rating <= 0 && awaking < ItemAwakeningType.LEGEND) {
            awakeningBtn.gameObject.SetActive(info.lv >= Define.MAX_ITEM_LV);
        }
        if (resetbtn != null) {
            resetbtn.gameObject.SetActive(awaking < ItemAwakeningType.LEGEND);
            // Neck and ring items never offer reset, whatever their awakening.
            if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING) {
                resetbtn.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Hides synthesis unless b is true and the stored item has a positive rating.
    /// </summary>
    public void SetSynthesis( bool b ) {
        synthesisbtn.gameObject.SetActive(false);
        if (b) {
            synthesisbtn.gameObject.SetActive(info.rating > 0);
        }
    }
    /// <summary>
    /// Same rules as SetEquip, except that equip, sell and synthesis become available and
    /// decomposition depends on rating.
    /// </summary>
    public void SetInven( ItemInfo _info ) {
        isEquip = false;
        info = new ItemInfo(_info);

        equipbtn.gameObject.SetActive(true);
        // Decomposition is offered only below RATING_1; OnDecomposition grants items at the item's
        // rating plus one.
        decompositionbtn.gameObject.SetActive(info.rating < ItemRating.RATING_1);
        synthesisbtn.gameObject.SetActive(info.rating > 0);
        sellbtn.gameObject.SetActive(true);
        if (addoptionbtn != null) {
            addoptionbtn.gameObject.SetActive(false);
        }

        ItemAwakeningType awaking = (ItemAwakeningType)info.awakening;
        upgradaebtn.gameObject.SetActive(awaking < ItemAwakeningType.LEGEND);

        if (addoptionbtn != null && (info.lv >= Define.MAX_ITEM_LV || info.awakening > 0)) {
            addoptionbtn.gameObject.SetActive(true);
        }

        awakeningBtn.gameObject.SetActive(false);
        if (info.rating <= 0 && awaking < ItemAwakeningType.LEGEND) {
            awakeningBtn.gameObject.SetActive(info.lv >= Define.MAX_ITEM_LV);
        }

        if (resetbtn != null) {
            resetbtn.gameObject.SetActive(awaking < ItemAwakeningType.LEGEND);

            if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING) {
                resetbtn.gameObject.SetActive(false);
            }
        }
    }
    void OnEquip() {
        AudioMgr.Instance.OnButtonClicked();
        // InvenMgr equips first, and the entry it holds at this item's parts and id is then passed
        // to InvenTotalMgr before the UI panels refresh.
        InvenMgr.Instance.Equip(info);
        InvenTotalMgr.Instance.Equip(info.parts, InvenMgr.Instance.invens[(int)info.parts][info.id]);

        EquipMgrUI.Instance.Equip(info);
        parent.SetActive(false);
        InvenInfoMgrUI.Instance.Set();
        // Only a helmet change redraws the character face.
        if (info.parts == ItemParts.HELMET) {
            MainCharFaceUI.Instance.SetHelmet();
        }
    }
    void OnDecomposition() {
        AudioMgr.Instance.OnButtonClicked();
        // One free slot for this part is checked before confirmation is asked, so nothing is
        // released when space is short.
        if (!InvenMgr.Instance.IsValidInven(1, info.parts)) {
            UImgr.Instance.ShowEx( LanguageMgr.Instance.GetLanguage( "공간이 부족합니다" ) );
            return;
        }
        DialogDataConfirm data = new DialogDataConfirm(LanguageMgr.Instance.GetLanguage("분해"), LanguageMgr.Instance.GetLanguage("정말 분해하시겠습니까?"), (bool yn) => {
            if (yn) {
                // The item is released before the new items are granted, at one rating higher,
                // e.g. rating 0 gives rating 1.
                InvenMgr.Instance.Release(info);
                InvenMgr.Instance.GetItem(info.rating + 1, info.parts, 2);
                parent.SetActive(false);
                AudioMgr.Instance.EffectPlay("itemGet");
                EffectMgr.Instance.LaunchGetCha(Color.white);

                UnityEngine.Social.ReportProgress("ACHIEVEMENT_ID_DECOMPOSITION", 100.0f, (bool success) => {
                });
                // The decomposition count lives only in PlayerPrefs and is reported as the
                // leaderboard score, so it is per device and starts from 0 when the key is
                // missing.
                int count = PlayerPrefs.GetInt("LEADERBOARD_DECOMPOSITION");
                count++;
                PlayerPrefs.SetInt("LEADERBOARD_DECOMPOSITION", count);
                PlayerPrefs.Save();
                UnityEngine.Social.ReportScore(count, "LEADERBOARD_ID_DECOMPOSITION", (bool success) => {
                });
            }
        });
        DialogManager.Instance.Push(data);
    }
    void OnSynthesisbtn() {
        AudioMgr.Instance.OnButtonClicked();
        parent.SetActive( false );
        UImgr.Instance.SetSynthesisToTalMgrUI(info.parts, info.rating);
    }
    void OnUpgrade() {
        AudioMgr.Instance.OnButtonClicked();
        parent.SetActive(false);
        // Awakened items go to a separate upgrade screen.
        if (info.awakening > 0) {
            UImgr.Instance.ShowAwakingItemUpgrade(info, isEquip);
        }
        else {
            UImgr.Instance.ShowItemUpgrade(info, isEquip);
        }
    }
}
