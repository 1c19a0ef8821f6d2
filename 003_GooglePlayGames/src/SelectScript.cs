/*
 * Defines stage-select entries that point to a reward script by index, box rewards with a type,
 * min-to-max range and percent, and quests with localized names, a target value and a reward.
 */
using UnityEngine;

public class StageSelectScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public int rewardScriptIndex;
}

public class BoxRewardScript
{
	[EditorGUI(enable = false)]
	public int index;
	public RewardType reward;
	public int min;
	public int max;
	public int percent;
}

public class QuestScript
{
	[EditorGUI(enable = false)]
	public int index;
	public string image;
	public string name;
	public string nameEng;
	public string nameJap;
	public int value;
	public RewardType type;
	public int reward;
}
