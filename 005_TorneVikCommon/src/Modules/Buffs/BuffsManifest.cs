using System.Collections.Generic;

namespace TorneVik.Common.Modules.Buffs
{
    /// <summary>
    /// Every buff by id, and the manifest version they belong to.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class BuffsManifest
    {
        [ProtoBuf.ProtoMember(1)]
        public Dictionary<string, BuffDto> Buffs { get; set; }

        [ProtoBuf.ProtoMember(2)]
        public string Version { get; set; }
    }
}
