// Stand-in for the sign-in and leaderboard service behind Unity's Social API (Play Games on
// Android, Game Center on iOS): signing in always succeeds and a leaderboard opens by printing.
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();

        public static void ShowLeaderboardUI(string leaderboardId) => Debug.Log("leaderboard: " + leaderboardId);
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Debug.Log("signed in");
            callback(true);
        }
    }
}
