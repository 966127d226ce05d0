/*
 * Pairs a list of achievements with a version string as a protobuf-net contract, under field tags
 * 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TorneVik.Common
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class AchievementManifestResponseV2
    {
        [ProtoMember(1)]
        public List<AchievementDto> Achievements { get; set; }
        [ProtoMember(2)]
        public string Version { get; set; }
    }
}
