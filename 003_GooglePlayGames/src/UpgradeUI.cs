/*
 * Item upgrade panel: Set loads an item and its level, and Check shows the cost, success rate and
 * failure bonus, hiding controls at the max level. An attempt is paid in gold or reinforcement
 * through the main button, or with one part-specific scroll from MAX_ITEM_LV_BASIC on. Upgrade
 * rolls the base rate plus one point per earlier failure plus any ad bonus. A failure raises the
 * bonus and a success raises the level and clears it, and both results are reported to InvenMgr.
 */
using UnityEngine;
using UnityEngine.UI;
using BackEnd;

public class UpgradeUI : MonoBehaviour
{
    public Image scrollimage;
    public Image goldimage;
    public Text lvStr;
    public Text goldStr;
    public Text percentStr;
    public Text failedStr;
    public Button btn;
    public Button scrollbtn;
    public GameObject close;

    ItemInfo info;
    public GetChaItemUI itemUI;
    /// <summary>
    /// Chooses whether results go to the equipped slot or to the inventory list in InvenMgr.
    /// </summary>
    bool isEquip = false;
    int lv;

    public Transform effParent;

    RewardType rewardType;

    public Button adbtn;
    /// <summary>
    /// Extra success chance from a watched ad: 2 after the ad, back to 0 after a failed roll or in
    /// Check.
    /// </summary>
    int adpercent = 0;
    /// <summary>
    /// Cost of one attempt: gold for most parts and the reinforcement amount for NECK and RING,
    /// paid in the matching rewardType.
    /// </summary>
    int gold;

    private void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
        scrollbtn.onClick.AddListener(() => { OnScrollClicked(); });
        adbtn.onClick.AddListener(() => { OnAd(); });

