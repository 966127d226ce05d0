/*
 * Protobuf contract for one PvP seat. GameInfoDto.ToPlayerInfo copies its identity, score,
 * pictures, level, vanity items, rank, last roll, presence and user picture into a PlayerInfoDto,
 * and reduces State to its turn count.
 */
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Common.Presence;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// One side of a PvP game: who the player is and their board, dice and score so far.
    /// </summary>
    [ProtoContract]
    public class PlayerDto
    {
        [ProtoMember(1)]
        public int UserId { get; set; }

        [ProtoMember(2)]
        public string Name { get; set; }

        [ProtoMember(3)]
        public string DisplayName { get; set; }

        [ProtoMember(4)]
        public int Score { get; set; }

        /// <summary>
        /// HasHiddenGame, GameBonusRollCount, StateVersion, RolledDice, PlayerType and DoOverStatus
        /// are not carried into the summary.
        /// </summary>
        [ProtoMember(5)]
        public bool HasHiddenGame { get; set; }

        [ProtoMember(6)]
        public int GameBonusRollCount { get; set; }

        /// <summary>
        /// May be null; the summary then records a TurnCount of 0.
        /// </summary>
        [ProtoMember(7)]
        public ClientGameState State { get; set; }

        /// <summary>
        /// Nullable and unsigned, so a seat can be sent with no state version.
        /// </summary>
        [ProtoMember(8)]
        public ulong? StateVersion { get; set; }

        [ProtoMember(9)]
        public string PictureUrlSmall { get; set; }

        [ProtoMember(10)]
        public string PictureUrlMedium { get; set; }

        [ProtoMember(11)]
        public string PictureUrlLarge { get; set; }

        [ProtoMember(12)]
        public int[] RolledDice { get; set; }

        /// <summary>
        /// The device player's rolls in the current turn, kept on the client only.
        /// </summary>
        public Roll[][] Rolls { get; set; }

        [ProtoMember(14)]
        public LastRollDto LastRoll { get; set; }

        [ProtoMember(15)]
        public int Level { get; set; }

        [ProtoMember(16)]
        public PlayerType PlayerType { get; set; }

        [ProtoMember(17)]
        public EquippedVanityItems EquippedVanityItems { get; set; }

        [ProtoMember(18)]
        public RankedPlayRankModel RankedPlayRank { get; set; }

        [ProtoMember(19)]
        public DoOverStatusModel DoOverStatus { get; set; }

        [ProtoMember(20)]
        public PresenceDto Presence { get; set; }

        [ProtoMember(21)]
        public UserPicture UserPicture { get; set; }
    }
}
