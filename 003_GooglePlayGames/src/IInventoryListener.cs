/*
 * Inventory callbacks: slot registration, picking, dragging and dropping an item with cursor
 * positions and slot ids, and receiving slot data.
 */
using UnityEngine;

public interface IInventoryListener
{
	void OnRegisterSlot(CUGUIInventorySlot pSlot);
	void OnPickItem(Vector3 v3CursorPos, int iPickSlotID);
	void OnDragItem(Vector3 v3CursorPos);
	void OnDropItem(GameObject pGameObject, int iPickSlotID, int iHashCode);
	void OnReceiveData(int iReceiveSlotID, CInventoryDataBase IReceiveData);
}
