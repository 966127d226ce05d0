/*
 * Protobuf response with two maps keyed by integer user key, XP in field 1 and level in field 2;
 * neither map is initialised.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class XpResponse
    {
        [ProtoMember(1)]
        public Dictionary<int, int> XpByUser { get; set; }

        [ProtoMember(2)]
        public Dictionary<int, int> LevelByUser { get; set; }
    }
}
