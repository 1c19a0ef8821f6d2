using UnityEngine;

/// <summary>
/// An item held in an inventory slot: the slot it sits in, the name of its image and the
/// inventory that holds it.
/// </summary>
public class CInventoryDataBase
{
	public int p_iSlotID;
	public string p_strImageName;
	public IInventoryListener p_pInventory;

	public void DoInit(int iSlotID, string strImageName, IInventoryListener pInventory)
	{
		p_iSlotID = iSlotID;
		p_strImageName = strImageName;
		p_pInventory = pInventory;
	}
}
