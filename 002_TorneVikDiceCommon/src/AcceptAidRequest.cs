/*
 * Request that names the aid requests to accept, by their string ids.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class AcceptAidRequest : Request
    {
        [ProtoMember(1)]
        public string[] RequestIds { get; set; }
    }
}
