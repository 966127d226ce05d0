/*
 * Holds a PvE game for protobuf: a player seat and an opponent seat, turn and winner ids, status
 * and its ordinal, dates and the last roll.
 */
using System;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    [ProtoContract]
    public class PvEGameModel
    {
        [ProtoMember(1)]
        public string Id { get; set; }

        [ProtoMember(2)]
        public int CurrentPlayerId { get; set; }

        [ProtoMember(3)]
        public int? WinningPlayerId { get; set; }

        [ProtoMember(4)]
        public PvEGameStatus Status { get; set; }

        [ProtoMember(5)]
        public int StatusOrdinal { get; set; }

        [ProtoMember(6)]
        public PvEPlayerModel Player { get; set; }

        [ProtoMember(7)]
        public PvEOpponentModel Opponent { get; set; }

        [ProtoMember(8)]
        public DateTime? LastMoveDate { get; set; }

        [ProtoMember(9)]
        public DateTime? GameOverDate { get; set; }

        [ProtoMember(10)]
        public DateTime? Expiration { get; set; }

        /// <summary>
        /// Tags 1 to 5, 8 to 10 and 17 carry the same numbers, names and types as in GameModel,
        /// while tags 6 and 7 hold different seat types.
        /// </summary>
        [ProtoMember(17)]
        public TurnModel LastRoll { get; set; }
    }
}
