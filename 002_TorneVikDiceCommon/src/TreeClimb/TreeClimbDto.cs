/*
 * Protobuf contracts for tree climb events, each carrying schedule dates, entry cost, score
 * against the goal, completion, fixed and timed rewards, per-outcome points, and a display name
 * and images.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.TreeClimb
{
    /// <summary>
    /// A tree climb event: games won, lost or tied add their score towards the goal, passing
    /// fixed and timed rewards on the way.
    /// </summary>
    [ProtoContract]
    public class TreeClimbDto
    {
        [ProtoMember(1)]
        public string Key { get; set; }

        [ProtoMember(2)]
        public DateTime StartDate { get; set; }

        [ProtoMember(3)]
        public DateTime EndDate { get; set; }

        /// <summary>
        /// Optional dates stay null when absent; StartDate and EndDate are not nullable and read as
        /// DateTime.MinValue when unset.
        /// </summary>
        [ProtoMember(4)]
        public DateTime? WarningDate { get; set; }

        [ProtoMember(5)]
        public DateTime? GracePeriodEndDate { get; set; }

        [ProtoMember(6)]
        public DateTime? NextEntryDate { get; set; }

        [ProtoMember(7)]
        public LineItemAdjustmentDto EntryCost { get; set; }

        /// <summary>
        /// CurrentScore and AcknowledgedScore are sent as separate values; neither is derived from
        /// the other here.
        /// </summary>
        [ProtoMember(8)]
        public int CurrentScore { get; set; }

        [ProtoMember(9)]
        public int AcknowledgedScore { get; set; }

        [ProtoMember(10)]
        public int Goal { get; set; }

        [ProtoMember(11)]
        public List<LineItemAdjustmentDto> CompletionRewards { get; set; }

        [ProtoMember(12)]
        public bool Complete { get; set; }

        [ProtoMember(13)]
        public List<TreeClimbFixedRewardDto> FixedRewards { get; set; }

        [ProtoMember(14)]
        public List<TreeClimbTimedRewardDto> TimedRewards { get; set; }

        /// <summary>
        /// Points a game adds by outcome: with WinScore 3 and TieScore 1, two wins and a tie add 7
        /// towards Goal.
        /// </summary>
        [ProtoMember(15)]
        public int WinScore { get; set; }

        [ProtoMember(16)]
        public int LossScore { get; set; }

        [ProtoMember(17)]
        public int TieScore { get; set; }

        [ProtoMember(18)]
        public string Name { get; set; }

        [ProtoMember(19)]
        public string LobbyHeaderImage { get; set; }

        [ProtoMember(20)]
        public string GameCellImage { get; set; }
    }
}
