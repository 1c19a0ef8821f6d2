using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rerolls one of an item's two bonus options (add1, add2) to a random row of
/// ItemAddAbilityScript. Each reroll costs diamonds at the rating's reset price in the upgrade
/// table, the price of a value reset.
/// </summary>
public class ItemAddOptionUI : MonoBehaviour
{
    public GetChaItemUI itemUI;
    public Text option1Str, option2Str;
    public Text goldStr;
    public Button btn1, btn2;
    public Button close;

    private ItemInfo info;
    private bool isEquip;
    private int gold;

    void Awake()
    {
        btn1.onClick.AddListener(() => { OnClicked(1); });
        btn2.onClick.AddListener(() => { OnClicked(2); });
        close.onClick.AddListener(() => { OnClose(); });

        Singleton<ScriptMgr>.Instance.LoadItemUpgrade();
    }

    public void Set(ItemInfo _info, bool _isEquip)
    {
        info = new ItemInfo(_info);
        isEquip = _isEquip;

        itemUI.Set(info, true);
        gold = Singleton<ScriptMgr>.Instance.GetItemUpgrade(info.rating, 0).reset;
        goldStr.text = gold.ToString();
        ShowOption();
    }

    /// <summary>
    /// index 1 rerolls add1 and 2 rerolls add2; the stored item is updated through InvenMgr.
    /// </summary>
    void OnClicked(int index)
    {
        if (!Util.UseGoldRewardType(gold, RewardType.DIA))
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("재화가 부족합니다"));
            return;
        }
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("resetoption");

        int add = Util.Rand(0, Singleton<ScriptMgr>.Instance.ItemAddAbilityScript.Count);
        if (index == 1)
        {
            info.add1 = add;
        }
        else
        {
            info.add2 = add;
        }

        if (isEquip)
        {
            SingletonMonoBehaviour<InvenMgr>.Instance.ResetAddOptionEquip(info, index);
            // The player's stats and the equip slot are refreshed as after a value reset.
            SingletonMonoBehaviour<MainUI>.Instance.Upgrade();
            SingletonMonoBehaviour<EquipMgrUI>.Instance.ResetOption(info.parts);
        }
        else
        {
            SingletonMonoBehaviour<InvenMgr>.Instance.ResetAddOptionInven(info, index);
        }
        ShowOption();
    }

    void ShowOption()
    {
        option1Str.text = GetOption(info.add1);
        option2Str.text = GetOption(info.add2);
    }

    /// <summary>
    /// A negative index is an empty option.
    /// </summary>
    string GetOption(int add)
    {
        if (add < 0)
        {
            return string.Empty;
        }
        AbilityScript a = Singleton<ScriptMgr>.Instance.ItemAddAbilityScript[add];
        return string.Format("{0} {1}{2}", Util.GetAbilityName(a.type), a.value, Util.GetAbilitySuffix(a.type));
    }

    void OnClose()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        gameObject.SetActive(false);
    }
}
