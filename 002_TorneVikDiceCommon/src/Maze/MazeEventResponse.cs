/*
 * Protobuf message carrying one maze event's state, typed against the generic Response wrapper.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class MazeEventResponse
    {
        [ProtoMember(1)]
        public MazeEventDto MazeEvent { get; set; }
    }
}
