/*
 * Fills the two help texts with fixed reward tables in Japanese, English or Korean, chosen by
 * LanguageMgr's current type. It refills them on every OnChangeLanguage event until the object is
 * destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingHelpUI : MonoBehaviour
{
    public Text value1;
    public Text value2;

    private void Awake()
    {
        ChangeLanguage();
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }

    private void ChangeLanguage()
    {
        // Any other language type leaves both texts unchanged, so they keep the previous language
        // or the prefab's own text.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                value1.text = "ドラゴン補償\n1位ドラゴンポイント1000\n2-10位ドラゴンポイント500\nその他ドラゴンポイント100";
                value2.text = "ランキング前補償\n1位強化石100個\n2-10位強化石50個\nその他強化石10個";
                break;
            case LanguageType.ENGLISH:
                value1.text = "Dragon Rewards\n1st Dragon Point 1000\n2-10 Dragon Point 500\nOther Dragon Point 100";
                value2.text = "Ranking Compensation\nNo.1 enhanced stone 100\nTop 2-10 enhanced stone 50\nothers enhanced stone 10\uFEFF";
                break;
            case LanguageType.KOREAN:
                value1.text = "드래곤 보상\n1위 드래곤포인트 1000\n2-10위 드래곤포인트 500\n그외 드래곤포인트 100";
                value2.text = "랭킹전 보상\n1위 강화석 100개\n2-10위 강화석 50개\n그외 강화석 10개";
                break;
        }
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
}
