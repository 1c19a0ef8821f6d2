/*
 * Fills the two dragon help labels with hard-coded Japanese, English or Korean text for the
 * current language. It refills them whenever LanguageMgr raises its static change event.
 */
using UnityEngine;
using UnityEngine.UI;

public class DragonHelpUI : MonoBehaviour
{
    public Text value1, value2;

    void Awake()
    {
        // Filled at once, so the labels are correct before any change event fires.
        ChangeLanguage();

        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    void ChangeLanguage()
    {
        // Any other language type leaves the previous text in place. The color tags render only
        // when the Text has rich text enabled.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                value1.text = "累積ダメージによる\nドラゴンポイント報酬を\n獲得することができます";
                value2.text = "ドラゴン難易度に応じて、\n追加のスコアが付与されます\nやすさ：x1倍\n<color=#00ff00>通常：x1.5倍</color>\n<color=#ff0000>困難：x2倍</color>";
                break;
            case LanguageType.ENGLISH:
                value1.text = "You can earn\n Dragon Point Rewards\n depending on total damage";
                value2.text = "Additional Point will be given\n according to Dragon difficulty\nEasy: x1 time\n<color=#00ff00> Normal: x1.5 times</color>\n<color=#ff0000> difficulty: x2 times </color>";
                break;
            case LanguageType.KOREAN:
                value1.text = "누적 데미지에 따른\n드래곤포인트 보상을\n획득할 수 있습니다";
                value2.text = "드래곤 난이도에 따라\n추가 점수가 부여됩니다\n쉬움 : x1배\n<color=#00ff00>보통 : x1.5배</color>\n<color=#ff0000>어려움 : x2배</color>";
                break;
        }
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
