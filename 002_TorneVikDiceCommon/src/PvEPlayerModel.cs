/*
 * PvE opponent fields plus rolled dice values and a bonus roll count, tagged from 101.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class PvEPlayerModel : PvEOpponentModel
    {
        [ProtoMember(101)]
        public int[] RolledDice { get; set; }

        [ProtoMember(102)]
        public int GameBonusRollCount { get; set; }
    }
}
