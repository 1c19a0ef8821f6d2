using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Rewarded video ads. OnShowAds shows one and runs the reward action once it was watched to the
/// end, or the failed action when it was closed early or none was loaded. After the ad removal
/// package (AD_SKIP), the reward comes without an ad, as in UnityAdsRewarded.
/// </summary>
public class AdmobRewardScript : SingletonMonoBehaviour<AdmobRewardScript>
{
	private string adUnitId = "rewarded-ad-unit";
	private RewardBasedVideoAd rewardAd;
	private Action func;
	private Action failed;
	private bool rewarded;

	void Awake()
	{
		DontDestroyOnLoad(this);
		rewardAd = RewardBasedVideoAd.Instance;
		rewardAd.OnAdRewarded += HandleRewarded;
		rewardAd.OnAdClosed += HandleClosed;
		RequestAd();
	}

	void OnDestroy()
	{
		rewardAd.OnAdRewarded -= HandleRewarded;
		rewardAd.OnAdClosed -= HandleClosed;
	}

	void RequestAd()
	{
		rewardAd.LoadAd(new AdRequest.Builder().Build(), adUnitId);
	}

	public void OnShowAds(Action _func, Action _failed = null)
	{
		func = _func;
		failed = _failed;

		if (string.Equals("BUY", PlayerPrefs.GetString("AD_SKIP")))
		{
			if (func != null)
				func();
			return;
		}

		if (rewardAd.IsLoaded())
		{
			rewarded = false;
			rewardAd.Show();
		}
		else
		{
			RequestAd();
			if (failed != null)
				failed();
		}
	}

	void HandleRewarded(object sender, Reward reward)
	{
		rewarded = true;
	}

	void HandleClosed(object sender, EventArgs args)
	{
		Action done = rewarded ? func : failed;
		func = null;
		failed = null;
		RequestAd();
		if (done != null)
			done();
	}
}
