using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Boss clear screen. Set runs before the panel opens: it grants the boss's diamond reward (the
/// amount BossUI shows) and marks the boss cleared, which unlocks the next boss in BossUI.
/// </summary>
public class BossResultUI : MonoBehaviour
{
    public Button exit;
    public Text diaStr;
    public GameObject[] aniObj;

    void Awake()
    {
        exit.onClick.AddListener(() =>
        {
            OnMain();
        });
    }

    public void Set(int gold)
    {
        Util.GetReward(gold, RewardType.DIA);
        diaStr.text = string.Format("x{0}", gold);

        int stage = SingletonMonoBehaviour<GameOption>.Instance.stage;
        PlayerPrefs.SetString("BOSS_CLEAR" + stage, "CLEAR");
        PlayerPrefs.Save();
    }

    void OnEnable()
    {
        System.Array.ForEach(aniObj, (a) => a.SetActive(false));
        StartCoroutine("Animation");

        SingletonMonoBehaviour<AudioMgr>.Instance.EffectPlay("Victory");
    }

    void OnMain()
    {
        SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();

        SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();

        SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
        SceneManager.LoadScene("loading");
    }

    /// <summary>
    /// Shows one object every 0.5 seconds, the first at once.
    /// </summary>
    IEnumerator Animation()
    {
        for (int i = 0; i < aniObj.Length; i++)
        {
            aniObj[i].SetActive(true);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
