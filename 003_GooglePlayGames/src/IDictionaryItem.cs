/*
 * Generic keyed-item interfaces; the second extends the first, adding its own key getter and a
 * setter taking data of TDataType.
 */
using UnityEngine;

public interface IDictionaryItem<TKeyType>
{
	TKeyType IDictionaryItem_GetKey();
}

public interface IDictionaryItem_ContainData<TKeyType, TDataType> : IDictionaryItem<TKeyType>
{
	TKeyType IDictionaryItem_ContainData_GetKey();
	void IDictionaryItem_ContainData_SetData(TDataType sData);
}
