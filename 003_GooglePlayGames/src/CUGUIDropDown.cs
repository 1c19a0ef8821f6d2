using System;
using UnityEngine;

/// <summary>
/// The framework's drop-down list. Its entries are SDropDownData: a name, and whether the entry is
/// a header rather than a choice.
/// </summary>
public class CUGUIDropDown : CObjectBase
{
	[Serializable]
	public class SDropDownData
	{
		public string strName;
		public bool bIsHeader;

		public SDropDownData(string strName, bool bIsHeader)
		{
			this.strName = strName;
			this.bIsHeader = bIsHeader;
		}
	}
}
