/*
 * Head-to-head record between two players, kept as plain counters and scores for each side. It
 * also holds nested records for close games, the closest game, the biggest blowout, and the roll
 * categories of each player.
 */
using System;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The record between two players: results, scores on both sides, notable games and how each
    /// played the score categories.
    /// </summary>
    [ProtoContract]
    public class DicePvPStatisticsDocument
    {
        /// <summary>
        /// RivalsSince is a non-nullable DateTime, so an unset value reads as DateTime.MinValue.
        /// </summary>
        [ProtoMember(1)]
        public DateTime RivalsSince { get; set; }

        [ProtoMember(2)]
        public int Wins { get; set; }

        [ProtoMember(3)]
        public int Losses { get; set; }

        [ProtoMember(4)]
        public int Forfeits { get; set; }

        [ProtoMember(5)]
        public int Ties { get; set; }

        /// <summary>
        /// TotalPlayed is a field of its own. Nothing in this class keeps it equal to the sum of
        /// Wins, Losses, Forfeits and Ties, so an update to those counts must update it too.
        /// </summary>
        [ProtoMember(6)]
        public int TotalPlayed { get; set; }

        [ProtoMember(7)]
        public int HighScore { get; set; }

        [ProtoMember(8)]
        public int LowScore { get; set; }

        [ProtoMember(9)]
        public int TotalScore { get; set; }

        [ProtoMember(10)]
        public int WinLossStreak { get; set; }

        [ProtoMember(11)]
        public int OpponentHighScore { get; set; }

        [ProtoMember(12)]
        public int OpponentLowScore { get; set; }

        [ProtoMember(13)]
        public int OpponentTotalScore { get; set; }

        [ProtoMember(14)]
        public int OpponentForfeits { get; set; }

        [ProtoMember(15)]
        public int HighCombinedScore { get; set; }

        [ProtoMember(16)]
        public CloseGamesStatDto CloseGames { get; set; }

        [ProtoMember(17)]
        public ClosestGameStatDto ClosestGame { get; set; }

        [ProtoMember(18)]
        public BiggestBlowoutStatDto BiggestBlowout { get; set; }

        /// <summary>
        /// Both sides use the same RollCategoriesDocument type, so the player's and the opponent's
        /// categories serialize the same way, under numbers 19 and 20.
        /// </summary>
        [ProtoMember(19)]
        public RollCategoriesDocument RollCategories { get; set; }

        [ProtoMember(20)]
        public RollCategoriesDocument OpponentRollCategories { get; set; }
    }
}
