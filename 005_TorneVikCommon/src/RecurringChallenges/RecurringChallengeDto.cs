/*
 * Carries one recurring challenge as a protobuf contract: its period bounds, an optional warning
 * date, current score against a goal, a featured item and a milestone list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common.RecurringChallenges
{
    [ProtoContract]
    public class RecurringChallengeDto
    {
        [ProtoMember( 1 )]
        public int Id { get; set; }

        [ProtoMember( 2 )]
        public DateTime PeriodStartDate { get; set; }

        [ProtoMember( 3 )]
        public DateTime PeriodEndDate { get; set; }

        [ProtoMember( 4 )]
        public DateTime? WarningDate { get; set; }

        [ProtoMember( 5 )]
        public int CurrentScore { get; set; }

        [ProtoMember( 6 )]
        public int Goal { get; set; }

        [ProtoMember( 7 )]
        public RecurringChallengeFeaturedItemDto FeaturedItem { get; set; }

        /// <summary>
        /// Protobuf writes nothing for an empty list, so a receiver may find this null rather than
        /// empty.
        /// </summary>
        [ProtoMember( 8 )]
        public List<RecurringChallengeMilestoneDto> Milestones { get; set; }
    }
}
