using System;
using System.Collections.Generic;
using ProtoBuf;
using TorneVik.Common;
using TorneVik.Dice.Common.GiftingGame;
using TorneVik.Dice.Common.Rivalry;

namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A game as the game list shows it: both players without their boards, whose turn it is and
    /// how the game stands.
    /// </summary>
    [ProtoContract]
    public class GameInfoDto
    {
        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public DateTime CreatedDate { get; set; }

        [ProtoMember(3)]
        public int OpponentUserId { get; set; }

        [ProtoMember(4)]
        public string OpponentName { get; set; }

        [ProtoMember(5)]
        public string OpponentDisplayName { get; set; }

        [ProtoMember(6)]
        public bool IsYourTurn { get; set; }

        [ProtoMember(7)]
        public PlayerInfoDto Player1 { get; set; }

        [ProtoMember(8)]
        public PlayerInfoDto Player2 { get; set; }

        [ProtoMember(9)]
        public string OpponentPictureUrlSmall { get; set; }

        [ProtoMember(10)]
        public string OpponentPictureUrlMedium { get; set; }

        [ProtoMember(11)]
        public StartContext StartContext { get; set; }

        [ProtoMember(12)]
        public DateTime? LastMoveDate { get; set; }

        [ProtoMember(13)]
        public string LastMove { get; set; }

        [ProtoMember(14)]
        public LastRollDto LastRoll { get; set; }

        [ProtoMember(15)]
        public int UsersTurn { get; set; }

        [ProtoMember(16)]
        public int UnreadMessageCount { get; set; }

        [ProtoMember(17)]
        public ulong Version { get; set; }

        [ProtoMember(18)]
        public GameStatus Status { get; set; }

        [ProtoMember(19)]
        public int? SeasonProgress { get; set; }

        [ProtoMember(20)]
        public int? WinningPlayerId { get; set; }

        [ProtoMember(21)]
        public int? ResigningPlayerId { get; set; }

        [ProtoMember(22)]
        public DateTime? GameOverDate { get; set; }

        [ProtoMember(23)]
        public string TournamentId { get; set; }

        [ProtoMember(24)]
        public TournamentType? TournamentType { get; set; }

        [ProtoMember(25)]
        public DateTime? Expiration { get; set; }

        [ProtoMember(26)]
        public int? SitAndGoTierId { get; set; }

        [ProtoMember(27)]
        public string SitAndGoRoomId { get; set; }

        [ProtoMember(28)]
        public PhantomUserType? PhantomUserType { get; set; }

        [ProtoMember(29)]
        public string PhantomUserId { get; set; }

        [ProtoMember(30)]
        public bool IsRanked { get; set; }

        [ProtoMember(31)]
        public RankedPlayAnteRewardData PlayerCreatedRankedPlayAnteRewards { get; set; }

        [ProtoMember(32)]
        public RankedPlayAnteRewardData Player2RankedPlayAnteRewards { get; set; }

        [ProtoMember(33)]
        public int? TurnTimeLimitMinutes { get; set; }

        [ProtoMember(34)]
        public DateTime? TimeLimitLastTurnDate { get; set; }

        [ProtoMember(35)]
        public EndGameRewardContext EndGameRewardContext { get; set; }

        [ProtoMember(36)]
        public Dictionary<string, List<RewardModel>> CommunityEventsPvPRewards { get; set; }

        [ProtoMember(39)]
        public PvPWageringTierDto PvPWageringTier { get; set; }

        [ProtoMember(40)]
        public GiftRewardDto Player1Gift { get; set; }

        [ProtoMember(41)]
        public GiftRewardDto Player2Gift { get; set; }

        [ProtoMember(42)]
        public string TreeClimbKey { get; set; }

        [ProtoMember(43)]
        public GameOutcome Outcome { get; set; }

        [ProtoMember(44)]
        public bool IsRandom { get; set; }

        [ProtoMember(45)]
        public RivalryDto Rivalry { get; set; }
    }
}
