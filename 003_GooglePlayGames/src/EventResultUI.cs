/*
 * Shows the event-stage result when the panel is activated. It displays the material count from
 * the current in-game info, plays a fanfare and a confetti effect, and reveals the decoration
 * objects one at a time. The exit button shows an interstitial ad, plays the click sound and
 * releases pooled objects, then opens the loading scene with main recorded as the target.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EventResultUI : MonoBehaviour
{
    public Button exit;
    public Text countStr;

    public GameObject[] aniObj;

    void Awake()
    {
        exit.onClick.AddListener(() =>
        {
            OnMain();
        });
    }

    void OnMain()
    {
        SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();

        // Pooled objects are released before the scene changes, and "main" is recorded before the
        // loading scene opens.
        SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();

        SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
        SceneManager.LoadScene("loading");
    }

    void OnEnable()
    {
        IngameInfo info = SingletonMonoBehaviour<GameMgr>.Instance.GetIngameInfo();
        countStr.text = string.Format("x{0}", info.material);

        System.Array.ForEach(aniObj, (a) => a.SetActive(false));
        StartCoroutine("Animation");

        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("Fanfare");
        SingletonMonoBehaviour<EffectMgr>.Instance.Launch(EffDefine.ConfettiBlast);
    }

    /// <summary>
    /// With three objects, the last one turns on 1 s after the coroutine starts.
    /// </summary>
    IEnumerator Animation()
    {
        int index = 0;

        for (int i = 0; i < aniObj.Length; i++)
        {
            aniObj[index++].SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
