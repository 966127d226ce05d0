/*
 * Protobuf response listing wagering buddies with a tier key; the list may be null if never
 * assigned.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class PvPWageringBuddiesListResponse
    {
        [ProtoMember(1)]
        public List<PvPWageringBuddy> Buddies { get; set; }

        [ProtoMember(2)]
        public string TierKey { get; set; }
    }
}
