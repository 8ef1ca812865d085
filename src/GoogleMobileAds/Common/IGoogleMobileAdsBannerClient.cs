namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    // Interface for GoogleMobileAds Banner client.
    internal interface IGoogleMobileAdsBannerClient
    {
        // Creates a banner view with the specified position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows a BannerView.
        void ShowBannerView();

        // Hides a BannerView.
        void HideBannerView();

        // Destroys a BannerView.
        void DestroyBannerView();
    }
}
