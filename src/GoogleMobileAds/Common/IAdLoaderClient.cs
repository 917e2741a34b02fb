using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Client interface for Google Mobile Ads AdLoader.
    public interface IAdLoaderClient
    {
        // OnCustomNativeTemplateAdLoaded is called when the custom template native
        // ad has loaded successfully. 
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // OnAdFailedToLoad is called when an ad request has failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // LoadAd initiate a new ad request that will load a native ad.
        void LoadAd(AdRequest request);
    }
}
