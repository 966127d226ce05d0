/*
 * Builds and queries the game-list summary of a game. The GameDto constructor copies the shared
 * fields and turns each PlayerDto into a PlayerInfoDto without a board. The caller then sets
 * IsYourTurn and calls Populate, which picks the opponent seat from UsersTurn and IsYourTurn and
 * fills the Opponent fields. IsLocalGame, IsPVP and GetOpponentPlayerInfo read those Opponent
 * fields, so they give meaningful answers only after that order of calls. MemberwiseCloneTo pushes
 * every settable value onto an existing instance.
 */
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
        /// <summary>
        /// Leaves every member at its default, for protobuf-net to fill when reading and for
        /// callers that set properties one by one.
        /// </summary>
        public GameInfoDto()
        {
        }

        /// <summary>
        /// Takes the fields a summary shares with the full game; the tournament fields, whose turn
        /// it is and the opponent fields are left for the caller and Populate.
        /// </summary>
        public GameInfoDto(GameDto game)
        {
            GameId = game.GameId;
            // Each seat becomes a PlayerInfoDto through ToPlayerInfo; a null seat stays null,
            // which Populate and GetOpponentPlayerInfo allow for.
            Player1 = ToPlayerInfo(game.Player1);
            Player2 = ToPlayerInfo(game.Player2);
            // UsersTurn gets the id of the player to move; IsYourTurn stays false here, so the
            // caller must set it before Populate.
            UsersTurn = game.CurrentPlayerId;
            CreatedDate = game.CreatedDate;
            Status = game.Status;
            LastMove = game.LastMove;
            LastMoveDate = game.LastMoveDate;
            LastRoll = game.LastRoll;
            Version = game.Version;
            StartContext = game.StartContext;
            WinningPlayerId = game.WinningPlayerId;
            ResigningPlayerId = game.ResigningPlayerId;
            GameOverDate = game.GameOverDate;
            Expiration = game.Expiration;
            SitAndGoTierId = game.SitAndGoTierId;
            SitAndGoRoomId = game.SitAndGoRoomId;
            PhantomUserType = game.PhantomUserType;
            PhantomUserId = game.PhantomUserId;
            IsRanked = game.IsRanked;
            PlayerCreatedRankedPlayAnteRewards = game.PlayerCreatedRankedPlayAnteRewards;
            Player2RankedPlayAnteRewards = game.Player2RankedPlayAnteRewards;
            TurnTimeLimitMinutes = game.TurnTimeLimitMinutes;
            TimeLimitLastTurnDate = game.TimeLimitLastTurnDate;
            PvPWageringTier = game.PvPWageringTier;
            Player1Gift = game.Player1Gift;
            Player2Gift = game.Player2Gift;
            TreeClimbKey = game.TreeClimbKey;
            Outcome = game.Outcome;
            IsRandom = game.IsRandom;
        }

        [ProtoMember(1)]
        public string GameId { get; set; }

        [ProtoMember(2)]
        public DateTime CreatedDate { get; set; }

        /// <summary>
        /// Stays 0 until Populate or the caller sets it; IsLocalGame and GetOpponentPlayerInfo both
        /// read it.
        /// </summary>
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

        /// <summary>
        /// Not filled by the GameDto constructor, nor are SeasonProgress, EndGameRewardContext,
        /// CommunityEventsPvPRewards and Rivalry.
        /// </summary>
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

        /// <summary>
        /// Local games carry their end only in Status, so it is read from there rather than from
        /// GameOverDate.
        /// </summary>
        public bool IsGameOver
        {
            // Any status other than these three, Rejected included, counts as over. It is get-only
            // and has no ProtoMember, so it is never serialized and MemberwiseCloneTo skips it.
            get { return Status != GameStatus.Requested && Status != GameStatus.Playing && Status != GameStatus.Searching; }
        }

        public bool IsGiftingGame
        {
            get { return Player1Gift != null || Player2Gift != null; }
        }

        public bool IsGiftGame()
        {
            return IsGiftingGame;
        }

        public bool IsPVP()
        {
            // Works by exclusion: a summary with OpponentUserId -1, a TournamentId or a
            // SitAndGoTierId is not PvP, and every other one is, including one whose Opponent
            // fields were never filled.
            return !IsLocalGame() && !IsTournament() && !IsFastPlay();
        }

        public bool HasOpponentDeclined()
        {
            return Status == GameStatus.Rejected;
        }

        /// <summary>
        /// Fills the opponent fields from the other seat: when it is the player's turn the
        /// opponent is the seat whose turn it is not, otherwise the seat whose turn it is.
        /// </summary>
        public void Populate()
        {
            // Example: Player1 has id 5, Player2 has id 9 and UsersTurn is 5. With IsYourTurn
            // true, (5 == 5) != true is false, so Player2 (9) is the opponent. With IsYourTurn
            // false the test is true, so Player1 (5), the one to move, is the opponent. A null
            // Player1 always falls through to Player2.
            var opponent = Player1 != null && (Player1.UserId == UsersTurn) != IsYourTurn ? Player1 : Player2;
            // When the chosen seat is null the Opponent fields keep what they held, which is 0 and
            // null on a fresh summary.
            if (opponent == null)
                return;

            OpponentUserId = opponent.UserId;
            OpponentName = opponent.Name;
            OpponentDisplayName = opponent.DisplayName;
            OpponentPictureUrlSmall = opponent.PictureUrlSmall;
            OpponentPictureUrlMedium = opponent.PictureUrlMedium;
        }

        /// <summary>
        /// Pass-and-play summaries are built with OpponentUserId -1.
        /// </summary>
        public bool IsLocalGame()
        {
            return OpponentUserId == -1;
        }

        public bool IsFastPlay()
        {
            // Only presence is tested, so a tier id of 0 still counts as fast play.
            return SitAndGoTierId.HasValue;
        }

        public bool IsTournament()
        {
            // A sit-and-go game is not a tournament even with TournamentId set, so a summary
            // answers true to at most one of IsFastPlay and IsTournament.
            return TournamentId != null && !IsFastPlay();
        }

        public PlayerInfoDto GetOpponentPlayerInfo()
        {
            // Matches on OpponentUserId, so Populate must run first. With no match, for example
            // OpponentUserId 0 on a fresh summary, it returns Player2 whether or not Player2
            // matches.
            return Player1 != null && Player1.UserId == OpponentUserId ? Player1 : Player2;
        }

        private static PlayerInfoDto ToPlayerInfo(PlayerDto player)
        {
            if (player == null)
                return null;

            // TurnCount comes from the seat's board state and is 0 when State is null; Skin is not
            // set and stays null.
            return new PlayerInfoDto
            {
                UserId = player.UserId,
                Name = player.Name,
                DisplayName = player.DisplayName,
                Score = player.Score,
                PictureUrlSmall = player.PictureUrlSmall,
                PictureUrlMedium = player.PictureUrlMedium,
                PictureUrlLarge = player.PictureUrlLarge,
                Level = player.Level,
                EquippedVanityItems = player.EquippedVanityItems,
                RankedPlayRank = player.RankedPlayRank,
                LastRoll = player.LastRoll,
                TurnCount = player.State == null ? 0 : player.State.TurnCount,
                Presence = player.Presence,
                UserPicture = player.UserPicture
            };
        }

        /// <summary>
        /// Copies every settable property onto target, so objects that already hold target see the
        /// new values.
        /// </summary>
        public void MemberwiseCloneTo(GameInfoDto target)
        {
            // Reflection walks the public properties on every call. Get-only ones such as
            // IsGameOver and IsGiftingGame fail CanWrite, and on target they are worked out again
            // from the copied fields. Values are assigned as they are, so reference-type members
            // such as Player1 and Player2 end up as the same objects in this and target. A null
            // target makes SetValue throw.
            foreach (var property in typeof(GameInfoDto).GetProperties())
            {
                if (property.CanWrite)
                    property.SetValue(target, property.GetValue(this));
            }
        }
    }
}
