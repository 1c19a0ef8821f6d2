/*
 * Crafting panel for a making item. Set shows the item's sprite, localized name and description,
 * and the materials it needs in the reward slots. Clicking checks that every listed material is
 * held, then consumes them, adds quest progress, plays the effect and sound, shows a message and
 * adds one of the item to the inventory.
 */
using UnityEngine.UI;
using UnityEngine;
using System;

public class MakingItemMakeInfoUI : MonoBehaviour
{
    public Image image;
    public Text nameStr;
    public Text exStr;

    private MakingItemScript script;

    public Button btn;
    public MakingRewardUI[] rewardUI;
    private int matCount;

    private void Awake()
    {
        btn.onClick.AddListener(() => { OnClicked(); });
    }

    /// <summary>
    /// Only Japanese, English and Korean set the texts; any other language leaves them as they
    /// were.
    /// </summary>
    void ChangeLanguage() /////////// 언어 적용
    {
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                nameStr.text = script.nameJap; exStr.text = script.exJap;
                break;
            case LanguageType.ENGLISH:
                nameStr.text = script.nameEng; exStr.text = script.exEng;
                break;
            case LanguageType.KOREAN:
                nameStr.text = script.name; exStr.text = script.ex;
                break;
        }
    }

    public bool Check()
    {
        if (!IsValid())
        {
            return false;
        }

        return true;
    }

    public bool IsValid()
    {
        for (int i = 0; i < matCount; i++)
        {
            if (!rewardUI[i].IsValid())
            {
                SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("재료가 부족합니다"));
                return false;
            }
        }
        return true;
    }

    void OnClicked()
    {
        if (!Check()) { return; }

        // Materials are consumed only after IsValid has passed for all of them, so a shortage
        // leaves every count untouched.
        for (int i = 0; i < matCount; i++)
        {
            rewardUI[i].Use();
        }

        Singleton<QuestMgr>.Instance.Add(QuestType.ITEM_MAKING, 1);

        SingletonMonoBehaviour<Resource>.Instance.Instantiate("Effect/MakeSpine");
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("blacksmith");

        string str = string.Format("+{0}를 획득하였습니다", script.name);
        SingletonMonoBehaviour<UImgr>.Instance.ShowEx(str, Color.white);
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMakingItems(script.index,1);
    }

    public void Set(MakingItemScript _script)
    {
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);

        //비활성화 시키며 초기화

        matCount = script.list.Count;

        // All slots are hidden first, and then only the first list.Count are shown and filled, so
        // rewardUI needs at least that many slots.
        Array.ForEach(rewardUI, m => { m.gameObject.SetActive(false); });

        for (int i = 0; i < script.list.Count; i++)
        {
            RewardScript data = script.list[i];
            rewardUI[i].gameObject.SetActive(true);
            rewardUI[i].Set(data);
        }

        ChangeLanguage();
    }
}
