using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The fight scene's stage: where each side stands, the title over the fight and the background.
/// </summary>
public class StageMgr : SingletonMonoBehaviour<StageMgr>
{
	public Transform playerPoint;
	public Transform npcPoint;
	/// <summary>
	/// The player's pet stands at petPoint, the opponent's at petPoint2.
	/// </summary>
	public Transform petPoint;
	public Transform petPoint2;

	public Text titleStr;
	public SpriteRenderer bg;

	public void SetTitle(string title)
	{
		titleStr.text = title;
	}

	public void SetBG(Sprite sprite)
	{
		bg.sprite = sprite;
	}

	/// <summary>
	/// The ranked player of a PvP or winning-streak fight, for the result panels.
	/// </summary>
	public RankingListInfo GetNpcInfo()
	{
		return GameMgr.Instance.gameMode.GetNpcInfo();
	}
}
