using UnityEngine;

/// <summary>
/// One entry of a drop-down list, registered through IDropDownInitializer.
/// </summary>
public class CUGUIDropdownItem : CObjectBase
{
}
