/*
 * Singleton hub for the draw UI. Set opens the payment panel with its prices and action. OnClicked
 * sends a result list with more than one entry to the multi-result view and any other list to the
 * single view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GetChaMgrUI : SingletonMonoBehaviour<GetChaMgrUI> {

	public GetChaUI getchaUI;

	public GetChaBtnGoldUI goldUI;

    public void OnClicked(ref List<GetChaInfo> list){
        if (list.Count > 1) {
            SingletonMonoBehaviour<UImgr>.Instance.ShowGetChaMulti(ref list, true);
        } else {
            SingletonMonoBehaviour<UImgr>.Instance.ShowGetCha(ref list, true);
        }
	}

	public void Set(string title,int _gold, int _dia, Action _func){
		goldUI.gameObject.SetActive (true);
		goldUI.Set (title, _gold, _dia, _func);
	}

}
