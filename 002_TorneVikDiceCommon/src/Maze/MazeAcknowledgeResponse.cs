/*
 * Protobuf contract holding one integer, the currency earned since the last acknowledgement, as
 * field 1.
 */
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class MazeAcknowledgeResponse
    {
        [ProtoMember(1)]
        public int CurrencyEarnedSinceLastAcknowledged { get; set; }
    }
}
