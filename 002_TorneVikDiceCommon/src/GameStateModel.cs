/*
 * Bundles a dice-master GameModel with its tower status and the player's global bonus roll count.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class GameStateModel
    {
        [ProtoMember(1)]
        public GameModel Game { get; set; }

        [ProtoMember(2)]
        public TowerStatusModel TowerStatus { get; set; }

        [ProtoMember(3)]
        public int GlobalBonusRollCount { get; set; }
    }
}
