using System;

namespace PribeNex
{
    [Serializable]
    public class MoreGamesEntry
    {
        public string bundleID;
        public string playstoreUrl;
        public string iosUrl;
        public string name;
    }
}
