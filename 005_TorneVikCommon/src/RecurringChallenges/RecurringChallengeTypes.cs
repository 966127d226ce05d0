/*
 * Defines the protobuf messages for recurring challenges: a response that carries challenge DTOs
 * and a current time, two domain events for a claimed reward and a progress change, and DTOs for
 * milestones and featured items. The ProtoMember numbers are wire tags, so renumbering them breaks
 * exchange with peers that use the existing numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common.PrizeBoxes;

namespace TorneVik.Common.RecurringChallenges
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class RecurringChallengesResponse
    {
        [ProtoMember(1)]
        public List<RecurringChallengeDto> Challenges { get; set; }

        [ProtoMember(2)]
        public DateTime CurrentTime { get; set; }
    }

    [ProtoContract]
    [ServerEventData]
    public class RecurringChallengeRewardClaimed : IDomainEvent
    {
        [ProtoMember(1)]
        public PrizeBoxDto PrizeBox { get; set; }

        [ProtoMember(2)]
        public int RecurringChallengeId { get; set; }

        /// <summary>
        /// MilestoneScore and UserScore are stored independently, and nothing here checks that
        /// UserScore has reached MilestoneScore.
        /// </summary>
        [ProtoMember(3)]
        public int MilestoneScore { get; set; }

        [ProtoMember(4)]
        public int UserScore { get; set; }
    }

    [ProtoContract]
    [ServerEventData]
    public class RecurringChallengeProgressEvent : IDomainEvent
    {
        /// <summary>
        /// Both progress values are kept exactly as given, and no order between old and new is
        /// enforced.
        /// </summary>
        [ProtoMember(1)]
        public int OldProgress { get; set; }

        [ProtoMember(2)]
        public int NewProgress { get; set; }
    }

    [ProtoContract]
    public class RecurringChallengeMilestoneDto
    {
        [ProtoMember(1)]
        public int Score { get; set; }

        /// <summary>
        /// The prize box is identified by two separate strings, a type id and an id, each
        /// serialized under its own tag.
        /// </summary>
        [ProtoMember(2)]
        public string PrizeBoxTypeId { get; set; }

        [ProtoMember(3)]
        public string PrizeBoxId { get; set; }
    }

    [ProtoContract]
    public class RecurringChallengeFeaturedItemDto
    {
        [ProtoMember(1)]
        public string CommodityKey { get; set; }

        [ProtoMember(2)]
        public int Quantity { get; set; }
    }
}
