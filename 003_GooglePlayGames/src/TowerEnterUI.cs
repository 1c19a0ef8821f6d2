/*
 * Plays the door sound and fades in; two seconds after the fade ends, it fades out and loads the
 * loading scene with towerselect set as the next target.
 */
using UnityEngine;

public class TowerEnterUI : MonoBehaviour
{
    public SceneFadeInOut fade;
    public SceneFadeInOut fade2;

    void Start()
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("door");
        fade.FadeIn(() => OpenDoor(), 0f);
    }

    void OpenDoor()
    {
        Invoke("OnLoad", 2f);
    }

    public void OnLoad()
    {
        fade2.FadeOut(() => 
        {
            SingletonMonoBehaviour<GameOption>.Instance.SetLoad("towerselect");
            UnityEngine.SceneManagement.SceneManager.LoadScene("loading");
        }, true, 0f);
    }
}
