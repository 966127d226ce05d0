/*
 * Extends the game player model with the challenger's rolled dice values and counters for bonus
 * rolls (granted, used, spent) and rewinds used, serialized at protobuf fields 101 to 105.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class GameChallengerModel : GamePlayerModel
    {
        [ProtoMember(101)]
        public int[] RolledDice { get; set; }

        [ProtoMember(102)]
        public int GameBonusRollCount { get; set; }

        [ProtoMember(103)]
        public int BonusRollsUsed { get; set; }

        [ProtoMember(104)]
        public int BonusRollsSpent { get; set; }

        [ProtoMember(105)]
        public int RewindsUsed { get; set; }
    }
}
