/*
 * Protobuf request that submits a long score under a list of tags, with an optional user id that
 * is left out when null.
 */
using ProtoBuf;
using System.Collections.Generic;

namespace TorneVik.Common
{
    [ProtoContract]
    public class TaggedScoreUpdateRequest : Request
    {
        [ProtoMember(1)]
        public List<string> Tags { get; set; }
        [ProtoMember(2)]
        public long Score { get; set; }
        [ProtoMember(3)]
        public int? SessionTokenUserId { get; set; }
    }
}
