using UnityEngine;
using GoogleMobileAds.Api;

public class LoadGoogleAdd : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // A bottom banner is requested once at start; the BannerView is held only in this local.
        BannerView banner = new BannerView("YOUR_AD_UNIT_ID", AdSize.Banner, AdPosition.Bottom);
        AdRequest req = new AdRequest.Builder().Build();
        banner.LoadAd(req);
	}

    // Update is called once per frame
    void Update () {
	
	}
}
