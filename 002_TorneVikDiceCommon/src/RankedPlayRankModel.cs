/*
 * Holds a ranked-play win count and a master win streak, and provides a factory for a zeroed
 * instance.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RankedPlayRankModel
    {
        public RankedPlayRankModel() {}

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _wins;
        [global::ProtoBuf.ProtoMember(1)]
        public int Wins
        {
            get { return _wins; }
            set { _wins = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _masterWinStreak;
        [global::ProtoBuf.ProtoMember(2)]
        public int MasterWinStreak
        {
            get { return _masterWinStreak; }
            set { _masterWinStreak = value; }
        }

        /// <summary>
        /// Each call returns a new instance with both counters at zero. Callers can therefore
        /// change the result without affecting any other default rank.
        /// </summary>
        public static RankedPlayRankModel Default()
        {
            var rank = new RankedPlayRankModel();
            rank.MasterWinStreak = 0;
            rank.Wins = 0;
            return rank;
        }
    }
}
