using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    /// <summary>
    /// A reward waiting in the user's inbox to be claimed; Metadata is a JSON string map.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class RewardInboxEntryModel
    {
        [ProtoMember(1)]
        public string RewardId { get; set; }

        [ProtoMember(2)]
        public string Title { get; set; }

        [ProtoMember(3)]
        public string Metadata { get; set; }

        [ProtoMember(4)]
        public RewardInboxItemType ItemType { get; set; }

        [ProtoMember(5)]
        public List<RewardModel> Rewards { get; set; }

        [ProtoMember(6)]
        public DateTime Created { get; set; }
    }
}
