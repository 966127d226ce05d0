/*
 * Flat request of eighteen serialized fields, most of them optional, with values set only when a
 * game type needs them.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The one create request every kind of new game comes down to, built by
    /// DiceCreateGameRequestBase.ToDiceGameCreateRequest and its overrides.
    /// </summary>
    [ProtoContract]
    public class DiceGameCreateRequest
    {
        [ProtoMember(1)]
        public bool IsRandom { get; set; }

        /// <summary>
        /// UserId is a plain int, so an unset value reads as 0. OpponentUserId below is nullable
        /// and can stay null.
        /// </summary>
        [ProtoMember(2)]
        public int UserId { get; set; }

        [ProtoMember(3)]
        public bool AllowDuplicate { get; set; }

        [ProtoMember(4)]
        public string OpponentName { get; set; }

        [ProtoMember(5)]
        public int? OpponentUserId { get; set; }

        [ProtoMember(6)]
        public bool? FembotLust { get; set; }

        [ProtoMember(7)]
        public bool? IsTutorialGame { get; set; }

        /// <summary>
        /// StartContext is carried as int?, not as the StartContext enum.
        /// </summary>
        [ProtoMember(8)]
        public int? StartContext { get; set; }

        /// <summary>
        /// TournamentId, ExpectedEntryCommodityKey and ExpectedEntryCost are the three fields that
        /// DiceCreateTournamentGameRequest copies in after the base builder has run.
        /// </summary>
        [ProtoMember(9)]
        public string TournamentId { get; set; }

        [ProtoMember(10)]
        public string ExpectedEntryCommodityKey { get; set; }

        [ProtoMember(11)]
        public int? ExpectedEntryCost { get; set; }

        [ProtoMember(12)]
        public int? SitAndGoTierId { get; set; }

        [ProtoMember(13)]
        public bool DoNotLoadMessages { get; set; }

        [ProtoMember(14)]
        public string RankedContext { get; set; }

        /// <summary>
        /// PhantomUserType is not nullable, so an unset value reads as the enum's zero value.
        /// </summary>
        [ProtoMember(15)]
        public PhantomUserType PhantomUserType { get; set; }

        [ProtoMember(16)]
        public string PhantomUserId { get; set; }

        [ProtoMember(17)]
        public string GiftCommodityKey { get; set; }

        [ProtoMember(18)]
        public string TreeClimbKey { get; set; }
    }
}
