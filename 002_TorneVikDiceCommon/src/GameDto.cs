/*
 * Holds the full state of a PvP game as one protobuf contract: both PlayerDto seats, turn and
 * result ids, status, last move and roll, and data for tournaments, sit-and-go, ranked play,
 * wagering and gifting. The GameInfoDto constructor copies most of these members into a game-list
 * summary, while others, such as the tournament fields and GameMode, stay only here. Protobuf
 * matches members by their ProtoMember number, so a number must never change or be given to
 * another member.
 */
using System;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Dice.Common.GiftingGame;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A PvP game with both players' boards, as the game screen needs it. Version rises with
    /// every change the server accepts.
    /// </summary>
    [ProtoContract]
    public class GameDto
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public DateTime CreatedDate { get; set; }

        [ProtoMember(3)]
        public DateTime? GameOverDate { get; set; }

        /// <summary>
        /// Holds a user id, not a seat index; GameInfoDto copies it into UsersTurn, and Populate
        /// compares seat user ids against it.
        /// </summary>
        [ProtoMember(4)]
        public int CurrentPlayerId { get; set; }

        [ProtoMember(5)]
        public int? WinningPlayerId { get; set; }

        [ProtoMember(6)]
        public int? ResigningPlayerId { get; set; }

        [ProtoMember(7)]
        public GameStatus Status { get; set; }

        [ProtoMember(8)]
        public string LastMove { get; set; }

        [ProtoMember(9)]
        public DateTime? LastMoveDate { get; set; }

        [ProtoMember(10)]
        public LastRollDto LastRoll { get; set; }

        [ProtoMember(11)]
        public PlayerDto Player1 { get; set; }

        [ProtoMember(12)]
        public PlayerDto Player2 { get; set; }

        [ProtoMember(13)]
        public bool IsGameAccepted { get; set; }

        [ProtoMember(14)]
        public DateTime? AcceptedDate { get; set; }

        [ProtoMember(15)]
        public bool IsRandom { get; set; }

        [ProtoMember(16)]
        public ulong Version { get; set; }

        [ProtoMember(17)]
        public StartContext StartContext { get; set; }

        [ProtoMember(18)]
        public GameMode GameMode { get; set; }

        /// <summary>
        /// Not copied by the GameInfoDto constructor; unless the caller sets TournamentId on the
        /// summary, IsTournament there reads false.
        /// </summary>
        [ProtoMember(19)]
        public string TournamentId { get; set; }

        [ProtoMember(20)]
        public TournamentType? TournamentType { get; set; }

        [ProtoMember(21)]
        public DateTime? Expiration { get; set; }

        [ProtoMember(22)]
        public string TournamentEntryCommodityKey { get; set; }

        [ProtoMember(23)]
        public decimal TournamentPricePaid { get; set; }

        /// <summary>
        /// The summary's IsFastPlay tests only whether this has a value, so any tier id, 0
        /// included, marks a sit-and-go game.
        /// </summary>
        [ProtoMember(24)]
        public int? SitAndGoTierId { get; set; }

        [ProtoMember(25)]
        public string SitAndGoRoomId { get; set; }

        [ProtoMember(26)]
        public PhantomUserType? PhantomUserType { get; set; }

        [ProtoMember(27)]
        public string PhantomUserId { get; set; }

        [ProtoMember(28)]
        public bool IsRanked { get; set; }

        [ProtoMember(29)]
        public RankedPlayAnteRewardData PlayerCreatedRankedPlayAnteRewards { get; set; }

        [ProtoMember(30)]
        public RankedPlayAnteRewardData Player2RankedPlayAnteRewards { get; set; }

        [ProtoMember(31)]
        public int? TurnTimeLimitMinutes { get; set; }

        [ProtoMember(32)]
        public DateTime? TimeLimitLastTurnDate { get; set; }

        /// <summary>
        /// A non-null gift on either seat makes the copied summary report IsGiftingGame as true.
        /// </summary>
        [ProtoMember(35)]
        public GiftRewardDto Player1Gift { get; set; }

        [ProtoMember(36)]
        public GiftRewardDto Player2Gift { get; set; }

        [ProtoMember(37)]
        public PvPWageringTierDto PvPWageringTier { get; set; }

        [ProtoMember(38)]
        public string PvPWageringCounterChallengeForGameId { get; set; }

        [ProtoMember(39)]
        public string TreeClimbKey { get; set; }

        [ProtoMember(40)]
        public GameOutcome Outcome { get; set; }
    }
}
