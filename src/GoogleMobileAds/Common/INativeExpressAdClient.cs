using System;
using GoogleMobileAds.Common;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for a native express ad view. There are two create overloads: one places
    /// the view by AdPosition, the other at x/y. Hide keeps the view for a later Show. Destroy
    /// frees its resources.
    /// </summary>
    public interface INativeExpressAdClient
    {
        // AdLoaded is called when a BannerAd has loaded successfully.
        event EventHandler<EventArgs> OnAdLoaded;

        // OnAdFailedToLoad is called when an ad request has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // OnAdOpening is called before the BannerAd is displayed full screen.
        event EventHandler<EventArgs> OnAdOpening;

        // OnAdClosed is called when a user is returned to the application
        // after an ad has finished.
        event EventHandler<EventArgs> OnAdClosed;

        // OnAdLeavingApplication is called when an ad has caused the user
        // to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpressAdView with the given size and position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Creates a NativeExpressAdView with the specified ad unit ID and ad size.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // LoadAd loads a NativeExpressAdView with the given request.
        void LoadAd(AdRequest request);

        // Shows the native express ad view.
        void ShowNativeExpressAdView();

        // Hides the native express ad view.
        void HideNativeExpressAdView();

        // Removes the native express view and frees the resources associated with the ad view.
        void DestroyNativeExpressAdView();
    }
}
