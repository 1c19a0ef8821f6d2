using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 각성 설명 UI 컨트롤러입니다.
/// 현재 언어에 맞는 각성 설명 문구를 표시합니다.
/// </summary>
public class ItemAwakingHelpUI : MonoBehaviour
{
    public Text value1;

    /// <summary>
    /// Awake 시 언어 설정 및 언어 변경 이벤트 등록
    /// </summary>
    private void Awake()
    {
        // Runs once at start so the text is right before any language change happens.
        ChangeLanguage();

        // Registered on a static event; OnDestroy removes it.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    private void ChangeLanguage()
    {
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type) {
            case LanguageType.JAPANESE:
                // The {0} value 15 is the percentage shown in the help text; the other languages
                // use the same number.
                value1.text = string.Format("機器を覚醒します\n強化が初期化されますが\n基本能力値の{0}％が上方ます\n<color=#ff0000>（アクセサリーを除く）\u00A0</color>", Define.ADD_AWAKING_VALUE);
                break;
            case LanguageType.ENGLISH:
                value1.text = string.Format("Awareness of equipment\nHarden is initialized\nUpgrades {0}% of base abilities\n<color=#ff0000> (without accessories)\u00A0 </color>", Define.ADD_AWAKING_VALUE);
                break;
            case LanguageType.KOREAN:
                value1.text = string.Format("장비를 각성합니다\n강화가 초기화되지만\n기본 능력치의 {0}%가 상향됩니다\n<color=#ff0000>(악세사리 제외) </color>", Define.ADD_AWAKING_VALUE);
                break;
        }
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
