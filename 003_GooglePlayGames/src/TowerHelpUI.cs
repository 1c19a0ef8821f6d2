/*
 * Fills two help labels with the tower rules, in the language LanguageMgr reports. This happens
 * once in Awake, so a later language change does not update these labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerHelpUI : MonoBehaviour
{
    public Text value1, value2;

    void Awake()
    {
        ChangeLanguage();
    }

    void ChangeLanguage()
    {
        // Only Japanese, English and Korean are handled; for any other language, both labels keep
        // the text they have in the scene. The red percentage relies on rich-text color tags.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                value1.text = "1日5つのキーが与えられます\n鍵を消費して\n登山のトップに入場することができます";
                value2.text 
                    = "その階に\n挑戦に失敗するたびに、\nモンスターが弱体化されます\n<color=#ff0000>（最大20％）</color>";
                break;
            case LanguageType.ENGLISH:
                value1.text = "Five keys are given per day\nBy consuming the key\nyou can enter the Tower of Death.";
                value2.text = "On the floor\nEvery time you fail a challenge\nMonster is weakened\n<color=#ff0000> (up to 20%)</color>";
                break;
            case LanguageType.KOREAN: 
                value1.text = "하루 5개의 열쇠가 주어집니다\n열쇠를 소모하여\n등반의 탑에 입장할 수 있습니다";
                value2.text = "해당 층에\n도전을 실패할때마다\n몬스터가 약화됩니다\n<color=#ff0000>(최대 20%)</color>";
                break;
        }
    }
}
