/*
 * Holds two aggregate integers for a season, the total matches played and the number of masters,
 * tagged 1 and 2.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RankedPlaySeasonCommunityStatsModel
    {
        public RankedPlaySeasonCommunityStatsModel() {}

        /// <summary>
        /// Both counts are plain ints with no bounds check, so whatever value is assigned is kept
        /// as it is.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _totalMatchesPlayed;
        [global::ProtoBuf.ProtoMember(1)]
        public int TotalMatchesPlayed
        {
            get { return _totalMatchesPlayed; }
            set { _totalMatchesPlayed = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _numMasters;
        [global::ProtoBuf.ProtoMember(2)]
        public int NumMasters
        {
            get { return _numMasters; }
            set { _numMasters = value; }
        }
    }
}
