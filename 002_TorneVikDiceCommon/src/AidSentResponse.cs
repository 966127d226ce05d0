/*
 * Aid-sent payload, one list using the same AidInboxEntry type as the aid inbox.
 */
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class AidSentResponse
    {
        [ProtoMember(1)]
        public List<AidInboxEntry> Sent { get; set; }
    }
}
