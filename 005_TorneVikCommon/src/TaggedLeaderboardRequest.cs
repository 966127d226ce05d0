/*
 * Leaderboard request that carries tags; it is marked obsolete, and SimpleLeaderboardRequest
 * should be used instead.
 */
using System;
using System.Collections.Generic;

namespace TorneVik.Common
{
    [Obsolete("Use SimpleLeaderboardRequest and feature specific leaderboard endpoints")]
    public class TaggedLeaderboardRequest : LeaderboardRequest
    {
        public List<string> Tags { get; set; }
    }
}
