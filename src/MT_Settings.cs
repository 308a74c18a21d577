/*
 * Holds constants and static lists for the bundle ID, ad pacing, leaderboards, AdMob IDs, in-app
 * purchase product IDs and achievements.
 */
using System.Collections.Generic;
using PribeNex;
using UnityEngine;

public static class MT_Settings {
    /// <summary>
    /// Bundle ID
    /// </summary>
    public const string GAME_BUNDLE_ID = "com.CallaFen.LavaUp";


    /// <summary>
    /// Show ads after N free sessions
    /// </summary>
    public const int ADS_NUMBER_OF_FREE_SESSIONS = 2;
    public const int ADS_SHOW_EVERY_X_RUN = 2;

    public const string SOCIAL_GOOGLE_LEADERBOARD_ID = "YOUR_GOOGLE_LEADERBOARD_ID";
    public const string SOCIAL_APPLE_LEADERBOARD_ID = "lavaUp_leaderboard";

    public const string ADMOB_GOOGLE_APP_ID = "YOUR_ADMOB_ANDROID_APP_ID";
    public const string ADMOB_GOOGLE_UNIT_ID = "YOUR_ADMOB_ANDROID_UNIT_ID";

    public const string ADMOB_IOS_APP_ID = "YOUR_ADMOB_IOS_APP_ID";
    public const string ADMOB_IOS_UNIT_ID = "YOUR_ADMOB_IOS_UNIT_ID";

    /// <summary>
    /// This ID matches the item that GameManager.OnPurchaseDone checks to unlock the pro version.
    /// </summary>
    public static readonly string[] IAP_NONCONSUMABLE_IDS = new string[] { "lavaup_item_unlock" };
    /// <summary>
    /// It is never assigned here, so its value is null.
    /// </summary>
    public static readonly string[] IAP_CONSUMABLE_IDS;

    // social achievements
    public static List<AchievementProxyData> ACHIEVEMENT_PROXY_DATA = new List<AchievementProxyData>();
}
