/*
 * Describes one player's sit-and-go entry for protobuf serialization, and most members also carry
 * the local DataMember marker. Status is the serialized field, and StatusOrdinal exposes it as an
 * int by casting in both directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common {

    [DataContract]
    [ProtoContract]
    public class SitAndGoPlayerModel
    {
        [DataMember]
        [ProtoMember(1)]
        public int UserId { get; set; }

        [DataMember]
        [ProtoMember(2)]
        public string RoomId { get; set; }

        [DataMember]
        [ProtoMember(3)]
        public DateTime EntryDate { get; set; }

        [ProtoMember(4)]
        public SitAndGoStatus Status { get; set; }

        /// <summary>
        /// StatusOrdinal has no ProtoMember tag, so it is not serialized itself. The enum cast does
        /// no range check, so an int outside SitAndGoStatus's defined values is stored as it is.
        /// </summary>
        public int StatusOrdinal
        {
            set
            {
                this.Status = (SitAndGoStatus)value;
            }
            get
            {
                return (int)this.Status;
            }
        }

        /// <summary>
        /// Rank and NumEntries are nullable, so they can be absent rather than zero.
        /// </summary>
        [DataMember]
        [ProtoMember(5)]
        public int? Rank { get; set; }

        [DataMember]
        [ProtoMember(6)]
        public int? NumEntries { get; set; }

        [DataMember]
        [ProtoMember(7)]
        public long Score { get; set; }

        [DataMember]
        [ProtoMember(8)]
        public IList<SitAndGoReward> RewardsWon { get; set; }

        [DataMember]
        [ProtoMember(9)]
        public SitAndGoTierMetadataModel SitAndGoTier { get; set; }

        [DataMember]
        [ProtoMember(10)]
        public string RewardsWonRewardInboxId { get; set; }
        /// <summary>
        /// Metadata has neither a ProtoMember nor a DataMember attribute, so protobuf serialization
        /// skips it.
        /// </summary>
        public IDictionary<string, string> Metadata { get; set; }
    }
}
