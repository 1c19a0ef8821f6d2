/*
 * Shows the dragon-stage result each time this panel is activated. It scales the stored score by a
 * per-stage multiplier, shows the current and best scores, and writes the next dragon-stage time
 * and a play count to PlayerPrefs. It then reports an achievement and a leaderboard score, and
 * reveals the decoration objects one by one. The exit button shows an interstitial ad, releases
 * pooled objects and goes back to main through the loading scene.
 */
using UnityEngine;
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DragonResultUI : MonoBehaviour
{
    public Button exit;
    public Text bestStr;
    public Text currStr;
    public Text lvStr;

    public DragonGetChaItemUI[] items;
    public GameObject[] aniObj;

    /// <summary>
    /// Read only in OnEnable, so Set must run before the panel is enabled to affect that pass.
    /// </summary>
    bool isClear = false;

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

        SingletonMonoBehaviour<ObjectPoolMgr>.Instance.ReleaseAll();

        SingletonMonoBehaviour<GameOption>.Instance.SetLoad("main");
        SceneManager.LoadScene("loading");
    }

    public void Set(bool _isClear)
    {
        isClear = _isClear;
    }

    void OnEnable()
    {
        int score = SingletonMonoBehaviour<GameOption>.Instance.dragonScore;
        int level = SingletonMonoBehaviour<GameOption>.Instance.stage;

        float s = 1;
        // Stage 1 multiplies by 1.5 and stage 2 by 2; any other stage keeps s = 1, so the label
        // reads x1.0. Example: a score of 101 on stage 1 gives 151.5, which Convert.ToInt32 rounds
        // to 152.
        switch (level)
        {
            case 1:
                s = 1.5f;
                score = Convert.ToInt32(score * s);
                break;
            case 2:
                s = 2f;
                score = Convert.ToInt32(score * s);
                break;
        }

        lvStr.text = string.Format("x{0}{1}", s.ToString("N1"), SingletonMonoBehaviour<LanguageMgr>.Instance.GetLanguage("배"));

        // The best score arrives through the callback, so bestStr can be filled after currStr.
        SingletonMonoBehaviour<UpdateDragonDB>.Instance.RefreshDragonAccumScore(score, (bestScore) =>
        {
            bestStr.text = bestScore.ToString();
        });

        currStr.text = score.ToString();

        level = level + 1;
        if (level >= 2 && !isClear) level--;

        System.Array.ForEach(items, (item) => item.gameObject.SetActive(false));

        // Saves, as a local-format date string, the time when the dragon stage opens again.
        DateTime time = DateTime.Now.AddMinutes(Define.STAGE_DRAGON_TERM);
        PlayerPrefs.SetString("DRAGON_TIME", time.ToString());
        PlayerPrefs.Save();

        //업적 달성
        Social.ReportProgress("ACHIEVEMENT_ID_PLACEHOLDER", 100.0f, (bool success) => {
        });

        // Counts every activation of this panel and reports that count as the leaderboard score.
        int playCount = PlayerPrefs.GetInt("LEADERBOARD_DRAGON");
        playCount = playCount + 1;
        PlayerPrefs.SetInt("LEADERBOARD_DRAGON", playCount);
        PlayerPrefs.Save();
        Social.ReportScore(playCount, "LEADERBOARD_ID_PLACEHOLDER", (bool success) =>
        {
        });

        System.Array.ForEach(aniObj, (a) => a.SetActive(false));
        StartCoroutine("Animation");
    }


    /// <summary>
    /// index always equals i, so each object turns on 0.5 s after the one before it.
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
