/*
 * Shows a material's icon, its name in the current language, and the localised name of the stage
 * select given by the material's selectstage field. The name is set once per Set call and is not
 * refreshed on a language change.
 */
using UnityEngine;
using UnityEngine.UI;


public partial class MaterialGetSelectStageMgrUI : MonoBehaviour
{
    public Text stageStr;
    public Image image;
    public Text nameStr;

    public void Set(MaterialScript script)
    {
        image.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);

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

        // selectstage indexes StageSelectScript directly, and the select's name is passed through
        // GetLanguage as a lookup key.
        StageSelectScript ss = Singleton<ScriptMgr>.Instance.StageSelectScript[script.selectstage];
        stageStr.text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage(ss.name);


    }
}
