/*
 * Shows a Unity Ads video and routes its result to actions the caller supplies. OnShowAds stores a
 * success and a failure action. If the AD_SKIP preference is "BUY", it runs the success action at
 * once; otherwise it shows an ad, whose result reaches OnAdsShowResultCallBack. Finished runs the
 * success action; Skipped and Failed run the failure action and show a message.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAdsRewarded : SingletonMonoBehaviour<UnityAdsRewarded>
{
    private Action func;
    private Action failed;
    private ShowOptions _ShowOpt = new ShowOptions();

    private void Awake()
    {
        DontDestroyOnLoad(this);
        // The callback is wired once here, and every Show call reuses these same options.
        _ShowOpt.resultCallback = OnAdsShowResultCallBack;
    }

    private void OnAdsShowResultCallBack(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                if (func != null)
                    func();
                Debug.Log("UnityAds Finished");
                break;
            case ShowResult.Skipped:
                failed();
                UImgr.Instance.ShowEx("광고가 제대로 완료되지 않았습니다");
                Debug.Log("UnityAds Skipped");
                break;
            case ShowResult.Failed:
                failed();
                UImgr.Instance.ShowEx("광고가 제대로 완료되지 않았습니다");
                Debug.Log("UnityAds Failed");
                break;
        }
    }

    public void OnShowAds(Action _func, Action _failed)
    {
        func = _func;
        failed = _failed;

        string adskip = PlayerPrefs.GetString("AD_SKIP");

        if (string.Equals("BUY", adskip))
        {
            if (func != null)
                func();
        }
        else
        {
            Advertisement.Show(null, _ShowOpt);
        }
    }
}
