using System;
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Full-screen ads between screens. None is shown after the ad removal purchase (DISABLE_ADMOB).
/// A new ad is loaded each time one closes.
/// </summary>
public class AdmobInterstitialScript : SingletonMonoBehaviour<AdmobInterstitialScript>
{
	private string adUnitId = "interstitial-ad-unit";
	private InterstitialAd interstitial;

	void Awake()
	{
		DontDestroyOnLoad(this);
		RequestAd();
	}

	void RequestAd()
	{
		if (interstitial != null)
			interstitial.Destroy();
		interstitial = new InterstitialAd(adUnitId);
		interstitial.OnAdClosed += HandleClosed;
		interstitial.LoadAd(new AdRequest.Builder().Build());
	}

	void HandleClosed(object sender, EventArgs args)
	{
		RequestAd();
	}

	public void Show()
	{
		if (string.Equals("BUY", PlayerPrefs.GetString("DISABLE_ADMOB")))
			return;

		if (interstitial.IsLoaded())
			interstitial.Show();
		else
			RequestAd();
	}
}
