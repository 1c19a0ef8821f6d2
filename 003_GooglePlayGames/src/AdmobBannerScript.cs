using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The banner at the bottom of the screen, shown until the ad removal purchase (DISABLE_BANNER).
/// </summary>
public class AdmobBannerScript : SingletonMonoBehaviour<AdmobBannerScript>
{
	private string adUnitId = "banner-ad-unit";
	private BannerView banner;

	void Awake()
	{
		DontDestroyOnLoad(this);
		if (!string.Equals("BUY", PlayerPrefs.GetString("DISABLE_BANNER")))
		{
			banner = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
			banner.LoadAd(new AdRequest.Builder().Build());
		}
	}

	public void Disable()
	{
		if (banner != null)
		{
			banner.Hide();
			banner.Destroy();
			banner = null;
		}
	}
}
