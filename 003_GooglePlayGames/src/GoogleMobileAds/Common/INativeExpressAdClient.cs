/*
 * Platform-neutral contract for a native express ad view. It declares creation of the view for an
 * ad unit and size, loading with an AdRequest, showing, hiding and destroying. It also raises the
 * same five load and display events as the interstitial client.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded;
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening;
        event EventHandler<EventArgs> OnAdClosed;
        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateNativeExpressAdView(String adUnitId,
                                 AdSize adSize,
                                 AdPosition position);

        /// <summary>
        /// Overload that places the view at x and y coordinates instead of a predefined AdPosition;
        /// both overloads take the same ad unit id and AdSize.
        /// </summary>
        void CreateNativeExpressAdView(String adUnitId,
                                 AdSize adSize,
                                 int x,
                                 int y);

        void LoadAd(AdRequest request);

        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
