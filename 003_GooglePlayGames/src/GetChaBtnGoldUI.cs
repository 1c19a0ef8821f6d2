/*
 * Confirmation panel that buys a draw with gold or with diamonds. Set stores both prices and the
 * action to run. Each button charges its own currency through Util.UseGoldRewardType, then runs
 * that action and hides the panel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GetChaBtnGoldUI : MonoBehaviour {

	public Text titleStr, goldStr, diaStr; 

	public Button goldbtn, diabtn;
	private int gold, dia;
	private Action func;

	private void Awake(){
		goldbtn.onClick.AddListener (() => {
			OnGold();
		});
		diabtn.onClick.AddListener (() => {
			OnDia();
		});
	}

	public void Set(string title, int _gold, int _dia, Action _func){
		func = _func;
		titleStr.text = title;
		gold = _gold;
		dia = _dia;
		goldStr.text = gold.ToString ();
		diaStr.text = dia.ToString ();
	}

	private void OnGold(){
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        // If the payment fails, the stored action is skipped and the panel stays open.
        if (!Util.UseGoldRewardType (gold, RewardType.GOLD))
			return;
		func ();
		gameObject.SetActive (false);
	}

	private void OnDia(){
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        if (!Util.UseGoldRewardType (dia, RewardType.DIA))
			return;
		func ();
		gameObject.SetActive (false);
	}

}
