using System.Collections.Generic;

/// <summary>
/// One tower floor: its rounds (towerNpcScript indexes) and its reward. gold is the amount for
/// every reward type; rewardindex names the material, scroll or relic, and parts and rating the
/// item for ITEM.
/// </summary>
public class TowerScript
{
	[EditorGUI(enable = false)]
	public int index;
	public RewardType type;
	public int gold;
	public int rewardindex;
	public ItemParts parts;
	public ItemRating rating;
	public List<SpawnScript> list;

	public TowerScript()
	{
		list = new List<SpawnScript>();
	}
}
