using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace PribeNex
{
    /// <summary>
    /// Rewarded videos and interstitials from Unity Ads; an ad counts as watched when it finishes.
    /// </summary>
    public class UnityAdsProvider : MonoBehaviour, IAdProvider
    {
        public string rewardedVideoPlacement = "rewardedVideo";
        public string interstitialPlacement = "video";

        public MT_AdProvider Provider()
        {
            return MT_AdProvider.UnityAds;
        }

        public bool HasRewardedVdo()
        {
            return Advertisement.IsReady(rewardedVideoPlacement);
        }

        public void ShowRewardedVideo(Action<bool> callback)
        {
            Show(rewardedVideoPlacement, callback);
        }

        public bool HasInterstitial()
        {
            return Advertisement.IsReady(interstitialPlacement);
        }

        public void ShowInterstitial(Action<bool> callback)
        {
            Show(interstitialPlacement, callback);
        }

        void Show(string placement, Action<bool> callback)
        {
            Advertisement.Show(placement, new ShowOptions { resultCallback = result => callback(result == ShowResult.Finished) });
        }
    }
}
