using UnityEngine;

namespace PribeNex
{
    /// <summary>
    /// Signs the player in when needed, then opens this platform's leaderboard.
    /// </summary>
    public class SocialProxy : MSingleton<SocialProxy>
    {
        public void OpenLeaderboard()
        {
            if (Social.localUser.authenticated)
            {
                ShowLeaderboard();
            }
            else
            {
                Social.localUser.Authenticate(success =>
                {
                    if (success)
                        ShowLeaderboard();
                });
            }
        }

        void ShowLeaderboard()
        {
            Social.ShowLeaderboardUI(Application.platform == RuntimePlatform.Android
                ? GPGSIds.leaderboard_top_players
                : MT_Settings.SOCIAL_APPLE_LEADERBOARD_ID);
        }
    }
}
