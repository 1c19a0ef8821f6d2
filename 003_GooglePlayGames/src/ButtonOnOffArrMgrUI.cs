using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tab row of the bag, one button per ItemParts value: a tab lights its on image and opens the bag
/// on that part; tapping the lit tab again closes it.
/// </summary>
public class ButtonOnOffArrMgrUI : MonoBehaviour
{
    public Button[] btns = new Button[5];
    public GameObject[] onImages = new GameObject[5];
    private int curr = -1;

    void Awake()
    {
        for (int i = 0; i < btns.Length; i++)
        {
            int index = i;
            btns[i].onClick.AddListener(() =>
            {
                OnClicked(index);
            });
        }
    }

    void OnClicked(int index)
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        if (curr == index)
        {
            DeActive();
            return;
        }
        curr = index;
        for (int i = 0; i < onImages.Length; i++)
        {
            onImages[i].SetActive(i == index);
        }
        InvenMgrUI ui = SingletonMonoBehaviour<InvenMgrUI>.Instance;
        ui.gameObject.SetActive(true);
        ui.Set(index);
    }

    /// <summary>
    /// Unlights every tab and closes the bag. The bag calls this from its own OnDisable too.
    /// </summary>
    public void DeActive()
    {
        curr = -1;
        Array.ForEach(onImages, o => o.SetActive(false));
        SingletonMonoBehaviour<InvenMgrUI>.Instance.gameObject.SetActive(false);
    }
}
