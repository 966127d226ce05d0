using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.TreeClimb
{
    /// <summary>
    /// The climb after the player has seen their progress, with the score acknowledged before.
    /// </summary>
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class TreeClimbAcknowledgeResponse
    {
        [ProtoMember(1)]
        public TreeClimbDto Tree { get; set; }

        [ProtoMember(2)]
        public int LastAcknowledgedScore { get; set; }
    }
}
