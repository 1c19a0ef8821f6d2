using System.Collections.Generic;

/// <summary>
/// A collection: owning every item in list completes it, and a completed collection adds value of
/// type to the player. The loader appends to list, so the constructor must create it.
/// </summary>
public class CollectionScript
{
	[EditorGUI(enable = false)]
	public int index;
	public AbilityType type;
	public float value;
	public List<CollectionItemScript> list;

	public CollectionScript()
	{
		list = new List<CollectionItemScript>();
	}
}
