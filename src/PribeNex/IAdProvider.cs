using System;

namespace PribeNex
{
    /// <summary>
    /// An ad network: each Show answers its callback with whether the ad was watched.
    /// </summary>
    public interface IAdProvider
    {
        MT_AdProvider Provider();
        bool HasRewardedVdo();
        void ShowRewardedVideo(Action<bool> callback);
        bool HasInterstitial();
        void ShowInterstitial(Action<bool> callback);
    }
}
