/*
 * Shows the legend-conversion help text in the current language, with Define.LEGEND_PERCENT filled
 * into the {0} slot, and rebuilds it each time LanguageMgr raises its static language-change
 * event.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 전설 각성 설명 UI 컨트롤러로서
/// 현재 언어에 맞는 설명 문구를 {0}(성공 확률) 토큰과 함께 반영합니다.
/// </summary>
public class ItemLegendAwakingHelpUI : MonoBehaviour
{
    public Text value1;

    private void Awake()
    {
        // Sets the text once right away, because the event fires only on later changes.
        ChangeLanguage();

        // The event is static, so OnDestroy must remove this handler.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    private void ChangeLanguage()
    {
        // A language type not in the switch leaves this empty, which clears the text.
        string str = string.Empty;
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                str = string.Format("機器を伝説に変換します\n最高能力値の10％が上方ます\n<color=#ff0000>変換成功確率 {0}%</color>", Define.LEGEND_PERCENT);
                break;
            case LanguageType.ENGLISH:
                str = string.Format("Converts equipment to legend\nUp 10% of your maximum stats\n<color=#ff0000>Conversion success probability {0}%</color>", Define.LEGEND_PERCENT);
                break;
            case LanguageType.KOREAN:
                str = string.Format("장비를 전설로 변환합니다\n최고 능력치의 10%가 상향됩니다\n<color=#ff0000>변환 성공 확률 {0}%</color>", Define.LEGEND_PERCENT);
                break;
        }

        value1.text = str;
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
