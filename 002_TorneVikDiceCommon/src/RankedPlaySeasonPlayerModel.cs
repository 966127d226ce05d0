/*
 * Holds a player's record for one season. The rank object carries wins and streak, and the fields
 * here add losses, ties, average score, free-ante status, a countdown in seconds and a game count.
 * Each value is a plain field under tags 1 to 7, and nothing here keeps them consistent with each
 * other.
 */
using System.Diagnostics;
using global::ProtoBuf;

namespace TorneVik.Dice.Common

{
    [global::ProtoBuf.ProtoContract()]
    public class RankedPlaySeasonPlayerModel
    {
        public RankedPlaySeasonPlayerModel() {}

        /// <summary>
        /// Wins are stored in this Rank object and not alongside Losses and Ties. A full win, loss
        /// and tie record therefore needs Rank to be non-null, and RankedPlayRankModel.Default()
        /// gives a zeroed one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RankedPlayRankModel _rank;
        [global::ProtoBuf.ProtoMember(1)]
        public RankedPlayRankModel Rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _losses;
        [global::ProtoBuf.ProtoMember(2)]
        public int Losses
        {
            get { return _losses; }
            set { _losses = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _ties;
        [global::ProtoBuf.ProtoMember(3)]
        public int Ties
        {
            get { return _ties; }
            set { _ties = value; }
        }

        /// <summary>
        /// The average is held as an int, so any fractional part must be dropped before it is
        /// stored.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _averageScore;
        [global::ProtoBuf.ProtoMember(4)]
        public int AverageScore
        {
            get { return _averageScore; }
            set { _averageScore = value; }
        }

        /// <summary>
        /// This flag and the countdown below are independent fields. Nothing here ties a true flag
        /// to a zero countdown, so callers must not assume either one follows from the other.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _hasFreeAnte;
        [global::ProtoBuf.ProtoMember(5)]
        public bool HasFreeAnte
        {
            get { return _hasFreeAnte; }
            set { _hasFreeAnte = value; }
        }

        /// <summary>
        /// The field holds whole seconds as an int, with no conversion or clamping, so negative
        /// values are kept as given.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _remainingSecondsBeforeNextFreeAnte;
        [global::ProtoBuf.ProtoMember(6)]
        public int RemainingSecondsBeforeNextFreeAnte
        {
            get { return _remainingSecondsBeforeNextFreeAnte; }
            set { _remainingSecondsBeforeNextFreeAnte = value; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _numGamesForTotalPoints;
        [global::ProtoBuf.ProtoMember(7)]
        public int NumGamesForTotalPoints
        {
            get { return _numGamesForTotalPoints; }
            set { _numGamesForTotalPoints = value; }
        }
    }
}
