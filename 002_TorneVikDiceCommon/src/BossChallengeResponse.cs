/*
 * Protobuf contracts for boss-challenge data: BossChallengeResponse carries a list of
 * BossChallengeDto entries and the server's current time. The numbers in ProtoMember are wire
 * field tags and must stay fixed.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class BossChallengeDto
    {
        [ProtoMember( 1 )]
        public string BossKey { get; set; }

        [ProtoMember( 2 )]
        public LineItemAdjustmentDto EntryFee { get; set; }

        [ProtoMember( 3 )]
        public int BossScore { get; set; }

        [ProtoMember( 4 )]
        public InventoryAdjustmentDto Rewards { get; set; }

        /// <summary>
        /// Nullable, so this value can be left unset.
        /// </summary>
        [ProtoMember( 5 )]
        public DateTime? NextChallengeAvailable { get; set; }

        [ProtoMember( 6 )]
        public PvEGameStatus Status { get; set; }
    }

    [ProtoContract]
    [ProtobufGenericType( typeof( Response<>) )]
    public class BossChallengeResponse
    {
        [ProtoMember( 1 )]
        public List<BossChallengeDto> BossChallenges { get; set; }

        [ProtoMember( 2 )]
        public DateTime CurrentServerTime { get; set; }
    }
}
