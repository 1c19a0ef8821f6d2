/*
 * Shop button for a draw of one item part. It shows a localized label and the diamond price. On
 * click it checks that the inventory has room for count items, then asks GetChaMgrUI to open the
 * payment panel with a deferred action. Once payment succeeds, that action builds count draw
 * entries, shows the draw result and adds count to the matching quest.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetChaBtnUI : MonoBehaviour {

	public ItemParts parts;
	public Text nameStr, diaStr;
	public int dia, gold, count;

	public Button btn;

	private void Awake(){
        btn =  GetComponent<Button> ();
		btn.onClick.AddListener (() => {
			OnClicked();
		});
		ChangeLanguage ();
		diaStr.text = dia.ToString ();

		// Subscribed so the label follows later language changes; OnDestroy unsubscribes.
		LanguageMgr.OnChangeLanguage += ChangeLanguage;
	}

	private void ChangeLanguage(){
		string n = Util.GetItemName (parts);
		// The label joins the item name, a localized word, then count and a localized suffix with
		// no space between them, so count 10 puts "10" directly before the suffix.
		string s = string.Format ("{0} {1} {2}{3}", n, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage ("뽑기"), count, SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage ("회"));
		nameStr.text = s;
	}

	private void OnClicked(){
        if (!SingletonMonoBehaviour<InvenMgr>.Instance.IsValidInven(count, parts))
        {
            SingletonMonoBehaviour<UImgr>.Instance.ShowEx(SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("가방이 꽉 찼습니다"));
            return;
        }
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked ();
		Action func = delegate() {
			List<GetChaInfo> lists = new List<GetChaInfo> ();
			for (int i = 0; i < count; i++) {
				GetChaInfo info = new GetChaInfo ();
				info.parts = parts;
				// Each entry caps its rating at RATING_6; its minimum comes from the GetChaInfo
				// constructor.
				info.maxRating = ItemRating.RATING_6;
				lists.Add (info);
			}
			SingletonMonoBehaviour<GetChaMgrUI>.Instance.OnClicked (ref lists);
			// Each item drawn counts for the part's draw quest; necklaces and rings are accessories.
			Singleton<QuestMgr>.Instance.Add (parts < ItemParts.NECK ? (QuestType)parts : QuestType.ACCESSORIES_GETCHA, count);
		};
		SingletonMonoBehaviour<GetChaMgrUI>.Instance.Set (nameStr.text, gold, dia, func);
	}

	void OnDestroy() {
		LanguageMgr.OnChangeLanguage -= ChangeLanguage;
	}

}
