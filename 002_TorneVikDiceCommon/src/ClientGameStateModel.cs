/*
 * Holds a board array, game-over flag and turn count as a protobuf-net message.
 */
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class ClientGameStateModel
    {
        /// <summary>
        /// Numbers, not names, identify fields in serialized data, so keep them stable.
        /// </summary>
        [ProtoMember(1)]
        public int[] GameBoard { get; set; }

        [ProtoMember(2)]
        public bool GameOver { get; set; }

        [ProtoMember(3)]
        public int TurnCount { get; set; }
    }
}
