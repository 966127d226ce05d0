/*
 * Protobuf contract that wraps a list of maze event details as field 1.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    [ProtobufGenericType(typeof(Response<>))]
    public class MazeEventDetailsResponse
    {
        public MazeEventDetailsResponse()
        {
            // A newly constructed response starts with an empty, non-null list until the setter
            // replaces it.
            MazeEvents = new List<MazeEventDetailsDto>();
        }

        [ProtoMember(1)]
        public List<MazeEventDetailsDto> MazeEvents { get; set; }
    }
}
