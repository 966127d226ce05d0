using ProtoBuf;
using TorneVik.Common.PrizeBoxes;

namespace TorneVik.Dice.Common.ScratchersV2
{
    /// <summary>
    /// A scratcher card: a prize box with the reward level its matches reached.
    /// </summary>
    [ProtoContract]
    public class ScratcherDto : PrizeBoxDto
    {
        [ProtoMember(101)]
        public int RewardLevel { get; set; }
    }
}
