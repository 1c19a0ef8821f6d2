/*
 * Level gates for menu buttons. Each MainLvLockUI compares its locklv with the player level,
 * darkens itself and optionally shows a close image while locked, and opens its panel when clicked
 * once unlocked. MainLvLockMgrUI re-runs UnLock on every gate in its list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MainLvLockMgrUI : MonoBehaviour
{
    public MainLvLockUI[] list;
    private static Action<MainLvLockUI> ads;

    public void CheckUnLock()
    {
        Array.ForEach(list, l =>
        {
            l.UnLock();
        });
    }
}

public class MainLvLockUI : MonoBehaviour {

	private Image image;
	private Button btn;
	public int locklv;
	public GameObject panel;
	private bool isLock;
	public Text lockStr;                    // 특정 레벨에 오픈.
	public bool isDisable = false;
	public Image closeimage;
	public bool isCloseImage;

    void Start()
    {
        image = GetComponent<Image>();
		btn = GetComponent<Button> ();
		
		btn.onClick.AddListener (() => {
			OnClicked();
		});
		int lv = Singleton<LvMgr>.Instance.lv;
		// A gate stays locked while locklv exceeds the level: locklv 10 is locked at level 9 and
		// open at level 10.
		isLock = locklv > lv;
		if (isLock) {
			image.color = new Color (0.2f, 0.2f, 0.2f, 1f);
		}
		if (lockStr != null) {
			string s = string.Format (SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("{0}레벨에 오픈"), locklv);
			lockStr.text = s;
		}
		// Once unlocked, an isDisable gate replaces itself with its panel; the panel must be
		// assigned here, while OnClicked null-checks it.
		if (isDisable && !isLock) {
			gameObject.SetActive (false);
			panel.SetActive (true);
		}
		if (isCloseImage) {
			closeimage.enabled = isLock;
		}
    }

	private void OnClicked(){
		if (isLock) {
			string s = string.Format (SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("{0}레벨에 오픈"), locklv);

			SingletonMonoBehaviour<UImgr>.Instance.ShowEx (s);
		} else {
            if (panel != null)
            {
                panel.SetActive(true);
            }
		}
	}

	public void UnLock(){
		int lv = Singleton<LvMgr>.Instance.lv;
		isLock = locklv > lv;

		// UnLock only restores the white color and never darkens again, so the gate does not
		// re-lock visually.
		if (!isLock) {
			image = GetComponent<Image> ();
			image.color = Color.white;
		}
		if (isDisable && !isLock) {
			gameObject.SetActive (false);
			panel.SetActive (true);
		}
		if (isCloseImage) {
			closeimage.enabled = isLock;
		}
	}

}
