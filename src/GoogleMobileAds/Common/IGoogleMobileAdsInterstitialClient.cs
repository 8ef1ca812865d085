namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;


    // Interface for GoogleMobileAds Interstitial client.
    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Creates an interstitial ad.
        void CreateInterstitialAd(string adUnitId);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Returns true if an interstitial ad is loaded successfully, returns false otherwise.
        bool IsLoaded();

        // Displays an interstitial ad if avalible.
        void ShowInterstitial();

        // Destroys an interstitial ad.
        void DestroyInterstitial();
    }
}
