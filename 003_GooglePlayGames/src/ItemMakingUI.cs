/*
 * Drives the crafting panel for one equipment piece. Set loads the chosen item's script, fills the
 * material slots, fixes a gold price by rating and keeps the manager UI for later refreshes. The
 * button checks materials, gold and bag space for a single craft and then opens the count dialog,
 * which calls Check and then Use with the entered count. Use spends the gold, creates that many
 * items with random values, consumes the materials, adds quest progress and asks the manager to
 * recheck.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class ItemMakingUI : MonoBehaviour
{
    public GetChaItemUI itemUI;
    public Text valueStr;
    public MakingMatUI[] matUI;
    public Button btn;

    /// <summary>
    /// Number of leading matUI slots used by the current recipe; IsValid and Use skip the slots
    /// past it.
    /// </summary>
    int matCount;
    ItemScript script;
    ItemParts parts;
    ItemRating rating;
    /// <summary>
    /// Price of one craft, set in Set; every cost check and deduction multiplies it by the craft
    /// count.
    /// </summary>
    int gold;
    public Text goldStr;
    public MakingItemCountUI countUI;
    MakingMgrUI mgrUI;

    private void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
        countUI.Init(this);
    }

    /// <summary>
    /// Runs the checks in order: materials, gold, then bag space. Each check shows its own
    /// localized message, so only the first failure is reported.
    /// </summary>
    public bool Check(int multi)
    {
        if(!IsValid(multi))
        {
            return false;
        }

        if(!IsValidGold(multi))
        {
            return false;
        }

        if(!IsValidInven(multi))
        {
            return false;
        }

        return true;
    }

    public bool IsValid(int multi)
    {
        for(int i = 0; i<matCount; i++)
        {
            bool isValid = matUI[i].IsValid(multi);
            if (isValid == false)
            {
                SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("재료가 부족합니다"));
                return false;
            }
        }

        return true;
    }

    public bool IsValidGold(int multi)
    {
        if(SingletonMonoBehaviour<GameOption>.Instance.gold < gold * multi)
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("골드가 부족합니다"));
            return false;
        }

        return true;
    }

    public bool IsValidInven(int multi)
    {
        if(!SingletonMonoBehaviour<InvenMgr>.Instance.IsValidInven(multi, parts))
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("가방이 꽉 찼습니다"));
            return false;
        }

        return true;
    }

    public void Use(int multi)
    {
        // Nothing is checked here, so callers must run Check with the same multi first; e.g. 4
        // crafts at 3000 take 12000 gold.
        SingletonMonoBehaviour<GameOption>.Instance.AddGold(-gold * multi);
        for (int i = 0; i < multi; i++)
        {
            ItemScript itemScript = Singleton<ItemMgr>.Instance.CreateParts(parts, rating, script.index);
            // The random value goes onto a new ItemScript built from the created one, and only its
            // index and value reach the inventory.
            ItemScript item = new ItemScript(itemScript);
            item.value = Util.Rand(itemScript.min, itemScript.max);
            SingletonMonoBehaviour<InvenMgr>.Instance.GetItem(item.index,
                                                              parts,
                                                              rating,
                                                              item.value,
                                                              0);
        }
        for (int i = 0; i < matCount; i++)
        {
            matUI[i].Use(multi);
        }

        Singleton<QuestMgr>.Instance.Add(QuestType.ITEM_MAKING, multi);

        // mgrUI comes from Set, so Set must run before any craft.
        mgrUI.Check();

        SingletonMonoBehaviour<Resource>.Instance.Instantiate("Effect/MakeSpine");
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("blacksmith");
    }

    void OnClicked()
    {
        if (!IsValid(1))
        {
            return;
        }

        if (!IsValidGold(1))
        {
            return;
        }

        if (!IsValidInven(1))
        {
            return;
        }

        countUI.gameObject.SetActive(true);
    }

    public void Set(ItemScript _script, ItemParts _parts, ItemRating _rating, MakingMgrUI _mgrUI)
    {
        mgrUI = _mgrUI;
        script = _script;
        parts = _parts;
        rating = _rating;

        itemUI.Set(_script, _parts, _rating, 0, 0, true);

        AbilityType type = _script.type;
        string value = string.Format("{0}~{1}", _script.min, _script.max);
        string str = string.Format("{0} {1}{2}", Util.GetAbilityName(type), value, Util.GetAbilitySuffix(type));
        valueStr.text = str;

        // Every slot is reset before the recipe fills the first matCount, so leftovers from a
        // longer recipe aren't counted; matUI needs at least as many slots as the recipe has
        // materials.
        Array.ForEach(matUI, m => m.Reset());

        List<MakingScript> makings = Singleton<ScriptMgr>.Instance.GetMakingMaterial(_parts, _rating, _script.index);
        matCount = makings.Count;
        List<MaterialScript> materialScripts = Singleton<ScriptMgr>.Instance.MaterialScript;

        for (int i = 0; i < makings.Count; i++)
        {
            MakingScript making = makings[i];
            matUI[i].Set( materialScripts[making.material], making.count);
        }

        // Any rating other than RATING_2 and RATING_3 costs 1000.
        gold = 1000;
        switch (rating)
        {
            case ItemRating.RATING_2:
                gold = 3000;
                break;
            case ItemRating.RATING_3:
                gold = 10000;
                break;
        }

        goldStr.text = gold.ToString();
    }

}
