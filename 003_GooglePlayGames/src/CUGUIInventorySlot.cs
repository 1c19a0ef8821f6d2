using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// One slot of an inventory panel: shows its item's image, and hands the drag of that item to its
/// inventory (pick, drag, drop on whatever the pointer is over).
/// </summary>
public class CUGUIInventorySlot : CObjectBase, IBeginDragHandler, IDragHandler, IEndDragHandler
{
	[SerializeField] private Image _pImage_Item;

	private IInventoryListener _pInventory;
	private int _iSlotID;
	private CInventoryDataBase _pData;

	public int p_iSlotID { get { return _iSlotID; } }
	public IInventoryListener p_pInventory { get { return _pInventory; } }
	public CInventoryDataBase p_pData { get { return _pData; } }
	public Image p_pImage_Item { get { return _pImage_Item; } }

	/// <summary>
	/// Gives the slot its inventory and its id, and registers it there. The slot starts empty.
	/// </summary>
	public void DoInitSlot(IInventoryListener pInventory, int iSlotID)
	{
		_pInventory = pInventory;
		_iSlotID = iSlotID;
		DoSetData(null);

		_pInventory.OnRegisterSlot(this);
	}

	/// <summary>
	/// Null empties the slot.
	/// </summary>
	public void DoSetData(CInventoryDataBase pData)
	{
		_pData = pData;
		_pImage_Item.sprite = pData == null ? null : Resources.Load<Sprite>(pData.p_strImageName);
		_pImage_Item.enabled = pData != null;
	}

	#region Drag
	public void OnBeginDrag(PointerEventData eventData)
	{
		if (_pData == null)
		{
			return;
		}

		_pInventory.OnPickItem(eventData.position, _iSlotID);
	}

	public void OnDrag(PointerEventData eventData)
	{
		_pInventory.OnDragItem(eventData.position);
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		_pInventory.OnDropItem(eventData.pointerCurrentRaycast.gameObject, _iSlotID, _pData == null ? 0 : _pData.GetHashCode());
	}
	#endregion
}
