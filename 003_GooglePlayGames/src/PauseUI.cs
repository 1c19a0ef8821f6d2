/*
 * Pause menu that freezes game time while it is active. Resume restores normal speed and hides the
 * menu. Exit restores speed, ends the match if isIngame, then fades out, releases pooled objects
 * and loads the loading scene with "main" as its target.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;
public partial class PauseUI : MonoBehaviour
{
    public Button resume;
    public Button exit;

    public bool isIngame = true;

    void Awake()
    {
        resume.onClick.AddListener(() => { OnResume(); });
        exit.onClick.AddListener(() => { OnExit(); });
    }
    void OnEnable()
    {
        // Setting timeScale to 0 stops scaled time for as long as the menu is open.
        Time.timeScale = 0f;
    }
    void OnResume()
    {
        Time.timeScale = 1f;
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
  
        gameObject.SetActive(false);
    }
    void OnExit()
    {
        // Time is restored before leaving, so the next scene does not start frozen.
        Time.timeScale = 1f;
        GameEnd("main");

    }
    void OnLoad(string load)
    {
        // The target scene name is stored in GameOption before the loading scene is loaded, so the
        // loading scene can read which scene comes next.
        SingletonMonoBehaviour<GameOption>.Instance.SetLoad(load);
        SceneManager.LoadScene("loading");
    }
    void GameEnd(string load)
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        // Set isIngame to false where there is no GameMgr match to end.
        if(isIngame)
        {
            SingletonMonoBehaviour<GameMgr>.Instance.GameEnd();
        }
        // Pooled objects are released and the scene load starts only in the fade-out callback,
        // after the fade finishes.
        SingletonMonoBehaviour<UImgr>.Instance.FadeOut(() => { SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();   OnLoad(load); });
    }

}
