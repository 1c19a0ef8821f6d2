/*
 * One method that registers a CUGUIDropdownItem with the implementing type.
 */
using UnityEngine;

public interface IDropDownInitializer
{
	void IDropDownInitializer_Regist_DropDownItem(CUGUIDropdownItem pItem);
}
