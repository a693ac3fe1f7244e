using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Defines an interstitial client.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Create an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Requests an interstitial ad based on the specified criteria.
        void LoadAd(AdRequest request);

        // Returns if the interstitial has loaded.
        bool IsLoaded();

        // Show the interstitial ad on the screen.
        void ShowInterstitial();

        // Destroy the ad interstitial view.
        void DestroyInterstitial();
    }
}
