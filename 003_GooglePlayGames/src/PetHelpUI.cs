/*
 * Fills three help text fields for the pet screen in Japanese, English or Korean, chosen by
 * LanguageMgr's current type. Awake fills them once and subscribes to the language-change event,
 * so the texts are rewritten whenever the language switches. OnDestroy unsubscribes, so the static
 * event holds no reference to a destroyed object.
 */
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetHelpUI : MonoBehaviour
{
    public Text value1, value2, value3;
	// Use this for initialization
	void Awake ()
	{
        ChangeLanguage();
        // ChangeLanguage is called before subscribing so the texts are correct from the start, not
        // only after a later language switch.
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
	}

    void ChangeLanguage()
    {
        // The strings carry rich-text color tags and \n breaks, so the Text components need rich
        // text on to show colors instead of raw tags, and the breaks fix the line layout.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
	    {
		    case LanguageType.JAPANESE:
                value1.text = "<color=#ff0000>2.5秒</color>に\n" +
                                "<color=#00ff00>バフ</color>、<color=#00ff00>デバフ</color>ま\n" +
                                "たは<color=#00ff00>攻撃</color>をします";
                value2.text = "同じペットを孵化させる\n" +
                                "レベルアップをし\n" +
                                "<color=#ff0000>（最高レベル：10LV）</color>";
                value3.text = "レベルアップ時\n" +
                                "<color=#00ff00>能力値が上昇</color>し";
                break;
            case LanguageType.ENGLISH:
                value1.text = "Every <color=#ff0000> 2.5 seconds </color>\n" +
                                "<color=#00ff00> buff </color>, <color=#00ff00> debuff </color>" +
                                "\n or <color=#00ff00> attack </color>";
                value2.text = "When you hatch the same pet\n" +
                                "Level up\n" +
                                "<color=#ff0000> (highest level: 10LV)</color>";
                value3.text = "Level up\n" +
                                "<color=#00ff00> Ability increases </color>";
                break;
            case LanguageType.KOREAN:
                value1.text = "<color=#ff0000>2.5초</color>마다\n" +
                                "<color=#00ff00>버프</color>, <color=#00ff00>디버프</color> 또는\n" +
                                "<color=#00ff00>공격</color>을 합니다";
                value2.text = "같은 펫을 부화 시키면\n" +
                                "레벨업을 합니다\n" +
                                "<color=#ff0000>(최고레벨 : 10LV)</color>";
                value3.text = "레벨업시\n" +
                                "<color=#00ff00>능력치가 상승</color>합니다";
                break;
	    }
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
