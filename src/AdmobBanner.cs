using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobBanner : MSingleton<AdmobBanner> {

    private BannerView bannerView;

    public bool isTestMode = true;

    void Start() {

        if (isTestMode) {
            Debug.LogError("AdMobManager: Test mode Enabled!");
        }

        if (GameManager.IS_PRO == 1) {
            return;
        }

        Invoke("Initialize", 1f);

    }

    private void Initialize() {
        string appId = "unexpected_platform";

        #if UNITY_ANDROID

        appId = "YOUR_ADMOB_ANDROID_APP_ID";

        #endif

        #if UNITY_IOS

        appId = "YOUR_ADMOB_IOS_APP_ID"; 
        #endif

        MobileAds.Initialize(appId);

        RequestBanner();
    }

    private void RequestBanner() {

        string adUnitId = GetBannerUnitID();

        // Create a 320x50 banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();

        // Load the banner with the request.
        bannerView.LoadAd(request);
    }

    public void DisableCurrentBanner() {

        if (bannerView != null) {
            bannerView.Hide();
        }

        if (bannerView != null) {
            bannerView.Destroy();
        }
    }

    public string GetBannerUnitID() {

        string adID = "unexpected_platform";

        if (isTestMode) {

            #if UNITY_ANDROID
            adID = "ca-app-pub-3940256099942544/6300978111";
            #elif UNITY_IPHONE
            adID = "ca-app-pub-3940256099942544/2934735716";
            #else
            adID = "unexpected_platform";
            #endif

        } else {
            #if UNITY_ANDROID
            adID = "YOUR_ADMOB_ANDROID_BANNER_UNIT_ID";
            #elif UNITY_IPHONE
            adID = "YOUR_ADMOB_IOS_BANNER_UNIT_ID";
            #else
            adID = "unexpected_platform";
            #endif

        }
        
        return adID;
    }

}
