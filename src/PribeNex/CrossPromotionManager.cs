/*
 * Builds the list of other games to advertise. It reads entries from a data asset and keeps those
 * with a store link for the current platform, excluding the running game's own bundle ID. It can
 * also shuffle them.
 */
using PribeNex;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PribeNex
{
    public class CrossPromotionManager : MSingleton<CrossPromotionManager>
    {

        public CrossPlatformGamesScriptable gamesData;

        public List<MoreGamesEntry> GetListOfAvailableGames(bool randomized)
        {
            List<MoreGamesEntry> availableGamesData = new List<MoreGamesEntry>();

            foreach (var gameData in gamesData.gamesEntries)
            {
                // Only Android uses the Play Store link. Every other platform, including the
                // editor, is checked against the iOS link.
                if (Application.platform == RuntimePlatform.Android)
                {
                    if (!String.IsNullOrEmpty(gameData.playstoreUrl) && gameData.bundleID != MT_Settings.GAME_BUNDLE_ID)
                        availableGamesData.Add(gameData);

                }else
                {

                    if (!String.IsNullOrEmpty(gameData.iosUrl) && gameData.bundleID != MT_Settings.GAME_BUNDLE_ID)
                        availableGamesData.Add(gameData);

                }
            }

            if (randomized)
            {
                var n = availableGamesData.Count;
                // Fisher–Yates shuffle: Random.Range with int bounds excludes n, so j lies between
                // i and n-1. Lists with 0 or 1 entries stay unchanged.
                for (int i = 0; i < n - 1; i++)
                {
                    var j = UnityEngine.Random.Range(i, n);
                    var temp = availableGamesData[i];
                    availableGamesData[i] = availableGamesData[j];
                    availableGamesData[j] = temp;
                }
            }

            // A new list is built on each call, so callers may change it without touching the
            // asset.
            return availableGamesData;
        }
    }
}
