/*
 * Detail panel for making one relic. Set fills the icon, the localized name and description, and
 * the gold and material costs. It takes the material icon from the relic script that has the same
 * index. A click runs three checks in order: gold, the relic material, then room for one relic.
 * The first check that fails shows a message and stops. When every check passes, the click spends
 * the costs and grants the relic.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingRelicsMakeInfoUI : MonoBehaviour
{
    public Image image;
    public Text nameStr;
    public Text exStr;
    MakingItemScript script;
    public Button btn;

    public Text goldStr;
    public Text materialStr;

    public Image matimage;


    private void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
    }

    /// <summary>
    /// Not subscribed to OnChangeLanguage, so the texts follow the language in use when Set ran.
    /// </summary>
    void ChangeLanguage()
    {
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                nameStr.text = script.nameJap;
                exStr.text = script.exJap;
                break;
            case LanguageType.ENGLISH:
                nameStr.text = script.nameEng;
                exStr.text = script.exEng;
                break;
            case LanguageType.KOREAN:
                nameStr.text = script.name;
                exStr.text = script.ex;
                break;
        }
    }

    void OnClicked()
    {
        // All checks run before anything is spent, so a failed check leaves gold and materials
        // untouched; for example 500 gold against a cost of 1000 stops here.
        if (SingletonMonoBehaviour<GameOption>.Instance.gold < script.gold)
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("골드가 부족합니다"));
            return;
        }

        if (SingletonMonoBehaviour<InvenMgr>.Instance.GetMakingRelics(script.index) < script.material)
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("재료가 부족합니다"));
            return;
        }

        if (!SingletonMonoBehaviour<InvenMgr>.Instance.IsValidRelicsInven(1))
        {
            UImgr.Instance.ShowEx(LanguageMgr.Instance.GetLanguage("공간이 부족합니다"));
            return;
        }

        // Gold and relic material are reduced only after every check passes. Quest progress, the
        // effect, sound and message follow, and GetRelics grants the relic last.
        SingletonMonoBehaviour<GameOption>.Instance.AddGold(-script.gold);
        SingletonMonoBehaviour<InvenMgr>.Instance.AddMaterialRelics(script.index, -script.material);
        Singleton<QuestMgr>.Instance.Add(QuestType.ITEM_MAKING, 1);
        SingletonMonoBehaviour<Resource>.Instance.Instantiate("Effect/MakeSpine");
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("blacksmith");
        string str = string.Format("+{0}를 획득하였습니다", script.name);
        UImgr.Instance.ShowEx(str, Color.white);

        SingletonMonoBehaviour<InvenMgr>.Instance.GetRelics(script.index);
    }

    public void Set(MakingItemScript _script)
    {
        script = _script;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        RelicsScript s = Singleton<ScriptMgr>.Instance.GetRelicsScript()[script.index];
        matimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(s.image, SpritesType.SPRITES);
        ChangeLanguage();
        goldStr.text = string.Format("x{0}",script.gold);
        materialStr.text = string.Format("x{0}",script.material);
    }
}
