/*
 * Title screen controller. On Awake it initializes the language, loads language data for any
 * language other than Korean, then starts the update check. The button starts account login only
 * once until Reset is called.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class IntroUI : SingletonMonoBehaviour<IntroUI> {

	public Button btn;
	private bool isClicked;

	public NickAccountUI nickUI;

	public UpdateCheckUI updateCheckUI;

	private void Awake(){
		SingletonMonoBehaviour<LanguageMgr>.Instance.InitType ();
		LanguageType l = SingletonMonoBehaviour<LanguageMgr> .Instance.type;
		if (l != LanguageType.KOREAN) {
            Singleton<ScriptMgr>.Instance.LoadLanguage();
		}

		btn.onClick.AddListener (() => {
			OnClicked();
		});

		VersionCheck ();
	}

	private void OnClicked(){
		if (isClicked)
			return;
		isClicked = true;
		//	로그인 계정체킹
		SingletonMonoBehaviour<IdAccount>.Instance.Init ();
	}

	public void Reset(){
		isClicked = false;
	}

	public void SetNick(){
		nickUI.gameObject.SetActive (true);
	}

	//버전체킹
	private void VersionCheck(){
		// Setting isClicked blocks the start button while the version check runs; Reset must be
		// called before a click works.
		isClicked = true;
		updateCheckUI.Check ();
	}

}
