/*
 * Extends the base end-game reward contract with a maze identifier serialized as protobuf field 1.
 */
using System.Diagnostics.CodeAnalysis;
using ProtoBuf;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    public class MazeCurrencyEndGameRewardDto : BaseEndGameRewardDto
    {
        [ProtoMember(1)]
        public string MazeId { get; set; }
    }
}
