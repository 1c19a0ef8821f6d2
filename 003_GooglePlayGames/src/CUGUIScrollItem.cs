using UnityEngine;

/// <summary>
/// One row of a scroll list, which IUGUIScrollItemData fills.
/// </summary>
public class CUGUIScrollItem : CObjectBase
{
}
