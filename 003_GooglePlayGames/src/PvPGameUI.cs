/*
 * Shows the two player names and their integer scores in the PvP match HUD.
 */
using UnityEngine;

using UnityEngine.UI;
public partial class PvPGameUI : SingletonMonoBehaviour<PvPGameUI>
{
    public Text playerStr;
    public Text npcStr;

    public Text playerScoreStr;
    public Text npcScoreStr;

    public void SetName(string p, string n)
    {
        playerStr.text = p;
        npcStr.text = n;
    }
    public void SetScore(int s1, int s2)
    {
        playerScoreStr.text = s1.ToString();
        npcScoreStr.text = s2.ToString();
    }
}
