using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines a banner client.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Create an Adbanner view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Requests an ad based on the specified criteria.
        void LoadAd(AdRequest request);

        // Show the ad banner on the screen.
        void ShowBannerView();

        // Hide the ad banner from the screen.
        void HideBannerView();

        // Destroy the ad banner view.
        void DestroyBannerView();
    }
}
