/*
 * Groups set-bonus abilities in a list and passes id requests and checks to an IdPool that each
 * instance creates for itself.
 */
using System.Collections.Generic;

public class ItemSetScript
{
	[EditorGUI(enable = false)]
	public int index;
	public List<SetAbilityScript> list;

	private IdPool idpool;

	public ItemSetScript()
	{
		list = new List<SetAbilityScript>();
		idpool = new IdPool();
	}

	public int PopId()
	{
		return idpool.PopId();
	}

	public void CheckId(int id)
	{
		idpool.CheckId(id);
	}
}
