/*
 * Makes the Button on this object return to the main scene. It plays the click sound, releases
 * pooled objects, resets the game mode to NORMAL, sets main as the load target and opens the
 * loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ReturnMainSceneUI : MonoBehaviour {
	Button btn;

	void Awake()
	{
		btn = GetComponent<Button>();

		btn.onClick.AddListener(()=>{OnClicked();});
	}

	void OnClicked()
	{
		SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
		SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();
		SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.NORMAL;
		SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
		SceneManager.LoadScene("loading");
	}
}
