/*
 * Wraps one game record so the client can read and change it through properties and tell which
 * seat belongs to this device. The record comes from a server response (which may also carry chat
 * messages and end-game rewards), from a bare record, or is built field by field from a
 * computer-opponent model. Most properties read and write the record directly, and only the Status
 * and LastMove setters raise OnPropertyChanged. DevicePlayer picks the local seat, and
 * OpponentPlayer, OpponentUserId and IsYourTurn all follow from it. For a pass-and-play game,
 * SetLocalStatus(true) must run before those seat properties are read.
 */
using System;
using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace Dice.Client.Modules.Game
{
    /// <summary>
    /// A game as the client plays it: the server's game record, seen from the signed-in player
    /// (DevicePlayer) against the other seat (OpponentPlayer). Dice master and lucky dice games are
    /// built from their own models into the same shape.
    /// </summary>
    public class Game
    {
        /// <summary>
        /// The record behind every property; the implicit conversion hands out this same instance,
        /// so a change made through either is seen by both.
        /// </summary>
        private readonly GameDto _dto;
        /// <summary>
        /// Null unless built from a server response, in which case EndGameReward is null and the
        /// scratcher count is zero.
        /// </summary>
        private readonly GameGetResponse _response;
        /// <summary>
        /// False by default and changed only through SetLocalStatus.
        /// </summary>
        private bool _isLocal;

        /// <summary>
        /// Fires with "Status" or "LastMove" whenever those setters run, even if the value did not
        /// change.
        /// </summary>
        public event Action<string> OnPropertyChanged;

        /// <summary>
        /// Unwraps Data from the network response and continues in the GameGetResponse constructor.
        /// </summary>
        public Game(Response<GameGetResponse> response) : this(response.Data)
        {
        }

        public Game(GameGetResponse response)
        {
            _response = response;
            _dto = response.Game;
            // Messages are optional; when present, this game and the messages go to
            // Conversation.GetForGame, whose result is dropped here.
            if (_response.Messages != null)
            {
                Conversation.GetForGame(this, _response.Messages);
            }
        }

        public Game() : this(new GameDto())
        {
        }

        public Game(GameDto dto)
        {
            _dto = dto;
        }

        /// <summary>
        /// A game against the computer: a dice master challenge (tower set) or a lucky dice
        /// challenge (luckyDice set). The player sits in seat 1.
        /// </summary>
        public Game(PvEGamesModel pveGame, TowerInfoModel tower, BossChallengeDto luckyDice)
        {
            // Only the tower decides GameMode: with a tower it is MasterShowdown, otherwise
            // BossChallenge, even when both flags end up false.
            IsDms = tower != null;
            IsLuckyDice = luckyDice != null;
            // A finished computer game is always recorded as Won and an unfinished one as Playing,
            // and the turn always belongs to the player. Seat 1 gets the player's dice, last roll
            // and bonus rolls; seat 2 gets no dice or last roll from the model.
            _dto = new GameDto
            {
                GameMode = IsDms ? GameMode.MasterShowdown : GameMode.BossChallenge,
                Status = pveGame.GameOver ? GameStatus.Won : GameStatus.Playing,
                CurrentPlayerId = pveGame.UserId,
                Player1 = new PlayerDto
                {
                    UserId = pveGame.UserId,
                    DisplayName = pveGame.DisplayName,
                    Name = pveGame.DisplayName,
                    Score = pveGame.Score,
                    RolledDice = pveGame.RolledDice,
                    State = ToState(pveGame.State),
                    LastRoll = ToLastRoll(pveGame.LastRoll),
                    DoOverStatus = pveGame.DoOverStatus,
                    GameBonusRollCount = pveGame.GameBonusRollCount
                },
                Player2 = new PlayerDto
                {
                    UserId = pveGame.Player2UserId,
                    DisplayName = pveGame.PLayer2DisplayName,
                    Name = pveGame.Player2Name,
                    PictureUrlMedium = pveGame.Player2Picture,
                    PictureUrlLarge = pveGame.Player2Picture,
                    Score = pveGame.Player2Score,
                    State = ToState(pveGame.Player2State),
                    DoOverStatus = pveGame.Player2DoOverStatus
                }
            };
        }

        /// <summary>
        /// Set only by the computer-game constructor, so it is false for server games.
        /// </summary>
        public bool IsDms { get; private set; }

        public bool IsLuckyDice { get; private set; }

        /// <summary>
        /// The server's record that this game wraps, for code that takes the record itself.
        /// </summary>
        public static implicit operator GameDto(Game game)
        {
            return game._dto;
        }

        public string GameId { get { return _dto.GameId; } set { _dto.GameId = value; } }
        public GameStatus Status { get { return _dto.Status; } set { _dto.Status = value; RaisePropertyChanged("Status"); } }
        public GameMode GameMode { get { return _dto.GameMode; } }
        /// <summary>
        /// Drives IsYourTurn and, in a local game or with no signed-in user, the seat DevicePlayer
        /// picks.
        /// </summary>
        public int CurrentPlayerId { get { return _dto.CurrentPlayerId; } set { _dto.CurrentPlayerId = value; } }
        public int? WinningPlayerId { get { return _dto.WinningPlayerId; } set { _dto.WinningPlayerId = value; } }
        public int? ResigningPlayerId { get { return _dto.ResigningPlayerId; } set { _dto.ResigningPlayerId = value; } }
        public string LastMove { get { return _dto.LastMove; } set { _dto.LastMove = value; RaisePropertyChanged("LastMove"); } }
        public DateTime? LastMoveDate { get { return _dto.LastMoveDate; } set { _dto.LastMoveDate = value; } }
        public LastRollDto LastRoll { get { return _dto.LastRoll; } set { _dto.LastRoll = value; } }
        public DateTime? GameOverDate { get { return _dto.GameOverDate; } set { _dto.GameOverDate = value; } }
        public bool IsGameAccepted { get { return _dto.IsGameAccepted; } set { _dto.IsGameAccepted = value; } }
        public PlayerDto Player1 { get { return _dto.Player1; } }
        public PlayerDto Player2 { get { return _dto.Player2; } }
        public string TournamentId { get { return _dto.TournamentId; } }
        public TournamentType? TournamentType { get { return _dto.TournamentType; } }
        public DateTime? Expiration { get { return _dto.Expiration; } }
        public int? SitAndGoTierId { get { return _dto.SitAndGoTierId; } }
        public string SitAndGoRoomId { get { return _dto.SitAndGoRoomId; } }
        public PhantomUserType? PhantomUserType { get { return _dto.PhantomUserType; } }
        public string PhantomUserId { get { return _dto.PhantomUserId; } }
        public bool IsRanked { get { return _dto.IsRanked; } }
        public RankedPlayAnteRewardData PlayerCreatedRankedPlayAnteRewards { get { return _dto.PlayerCreatedRankedPlayAnteRewards; } }
        public RankedPlayAnteRewardData Player2RankedPlayAnteRewards { get { return _dto.Player2RankedPlayAnteRewards; } }
        public int? TurnTimeLimitMinutes { get { return _dto.TurnTimeLimitMinutes; } }
        public DateTime? TimeLimitLastTurnDate { get { return _dto.TimeLimitLastTurnDate; } }
        public TorneVik.Dice.Common.GiftingGame.GiftRewardDto Player1Gift { get { return _dto.Player1Gift; } }
        public TorneVik.Dice.Common.GiftingGame.GiftRewardDto Player2Gift { get { return _dto.Player2Gift; } }

        /// <summary>
        /// The signed-in player's seat. In a pass-and-play game both seats are on this device, and
        /// before anyone signs in (the tutorial's game) there is no signed-in player, so it is the
        /// seat whose turn it is.
        /// </summary>
        public PlayerDto DevicePlayer
        {
            get
            {
                // Read fresh each time, so the result follows whoever is signed in now.
                var user = CommonServiceFactory.GetService<UserService>().User;
                int deviceUserId = _isLocal || user == null ? CurrentPlayerId : user.Id;
                // Seat 2 is chosen only when it exists and holds the device's id; any other id
                // falls back to seat 1. Example: Player1 id 7, Player2 id 9, signed-in user 9
                // gives Player2, and user 4 gives Player1.
                return Player2 != null && Player2.UserId == deviceUserId ? Player2 : Player1;
            }
        }

        public PlayerDto OpponentPlayer
        {
            // Whichever seat DevicePlayer did not pick; if that is seat 1 and seat 2 is null, the
            // result is null, which OpponentUserId turns into 0.
            get { return DevicePlayer == Player1 ? Player2 : Player1; }
        }

        public int OpponentUserId
        {
            get { return OpponentPlayer == null ? 0 : OpponentPlayer.UserId; }
        }

        public bool IsGameOver
        {
            get
            {
                var status = Status;
                // Playing, and any status other than these five, counts as ongoing.
                return status == GameStatus.Won || status == GameStatus.Tied || status == GameStatus.Resigned || status == GameStatus.Expired || status == GameStatus.Rejected;
            }
        }

        public bool IsYourTurn
        {
            // A finished game is never your turn, even when CurrentPlayerId still names the device
            // player.
            get { return !IsGameOver && CurrentPlayerId == DevicePlayer.UserId; }
        }

        public bool IsTournament
        {
            get { return TournamentId != null; }
        }

        public bool IsFastPlay
        {
            get { return SitAndGoTierId.HasValue; }
        }

        public bool IsGiftingGame
        {
            get { return Player1Gift != null || Player2Gift != null; }
        }

        public bool IsPhantom
        {
            get { return PhantomUserType.HasValue; }
        }

        public bool IsPVP
        {
            // Local, dice master, lucky dice, tournament or fast play each rule it out; gifting
            // and phantom games still count as PVP.
            get { return !IsLocalGame() && !IsDms && !IsLuckyDice && !IsTournament && !IsFastPlay; }
        }

        /// <summary>
        /// Lucky dice buffs the computer opponent played with on its last roll.
        /// </summary>
        public bool OpponentHasActiveBuffs
        {
            get { return OpponentPlayer != null && OpponentPlayer.LastRoll != null && OpponentPlayer.LastRoll.ActiveBuffIds != null && OpponentPlayer.LastRoll.ActiveBuffIds.Count > 0; }
        }

        public EndGameRewardContext EndGameReward
        {
            get { return _response == null ? null : _response.EndGameRewardContext; }
        }

        public Conversation Conversation
        {
            // Looked up on each read rather than stored on the game.
            get { return Conversation.GetForGame(this); }
        }

        public bool IsLocalGame()
        {
            return _isLocal;
        }

        public void SetLocalStatus(bool isLocal)
        {
            _isLocal = isLocal;
        }

        /// <summary>
        /// What the player earns for this game from its end-game reward: the base amount, times
        /// the multiplier when their score reached the threshold, plus the bonus for winning.
        /// </summary>
        public int ComputeRewardAmount(int userId)
        {
            var reward = EndGameReward;
            // Any id that does not match seat 1 is scored as seat 2, including an id matching
            // neither seat.
            var player = Player1 != null && Player1.UserId == userId ? Player1 : Player2;
            if (reward == null || player == null)
            {
                return 0;
            }
            // Example: RewardAmount 10, Multiplier 3, Threshold 200, WinningBonus 5. A winner
            // scoring 250 gets 10*3+5 = 35, and a loser scoring 150 gets 10.
            return reward.RewardAmount * (player.Score >= reward.Threshold ? reward.Multiplier : 1) + (WinningPlayerId == userId ? reward.WinningBonus : 0);
        }

        /// <summary>
        /// Scratchers the device player was granted when the game ended.
        /// </summary>
        public int ComputeScratchersRewardAmount()
        {
            // Any missing level of the response gives zero.
            if (_response == null || _response.EndGameRewards == null || _response.EndGameRewards.PvPRewards == null || _response.EndGameRewards.PvPRewards.Rewards == null)
            {
                return 0;
            }
            // Sums the quantities of rewards whose key contains "Scratcher", matched
            // case-sensitively; rewards of 1 and 3 scratchers give 4.
            return _response.EndGameRewards.PvPRewards.Rewards
                .Where(reward => reward.CommodityKey != null && reward.CommodityKey.Contains("Scratcher"))
                .Sum(reward => reward.Quantity);
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // Checks for subscribers first, because invoking a null delegate throws.
            if (OnPropertyChanged != null)
            {
                OnPropertyChanged(propertyName);
            }
        }

        /// <summary>
        /// Null in gives null out; otherwise it starts from ClientGameState.Initial() and
        /// overwrites only the board, the game-over flag and the turn count.
        /// </summary>
        private static ClientGameState ToState(ClientGameStateModel model)
        {
            if (model == null)
            {
                return null;
            }
            var state = ClientGameState.Initial();
            state.GameBoard = model.GameBoard;
            state.GameOver = model.GameOver;
            state.TurnCount = model.TurnCount;
            return state;
        }

        private static LastRollDto ToLastRoll(TurnModel turn)
        {
            // Copies only category, points and dice; other LastRollDto fields, such as
            // ActiveBuffIds, keep their defaults.
            return turn == null ? null : new LastRollDto { Category = turn.Category, Points = turn.Points, Dice = turn.Dice };
        }
    }
}
