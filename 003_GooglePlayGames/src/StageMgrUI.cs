/*
 * Stage list screen. Clicking a group sets the title, background and a pooled set of stage
 * buttons, then opens the panel. Stage buttons report back through Selected, which forwards to the
 * stage entry popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageMgrUI : SingletonMonoBehaviour<StageMgrUI> {
    public Transform parent;
	public GameObject panel;
	public Image bgimage;
	List<StageUI> uis = new List<StageUI>();
	public Text nameStr;
	StageSelectScript script;

	void Awake () {
		Singleton<ScriptMgr>.Instance.LoadStage();
	}

	void ChangeLanguage () {
		// script must be set first, so this runs only from OnClicked and is not subscribed to
		// language changes.
		nameStr.text = SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage(script.name);
	}

	public void Selected(bool isValid) {
        SingletonMonoBehaviour<UImgr>.Instance.ShowStageEnter(isValid);
    }

	public void OnClicked (int index) {
		script = Singleton<ScriptMgr>.Instance.StageSelectScript[index];
		ChangeLanguage();
		bgimage.sprite = Singleton<ScriptMgr>.Instance.GetSprite(script.image, SpritesType.SPRITES);

		Set(index, Singleton<ScriptMgr>.Instance.GetStageScript(index));
		panel.SetActive(true);
	}

	public void Set (int select, List<StageScript> list) {
		// Buttons are pooled: a group of 5 creates five buttons, and a later group of 3 reuses the
		// first three and leaves two hidden.
		uis.ForEach(l => l.gameObject.SetActive(false));
		for (int i = 0; i < list.Count; i++) {
			StageScript script = list[i];
			if (uis.Count <= i) {
				var obj = SingletonMonoBehaviour<Resource>.Instance.Instantiate("UI/StageBtn");
				obj.transform.SetParent(parent, false);
				StageUI ui = obj.GetComponent<StageUI>();
				ui.Init(select, i);
				uis.Add(ui);
			}
			else {
				uis[i].gameObject.SetActive(true);
				uis[i].Init(select, i);
			}
		}
	}
}
