/*
 * Opens material boxes. Set reads how many boxes of one material are held, shows the icon and
 * name, and lists every possible reward with its chance. Each press spends one box and rolls a
 * reward, and holding the press past checktime repeats the opening every frame. GetCha picks an
 * entry from the box's percent table. ShowGetCha may swap that entry for the table's first entry
 * when its reward cannot be granted, then grants it by type and shows a message or panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MaterialBoxOpenUI : MonoBehaviour
{
    public Image image;
    public Text nameStr;
    public Text countStr;
    public UnityEngine.EventSystems.EventTrigger trigger;
    public Button closebtn;
    MaterialScript script;
    public Transform parent;
    List<ItemPercentUI> uis = new List<ItemPercentUI>();
    /// <summary>
    /// True between PointerDown and PointerUp; Update reads it to repeat opens while the press is
    /// held.
    /// </summary>
    bool isPushed;
    float clicktime;
    /// <summary>
    /// Local copy of the held box count, read in Set and lowered by one per open together with the
    /// inventory, so opening stops at zero without re-reading InvenMgr.
    /// </summary>
    BigInteger count = 0;
    /// <summary>
    /// Seconds a press must be held before Update starts repeating opens.
    /// </summary>
    float checktime = 1f;

    private void Awake()
    {
        closebtn.onClick.AddListener(() =>
        {
            OnClose();
        });

        // Loaded once in Awake, ahead of the Set and GetCha calls that read
        // GetchaPercentSetScript.
        Singleton<ScriptMgr>.Instance.LoadGetchaRewardPercent();

        var trig = new UnityEngine.EventSystems.EventTrigger.Entry();
        trig.eventID = UnityEngine.EventSystems.EventTriggerType.PointerDown;
        trig.callback.AddListener((data) => { OnPointerDownDelegate((UnityEngine.EventSystems.PointerEventData)data); });
        trigger.triggers.Add(trig);

        // A second entry on the same trigger catches PointerUp, so releasing clears isPushed and
        // ends the repeat.
        trig = new UnityEngine.EventSystems.EventTrigger.Entry();
        trig.eventID = UnityEngine.EventSystems.EventTriggerType.PointerUp;
        trig.callback.AddListener((data) => { OnPointerUpDelegate((UnityEngine.EventSystems.PointerEventData)data); });
        trigger.triggers.Add(trig);
    }

    public void OnPointerDownDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        isPushed = true;
        clicktime = Time.time;
        // The first box opens at once on press; repeats come only from Update.
        OnClicked();
    }

    public void OnPointerUpDelegate(UnityEngine.EventSystems.PointerEventData data)
    {
        isPushed = false;
    }

    private void Update()
    {
        // Once held for checktime, a box opens every frame: held 1.5 seconds at 60 frames per
        // second opens one at press and about 30 more.
        if (isPushed && Time.time - clicktime >= checktime)
        {
            OnClicked();
        }
    }

    void OnClose()
    {
        // Refreshes MaterialMgrUI first so its list reflects the boxes spent here, then hides this
        // panel.
        SingletonMonoBehaviour<MaterialMgrUI>.Instance.Set();
        gameObject.SetActive(false);
    }

    void ChangeLanguage()
    {
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                nameStr.text = script.nameJap;
                break;
            case LanguageType.ENGLISH:
                nameStr.text = script.nameEng;
                break;
            case LanguageType.KOREAN:
                nameStr.text = script.name;
                break;
        }
    }

    void OnClicked()
    {
        // With no boxes left the press does nothing, so held repeats stop at zero.
        if (count <= 0)
        {
            return;
        }
        // One box is removed from the inventory before the roll, and the local count and text
        // follow.
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(script.index, -1);
        count = count - 1;
        countStr.text = string.Format("x{0}", count);


        GetCha();
    }

    public void Set(MaterialScript _script)
    {
        script = _script;
        count = SingletonMonoBehaviour<InvenMgr>.Instance.GetMaterial(script.index);
        countStr.text = string.Format("x{0}", count);
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        ChangeLanguage();

        // Rebuilds the reward rows for this box's table each time Set runs.
        CreateUI();
    }

    void CreateUI()
    {
        // Every pooled row is hidden first, so rows beyond the current table's length stay hidden.
        uis.ForEach((l) =>
        {
            l.gameObject.SetActive(false);
        });
        List<StageRewardPercentScript> list = Singleton<ScriptMgr>.Instance.GetchaPercentSetScript[script.getchaIndex].list;

        for (int i = 0; i < list.Count; ++i)
        {
            StageRewardPercentScript p = list[i];
            // Rows are reused by position and created only when the table is longer than the pool.
            // Example: a pool of 5 and a table of 3 reshows rows 0 to 2 and leaves rows 3 and 4
            // hidden.
            if (uis.Count <= i)
            {
                GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/ItemPercentUI");
                obj.transform.SetParent(parent, false);
                ItemPercentUI ui = obj.GetComponent<ItemPercentUI>();
                string str = p.name;
                switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
                {
                    case LanguageType.JAPANESE:
                        str = p.nameJap;
                        break;
                    case LanguageType.ENGLISH:
                        str = p.nameEng;
                        break;
                    case LanguageType.KOREAN:
                        str = p.name;
                        break;
                }
                ui.Set(str, p.percent);
                uis.Add(ui);
            }
            else
            {
                uis[i].gameObject.SetActive(true);
                string str = p.name;
                switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
                {
                    case LanguageType.JAPANESE:
                        str = p.nameJap;
                        break;
                    case LanguageType.ENGLISH:
                        str = p.nameEng;
                        break;
                    case LanguageType.KOREAN:
                        str = p.name;
                        break;
                }
                uis[i].Set(str, p.percent);
            }
        }
    }

    void GetCha()
    {
        List<StageRewardPercentScript> list = Singleton<ScriptMgr>.Instance.GetchaPercentSetScript[script.getchaIndex].list;
        StageRewardPercentScript drop = null;
        // Walks the table subtracting each percent until the remaining value fits one entry.
        // Example: percents 50, 30, 20 and a roll of 65 skips the first entry (65 > 50), leaves
        // 15, and picks the second (15 <= 30).
        float rand = Util.Rand(0f, 100f);
        foreach (StageRewardPercentScript s in list)
        {
            if (rand <= s.percent)
            {
                drop = s;
                break;
            }
            rand -= s.percent;
        }

        ShowGetCha(drop);

    }

    void ShowGetCha(StageRewardPercentScript drop)
    {
        // Item and pet rewards fall back to the table's first entry when they cannot be granted,
        // and the grant switch below then acts on that entry's reward type.
        switch (drop.reward)
        {
            case RewardType.ITEM:
                // The fallback happens when the total inventory has no room for one item.
                bool equipValid = SingletonMonoBehaviour<InvenMgr>.Instance.IValidTotalInven(1);
                if (!equipValid)
                {
                    List<StageRewardPercentScript> list = Singleton<ScriptMgr>.Instance.GetchaPercentSetScript[script.getchaIndex].list;
                    drop = list[0];
                }
                break;
            case RewardType.PET:
                // 강화 제한 10으로
                List<PetInfo> pinfo = SingletonMonoBehaviour<InvenMgr>.Instance.petlist;
                pinfo = pinfo.FindAll((l) =>
                {
                    return l.lv < Define.MAX_PET_LV;
                });
                // The fallback happens when no pet is below Define.MAX_PET_LV, which also leaves
                // the pet grant below a non-empty list.
                if (pinfo.Count <= 0)
                {
                    List<StageRewardPercentScript> list = Singleton<ScriptMgr>.Instance.GetchaPercentSetScript[script.getchaIndex].list;
                    drop = list[0];
                }
                break;
        }
        // The amount is drawn from the entry's min and max and used by the gold, dia,
        // reinforcement, material and scroll grants.
        int count = Util.Rand(drop.min, drop.max + 1);
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("itemGet");
        switch (drop.reward)
        {
            case RewardType.GOLD:
            case RewardType.DIA:
            case RewardType.REINFORCEMENT:
                Util.GetReward(count, drop.reward);
                string str = string.Format("{0} +{1}", Util.GetRewardName(drop.reward), count);
                UImgr.Instance.ShowEx(str, Color.white);
                break;
            case RewardType.MATERIAL:
                int i = 0;
                MaterialScript m = null;
                // A reward index below 25 is replaced by a random draw from Util.Rand(0, 25); for
                // example, index 3 gives a random material, while index 30 gives material 30.
                if (drop.rewardindex < 25)
                {
                    int rand = Util.Rand(0, 25);
                    i = rand;
                    m = Singleton<ScriptMgr>.Instance.MaterialScript[rand];
                }
                else
                {
                    i = drop.rewardindex;
                    m = Singleton<ScriptMgr>.Instance.MaterialScript[i];
                }
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterial(i, count);
                str = string.Format("{0} +{1}", m.name, count);
                UImgr.Instance.ShowEx(str, Color.white);
                // 재료 획득 연출
                SingletonMonoBehaviour<MaterialMgrUI>.Instance.Get(i);
                break;
            case RewardType.ITEM:
                // The gear rating is rolled between ratings 1 and 5, and the part is picked
                // uniformly over the parts whose bag has a free slot, so the item is kept.
                ItemRating maxRating = ItemRating.RATING_5;
                ItemRating rating = Singleton<ItemMgr>.Instance.GetRating(maxRating, ItemRating.RATING_1);
                int max = Enum.GetValues(typeof(ItemParts)).Length;
                List<ItemParts> free = new List<ItemParts>();
                for (int f = 0; f < max; ++f)
                    if (SingletonMonoBehaviour<InvenMgr>.Instance.IsValidInven(1, (ItemParts)f)) free.Add((ItemParts)f);
                ItemParts parts = free[Util.Rand(0, free.Count)];
                ItemScript s = Singleton<ItemMgr>.Instance.CreateParts(parts, rating);
                ItemScript s2 = new ItemScript(s);
                if (parts == ItemParts.NECK || parts == ItemParts.RING)
                {
                    s2.value = Util.Rand(s.min, s.max);
                }
                else
                {
                    s2.value = Util.Rand(s.min, s.max + 1f);
                }

                List<GetChaInfo> infos = new List<GetChaInfo>();
                // Builds a single-entry list for the draw panel, which rolls and stores the item.
                for (int t = 0; t < 1; ++t)
                {
                    GetChaInfo info = new GetChaInfo();
                    info.parts = parts;
                    info.maxRating = maxRating;
                    infos.Add(info);
                }
                UImgr.Instance.ShowGetCha(ref infos, true);
                break;
            case RewardType.PET:
                List<PetInfo> p = SingletonMonoBehaviour<InvenMgr>.Instance.petlist;
                p = p.FindAll((l) =>
                {
                    return l.lv < Define.MAX_PET_LV;
                });
                // One pet below the level cap is chosen at random and upgraded, then its panel is
                // shown.
                int rand2 = Util.Rand(0, p.Count);
                int index = p[rand2].index;
                SingletonMonoBehaviour<InvenMgr>.Instance.UpgradePet(index);
                // 펫 획득 연출

                SingletonMonoBehaviour<UImgr>.Instance.ShowPet(index);

                PetScript ps = Singleton<ScriptMgr>.Instance.PetScript[index];
                break;
            case RewardType.SCROLL:
                List<MakingItemScript> mi = Singleton<ScriptMgr>.Instance.GetMakingItemScript();
                int rand3 = Util.Rand(0, mi.Count);
                MakingItemScript m3 = mi[rand3];
                int makingIndex = rand3;
                // A reward index of 0 means a random making item; any other index picks that
                // entry, so index 2 always adds making item 2.
                if (drop.rewardindex != 0)
                {
                    m3 = mi[drop.rewardindex];
                    makingIndex = drop.rewardindex;
                }
                SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(makingIndex, count);
                str = string.Format("{0} +{1}", m3.name, count);
                UImgr.Instance.ShowEx(str, Color.white);
                break;
        }
    }
}
