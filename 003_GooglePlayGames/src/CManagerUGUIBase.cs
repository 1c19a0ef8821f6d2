using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A UI manager: its panels are the child objects named after the TPanel values. On Awake every
/// panel is hidden, then OnDefaultPanelShow opens those that start open.
/// </summary>
public class CManagerUGUIBase<TClass, TPanel, TImage> : CSingletonBase<TClass> where TClass : CObjectBase
{
	private Dictionary<TPanel, GameObject> _mapPanel = new Dictionary<TPanel, GameObject>();

	public void DoShowHide_Panel(TPanel ePanel, bool bShow)
	{
		if (_mapPanel.ContainKey_PrintOnError(ePanel))
		{
			_mapPanel[ePanel].SetActive(bShow);
		}
	}

	protected virtual void OnDefaultPanelShow() { }

	protected override void OnAwake()
	{
		base.OnAwake();

		Transform[] arrChild = GetComponentsInChildren<Transform>(true);
		for (int i = 0; i < arrChild.Length; i++)
		{
			TPanel ePanel;
			if (arrChild[i].name.ConvertEnum_IgnoreError(out ePanel) && _mapPanel.ContainsKey(ePanel) == false)
			{
				_mapPanel.Add(ePanel, arrChild[i].gameObject);
			}
		}

		foreach (GameObject pPanel in _mapPanel.Values)
		{
			pPanel.SetActive(false);
		}
		OnDefaultPanelShow();
	}
}
