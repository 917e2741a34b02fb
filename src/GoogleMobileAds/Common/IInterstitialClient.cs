using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for an interstitial ad. IsLoaded turns false once the ad has been shown, so
    /// check it before each ShowInterstitial. Loading while an ad is loaded but not yet shown can
    /// raise OnAdFailedToLoad.
    /// </summary>
    public interface IInterstitialClient
    {
        // OnAdLoaded is called when an ad is successfully received.
        event EventHandler<EventArgs> OnAdLoaded;

        // OnAdFailedToLoad is called when an ad request fails.
        // Failures can happen when the ad fails to load and possibly because the
        // InterstitialAd is already showing an ad or an ad has already been loaded
        // and not yet shown.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // OnAdOpening is called when the ad is displayed full screen.
        event EventHandler<EventArgs> OnAdOpening;

        // OnAdClosed is called when the user exits the full screen ad.
        event EventHandler<EventArgs> OnAdClosed;

        // OnAdLeavingApplication is called when the user has clicked an ad
        // that launches out of the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Create a InterstitialAd client.
        void CreateInterstitialAd(string adUnitId);

        // Load a new InterstitialAd with the given ad request.
        void LoadAd(AdRequest request);

        // Returns true if the InterstitialAd has loaded and hasn't been shown.
        bool IsLoaded();

        // Show the loaded InterstitialAd
        void ShowInterstitial();

        // Destroys the InterstitialAd.
        void DestroyInterstitial();
    }
}
