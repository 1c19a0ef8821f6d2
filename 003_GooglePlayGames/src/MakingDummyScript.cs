using System.Collections.Generic;

/// <summary>
/// The materials of one crafting recipe. The loader appends to list, so the constructor must
/// create it.
/// </summary>
public class MakingDummyScript
{
	public List<MakingScript> list;

	public MakingDummyScript()
	{
		list = new List<MakingScript>();
	}
}
