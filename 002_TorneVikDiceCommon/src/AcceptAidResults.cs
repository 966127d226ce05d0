using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// One result per accepted request, keyed by request id.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class AcceptAidResults
    {
        [ProtoMember(1)]
        public Dictionary<string, AcceptAidResult> Results { get; set; }
    }
}
