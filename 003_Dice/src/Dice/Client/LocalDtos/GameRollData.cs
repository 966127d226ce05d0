/*
 * Protobuf record of in-turn roll state for one game. It is built through the full constructor and
 * restored through the empty one.
 */
using ProtoBuf;
using TorneVik.Dice.Common;

namespace Dice.Client.LocalDtos
{
    /// <summary>
    /// The device player's roll progress within a turn, cached so the turn can resume later.
    /// </summary>
    [ProtoContract]
    public class GameRollData
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor when
        /// deserializing, so it must stay.
        /// </summary>
        public GameRollData()
        {
        }

        /// <summary>
        /// Arrays are stored by reference, not copied, so later changes the caller makes to
        /// heldDice or currentValues also change this record.
        /// </summary>
        public GameRollData(string gameId, int currentRollSequence, bool didUseBonusRoll, PlayerDto player, int[] heldDice, int[] currentValues, bool[] heldCountedDice, int numDieUsed)
        {
            this.gameId = gameId;
            this.currentRollSequence = currentRollSequence;
            this.didUseBonusRoll = didUseBonusRoll;
            this.player = player;
            this.heldDice = heldDice;
            this.currentValues = currentValues;
            this.heldCountedDice = heldCountedDice;
            this.numDieUsed = numDieUsed;
        }

        /// <summary>
        /// Public fields carry the tags directly, and the tag numbers must stay fixed.
        /// </summary>
        [ProtoMember(1)]
        public string gameId;

        [ProtoMember(2)]
        public int currentRollSequence;

        [ProtoMember(3)]
        public bool didUseBonusRoll;

        [ProtoMember(4)]
        public PlayerDto player;

        [ProtoMember(5)]
        public int[] heldDice;

        [ProtoMember(6)]
        public int[] currentValues;

        [ProtoMember(7)]
        public bool[] heldCountedDice;

        [ProtoMember(8)]
        public int numDieUsed;
    }
}
