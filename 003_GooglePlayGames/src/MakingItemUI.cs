/*
 * List entry for one making recipe. Init stores the recipe and a callback, sets the icon and fills
 * the name and description for the current language. A click hands the recipe back through that
 * callback. The entry follows the static LanguageMgr.OnChangeLanguage event, subscribed in Awake
 * and removed in OnDestroy so a destroyed entry stays off the event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Numerics;

public class MakingItemUI : MonoBehaviour
{
    public Image image;
    public Text nameStr;
    public Text exStr;
    MakingItemScript script;
    public Button btn;

    Action<MakingItemScript> func;

    private void Awake()
    {
        btn.onClick.AddListener(() =>
        {
            OnClicked();
        });
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void ChangeLanguage()
    {
        // Reads script, so it relies on Init having run. Language types other than English and
        // Korean leave both texts as they are.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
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
        func(script);
    }

    public void Init(MakingItemScript _script, Action<MakingItemScript> _func)
    {
        script = _script;
        func = _func;
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);
        ChangeLanguage();
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
