/*
 * Carries the X and Y coordinates of a maze cell as protobuf fields 1 and 2 of a request.
 */
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    public class ExploreMazeRequest : Request
    {
        [ProtoMember(1)]
        public int CellPosX { get; set; }

        [ProtoMember(2)]
        public int CellPosY { get; set; }
    }
}
