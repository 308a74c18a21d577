// Stand-ins for the ad services: Unity Ads (UnityEngine.Advertisements), whose videos are ready and
// reported watched, and the AdMob banner (GoogleMobileAds.Api), which prints what the banner does.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>The stand-in's own state: videos are ready unless a test says otherwise.</summary>
        public static bool videosReady = true;

        public static bool IsReady(string placementId) => videosReady;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("ad: " + placementId + " watched");
            showOptions.resultCallback(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public static class MobileAds
    {
        public static void Initialize(string appId) => Debug.Log("admob: initialized " + appId);
    }

    public class BannerView
    {
        readonly string _adUnitId;
        readonly AdPosition _position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            _adUnitId = adUnitId;
            _position = position;
        }

        public void LoadAd(AdRequest request) => Debug.Log($"banner: shown at the {_position.ToString().ToLower()} ({_adUnitId})");
        public void Hide() => Debug.Log("banner: hidden");
        public void Destroy() => Debug.Log("banner: destroyed");
    }
}
