/*
 * Picks which ad provider serves rewarded videos and interstitials, and decides how often
 * interstitials appear. Awake collects the provider components; the show methods then try
 * providers in inspector order and fall back to calling the callback with false. Interstitial
 * pacing keeps two run counters in PlayerPrefs across sessions. While an interstitial plays, a
 * waiting popup is shown, and its close action is stored until the ad callback or the next attempt
 * runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

namespace PribeNex
{
    public class AdsManager : MSingleton<AdsManager>
    {
        public List<GameObject> rawProviders = new List<GameObject>();

        private readonly List<IAdProvider> _providersInterstitial = new List<IAdProvider>();
        private readonly List<IAdProvider> _providersRewardedVdo = new List<IAdProvider>();

        private Action _destroyWaitingScreen;


        public override void Awake()
        {
            base.Awake();
            // Each provider is added to both lists in the same order, so that order decides which
            // provider is tried first.
            rawProviders.ForEach(o =>
            {
                var provider = o.GetComponent<IAdProvider>();
                _providersRewardedVdo.Add(provider);
                _providersInterstitial.Add(provider);
            });
        }

        //rewarded
        public bool HasRewardedVideo(MT_AdProvider provider)
        {
            // SingleOrDefault throws if two providers report the same provider value, and returns
            // null when none does.
            var adProvider = _providersRewardedVdo.SingleOrDefault(o => o.Provider() == provider);
            if (adProvider == null)
                return false;

            return adProvider.HasRewardedVdo();
        }

        public bool HasRewardedVideo()
        {
            return _providersRewardedVdo.Any(provider => provider.HasRewardedVdo() == true);
        }

        public void ShowRewardedVideo(Action<bool> callback, MT_AdProvider provider)
        {

            // Stops any coroutine started on this component under that name before showing the ad.
            StopCoroutine("RewardedVideoCooldown");
            var adProvider = _providersRewardedVdo.SingleOrDefault(o => o.Provider() == provider);
            
            if (adProvider != null && adProvider.HasRewardedVdo())
                adProvider.ShowRewardedVideo(callback);
            else
                callback(false);
        }

        public void ShowRewardedVideo(Action<bool> callback)
        {
            foreach (var provider in _providersRewardedVdo)
            {
                if (provider.HasRewardedVdo())
                {
                    provider.ShowRewardedVideo(callback);
                    return;
                }
            }
            // No provider has a video, so the callback gets false at once and no ad is shown.
            callback(false);
        }

        public bool TryToShowInterstitial(string waitingScreenText)
        {
            var shown = false;
            var localRuns = PlayerPrefs.GetInt("localRuns", 0);
            var totalRuns = PlayerPrefs.GetInt("totalRuns", 0);
            // Both counters go up on every call, even when no ad is shown.
            totalRuns++;
            localRuns++;

            // Closes any waiting popup still open from an earlier attempt, so popups never stack.
            if (_destroyWaitingScreen != null)
                _destroyWaitingScreen();
            _destroyWaitingScreen = null;
                
            if (totalRuns >= MT_Settings.ADS_NUMBER_OF_FREE_SESSIONS && localRuns >= MT_Settings.ADS_SHOW_EVERY_X_RUN && HasInterstitial ())
            {
                // With, for example, 3 free sessions and an ad every 2 runs: calls 1 and 2 show
                // nothing and call 3 shows an ad. totalRuns is then held at 3 and localRuns reset
                // to 0, so call 5 is the next to qualify. If no interstitial is loaded, the raised
                // counters are still saved and the next call qualifies again.
                totalRuns = MT_Settings.ADS_NUMBER_OF_FREE_SESSIONS;
                localRuns = 0;
                _destroyWaitingScreen = PopupManager.Instance.CreateWaitingPopup(waitingScreenText, true);
                ShowInterstitial(OnAdDone);
                shown = true;
            }

            PlayerPrefs.SetInt("localRuns", localRuns);
            PlayerPrefs.SetInt("totalRuns", totalRuns);

            return shown;
        }

        private void OnAdDone(bool success)
        {
            if (_destroyWaitingScreen != null)
                _destroyWaitingScreen();
            // Cleared so a later attempt does not run the same close action twice.
            _destroyWaitingScreen = null;
        }

        private bool HasInterstitial()
        {
            return _providersInterstitial.Any(p => p.HasInterstitial());
        }

        private void ShowInterstitial(Action<bool> callback)
        {

            foreach (var provider in _providersInterstitial)
            {
                if (provider.HasInterstitial())
                {
                    provider.ShowInterstitial(callback);
                    return;
                }
            }
            callback(false);
        }
    }
}
