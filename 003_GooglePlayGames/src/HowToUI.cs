/*
 * Pages through the child HowToList panels one at a time with prev and next buttons, showing close
 * only on the last page; opening it also records the tutorial as complete in PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class HowToUI : MonoBehaviour {

    HowToList[] panels;

    public Button prev, next, close;

    int index;
    int max;

    void Awake() {
        panels = GetComponentsInChildren<HowToList>();
        // ActivePanel runs before max is set because it needs only panels and index, which starts
        // at 0, so at least one child panel must exist.
        ActivePanel();
        max = panels.Length;
        prev.onClick.AddListener( () => { OnPrev(); });
        prev.gameObject.SetActive(false);
        next.onClick.AddListener(() => { OnNext(); });
        PlayerPrefs.SetString("TUTO", "COMPLETE");
        PlayerPrefs.Save();
        close.onClick.AddListener(() => { OnClose(); });
        close.gameObject.SetActive(max <= 1);
        next.gameObject.SetActive(max > 1);
    }
    void OnClose() {
        gameObject.SetActive(false);
    }
    void OnPrev() {
        AudioMgr.Instance.OnButtonClicked();
        index--;
        if (index == 0) {
            prev.gameObject.SetActive(false);
        }
        next.gameObject.SetActive(true);
        close.gameObject.SetActive(false);
        ActivePanel();
    }
    void ActivePanel() {
        Array.ForEach(panels, p => { p.gameObject.SetActive(false); });
        panels[index].gameObject.SetActive(true);
    }
    void OnNext() {
        AudioMgr.Instance.OnButtonClicked();
        index++;
        // With 3 panels, reaching index 2 gives 3 >= 3, so next hides and close shows.
        bool b = index + 1 >= max;
        close.gameObject.SetActive(b);
        next.gameObject.SetActive(!b);
        prev.gameObject.SetActive(true);
        ActivePanel();
    }
}
