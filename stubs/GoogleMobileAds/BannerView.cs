// Stand-in for the Google Mobile Ads plug-in's BannerView, AdSize and AdRequest: no ad service is contacted;
// the banner client only writes one line saying that a banner was requested and where.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public readonly int Width, Height;
        public AdSize(int width, int height) { Width = width; Height = height; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly IGoogleMobileAdsBannerClient client = new LoggingBannerClient();

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            client.CreateBannerView(adUnitId, adSize, position);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }
    }
}

namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal class LoggingBannerClient : IGoogleMobileAdsBannerClient
    {
        string unit;
        AdSize size;
        AdPosition position;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log($"Ad stand-in: a {size.Width}x{size.Height} banner for {unit} requested at the {position} (nothing shown)");
        }

        public void ShowBannerView() { }
        public void HideBannerView() { }
        public void DestroyBannerView() { }
    }
}
