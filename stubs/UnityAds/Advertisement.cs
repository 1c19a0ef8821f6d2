// Stand-in for Unity Ads (not the SDK itself): Show plays a test ad to the end and reports
// Finished to the caller's result callback. Nothing is drawn.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("[UnityAds] test ad shown to the end");
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
