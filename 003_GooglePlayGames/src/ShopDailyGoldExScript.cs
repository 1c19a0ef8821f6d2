/*
 * One daily shop row: two gold amounts with their reward types, a text and a count.
 */
using UnityEngine;

public class ShopDailyGoldExScript
{
	[EditorGUI(enable = false)]
	public int index;
	public int gold;
	public int exgold;
	public RewardType goldtype;
	public RewardType exgoldtype;
	public string str;
	public int count;
}
