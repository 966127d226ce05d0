/*
 * Protobuf request naming the maze reward to buy by its identifier.
 */
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common.Maze
{
    [ProtoContract]
    public class PurchaseMazeRewardRequest : Request
    {
        [ProtoMember(1)]
        public string RewardId { get; set; }
    }

}
