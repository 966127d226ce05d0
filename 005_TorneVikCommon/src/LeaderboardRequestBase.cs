using System;

namespace TorneVik.Common
{
    /// <summary>
    ///     The base leaderboard request class handles all supported params allowing subclasses to easily offer versions
    ///     that limit which combo of parameteres are passed, and to limit which parameters they care to support
    /// </summary>
    public class LeaderboardRequestBase : Request
    {
        /// <summary>
        /// Not a proto contract, so these fields are not carried by the binary format defined here.
        /// </summary>
        public String LeaderboardId { get; set; }
        public Int32? SessionTokenUserId { get; set; }
        public LeaderboardLoadBehavior InitialLoad { get; set; }
        public Int32? LeadersPage { get; set; }
        public Int32? AroundUser { get; set; }
        /// <summary>
        /// Start and End bound the requested range of entries.
        /// </summary>
        public Int64? Start { get; set; }
        public Int64? End { get; set; }
        public LeaderboardSparseness Sparse { get; set; }
		public Int32? PageSize { get; set; }
    }
}
