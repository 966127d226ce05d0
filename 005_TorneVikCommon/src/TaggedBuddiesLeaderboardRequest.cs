/*
 * Extends the buddies leaderboard request with a list of tags.
 */
using System.Collections.Generic;


namespace TorneVik.Common
{
    public class TaggedBuddiesLeaderboardRequest : BuddiesLeaderboardRequest
    {
        public List<string> Tags { get; set; }

    }
}
