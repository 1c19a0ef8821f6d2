/*
 * One interface exposes a typed field; the other updates a CUGUIScrollItem and reports a sort
 * order.
 */
using UnityEngine;

public interface IListItem_HasField<TFieldType>
{
	TFieldType IListItem_HasField_GetField();
}

public interface IUGUIScrollItemData
{
	void IScrollData_Update(CUGUIScrollItem pScrollItem);
	int IScrollData_GetSortOrder();
}
