/*
 * Game mutation request that adds a spent bonus-roll count at protobuf field 101.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class DoOverMutateGameRequest : MutateGameRequest
    {
        [ProtoMember(101)]
        public int BonusRollsSpent { get; set; }
    }
}
