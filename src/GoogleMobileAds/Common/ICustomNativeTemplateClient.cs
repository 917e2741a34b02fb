using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // Client interface for custom native templates.
    public interface ICustomNativeTemplateClient
    {
        // Gets the underlying template id associated with the native ad.
        string GetTemplateId();

        // Gets an image asset.
		byte[] GetImageByteArray(string key);

        // Gets a list of the available asset names.
        List<string> GetAvailableAssetNames();

        // Gets a string asset as string.
        string GetText(string key);

        // Called when a click is recorded for an asset.
        void PerformClick(string assetName);

        // Indicates to the Mobile Ads SDK that the native ad is visible.
        // This should be called as soon as the ad view appears.
        void RecordImpression();
    }
}
