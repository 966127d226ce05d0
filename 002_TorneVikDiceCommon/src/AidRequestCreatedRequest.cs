using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// Tells the server about a Facebook aid request the client has just sent.
    /// </summary>
    [ProtoContract]
    public class AidRequestCreatedRequest : Request
    {
        [ProtoMember(1)]
        public string RequestId { get; set; }

        [ProtoMember(2)]
        public string[] FacebookUserIds { get; set; }

        [ProtoMember(3)]
        public int ContentVariantId { get; set; }
    }
}
