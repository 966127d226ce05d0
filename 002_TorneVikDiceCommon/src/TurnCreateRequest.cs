using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A PvP turn: the player's new board, the rolls that led to it and the state version it was
    /// built on, sent as text.
    /// </summary>
    [ProtoContract]
    public class TurnCreateRequest : Request
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public int UserId { get; set; }

        [ProtoMember(3)]
        public bool IsBotMove { get; set; }

        [ProtoMember(4)]
        public ClientGameState State { get; set; }

        [ProtoMember(5)]
        public string StateVersion { get; set; }

        /// <summary>
        /// Rolls go over the wire keyed by roll index, as in ClientGameState.
        /// </summary>
        [ProtoMember(6)]
        public Dictionary<int, List<Roll>> RollsContainer
        {
            get { return Rolls.ToListDictionary(); }
            set { Rolls = value.ToNestedList(); }
        }

        public List<List<Roll>> Rolls { get; set; }

        [ProtoMember(7)]
        public bool Accepted { get; set; }

        [ProtoMember(8)]
        public bool Declined { get; set; }

        [ProtoMember(9)]
        public bool Resigned { get; set; }

        [ProtoMember(10)]
        public bool UsedBonusRoll { get; set; }

        [ProtoMember(11)]
        public bool AllowNullVersion { get; set; }

        [ProtoMember(12)]
        public string Player1Skin { get; set; }

        [ProtoMember(13)]
        public string Player2Skin { get; set; }

        [ProtoMember(14)]
        public bool DisableRollValidation { get; set; }
    }
}
