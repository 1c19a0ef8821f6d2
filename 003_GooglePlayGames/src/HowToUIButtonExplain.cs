/*
 * Pages through the HowToList pages under this object with prev and next buttons, showing one page
 * at a time. Game time is paused while the object is enabled. Stepping past the last page disables
 * the object, and OnDisable then restores the time scale and saves "COMPLETE" under the
 * PlayerPrefs key in str.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class HowToUIButtonExplain : MonoBehaviour
{
    HowToList[] panels;
    public Button prev;
    public Button next;

    int currIndex = 0;
    int maxIndex = 0;

    void Start()
    {
        // Without includeInactive only active children are found, so the pages must start active,
        // and their order follows the hierarchy.
        panels = GetComponentsInChildren<HowToList>();
        ActivePanel();
        maxIndex = panels.Length;
        prev.onClick.AddListener(() =>
        {
            OnPrev();
        });

        prev.gameObject.SetActive(false);

        next.onClick.AddListener(() =>
        {
            OnNext();
        });
    }

    void OnEnable()
    {
        // Pausing sets timeScale to 0 at each opening, so anything run on scaled time stops until
        // OnDisable restores it.
        Time.timeScale = 0f;
    }

    void OnPrev()
    {
        AudioMgr.Instance.OnButtonClicked();
        currIndex--;
        if (currIndex == 0)
        {
            prev.gameObject.SetActive(false);
        }

        next.gameObject.SetActive(true);

        ActivePanel();
    }


    void ActivePanel()
    {
        Array.ForEach(panels, (p) => p.gameObject.SetActive(false));
        panels[currIndex].gameObject.SetActive(true);
    }

    void OnNext()
    {
        AudioMgr.Instance.OnButtonClicked();
        currIndex++;

        // With 3 pages, reaching index 3 closes the pager, and disabling it runs OnDisable.
        if (currIndex >= maxIndex)
        {
            this.gameObject.SetActive(false);
            return;
        }

        prev.gameObject.SetActive(true);

        ActivePanel();
    }
    public string str;
    void OnDisable()
    {
        Time.timeScale = 1f;
        PlayerPrefs.SetString(str, "COMPLETE");
        PlayerPrefs.Save();
    }
}
