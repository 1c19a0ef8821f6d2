/*
 * The relic upgrade panel works on one selected relic. Set picks a relic, either equipped or in
 * the inventory, and Enrollment records that a material relic was chosen and shows its image. The
 * button spends 700 of RewardType.DIA and rolls the success percentage for the current level. On
 * success lv goes up by one; on failure it goes down, but never below zero. The result is written
 * to InvenMgr and to the equip or inventory views.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicsUpgradeUI : SingletonMonoBehaviour<RelicsUpgradeUI>
{
    public RelicsUpgradeInvenMgrUI invenMgrUI;
    public Text lvStr;
    public Text goldStr;
    public Text percentStr;
    public Button btn;
    public GameObject maxBtn;
    ItemInfo info;

    public Image image;
    public Image matimage;
    bool isEquip;

    int lv;

    public Transform effParent;
    public GameObject failedEff;

    public Button close;
    /// <summary>
    /// The cost of each attempt, shown in goldStr at Awake.
    /// </summary>
    int gold = 700;

    /// <summary>
    /// True from Enrollment until the next Set or attempt; OnClicked refuses to upgrade without it.
    /// </summary>
    bool isEnrollment;


    void Awake()
    {
        close.onClick.AddListener(() => OnClose());
        btn.onClick.AddListener(() => OnClicked());
        goldStr.text = gold.ToString();
    }

    void OnClose()
    {
        SingletonMonoBehaviour<InvenMgr>.Instance.SortRelics();
        SingletonMonoBehaviour<InvenRelicsMgrUI>.Instance.Reset();
    }

    public void Enrollment(ItemInfo _info)
    {
        isEnrollment = true;

        MakingItemScript s = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[_info.index];
        matimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(s.image, SpritesType.SPRITES);
        matimage.enabled = true;
    }

    /// <summary>
    /// Selecting a relic clears any chosen material, so material must be picked again for each
    /// selection.
    /// </summary>
    public void Set(ItemInfo _info, bool _isEquip)
    {

        // 장착 유물로 클릭 했을때.. 합성재료 이미지 지우기!
        {
            isEnrollment = false;
            matimage.enabled = false;
        }

        info = _info;
        lv = info.lv;
        lvStr.text = string.Format("LV {0}", lv);

        isEquip = _isEquip;
        MakingItemScript sc = Singleton<ScriptMgr>.Instance.GetMakingRelicsScript()[_info.index];
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(sc.image, SpritesType.SPRITES);

        Check();
        invenMgrUI.Set(info, _isEquip);
    }

    void Check()
    {
        // Level 10 is the cap: the button is disabled, the max marker is shown and no percentage
        // is looked up. The percent list is indexed by lv, so it needs entries for levels 0 to 9.
        bool max = lv >= 10;
        btn.enabled = !max;
        maxBtn.SetActive(max);

        if (!max)
        {
            UpgradePercentScript s = Singleton<ScriptMgr>.Instance.GetUpgradePercentScript()[lv];
            percentStr.text = string.Format("강화확률 {0}%", s.relics.ToString("N0"));
        }
    }

    void Upgrade()
    {
        invenMgrUI.Upgrade();


        // 강화 시도 후 강화 재료 이미지 날라가게
        {
            isEnrollment = false;
            matimage.enabled = false;
        }


        // The chance is read at the level before the attempt changes lv.
        UpgradePercentScript s = Singleton<ScriptMgr>.Instance.GetUpgradePercentScript()[lv];
        float percent = s.relics;

        bool upgrde = Util.Rand(percent);

        if (!upgrde)
        {
            // Failure drops one level, clamped at zero: for example, 0 becomes -1 and then 0.
            lv--;
            if (lv <= 0)
            {
                lv = 0;
            }
            failedEff.SetActive(true);
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화에 실패하였습니다!"));

            // isEquip decides whether InvenMgr updates the equipped relic or the inventory entry.
            if (isEquip)
            {
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeFailedRelicsEquip(info);
                SingletonMonoBehaviour<EquipRelicsMgrUI>.Instance.Upgrade();
                SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
            }
            else
            {
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeFailedRelicsInven(info);
                // The inventory view receives the entry re-read from relicsInven at info.id after
                // InvenMgr has updated it.
                SingletonMonoBehaviour<InvenRelicsMgrUI>.Instance.Upgrade(SingletonMonoBehaviour<InvenMgr>.Instance.relicsInven[info.id]);
            }
        }
        else
        {
            lv++;
            SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
			SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화에 성공하였습니다!"), Color.green);
            if (isEquip)
            {
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeRelicsEquip(info);
                SingletonMonoBehaviour<EquipRelicsMgrUI>.Instance.Upgrade();
                SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
            }
            else
            {
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgrdaeRelicsInven(info);
                SingletonMonoBehaviour<InvenRelicsMgrUI>.Instance.Upgrade(SingletonMonoBehaviour<InvenMgr>.Instance.relicsInven[info.id]);
            }
            SingletonMonoBehaviour<EffectMgr>.Instance.Launch(EffDefine.UPGRADE, effParent);
        }
        // The label and Check use the local lv rather than reading it back from info.
        lvStr.text = string.Format("LV {0}", lv);

        Check();
    }

    void OnClicked()
    {
        // The material check comes before the cost call, so a click with no material returns
        // before Util.UseGoldRewardType runs.
        if (!isEnrollment)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("강화 재료가 없습니다!"));
            return;
        }

        if (!Util.UseGoldRewardType(gold, RewardType.DIA))
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("다이아가 부족합니다!"));
            return;
        }

        Upgrade();
    }
}
