/*
 * One shop product row: image, product ID, reward type, gold, add, price and material index.
 */
using UnityEngine;

public class ShopGoldScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string productID;
	public RewardType rewardType;
	public int gold;
	public int add;

	public int money;

	public int matindex;
}
