/*
 * Holds a game against a dice master for protobuf: turn and winner ids, status with a separate
 * ordinal, two seats of different types, move, end and expiry dates, an optional rewind cost with
 * its commodity key and prompt flag, three tower positions and the last roll.
 */
using System;
using ProtoBuf;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A game against a dice master, with the player as Player1 and the master as Player2.
    /// </summary>
    [ProtoContract]
    public class GameModel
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

        /// <summary>
        /// Typed GameChallengerModel while Player2 is a GamePlayerModel, so code that handles both
        /// seats cannot treat them as one type.
        /// </summary>
        [ProtoMember(6)]
        public GameChallengerModel Player1 { get; set; }

        [ProtoMember(7)]
        public GamePlayerModel Player2 { get; set; }

        [ProtoMember(8)]
        public DateTime? LastMoveDate { get; set; }

        [ProtoMember(9)]
        public DateTime? GameOverDate { get; set; }

        [ProtoMember(10)]
        public DateTime? Expiration { get; set; }

        /// <summary>
        /// Nullable, so a game can carry no rewind cost at all.
        /// </summary>
        [ProtoMember(11)]
        public int? RewindCost { get; set; }

        [ProtoMember(12)]
        public string RewindCostKey { get; set; }

        [ProtoMember(13)]
        public bool ShowRewindPrompt { get; set; }

        [ProtoMember(14)]
        public TowerPositionModel CurrentPosition { get; set; }

        [ProtoMember(15)]
        public TowerPositionModel WinPosition { get; set; }

        [ProtoMember(16)]
        public TowerPositionModel LossPosition { get; set; }

        [ProtoMember(17)]
        public TurnModel LastRoll { get; set; }
    }
}
