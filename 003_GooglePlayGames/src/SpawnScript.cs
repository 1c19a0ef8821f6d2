/// <summary>
/// One round's enemy: an index into the npc list of the stage set, or into towerNpcScript.
/// </summary>
public class SpawnScript
{
	public int index;
}
