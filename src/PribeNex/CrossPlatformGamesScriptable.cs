using System.Collections.Generic;
using UnityEngine;

namespace PribeNex
{
    public class CrossPlatformGamesScriptable : ScriptableObject
    {
        public List<MoreGamesEntry> gamesEntries = new List<MoreGamesEntry>();
    }
}
