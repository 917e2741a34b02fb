using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    // A type of the native ad.
    public enum NativeAdType
    {
        // Custom native template ad.
        CustomTemplate = 0,
    };
}
