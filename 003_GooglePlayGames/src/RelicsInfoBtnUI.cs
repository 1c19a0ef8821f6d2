/*
 * Equip and upgrade buttons under a relic info panel. Init hides the equip button for an equipped
 * relic and hides the upgrade button at level 10 or above. Equipping updates InvenMgr and both
 * relic screens, and upgrading opens the upgrade screen. Either action then hides the parent panel
 * given through SetParent.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicsInfoBtnUI : MonoBehaviour
{
	public Button upgradaebtn;
    public Button equipbtn;

    ItemInfo info;
	GameObject parent;
	bool isEquip;

	// Use this for initialization
	void Awake ()
	{
		equipbtn.onClick.AddListener(() => OnEquip());
        upgradaebtn.onClick.AddListener(() => OnUpgrade());
	}

	public void SetParent(GameObject _parent)
	{
		parent = _parent;
	}

	public void Init(ItemInfo _info, bool _isEquip)
	{
		info = _info;
		isEquip = _isEquip;
		equipbtn.gameObject.SetActive(!isEquip);
        upgradaebtn.gameObject.SetActive(info.lv >= 10 ? false : true);
	}

	void OnEquip()
	{		
		SingletonMonoBehaviour<InvenMgr>.Instance.EquipRelics(info);
		EquipRelicsMgrUI.Instance.Equip();
		InvenRelicsMgrUI.Instance.Equip(info);

		parent.SetActive(false);
	}
    void OnUpgrade()
    {
        UImgr.Instance.ShowRelicsUpgrade(info, isEquip);
        parent.SetActive(false);
    }
}
