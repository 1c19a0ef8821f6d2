/*
 * Fills one ranking row with the nick, a preformatted score and the zero-based ranking shown plus
 * one. Rankings 0, 1 and 2 each get their own medal sprite, and any other ranking hides the medal.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingUI : MonoBehaviour
{
    public Text idStr;
    public Text scoreStr;
    public Text rankingStr;
    public Image medal;

    public void Init(string _nick, string score, int ranking)
    {
        idStr.text = _nick;
        scoreStr.text = score;
        rankingStr.text = string.Format("{0}{1}",ranking +1, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("위"));

        // RankingListMgrUI reuses rows, so a medal hidden for an earlier entry must be turned back
        // on.
        medal.enabled = true;

        if (ranking == 0)
            medal.sprite = Singleton<ScriptMgr>.Instance.GetSprite("icon_rank_gd", SpritesType.SPRITES);
        else if (ranking == 1)
            medal.sprite = Singleton<ScriptMgr>.Instance.GetSprite("icon_rank_sv", SpritesType.SPRITES);
        else if (ranking == 2)
            medal.sprite = Singleton<ScriptMgr>.Instance.GetSprite("icon_rank_bz", SpritesType.SPRITES);
        else
            medal.enabled = false;
    }
}
