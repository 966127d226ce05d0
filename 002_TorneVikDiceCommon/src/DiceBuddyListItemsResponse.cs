/*
 * Protobuf response listing buddy items, with rivalries and unread-message summaries each held in
 * a dictionary keyed by an int, and each member bound to a fixed ProtoMember tag.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Dice.Common.Messaging;
using TorneVik.Dice.Common.Rivalry;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class DiceBuddyListItemsResponse
    {
        [ProtoMember(1)]
        public List<BuddyListItem> Items { get; set; }

        [ProtoMember(2)]
        public Dictionary<int, RivalryDto> Rivalries { get; set; }

        [ProtoMember(3)]
        public Dictionary<int, UnreadMessageSummaryDto> UnreadMessageSummaries { get; set; }
    }
}
