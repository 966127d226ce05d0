/*
 * Pairs a PvE game with the player's global bonus roll count.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class PvEGameStateModel
    {
        [ProtoMember(1)]
        public PvEGameModel Game { get; set; }

        [ProtoMember(2)]
        public int GlobalBonusRollCount { get; set; }
    }
}
