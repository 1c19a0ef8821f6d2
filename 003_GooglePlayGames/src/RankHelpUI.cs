/*
 * Fills two help texts describing ranked-match rules in the current language. It does this when it
 * wakes up and again on each language change event, and unsubscribes when destroyed.
 */
using UnityEngine;

using UnityEngine.UI;
public partial class RankHelpUI : MonoBehaviour
{
    public Text value1;
    public Text value2;
    void Awake()
    {
        // Called directly once, because the subscription that follows only reacts to later
        // changes.
        ChangeLanguage();
        LanguageMgr.OnChangeLanguage += ChangeLanguage;
    }
    void ChangeLanguage()
    {
        // Language types other than the three handled cases leave both texts unchanged.
        switch (SingletonMonoBehaviour<LanguageMgr>.Instance.type)
        {
            case LanguageType.JAPANESE:
                value1.text = "5分ごとに\n挑戦回数が増加します\n（最大10回）";
                value2.text = "基本1000点の開始\nスコア100点タームにランダム相手マッチ\n勝利時3点、負けの場合は-1点";
                break;
            case LanguageType.ENGLISH:
                value1.text = "Every 5 minutes\nChallenge count increases\n(Up to 10 times)";
                value2.text = "Default 1000 points start\nRandom match against 100 points\n3 points in victory, -1 point in defeat";
                break;
            case LanguageType.KOREAN:
                value1.text = "5분마다\n도전 횟수가 증가합니다\n(최대 10회)";
                value2.text = "기본 1000점 시작\n점수 100점 텀으로 랜덤 상대 매치\n승리 시 3점, 패배 시 -1점";
                break;
        }
    }

    void OnDestroy()
    {
        LanguageMgr.OnChangeLanguage -= ChangeLanguage;
    }
  
}
