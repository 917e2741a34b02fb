// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api), an ad service that is not rebuilt:
// the types that the plugin's client interfaces name, empty, as nothing here calls the ad clients.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdSize
    {
    }

    public class AdPosition
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
