/*
 * Result panel for a legend boss fight. Awake wires the buttons and collects the StageRewardUI
 * children under parent. The caller then uses Set to show the score and grant rewards, and each
 * enable replays the reveal animation. Next loads the following boss stage and exit returns to the
 * main scene through the loading scene; both show an interstitial ad first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class LegendBossResultUI : MonoBehaviour
{
    public Button next, exit;
    public Text scoreStr;
    public GameObject[] aniObj;
    StageRewardUI[] rewardList;
    public Transform parent;
    void Awake()
    {
        next.onClick.AddListener(()=>  { OnNext(); });
        exit.onClick.AddListener(() => { OnMain(); });
        int stage = SingletonMonoBehaviour<GameOption>.Instance.stage;
        // Index of the next stage; when it reaches the boss list count, there is no further boss.
        stage++;
        List<CharScript> bosslist = Singleton<ScriptMgr>.Instance.bossScript;
        if (stage >= bosslist.Count)
        {
            next.gameObject.SetActive(false);
        }

        // Next is hidden here whatever the check above found.
        next.gameObject.SetActive(false);

        // Set uses indexes 0 and 1, so parent needs at least two StageRewardUI children for the
        // ticket case.
        rewardList = parent.GetComponentsInChildren<StageRewardUI>();
    }

    void OnNext()
    {
        SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();

        int stage = SingletonMonoBehaviour<GameOption>.Instance.stage;
        stage++;

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        SingletonMonoBehaviour<GameOption>.Instance.mode = GameModeType.BOSS;
        SingletonMonoBehaviour<GameOption>.Instance.SetStage(stage);

        SingletonMonoBehaviour<Main>.Instance.LoadingScene("boss");

    }
    void OnMain()
    {
        SingletonMonoBehaviour<AdmobInterstitialScript>.Instance.Show();

        SingletonMonoBehaviour<AudioMgr>.Instance.OnButtonClicked();
        // Pooled objects are released before leaving. SetLoad stores the target scene, then the
        // loading scene is loaded, the same pair of steps Main.LoadingScene uses.
        SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();
        SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
        SceneManager.LoadScene("loading");

    }

    /// <summary>
    /// StageRewardUI.Set adds rewards to the inventory, so each call to this method grants them
    /// again. The gold argument becomes the count of legendary stones.
    /// </summary>
    public void Set(string score,int gold)
    {
        scoreStr.text = score.ToString();

        System.Array.ForEach(rewardList, r => { r.gameObject.SetActive(false); });
        rewardList[0].gameObject.SetActive(true);
        rewardList[0].Set(RewardType.MATERIAL, gold, (int)MaterialType.LEGENDARY_STONE, 1);

        // The extra making-item reward is shown and granted only when Util.Rand(0.001f) returns
        // true.
        bool istiket = Util.Rand(0.001f);
        if(istiket)
        {
            rewardList[1].gameObject.SetActive(true);
            rewardList[1].Set(RewardType.MAKING_ITEM, 1, 4, 1);
        }
    }

    void OnEnable()
    {
        StartCoroutine("Animation");
    }

    /// <summary>
    /// Hides every object, then shows them one by one, half a second apart. With four objects, the
    /// last appears after 1.5 seconds. The coroutine is started by name, so a rename breaks it.
    /// </summary>
    IEnumerator Animation()
    {
        System.Array.ForEach(aniObj, a => { a.SetActive(false); });

        int index = 0;
        for (int i = 0; i < aniObj.Length; i++)
        {
            aniObj[index++].SetActive(true);

            yield return new WaitForSeconds(0.5f);
        }
    }
}
