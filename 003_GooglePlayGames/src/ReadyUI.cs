/*
 * Sets the ready screen's stage and round labels; stage text is looked up through LanguageMgr as a
 * key.
 */
using UnityEngine;
using UnityEngine.UI;

public class ReadyUI : MonoBehaviour
{
    public Text selectStr,stageStr;

    public void SetRound(string stage,int round)
    {
        selectStr.text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage(stage);
        // round is zero-based: 0 shows "ROUND 1".
        stageStr.text = string.Format("ROUND {0}", round + 1);
    }

    public void SetRound(int round)
    {
        stageStr.text = string.Format("ROUND {0}", round + 1);
    }

    public void SetStage(string s)
    {
        // Writes into stageStr, the same label the round methods use.
        stageStr.text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage(s);
    }
}