        Singleton<ScriptMgr>.Instance.LoadItemUpgrade();
    }

    void OnAd()
    {
        SingletonMonoBehaviour<AdmobRewardScript>.Instance.OnShowAds(() =>
        {
            adbtn.gameObject.SetActive(false);
            adpercent = 2;
            // The ad bonus is shown in red beside the failure bonus.
            failedStr.text = string.Format("(+{0}%)<color=#ff0000>(+{1}%)</color>", info.failed, adpercent);
        });
    }

    public void Set(ItemInfo _info, bool _isEquip)
    {
        info = _info;
        lv = info.lv;
        lvStr.text = string.Format("LV {0}", lv);
        
        isEquip = _isEquip;
        
        itemUI.Set(info, true);
        Check();
        
        rewardType = RewardType.GOLD;
        // NECK and RING pay with the reinforcement reward, matching the amount Check reads for
        // them.
        if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
        {
            rewardType = RewardType.REINFORCEMENT;
        }

        goldimage.sprite = Util.GetRewardImage(rewardType);
    }

    void Check()
    {
        // At MAX_ITEM_LV the main button is disabled rather than hidden, the close object is
        // shown, and the cost texts keep their last values.
        bool isMax = lv >= Define.MAX_ITEM_LV;
        btn.enabled = !isMax;
        // At level 9 the scroll button appears as a second way to attempt the final upgrade.
        scrollbtn.gameObject.SetActive(lv >= Define.MAX_ITEM_LV_BASIC && !isMax);

        adbtn.gameObject.SetActive(!isMax);

        adpercent = 0;

        if (lv >= Define.MAX_ITEM_LV_BASIC)
        {
            MakingItemType type = MakingItemType.WEAPON_SCROLL;
            switch (info.parts)
            {
                case ItemParts.HELMET:
                    type = MakingItemType.HELMET_SCROLL;
                    break;
                case ItemParts.ARMOR:
                    type = MakingItemType.ARMOR_SCROLL;
                    break;
                case ItemParts.NECK:
                case ItemParts.RING:
                    type = MakingItemType.ACCESSORIES_SCROLL;
                    break;
            }
            // The making item list is indexed by the MakingItemType value, so its order must match
            // the enum; parts not listed use the weapon scroll.
            MakingItemScript script = Singleton<ScriptMgr>.Instance.GetMakingItemScript()[(int)type];
            scrollimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        }

        close.SetActive(isMax);

        if (!isMax)
        {
            ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, lv);

            if (info.parts == ItemParts.NECK || info.parts == ItemParts.RING)
            {
                gold = script.reinforcement;
            }
            else
            {
                gold = script.gold;
            }

            percentStr.text = string.Format("{0} %", script.percent.ToString("N0"));
            goldStr.text = gold.ToString();
            failedStr.text = string.Format("(+{0}%)", info.failed);
        }
    }

    void OnScrollClicked()
    {
        ItemUpgradeScript upgradeScirpt = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, lv);

        MakingItemType type = MakingItemType.WEAPON_SCROLL;
        switch (info.parts)
        {
            case ItemParts.HELMET:
                type = MakingItemType.HELMET_SCROLL;
                break;
            case ItemParts.ARMOR:
                type = MakingItemType.ARMOR_SCROLL;
                break;
            case ItemParts.NECK:
            case ItemParts.RING:
                type = MakingItemType.ACCESSORIES_SCROLL;
                break;
        }
        // A scroll attempt needs at least one matching scroll, takes one and then rolls without
        // charging gold.
        System.Numerics.BigInteger counts = SingletonMonoBehaviour<InvenMgr>.Instance.GetMakingItems((int)type);
        if(counts < 1)
        {
            string str = string.Format("{0}가 부족합니다!", Singleton<ScriptMgr>.Instance.GetMakingItemScript()[(int)type].name);
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str);
            return;
        }

        SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems((int)type, -1);
        Upgrade();
    }

    void Upgrade()
    {
        ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, lv);

        // E.g. a 30 base rate after 3 failures with the ad bonus passes 30 + 3 + 2 = 35 to
        // Util.Rand.
        float perccent = script.percent + (info.failed + adpercent);
        bool isSuccess = Util.Rand(perccent);

        if (!isSuccess)
        {
            adpercent = 0;
            adbtn.gameObject.SetActive(true);
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화에 실패하였습니다!"));
            if (isEquip)
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeFailedEquip(info);
            else
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeFailedInven(info);
            // failed is raised on the shared ItemInfo after InvenMgr records the failure, so the
            // next roll gains one more point.
            info.failed++;
            failedStr.text = string.Format("(+{0}%)", info.failed);
        }
        else
        {
            lv++;
            lvStr.text = string.Format("LV {0}", lv);

            // Check runs before failed is cleared, so the failure text is written again below with
            // 0; Check also resets the ad bonus and sets the controls for the new level.
            Check();
            info.failed = 0;
            failedStr.text = string.Format("(+{0}%)", info.failed);

            SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화에 성공하였습니다!"),Color.green);
            if (isEquip)
            {
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeEquip(info);
                // The refreshed UI reads the item back from InvenMgr by part for equipped items,
                // and by part and id for inventory items.
                SingletonMonoBehaviour<EquipMgrUI>.Instance.Upgrade(SingletonMonoBehaviour<InvenMgr>.Instance.equips[(int)info.parts]);
                SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
            }
            else
            {
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeInven(info);
                SingletonMonoBehaviour<InvenMgrUI>.Instance.Upgrade(SingletonMonoBehaviour<InvenMgr>.Instance.invens[(int)info.parts][info.id]);
            }

            if (lv >= Define.MAX_ITEM_LV)
            {
                SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("추가 옵션을 부여하세요!"), Color.white);
            }
            SingletonMonoBehaviour<EffectMgr>.Instance.Launch(EffDefine.UPGRADE, effParent);

            Social.ReportProgress("ACHIEVEMENT_ID_ITEM_UPGRADE", 100, (bool success) =>
            {
            });
        }
        // Quest progress counts every attempt, successful or not.
        Singleton<QuestMgr>.Instance.Add(QuestType.ITEM_UPGRADE, 1);
    }

    void OnClicked()
    {
        ItemUpgradeScript script = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, lv);

        // UseGoldRewardType must report that the payment went through before the roll; on false
        // nothing changes.
        if (!Util.UseGoldRewardType(gold, rewardType) )
        {
            return;
        }

        Upgrade();
    }
}
