/*
 * Protobuf contract for a player's state in one tower: master challenge status, costs to extend or
 * pay ahead, entry and game timing, streak, highest defeated challenges and completion count. Its
 * own tags start at 101 and must stay fixed.
 */
using System;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The player's progress in one tower; the inherited position is the master challenge the
    /// player is at.
    /// </summary>
    [ProtoContract]
    public class TowerStatusModel : TowerPositionModel
    {
        [ProtoMember(101)]
        public MasterChallengeStatus MasterChallengeStatus { get; set; }

        [ProtoMember(102)]
        public int ExpirationCost { get; set; }

        [ProtoMember(103)]
        public string ExpirationCostKey { get; set; }

        [ProtoMember(104)]
        public bool NeverPlayed { get; set; }

        [ProtoMember(105)]
        public DateTime? EntryStartTime { get; set; }

        [ProtoMember(106)]
        public DateTime? EntryEndTime { get; set; }

        [ProtoMember(107)]
        public DateTime? GameEndTime { get; set; }

        [ProtoMember(108)]
        public DateTime? CurrentTime { get; set; }

        [ProtoMember(109)]
        public DateTime? LastMoveDate { get; set; }

        /// <summary>
        /// Not nullable, unlike the other dates, so when absent it reads as DateTime.MinValue.
        /// </summary>
        [ProtoMember(110)]
        public DateTime GameCreatedDate { get; set; }

        [ProtoMember(111)]
        public string GameId { get; set; }

        [ProtoMember(112)]
        public int StreakCount { get; set; }

        /// <summary>
        /// Reference-typed positions, so each is null when never set.
        /// </summary>
        [ProtoMember(113)]
        public TowerPositionModel HighestDefeatedChallenge { get; set; }

        [ProtoMember(114)]
        public TowerPositionModel CurrentHighestDefeatedChallenge { get; set; }

        [ProtoMember(115)]
        public ResurrectionOptionModel ResurrectionOption { get; set; }

        /// <summary>
        /// Nullable, so a missing pay-ahead cost differs from a cost of 0; PayAheadCostKey pairs
        /// with it as ExpirationCostKey pairs with ExpirationCost.
        /// </summary>
        [ProtoMember(116)]
        public int? PayAheadCost { get; set; }

        [ProtoMember(117)]
        public string PayAheadCostKey { get; set; }

        [ProtoMember(118)]
        public int TowerCompletionCount { get; set; }
    }
}
