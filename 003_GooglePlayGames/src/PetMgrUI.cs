/*
 * Runs the pet list screen. Awake wires the equip, release and evolution buttons, creates one
 * PetUI button per pet script and highlights the equipped pet. All handlers share the selected
 * index, where -1 means none. Clicking a pet button selects it and shows its info. OnEquip and
 * OnRelease pass the choice to PetTotalMgrUI.Equip, and OnEvolution opens the gold panel, which
 * calls back into ResultEvolution.
 */
using System.Collections.Generic;
using System.Numerics;
using UnityEngine;
using UnityEngine.UI;

public class PetMgrUI : SingletonMonoBehaviour<PetMgrUI>
{
	public Transform parent;
	public Button btnEquip, btnRelease, btnEvolution;
	int selected;
	List<PetUI> uis = new List<PetUI>();

	public PetInfoUI infoUI;
    public PetEvolutionUI evolutionUI;
	public PetEvolutionGoldUI evolutionGoldUI;
	// Use this for initialization
	void Awake ()
	{
		btnEquip.onClick.AddListener(()=>OnEquip());
		btnRelease.onClick.AddListener(()=>OnRelease());
		btnEvolution.onClick.AddListener(()=>OnEvolution());
		infoUI.Disable();
		
		selected = SingletonMonoBehaviour<InvenMgr>.Instance.currpet;
		
		var scripts = Singleton<ScriptMgr>.Instance.PetScript;
		// Buttons are built in script order, so uis and petlist are both indexed by the same
		// selected value.
		for(int i = 0; i < scripts.Count; i++)
		{
			GameObject obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/PetBtn");
			obj.transform.SetParent(parent, false);
			PetUI ui = obj.GetComponent<PetUI>();
			ui.Init(scripts[i]);
			uis.Add(ui);
		}

		if(selected != -1)
			uis[selected].ActiveClicked(true);
	}

    public void OnEvolution()
    {
        evolutionGoldUI.gameObject.SetActive(true);
    }

    public void ResultEvolution()
    {
        evolutionUI.gameObject.SetActive(true);
        evolutionUI.Set(selected);
        // UpgradePet runs before the info panel and button refresh, so they read the new level;
        // re-equipping the current pet makes the hatching screen show the change too.
        SingletonMonoBehaviour<InvenMgr>.Instance.UpgradePet(selected);
        btnEvolution.gameObject.SetActive(false);
        infoUI.SetCurrPet(selected, SingletonMonoBehaviour<InvenMgr>.Instance.petlist[selected].lv);
        uis[selected].Check();
        PetTotalMgrUI.Instance.Equip(SingletonMonoBehaviour<InvenMgr>.Instance.currpet);
    }

	void OnEnable()
	{
		selected = SingletonMonoBehaviour<InvenMgr>.Instance.currpet;
		SetCurrPet(selected);
		uis.ForEach(u => u.Check());
		CheckEvolution ();
	}

	void CheckEvolution()
	{
		if (selected != -1) {
			PetInfo petInfo = SingletonMonoBehaviour<InvenMgr>.Instance.petlist [selected];
			btnEvolution.gameObject.SetActive (petInfo.lv == Define.MAX_PET_LV);
		} else
			btnEvolution.gameObject.SetActive (false);
	}

	public void SetCurrPet(int index)
	{
		if(index == -1)
			return;

		infoUI.SetCurrPet(index, SingletonMonoBehaviour<InvenMgr>.Instance.petlist[index].lv);
	}

	void OnEquip()
	{
		if(selected == -1)
			return;

		// A level of -1 marks a pet that is not owned, so it cannot be equipped.
		if(SingletonMonoBehaviour<InvenMgr>.Instance.petlist[selected].lv == -1)
			return;
		
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SetCurrPet(selected);
		uis.ForEach(u => u.ActiveClicked(false));
		uis[selected].ActiveClicked(true);
		PetTotalMgrUI.Instance.Equip(selected);
	}

	void OnRelease()
    {
        if(selected == -1)
            return;

        selected = -1;
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        infoUI.Disable();
        uis.ForEach(u => u.ActiveClicked(false));
        PetTotalMgrUI.Instance.Equip(selected);
    }

    public void OnClicked(int index)
    {
        selected = index;
        SetCurrPet(selected);
		CheckEvolution ();
    }
}
