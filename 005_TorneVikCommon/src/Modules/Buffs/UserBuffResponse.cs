using System;

namespace TorneVik.Common.Modules.Buffs
{
    /// <summary>
    /// The user's buff and the server time it was read at.
    /// </summary>
    [ProtoBuf.ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class UserBuffResponse
    {
        [ProtoBuf.ProtoMember(1)]
        public UserBuffDto UserBuff { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public DateTime CurrentServerTime { get; set; }
    }
}
