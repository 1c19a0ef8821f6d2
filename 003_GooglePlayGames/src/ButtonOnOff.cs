/*
 * Click handlers that play the button sound and then switch objects. An object listed in both
 * targets and deTargets ends up off, because deTargets are handled last.
 */
using UnityEngine;
using System;

public class ButtonOnOff : MonoBehaviour {
    public GameObject[] targets;
    public GameObject[] deTargets;


    public void ActiveTarget() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        Array.ForEach(targets, t => {
            t.SetActive(!t.activeSelf);
        });
    }

    public void ActiveAndDeActiveTarget() {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        Array.ForEach(targets, t => {
            t.SetActive(true);
        });
        Array.ForEach(deTargets, t => {
            t.SetActive(false);
        });
    }
}
