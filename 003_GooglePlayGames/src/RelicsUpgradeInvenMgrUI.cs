/*
 * Lists the relics that can be picked as upgrade material. Set(info, isEquip) clears the choice
 * and rebuilds the list from InvenMgr's relic inventory, reusing pooled buttons and creating new
 * ones only when needed. Clicking a button records its relic id and list slot, highlights it and
 * enrolls it in RelicsUpgradeUI. Upgrade then releases that slot and relic and resets the relic
 * inventory screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicsUpgradeInvenMgrUI : SingletonMonoBehaviour<RelicsUpgradeInvenMgrUI>
{
	public Transform parent;
	bool isEquip;
	ItemInfo info;
	
	List<RelicsUpgradeInvenUI> uis = new List<RelicsUpgradeInvenUI>();
	
	int id = -1;
	public void Set(ItemInfo _info, bool _isEquip) {
		id = -1;
		uis.ForEach(u => u.ActiveSelected(false));
		info = _info;
		isEquip = _isEquip;
		Set();
	}

	void Set()
	{
		uis.ForEach(l => l.gameObject.SetActive(false));
		ItemInfo[] infos = SingletonMonoBehaviour<InvenMgr>.Instance.relicsInven;
		int index = 0;
		for(int i = 0; i < infos.Length; i++)
		{
			// An unequipped target relic is left out by id, so it never appears as its own
			// material; for an equipped target no entry is skipped.
			if(!isEquip && info.id == infos[i].id)
				continue;
			ItemInfo _info = infos[i];
			if(uis.Count <= index)
			{
				GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/RelicsUpgradeInvenBtn");
				obj.transform.SetParent(parent, false);
				RelicsUpgradeInvenUI ui = obj.GetComponent<RelicsUpgradeInvenUI>();
				ui.Init(infos[i], info.index, index++);
				uis.Add(ui);
			}
			else
			{
				uis[index].gameObject.SetActive(true);
				uis[index].Init(infos[i], info.index, index++);
			}
		}
	}
	
	int seleted = -1;
	public void Upgrade()
	{
		uis.ForEach(u => u.ActiveSelected(false));
		uis[seleted].Release();
		SingletonMonoBehaviour<InvenMgr>.Instance.ReleaseRelics(id);
		InvenRelicsMgrUI.Instance.Reset();
	}

	public void OnClicked(ItemInfo info, int _seleted)
	{
		id = info.id;
		seleted = _seleted;
		uis.ForEach(u => u.ActiveSelected(false));
		uis[seleted].ActiveSelected(true);
		RelicsUpgradeUI.Instance.Enrollment(info);
	}
}
