using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An inventory panel: its slots are the CUGUIInventorySlot below it, numbered in order from 0.
/// An item dragged from one slot and dropped on another (of this inventory or another one) trades
/// places with what that slot held; dropped anywhere else, it stays where it was.
/// </summary>
public class CUGUIInventoryBase<T> : CObjectBase, IInventoryListener where T : CInventoryDataBase
{
	/// <summary>
	/// The picked item's image, which follows the cursor while it is dragged.
	/// </summary>
	[SerializeField] private Image _pImage_Drag;

	private Dictionary<int, CUGUIInventorySlot> _mapSlot = new Dictionary<int, CUGUIInventorySlot>();
	private CInventoryDataBase _pDataPick;

	public CUGUIInventorySlot GetSlot(int iSlotID)
	{
		CUGUIInventorySlot pSlot;
		_mapSlot.TryGetValue(iSlotID, out pSlot);
		return pSlot;
	}

	/// <summary>
	/// Empties every slot, then puts each item in the slot its id names.
	/// </summary>
	public void DoInitInventory(List<T> listData)
	{
		foreach (CUGUIInventorySlot pSlot in _mapSlot.Values)
		{
			pSlot.DoSetData(null);
		}

		for (int i = 0; i < listData.Count; i++)
		{
			OnReceiveData(listData[i].p_iSlotID, listData[i]);
		}
	}

	protected override void OnAwake()
	{
		base.OnAwake();

		_pImage_Drag.gameObject.SetActive(false);

		CUGUIInventorySlot[] arrSlot = GetComponentsInChildren<CUGUIInventorySlot>(true);
		for (int i = 0; i < arrSlot.Length; i++)
		{
			arrSlot[i].DoInitSlot(this, i);
		}
	}

	#region IInventoryListener
	public void OnRegisterSlot(CUGUIInventorySlot pSlot)
	{
		_mapSlot[pSlot.p_iSlotID] = pSlot;
	}

	public void OnPickItem(Vector3 v3CursorPos, int iPickSlotID)
	{
		CUGUIInventorySlot pSlot = GetSlot(iPickSlotID);
		if (pSlot == null || pSlot.p_pData == null)
		{
			return;
		}

		_pDataPick = pSlot.p_pData;
		_pImage_Drag.sprite = pSlot.p_pImage_Item.sprite;
		_pImage_Drag.transform.position = v3CursorPos;
		_pImage_Drag.gameObject.SetActive(true);
	}

	public void OnDragItem(Vector3 v3CursorPos)
	{
		if (_pDataPick != null)
		{
			_pImage_Drag.transform.position = v3CursorPos;
		}
	}

	/// <summary>
	/// The drop counts only for the item picked from that slot (its hash code).
	/// </summary>
	public void OnDropItem(GameObject pGameObject, int iPickSlotID, int iHashCode)
	{
		CInventoryDataBase pData = _pDataPick;
		_pDataPick = null;
		_pImage_Drag.gameObject.SetActive(false);

		if (pData == null || pData.p_iSlotID != iPickSlotID || pData.GetHashCode() != iHashCode)
		{
			return;
		}

		CUGUIInventorySlot pSlotDrop = pGameObject == null ? null : pGameObject.GetComponent<CUGUIInventorySlot>();
		if (pSlotDrop == null || pSlotDrop == GetSlot(iPickSlotID))
		{
			return;
		}

		CInventoryDataBase pDataDrop = pSlotDrop.p_pData;
		pSlotDrop.p_pInventory.OnReceiveData(pSlotDrop.p_iSlotID, pData);
		OnReceiveData(iPickSlotID, pDataDrop);
	}

	/// <summary>
	/// Puts the item in that slot (null empties it); the item then belongs to this inventory.
	/// </summary>
	public void OnReceiveData(int iReceiveSlotID, CInventoryDataBase IReceiveData)
	{
		CUGUIInventorySlot pSlot = GetSlot(iReceiveSlotID);
		if (pSlot == null)
		{
			Debug.LogError(name + " - Not Found Slot " + iReceiveSlotID);
			return;
		}

		if (IReceiveData != null)
		{
			IReceiveData.DoInit(iReceiveSlotID, IReceiveData.p_strImageName, this);
		}
		pSlot.DoSetData(IReceiveData);
	}
	#endregion
}
