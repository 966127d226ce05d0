using ProtoBuf;
using TorneVik.Dice.Common.GiftingGame;
using TorneVik.Dice.Common.Maze;
using TorneVik.Dice.Common.Rivalry;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// The rewards of a finished game, one entry per feature that paid out, and their summary.
    /// </summary>
    [ProtoContract]
    public class EndGameRewardsDto
    {
        [ProtoMember(1)]
        public PvPEndGameRewardDto PvPRewards { get; set; }

        [ProtoMember(2)]
        public GiftingGameEndGameRewardDto GiftingGameRewards { get; set; }

        [ProtoMember(3)]
        public RivalryEndGameRewardDto RivalryRewards { get; set; }

        [ProtoMember(4)]
        public MazeCurrencyEndGameRewardDto MazeCurrencyRewards { get; set; }

        [ProtoMember(100)]
        public EndGameRewardSummaryDto Summary { get; set; }
    }
}
