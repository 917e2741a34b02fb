using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client interface for global Mobile Ads setup. Initialize takes the AdMob app id, not an ad
    /// unit id.
    /// </summary>
    public interface IMobileAdsClient
    {
        // The Google AdMob app ID.
        void Initialize(string appId);
    }
}
