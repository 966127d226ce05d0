// Stands in for the game's server: the routes of Dice Duels, Dice Masters and Lucky Dice.
// A Dice Duel is a PvP game of the game store (Game.Games.cs) between two accounts, ranked in a season of the catalog
// ("challenges.rankedSeasons"): its fee, a free duel now and then ("challenges.rankedPlay"), and at its end the rank,
// the prizes and the leaderboards move by the result.
// A Dice Master or the Lucky Dice boss is the server's side of a game against the player: it rolls random dice and
// scores each turn in the best open category by the game board's own scoring; the player's dice for each turn are
// drawn here too, and the player's turns are scored the same way. Towers, seasons, boss challenges and their terms
// are the catalog's ("challenges"); runs, streaks, histories, buffs and every fee and reward are computed from the
// requests and paid from or into the account's inventory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.Modules.Buffs;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.Modules;
using UnityEngine;

namespace GameServer
{
    // What an account keeps of Dice Masters and Lucky Dice: a run for each tower, the masters defeated in each season,
    // a run for each boss challenge, and the buffs won.
    internal partial class Account
    {
        public readonly Dictionary<string, TowerRun> TowerRuns = new Dictionary<string, TowerRun>();
        public readonly Dictionary<string, List<DefeatedMasterModel>> DefeatedMasters = new Dictionary<string, List<DefeatedMasterModel>>();
        public readonly Dictionary<string, BossRun> BossRuns = new Dictionary<string, BossRun>();
        public readonly List<UserBuffDto> Buffs = new List<UserBuffDto>();
    }

    // A player's way up a tower: its status as the client reads it, and its latest game.
    internal class TowerRun
    {
        public TowerStatusModel Status;
        public PveMatch Match;
    }

    // A player's boss challenge: its status, its latest game, and when a won challenge opens again.
    internal class BossRun
    {
        public PvEGameStatus Status = PvEGameStatus.Available;
        public PveMatch Match;
        public DateTime? NextChallengeAvailable;
    }

    // A catalog entry of a boss challenge: the challenge, the boss as an opponent, and the buff a win gives.
    internal class BossEntry
    {
        public BossChallengeDto Challenge;
        public PvEOpponentModel Boss;
        public UserBuffDto Buff;
    }

    // A game of 13 turns between the player and a server-side opponent. The player's dice for the turn are drawn here
    // (RolledDice, which the board reads in order); the opponent plays its turn after each of the player's.
    internal class PveMatch
    {
        private static readonly System.Random Dice = new System.Random();

        public readonly string Id = Guid.NewGuid().ToString("N");
        public readonly TowerPositionModel Position;
        public readonly int[] PlayerBoard = Enumerable.Repeat(-1, 13).ToArray();
        public readonly int[] OpponentBoard = Enumerable.Repeat(-1, 13).ToArray();
        public int PlayerTurns;
        public int OpponentTurns;
        public int[] RolledDice = Draw();
        public TurnModel PlayerLastRoll;
        public TurnModel OpponentLastRoll;
        public DateTime? LastMoveDate;
        public DateTime? GameOverDate;
        // How many times the opponent rolls in a turn: its skill.
        public readonly int OpponentRolls;
        public readonly DoOverConfig DoOverConfig;
        public readonly DoOverState DoOver;

        public PveMatch(TowerPositionModel position, int opponentRolls, DoOverConfig doOver)
        {
            Position = position;
            OpponentRolls = opponentRolls;
            DoOverConfig = doOver;
            DoOver = new DoOverState(doOver);
        }

        public bool Over
        {
            get { return PlayerTurns == 13 && OpponentTurns == 13; }
        }

        public int PlayerScore
        {
            get { return Total(PlayerBoard); }
        }

        public int OpponentScore
        {
            get { return Total(OpponentBoard); }
        }

        // Ties go to the opponent.
        public bool PlayerWon
        {
            get { return Over && PlayerScore > OpponentScore; }
        }

        // The total with the upper bonus, as the game's state counts it.
        private static int Total(int[] board)
        {
            return new ClientGameState { GameBoard = board }.GetScore();
        }

        private static int[] Draw()
        {
            return Enumerable.Range(0, 20).Select(i => Dice.Next(1, 7)).ToArray();
        }

        // The player's turn: the category must be open and the final roll's dice must have come from the dice drawn
        // for the turn (unless the client turned the check off); a fourth roll is a bonus roll, paid for here. It
        // scores by the game's rules.
        public Error PlayerTurn(PlayTurnRequest request, Func<bool> payBonusRoll)
        {
            var final = request.Rolls == null || request.Rolls.Length == 0 ? null : request.Rolls[request.Rolls.Length - 1];
            if (request.CategoryId < 0 || request.CategoryId > 12 || PlayerBoard[request.CategoryId] != -1)
            {
                return new Error(0, "That category is not open.", HttpStatusCode.BadRequest);
            }
            if (final == null || final.Length != 5 || final.Any(roll => roll == null || roll.Die < 1 || roll.Die > 6))
            {
                return new Error(0, "The turn has no roll of five dice.", HttpStatusCode.BadRequest);
            }
            var dice = final.Select(roll => roll.Die).ToArray();
            var drawn = RolledDice.ToList();
            if (!request.DisableRollValidation && !dice.All(die => drawn.Remove(die)))
            {
                return new Error(0, "Those dice were not rolled.", HttpStatusCode.BadRequest);
            }
            if (request.Rolls.Length > 3 && !payBonusRoll())
            {
                return Errors.Economy.InsufficientFunds;
            }
            var category = (RollCategory)request.CategoryId;
            PlayerBoard[request.CategoryId] = PveScoring.Points(PlayerBoard, category, dice);
            PlayerLastRoll = new TurnModel { Category = category, Points = PlayerBoard[request.CategoryId], Dice = dice };
            PlayerTurns++;
            RolledDice = Draw();
            LastMoveDate = DateTime.UtcNow;
            return null;
        }

        // The opponent's turn, played as its skill lets it.
        public void OpponentTurn()
        {
            OpponentLastRoll = Play(OpponentBoard, OpponentRolls);
            OpponentTurns++;
            if (Over)
            {
                GameOverDate = DateTime.UtcNow;
            }
        }

        // A turn by the game's rules: five dice rolled, the dice of the most frequent face kept and the others rolled
        // again as often as the rolls allow, and the open category worth most scored.
        private static TurnModel Play(int[] board, int rolls)
        {
            var dice = Enumerable.Range(0, 5).Select(i => Dice.Next(1, 7)).ToArray();
            for (var roll = 1; roll < rolls; roll++)
            {
                var kept = dice.GroupBy(die => die).OrderByDescending(face => face.Count()).ThenByDescending(face => face.Key).First().Key;
                dice = dice.Select(die => die == kept ? die : Dice.Next(1, 7)).ToArray();
            }
            var category = Enumerable.Range(0, 13).Where(c => board[c] == -1).Select(c => (RollCategory)c)
                .OrderByDescending(c => PveScoring.Points(board, c, dice)).First();
            board[(int)category] = PveScoring.Points(board, category, dice);
            return new TurnModel { Category = category, Points = board[(int)category], Dice = dice };
        }

        // The rest of the game played for both, the player with all three rolls to win or one to lose, until it ends as
        // asked (for the autoplay routes).
        public void Autoplay(bool win)
        {
            var board = (int[])PlayerBoard.Clone();
            var opponent = (int[])OpponentBoard.Clone();
            var turns = PlayerTurns;
            for (var attempt = 0; attempt < 100 && (!Over || PlayerWon != win); attempt++)
            {
                board.CopyTo(PlayerBoard, 0);
                opponent.CopyTo(OpponentBoard, 0);
                PlayerTurns = OpponentTurns = turns;
                while (!Over)
                {
                    PlayerLastRoll = Play(PlayerBoard, win ? 3 : 1);
                    PlayerTurns++;
                    OpponentTurn();
                }
            }
            RolledDice = Draw();
            LastMoveDate = DateTime.UtcNow;
        }

        // What a triple replay of the turn costs, and how many are left: on this turn, free, and in the game.
        public DoOverStatusModel DoOverStatus
        {
            get
            {
                var turn = Math.Min(PlayerTurns, 12);
                var cost = DoOverConfig.HasCost() ? DoOverConfig.CostByTurn[turn] : new DoOverCost();
                return new DoOverStatusModel
                {
                    CostCommodityKey = cost.CostCommodityKey,
                    Cost = cost.Cost,
                    NumberAvailable = Math.Max(0, DoOver.TurnLimit - DoOver.GetUsedOnTurn(turn)),
                    FreeNumberAvailable = Math.Max(0, DoOver.FreeLimit - DoOver.GetFreeUsed()),
                    NumberRemainingInGame = Math.Max(0, DoOver.GameLimit - DoOver.GetNumberUsed())
                };
            }
        }

        public ClientGameStateModel PlayerState
        {
            get { return new ClientGameStateModel { GameBoard = (int[])PlayerBoard.Clone(), GameOver = Over, TurnCount = PlayerTurns }; }
        }

        public ClientGameStateModel OpponentState
        {
            get { return new ClientGameStateModel { GameBoard = (int[])OpponentBoard.Clone(), GameOver = Over, TurnCount = OpponentTurns }; }
        }

        // Draws the turn's dice again, after the replay was paid for.
        public void Replay(bool free, int bonusRollsSpent)
        {
            var turn = PlayerTurns;
            DoOver.InitBonusRollTracking();
            if (free)
            {
                DoOver.FreeUsedByTurn[turn]++;
            }
            else
            {
                DoOver.PaidUsedByTurn[turn]++;
            }
            DoOver.BonusRollsUsedByTurn[turn]++;
            DoOver.BonusRollsSpentByTurn[turn] += bonusRollsSpent;
            RolledDice = Draw();
        }
    }

    // The game board's scoring (BaseGameBoardViewModel's category judges) for the dice given; a five of a kind after the
    // first one scored in its category adds the 50 bonus, as the board does.
    internal class PveScoring : BaseGameBoardViewModel
    {
        private static PveScoring _board;

        public static int Points(int[] board, RollCategory category, int[] dice)
        {
            if (_board == null)
            {
                _board = new GameObject("Server's board").AddComponent<PveScoring>();
            }
            return _board.Score(category, dice) + (board[(int)RollCategory.FiveOfAKind] > 0 && _board.Score(RollCategory.FiveOfAKind, dice) == 50 ? 50 : 0);
        }

        private int Score(RollCategory category, int[] dice)
        {
            dice.CopyTo(_currentValues, 0);
            switch (category)
            {
                case RollCategory.ThreeOfAKind: return ScoreThreeOfAKind();
                case RollCategory.FourOfAKind: return ScoreFourOfAKind();
                case RollCategory.FullHouse: return ScoreFullHouse();
                case RollCategory.SmallStraight: return ScoreSmallStraight();
                case RollCategory.LargeStraight: return ScoreLargeStraight();
                case RollCategory.FiveOfAKind: return ScoreFiveOfAKind();
                case RollCategory.Chance: return ScoreChance();
                default: return ScoreTop((int)category + 1);
            }
        }
    }

    internal partial class Game
    {
        private void AddChallengesRoutes()
        {
            AddDuelsRoutes();
            AddDiceMastersRoutes();
            AddLuckyDiceRoutes();
        }

        // Dice Masters: the catalog's towers ("challenges.towers", each a tower and, as its status, the
        // terms of its runs: when the next master opens and closes after a game, read at the game's end, and what a
        // pay-ahead, a save after expiry and a fresh start cost) and seasons ("challenges.dmsSeasons").
        private void AddDiceMastersRoutes()
        {
            Add<TowersResponse>("GET", "towers", true, call => new TowersResponse
            {
                Towers = Towers().Select(tower => new TowerInfoModel { Tower = tower.Tower, Status = TowerStatus(call.Account, tower) }).ToArray()
            });
            Add<GameResponse>("GET", "me/towers/{id}", true, TowerGame);
            Add<PlayTurnResponse>("POST", "me/towers/{id}/turns", true, call => TowerTurn(call, false, null), true);
            Add<PlayTurnResponse>("POST", "me/towers/{id}/autoplay", true, call => TowerTurn(call, true, call.Query.ContainsKey("win") ? bool.Parse(call.Query["win"]) : (bool?)null));
            Add<MutateGameResponse>("POST", "me/towers/{id}/do-over", true, TowerDoOver);
            Add<MutateGameResponse>("POST", "me/towers/{id}/pay-ahead", true, TowerPayAhead);
            Add<MutateGameResponse>("POST", "me/towers/{id}/resurrect", true, TowerResurrect);
            Add<MutateGameResponse>("POST", "me/towers/{id}/rewind", true, TowerRewind);
            Add<MutateGameResponse>("POST", "me/towers/{id}/reset", true, TowerReset);
            Add<DmsSeasonsResponse>("GET", "dms/me/seasons", true, call => new DmsSeasonsResponse
            {
                ActiveSeasons = DmsSeasons().Where(s => s.StartDate <= DateTime.UtcNow && DateTime.UtcNow < s.EndDate).Select(s => new DmsSeasonDto { Season = s, Player = SeasonPlayer(call.Account, s.SeasonKey) }).ToList()
            });
            Add<DefeatedMastersResponse>("GET", "me/dms/history/{season}", true, call => new DefeatedMastersResponse
            {
                DefeatedMasters = History(call.Account, call.Path["season"]).Take(call.Query.ContainsKey("pageSize") ? int.Parse(call.Query["pageSize"]) : 10).ToList()
            });
            Add<LeaderboardResponse<DiceUserInfo>>("GET", "dms/seasons/{key}/leaderboard", true, call =>
            {
                var entries = SeasonLeaderboard(_accounts, call.Path["key"]);
                return new LeaderboardResponse<DiceUserInfo> { Leaderboard = entries, TotalEntries = entries.Count };
            });
            Add<BuddiesLeaderboardResponse<DiceUserInfo>>("GET", "dms/seasons/{key}/buddies/leaderboard", true, call => new BuddiesLeaderboardResponse<DiceUserInfo>
            {
                Leaderboard = SeasonLeaderboard(new[] { call.Account }, call.Path["key"]),
                InviteList = new List<PlayerEntry>(),
                Messages = new List<string>()
            });
        }

        private List<TowerInfoModel> Towers()
        {
            return _catalog.Get<List<TowerInfoModel>>("challenges.towers");
        }

        private List<DmsSeasonInfoDto> DmsSeasons()
        {
            return _catalog.Get<List<DmsSeasonInfoDto>>("challenges.dmsSeasons");
        }

        // The account's run up the tower, begun on first sight: never played, at the bottom.
        private static TowerRun Run(Account account, TowerInfoModel tower)
        {
            TowerRun run;
            if (!account.TowerRuns.TryGetValue(tower.Tower.Id, out run))
            {
                run = account.TowerRuns[tower.Tower.Id] = new TowerRun
                {
                    Status = new TowerStatusModel
                    {
                        NeverPlayed = true,
                        MasterChallengeStatus = MasterChallengeStatus.NotStarted,
                        ExpirationCost = tower.Status.ExpirationCost,
                        ExpirationCostKey = tower.Status.ExpirationCostKey,
                        GameCreatedDate = DateTime.UtcNow
                    }
                };
            }
            return run;
        }

        // The status as of now: a master not challenged (its first turn not played) before its entry closed has expired.
        private static TowerStatusModel TowerStatus(Account account, TowerInfoModel tower)
        {
            var status = Run(account, tower).Status;
            status.CurrentTime = DateTime.UtcNow;
            if (!status.NeverPlayed && status.MasterChallengeStatus != MasterChallengeStatus.InProgress && status.EntryEndTime < DateTime.UtcNow)
            {
                status.MasterChallengeStatus = MasterChallengeStatus.Expired;
                status.ResurrectionOption = null;
                status.PayAheadCost = null;
                status.PayAheadCostKey = null;
            }
            return (TowerStatusModel)Program.Model.DeepClone(status);
        }

        private TowerInfoModel Tower(Call call)
        {
            return Towers().FirstOrDefault(t => t.Tower.Id == call.Path["id"]);
        }

        private static bool Running(TowerInfoModel tower)
        {
            return (tower.Tower.StartDate == null || tower.Tower.StartDate <= DateTime.UtcNow) && (tower.Tower.EndDate == null || DateTime.UtcNow < tower.Tower.EndDate);
        }

        // The latest game of the tower; a new one against the master at the run's position once its entry is open. A
        // game is the player's once its first turn is played.
        private object TowerGame(Call call)
        {
            var tower = Tower(call);
            if (tower == null || !Running(tower))
            {
                return Errors.MasterShowdown.TowerExpired;
            }
            var run = Run(call.Account, tower);
            var status = TowerStatus(call.Account, tower);
            if ((run.Match == null || run.Match.Over) && status.MasterChallengeStatus != MasterChallengeStatus.Expired && !(status.EntryStartTime > DateTime.UtcNow))
            {
                StartTowerGame(tower, run);
            }
            return run.Match == null || run.Match.Over && status.MasterChallengeStatus == MasterChallengeStatus.Expired ? (object)Errors.MasterShowdown.ChallengeExpired : TowerState<GameResponse>(call.Account, tower, run);
        }

        private void StartTowerGame(TowerInfoModel tower, TowerRun run)
        {
            var challenge = tower.Tower.Tiers[run.Status.TierIndex].MasterChallenges[run.Status.MasterChallengeIndex];
            run.Match = new PveMatch(new TowerPositionModel(run.Status), Math.Max(1, Math.Min(3, (challenge.MinScore + challenge.MaxScore) / 160)), _catalog.Get<DoOverConfig>("challenges.doOver"));
            run.Status.GameId = run.Match.Id;
            run.Status.GameCreatedDate = DateTime.UtcNow;
            run.Status.EntryStartTime = null;
        }

        // The first turn makes the game the player's: it runs until the tower ends, and a lost streak that wasn't
        // saved is gone.
        private static void StartedTowerGame(TowerInfoModel tower, TowerStatusModel status)
        {
            if (status.MasterChallengeStatus == MasterChallengeStatus.Failed)
            {
                status.StreakCount = 0;
            }
            status.NeverPlayed = false;
            status.MasterChallengeStatus = MasterChallengeStatus.InProgress;
            status.EntryEndTime = tower.Tower.EndDate;
            status.GameEndTime = tower.Tower.EndDate;
            status.PayAheadCost = null;
            status.PayAheadCostKey = null;
            status.ResurrectionOption = null;
        }

        // The game and the tower's status, as a game state, a game response or a mutated game.
        private static T TowerState<T>(Account account, TowerInfoModel tower, TowerRun run) where T : GameStateModel, new()
        {
            return new T { Game = run.Match == null ? null : TowerGameModel(account, tower, run), TowerStatus = TowerStatus(account, tower) };
        }

        // The game as the board reads it: the player in seat 1, the master in seat 2.
        private static GameModel TowerGameModel(Account account, TowerInfoModel tower, TowerRun run)
        {
            var match = run.Match;
            var challenge = tower.Tower.Tiers[match.Position.TierIndex].MasterChallenges[match.Position.MasterChallengeIndex];
            var masterId = -1000 - match.Position.TierIndex * 100 - match.Position.MasterChallengeIndex;
            var fee = tower.Status.ResurrectionOption;
            return new GameModel
            {
                Id = match.Id,
                CurrentPlayerId = account.Id,
                WinningPlayerId = match.Over ? match.PlayerWon ? account.Id : masterId : (int?)null,
                Status = !match.Over ? PvEGameStatus.InProgress : match.PlayerWon ? PvEGameStatus.Win : PvEGameStatus.Loss,
                Player1 = new GameChallengerModel
                {
                    UserId = account.Id,
                    Name = account.Name,
                    DisplayName = account.DisplayName,
                    Score = match.PlayerScore,
                    ProjectedScore = match.PlayerScore,
                    State = match.PlayerState,
                    LastRoll = match.PlayerLastRoll,
                    StateVersion = match.PlayerTurns,
                    RolledDice = match.RolledDice,
                    DoOverStatus = match.DoOverStatus
                },
                Player2 = new GamePlayerModel
                {
                    UserId = masterId,
                    Name = challenge.Master.Name,
                    DisplayName = challenge.Master.Name,
                    Score = match.OpponentScore,
                    ProjectedScore = match.OpponentScore,
                    State = match.OpponentState,
                    LastRoll = match.OpponentLastRoll,
                    StateVersion = match.OpponentTurns
                },
                LastMoveDate = match.LastMoveDate,
                GameOverDate = match.GameOverDate,
                Expiration = tower.Tower.EndDate,
                RewindCost = fee == null ? (int?)null : fee.Cost,
                RewindCostKey = fee == null ? null : fee.CostKey,
                // A fresh start is offered while a streak is at stake and the master is ahead.
                ShowRewindPrompt = !match.Over && run.Status.StreakCount > 0 && match.OpponentScore > match.PlayerScore,
                CurrentPosition = match.Position,
                WinPosition = Next(tower, match.Position),
                LossPosition = match.Position,
                LastRoll = match.OpponentLastRoll
            };
        }

        // The position above: the next master of the tier, or the first of the next tier, or the bottom again.
        private static TowerPositionModel Next(TowerInfoModel tower, TowerPositionModel position)
        {
            if (position.MasterChallengeIndex + 1 < tower.Tower.Tiers[position.TierIndex].MasterChallenges.Length)
            {
                return new TowerPositionModel { TierIndex = position.TierIndex, MasterChallengeIndex = position.MasterChallengeIndex + 1 };
            }
            return new TowerPositionModel { TierIndex = position.TierIndex + 1 < tower.Tower.Tiers.Length ? position.TierIndex + 1 : 0 };
        }

        private object CheckTowerGame(Call call, TowerInfoModel tower, string gameId)
        {
            if (tower == null || !Running(tower))
            {
                return Errors.MasterShowdown.TowerExpired;
            }
            var run = Run(call.Account, tower);
            if (run.Match == null || run.Match.Over || gameId != null && gameId != run.Match.Id || TowerStatus(call.Account, tower).MasterChallengeStatus == MasterChallengeStatus.Expired)
            {
                return Errors.MasterShowdown.ChallengeExpired;
            }
            return run;
        }

        // The player's turn and the master's answer (or, for autoplay, the rest of the game): the states after each,
        // and at the game's end a third with the tower's new status. A bonus roll (a fourth roll) is paid for here.
        private object TowerTurn(Call call, bool autoplay, bool? win)
        {
            var request = call.Read<PlayTurnRequest>();
            var tower = Tower(call);
            var checkedRun = CheckTowerGame(call, tower, autoplay ? null : request.GameId);
            var run = checkedRun as TowerRun;
            if (run == null)
            {
                return checkedRun;
            }
            var states = new List<GameStateModel>();
            if (autoplay)
            {
                StartedTowerGame(tower, run.Status);
                run.Match.Autoplay(win ?? true);
                states.Add(TowerState<GameStateModel>(call.Account, tower, run));
            }
            else
            {
                var error = run.Match.PlayerTurn(request, () => Pay(call.Account, "BonusRoll", 1));
                if (error != null)
                {
                    return error;
                }
                StartedTowerGame(tower, run.Status);
                states.Add(TowerState<GameStateModel>(call.Account, tower, run));
                run.Match.OpponentTurn();
            }
            states.Add(TowerState<GameStateModel>(call.Account, tower, run));
            var response = new PlayTurnResponse();
            if (run.Match.Over)
            {
                EndTowerGame(call.Account, tower, run, response);
                AddWeeklyPoints(call.Account, run.Match.PlayerScore, run.Match.PlayerWon);
                states.Add(TowerState<GameStateModel>(call.Account, tower, run));
            }
            response.States = states.ToArray();
            return response;
        }

        // A win pays the master's rewards (and the tier's, and the streak chest at the tower's top), adds to the
        // streak and the season's history, and moves up; a loss keeps the place and offers a fresh start while a
        // streak is at stake. Either way the next master opens and closes as the tower's terms say.
        private void EndTowerGame(Account account, TowerInfoModel tower, TowerRun run, PlayTurnResponse response)
        {
            var status = run.Status;
            var position = run.Match.Position;
            var tier = tower.Tower.Tiers[position.TierIndex];
            var challenge = tier.MasterChallenges[position.MasterChallengeIndex];
            if (run.Match.PlayerWon)
            {
                status.StreakCount++;
                status.MasterChallengeStatus = MasterChallengeStatus.NotStarted;
                response.RewardsGranted = Grant(account, challenge.Rewards);
                var season = DmsSeasons().FirstOrDefault(s => s.StartDate <= DateTime.UtcNow && DateTime.UtcNow < s.EndDate);
                if (season != null)
                {
                    History(account, season.SeasonKey).Insert(0, new DefeatedMasterModel { Master = challenge.Master, PlayerScore = run.Match.PlayerScore, MasterScore = run.Match.OpponentScore, Rewards = challenge.Rewards });
                }
                if (status.HighestDefeatedChallenge == null || Height(tower, position) > Height(tower, status.HighestDefeatedChallenge))
                {
                    status.HighestDefeatedChallenge = new TowerPositionModel(position);
                }
                status.CurrentHighestDefeatedChallenge = new TowerPositionModel(position);
                var next = Next(tower, position);
                if (next.TierIndex != position.TierIndex)
                {
                    response.TierRewardsGranted = Grant(account, tier.TierRewards);
                }
                if (next.TierIndex < position.TierIndex)
                {
                    status.TowerCompletionCount++;
                    response.TowerRewardsGranted = Grant(account, StreakChest(tower, status.StreakCount));
                }
                status.TierIndex = next.TierIndex;
                status.MasterChallengeIndex = next.MasterChallengeIndex;
            }
            else
            {
                status.MasterChallengeStatus = MasterChallengeStatus.Failed;
                status.ResurrectionOption = status.StreakCount > 0 && tower.Status.ResurrectionOption != null ? new ResurrectionOptionModel(position)
                {
                    Cost = tower.Status.ResurrectionOption.Cost,
                    CostKey = tower.Status.ResurrectionOption.CostKey,
                    EntryEndTime = tower.Status.EntryEndTime,
                    GameEndTime = tower.Status.EntryEndTime
                } : null;
            }
            status.EntryStartTime = tower.Status.EntryStartTime > DateTime.UtcNow ? tower.Status.EntryStartTime : null;
            status.EntryEndTime = tower.Status.EntryEndTime;
            status.GameEndTime = tower.Status.EntryEndTime;
            status.PayAheadCost = tower.Status.PayAheadCost;
            status.PayAheadCostKey = tower.Status.PayAheadCostKey;
            status.LastMoveDate = DateTime.UtcNow;
        }

        private static int Height(TowerInfoModel tower, TowerPositionModel position)
        {
            return tower.Tower.Tiers.Take(position.TierIndex).Sum(t => t.MasterChallenges.Length) + position.MasterChallengeIndex;
        }

        // The streak chest of the reward cycle in force: one for each streak length, longer streaks keeping the last.
        private static IEnumerable<RewardModel> StreakChest(TowerInfoModel tower, int streak)
        {
            var cycle = (tower.Tower.DynamicChestRewards ?? new List<TimedChestRewardModel>()).FirstOrDefault(c => c.ValidUntil == null || DateTime.UtcNow < c.ValidUntil);
            var chests = cycle == null ? null : cycle.StreakRewards;
            return chests == null || chests.Count == 0 ? null : chests[Math.Max(0, Math.Min(streak - 1, chests.Count - 1))].Rewards;
        }

        // A triple replay of the turn: free while free ones last, else its cost and the bonus roll that led to it.
        private object TowerDoOver(Call call)
        {
            var request = call.Read<DoOverMutateGameRequest>();
            var tower = Tower(call);
            var checkedRun = CheckTowerGame(call, tower, request.GameId);
            var run = checkedRun as TowerRun;
            if (run == null)
            {
                return checkedRun;
            }
            var error = DoOver(call.Account, run.Match, request);
            return error ?? (object)TowerState<MutateGameResponse>(call.Account, tower, run);
        }

        private Error DoOver(Account account, PveMatch match, DoOverMutateGameRequest request)
        {
            var doOver = match.DoOverStatus;
            if (doOver.NumberAvailable == 0 || doOver.NumberRemainingInGame == 0)
            {
                return new Error(0, "No triple replay is left.", HttpStatusCode.Conflict);
            }
            var free = doOver.FreeNumberAvailable > 0;
            if (!free && !Pay(account, doOver.CostCommodityKey, doOver.Cost, "BonusRoll", 1))
            {
                return Errors.Economy.InsufficientFunds;
            }
            match.Replay(free, request.BonusRollsSpent);
            return null;
        }

        // Paying to face the next master before its entry opens.
        private object TowerPayAhead(Call call)
        {
            var tower = Tower(call);
            if (tower == null || !Running(tower))
            {
                return Errors.MasterShowdown.TowerExpired;
            }
            var run = Run(call.Account, tower);
            var status = TowerStatus(call.Account, tower);
            if (status.PayAheadCost == null || status.EntryStartTime == null || status.EntryStartTime <= DateTime.UtcNow)
            {
                return new Error(0, "There is no wait to pay ahead of.", HttpStatusCode.Conflict);
            }
            if (!Pay(call.Account, status.PayAheadCostKey, status.PayAheadCost.Value))
            {
                return Errors.Economy.InsufficientFunds;
            }
            run.Status.EntryStartTime = DateTime.UtcNow;
            run.Status.PayAheadCost = null;
            run.Status.PayAheadCostKey = null;
            return TowerState<MutateGameResponse>(call.Account, tower, run);
        }

        // A fresh start after a loss: the streak is kept and the same master can be faced again at once; paid unless
        // an incentivized video paid for it.
        private object TowerResurrect(Call call)
        {
            var tower = Tower(call);
            if (tower == null || !Running(tower))
            {
                return Errors.MasterShowdown.TowerExpired;
            }
            var run = Run(call.Account, tower);
            var option = TowerStatus(call.Account, tower).ResurrectionOption;
            if (option == null)
            {
                return Errors.MasterShowdown.ChallengeExpired;
            }
            var video = call.Query.ContainsKey("incentivizedVideoOverrideCost") && bool.Parse(call.Query["incentivizedVideoOverrideCost"]);
            if (!video && !Pay(call.Account, option.CostKey, option.Cost))
            {
                return Errors.Economy.InsufficientFunds;
            }
            run.Status.MasterChallengeStatus = MasterChallengeStatus.NotStarted;
            run.Status.ResurrectionOption = null;
            run.Status.EntryEndTime = tower.Tower.EndDate;
            run.Status.PayAheadCost = null;
            run.Status.PayAheadCostKey = null;
            StartTowerGame(tower, run);
            return TowerState<MutateGameResponse>(call.Account, tower, run);
        }

        // A fresh start during a game the master is winning: the same master from the first turn, streak kept.
        private object TowerRewind(Call call)
        {
            var request = call.Read<RewindGameRequest>();
            var tower = Tower(call);
            var checkedRun = CheckTowerGame(call, tower, request.GameId);
            var run = checkedRun as TowerRun;
            if (run == null)
            {
                return checkedRun;
            }
            var fee = tower.Status.ResurrectionOption;
            if (!TowerGameModel(call.Account, tower, run).ShowRewindPrompt)
            {
                return new Error(0, "This game can't be started afresh now.", HttpStatusCode.Conflict);
            }
            if (fee != null && !Pay(call.Account, fee.CostKey, fee.Cost))
            {
                return Errors.Economy.InsufficientFunds;
            }
            StartTowerGame(tower, run);
            return TowerState<MutateGameResponse>(call.Account, tower, run);
        }

        // Starting over after an expiry or a loss: from the bottom with no streak, or, paid as the tower's terms say,
        // keeping the place and the streak.
        private object TowerReset(Call call)
        {
            var request = call.Read<ResetExpirationRequest>();
            var tower = Tower(call);
            if (tower == null || !Running(tower))
            {
                return Errors.MasterShowdown.TowerExpired;
            }
            var run = Run(call.Account, tower);
            TowerStatus(call.Account, tower);
            var status = run.Status;
            if (status.MasterChallengeStatus == MasterChallengeStatus.InProgress || status.NeverPlayed)
            {
                return new Error(0, "There is nothing to start over.", HttpStatusCode.Conflict);
            }
            if (request.MaintainPosition && !Pay(call.Account, status.ExpirationCostKey, status.ExpirationCost))
            {
                return Errors.Economy.InsufficientFunds;
            }
            if (!request.MaintainPosition)
            {
                status.TierIndex = 0;
                status.MasterChallengeIndex = 0;
                status.StreakCount = 0;
            }
            status.MasterChallengeStatus = MasterChallengeStatus.NotStarted;
            status.ResurrectionOption = null;
            status.EntryStartTime = null;
            status.EntryEndTime = tower.Tower.EndDate;
            status.PayAheadCost = null;
            status.PayAheadCostKey = null;
            run.Match = null;
            return TowerState<MutateGameResponse>(call.Account, tower, run);
        }

        private static List<DefeatedMasterModel> History(Account account, string season)
        {
            List<DefeatedMasterModel> history;
            if (!account.DefeatedMasters.TryGetValue(season, out history))
            {
                history = account.DefeatedMasters[season] = new List<DefeatedMasterModel>();
            }
            return history;
        }

        // The season's standing: masters defeated, rewards won, average score and rank among the accounts.
        private DmsSeasonPlayerDto SeasonPlayer(Account account, string season)
        {
            var history = History(account, season);
            return new DmsSeasonPlayerDto
            {
                TotalMastersDefeated = history.Count,
                TotalRewards = history.Sum(m => (m.Rewards ?? new RewardModel[0]).Sum(r => r.Quantity)),
                AverageScore = history.Count == 0 ? 0 : history.Average(m => m.PlayerScore),
                Rank = history.Count == 0 ? 0 : 1 + _accounts.Count(a => History(a, season).Count > history.Count)
            };
        }

        private static List<LeaderboardEntry<DiceUserInfo>> SeasonLeaderboard(IEnumerable<Account> accounts, string season)
        {
            return accounts.Where(a => History(a, season).Count > 0).OrderByDescending(a => History(a, season).Count).Select((a, i) => new LeaderboardEntry<DiceUserInfo>
            {
                UserId = a.Id,
                Rank = i + 1,
                Score = History(a, season).Count,
                Player = new DiceUserInfo { UserId = a.Id, Name = a.Name, DisplayName = a.DisplayName, EquippedVanityItems = Equipped(a) }
            }).ToList();
        }

        // Lucky Dice: the catalog's boss challenges ("challenges.bossChallenges", each the challenge with
        // its retry fee, rewards and the time a won challenge opens again, the boss, and the buff a win gives).
        private void AddLuckyDiceRoutes()
        {
            Add<BossChallengeResponse>("GET", "boss-challenges", true, call => BossChallenges(call.Account));
            Add<PvEMutateGameResponse>("GET", "boss-challenges/{key}/game", true, BossGame);
            Add<BossChallengeTurnResponse>("POST", "boss-challenges/{key}/game/turn", true, call => BossTurn(call, null), true);
            Add<BossChallengeTurnResponse>("POST", "boss-challenges/{key}/game/autoplay", true, call => BossTurn(call, call.Query.ContainsKey("won") && bool.Parse(call.Query["won"])));
            Add<PvEMutateGameResponse>("POST", "boss-challenges/{key}/game/do-over", true, BossDoOver);
            Add<PvEMutateGameResponse>("POST", "boss-challenges/{key}/retry", true, BossRetry, true);
            Add<BossChallengeResponse>("POST", "boss-challenges/{key}/reset", true, call =>
            {
                var boss = Boss(call);
                if (boss == null)
                {
                    return Errors.BossChallenge.BossChallengeNotFound;
                }
                call.Account.BossRuns.Remove(boss.Challenge.BossKey);
                call.Account.Buffs.RemoveAll(b => b.Id == boss.Buff.Id);
                return BossChallenges(call.Account);
            });
            Add<List<UserBuffDto>>("GET", "me/buffs/active", true, call => call.Account.Buffs.Where(b => b.Expiry == null || DateTime.UtcNow < b.Expiry).ToList(), true);
            Add<UserBuffResponse>("GET", "me/buffs/{id}", true, call =>
            {
                var buff = call.Account.Buffs.FirstOrDefault(b => b.Id == call.Path["id"] && (b.Expiry == null || DateTime.UtcNow < b.Expiry));
                return buff == null ? new Error(0, "There is no such buff.", HttpStatusCode.NotFound) : (object)new UserBuffResponse { UserBuff = buff, CurrentServerTime = DateTime.UtcNow };
            }, true);
        }

        private List<BossEntry> Bosses()
        {
            return _catalog.Get<List<BossEntry>>("challenges.bossChallenges");
        }

        private BossEntry Boss(Call call)
        {
            return Bosses().FirstOrDefault(b => b.Challenge.BossKey == call.Path["key"]);
        }

        // The account's run of the challenge; a won one is open again once its time has come.
        private static BossRun BossRun(Account account, BossEntry boss)
        {
            BossRun run;
            if (!account.BossRuns.TryGetValue(boss.Challenge.BossKey, out run))
            {
                run = account.BossRuns[boss.Challenge.BossKey] = new BossRun();
            }
            if (run.Status == PvEGameStatus.PlayerWon && run.NextChallengeAvailable <= DateTime.UtcNow)
            {
                run.Status = PvEGameStatus.Available;
                run.Match = null;
            }
            return run;
        }

        private BossChallengeResponse BossChallenges(Account account)
        {
            return new BossChallengeResponse
            {
                BossChallenges = Bosses().Select(boss =>
                {
                    var run = BossRun(account, boss);
                    boss.Challenge.Status = run.Status;
                    boss.Challenge.NextChallengeAvailable = run.NextChallengeAvailable;
                    boss.Challenge.BossScore = run.Match == null ? 0 : run.Match.OpponentScore;
                    return boss.Challenge;
                }).ToList(),
                CurrentServerTime = DateTime.UtcNow
            };
        }

        // The challenge's game: the one being played or last played, or a new one while the challenge is open.
        private object BossGame(Call call)
        {
            var boss = Boss(call);
            if (boss == null)
            {
                return Errors.BossChallenge.BossChallengeNotFound;
            }
            var run = BossRun(call.Account, boss);
            if (run.Match == null)
            {
                run.Match = new PveMatch(new TowerPositionModel(), 3, _catalog.Get<DoOverConfig>("challenges.doOver"));
            }
            return new PvEMutateGameResponse { Game = BossGameModel(call.Account, boss, run) };
        }

        private static PvEGameModel BossGameModel(Account account, BossEntry boss, BossRun run)
        {
            var match = run.Match;
            return new PvEGameModel
            {
                Id = match.Id,
                CurrentPlayerId = account.Id,
                WinningPlayerId = match.Over ? match.PlayerWon ? account.Id : boss.Boss.UserId : (int?)null,
                Status = run.Status,
                Player = new PvEPlayerModel
                {
                    UserId = account.Id,
                    Name = account.Name,
                    DisplayName = account.DisplayName,
                    Score = match.PlayerScore,
                    ProjectedScore = match.PlayerScore,
                    State = match.PlayerState,
                    LastRoll = match.PlayerLastRoll,
                    StateVersion = match.PlayerTurns,
                    DoOverStatus = match.DoOverStatus,
                    RolledDice = match.RolledDice
                },
                Opponent = new PvEOpponentModel
                {
                    UserId = boss.Boss.UserId,
                    Name = boss.Boss.Name,
                    DisplayName = boss.Boss.DisplayName,
                    Picture = boss.Boss.Picture,
                    Score = match.OpponentScore,
                    ProjectedScore = match.OpponentScore,
                    State = match.OpponentState,
                    LastRoll = match.OpponentLastRoll,
                    StateVersion = match.OpponentTurns
                },
                LastMoveDate = match.LastMoveDate,
                GameOverDate = match.GameOverDate,
                LastRoll = match.OpponentLastRoll
            };
        }

        private object CheckBossGame(Call call, BossEntry boss, string gameId)
        {
            if (boss == null)
            {
                return Errors.BossChallenge.BossChallengeNotFound;
            }
            var run = BossRun(call.Account, boss);
            if (run.Match == null || run.Match.Over || gameId != null && gameId != run.Match.Id || run.Status != PvEGameStatus.Available && run.Status != PvEGameStatus.InProgress)
            {
                return Errors.BossChallenge.BossChallengeNotFound;
            }
            return run;
        }

        // The player's turn and the boss's answer (or the rest of the game): a win pays the challenge's rewards, gives
        // its buff until the challenge opens again; a loss leaves a retry for the fee.
        private object BossTurn(Call call, bool? autoplay)
        {
            var request = call.Read<PlayTurnRequest>();
            var boss = Boss(call);
            var checkedRun = CheckBossGame(call, boss, autoplay.HasValue ? null : request.GameId);
            var run = checkedRun as BossRun;
            if (run == null)
            {
                return checkedRun;
            }
            var states = new List<PvEGameStateModel>();
            run.Status = PvEGameStatus.InProgress;
            if (autoplay.HasValue)
            {
                run.Match.Autoplay(autoplay.Value);
                states.Add(new PvEGameStateModel { Game = BossGameModel(call.Account, boss, run) });
            }
            else
            {
                var error = run.Match.PlayerTurn(request, () => Pay(call.Account, "BonusRoll", 1));
                if (error != null)
                {
                    return error;
                }
                states.Add(new PvEGameStateModel { Game = BossGameModel(call.Account, boss, run) });
                run.Match.OpponentTurn();
            }
            if (run.Match.Over)
            {
                run.Status = run.Match.PlayerWon ? PvEGameStatus.PlayerWon : PvEGameStatus.PlayerLost;
                AddWeeklyPoints(call.Account, run.Match.PlayerScore, run.Match.PlayerWon);
                if (run.Match.PlayerWon)
                {
                    run.NextChallengeAvailable = boss.Challenge.NextChallengeAvailable;
                    Grant(call.Account, boss.Challenge.Rewards == null ? null : boss.Challenge.Rewards.Adjustments.Select(a => new RewardModel { CommodityKey = a.CommodityKey, Quantity = a.Quantity }));
                    call.Account.Buffs.RemoveAll(b => b.Id == boss.Buff.Id);
                    boss.Buff.Expiry = run.NextChallengeAvailable;
                    call.Account.Buffs.Add(boss.Buff);
                }
            }
            states.Add(new PvEGameStateModel { Game = BossGameModel(call.Account, boss, run) });
            return new BossChallengeTurnResponse { States = states.ToArray() };
        }

        private object BossDoOver(Call call)
        {
            var request = call.Read<DoOverMutateGameRequest>();
            var boss = Boss(call);
            var checkedRun = CheckBossGame(call, boss, request.GameId);
            var run = checkedRun as BossRun;
            if (run == null)
            {
                return checkedRun;
            }
            var error = DoOver(call.Account, run.Match, request);
            return error ?? (object)new PvEMutateGameResponse { Game = BossGameModel(call.Account, boss, run) };
        }

        // Another try after a loss, for the challenge's entry fee.
        private object BossRetry(Call call)
        {
            var boss = Boss(call);
            if (boss == null)
            {
                return Errors.BossChallenge.BossChallengeNotFound;
            }
            var run = BossRun(call.Account, boss);
            if (run.Status != PvEGameStatus.PlayerLost)
            {
                return Errors.BossChallenge.BossChallengeGameAlreadyActive;
            }
            var fee = boss.Challenge.EntryFee;
            if (fee != null && !Pay(call.Account, fee.CommodityKey, fee.Quantity))
            {
                return Errors.Economy.InsufficientFunds;
            }
            run.Status = PvEGameStatus.InProgress;
            run.Match = new PveMatch(new TowerPositionModel(), 3, _catalog.Get<DoOverConfig>("challenges.doOver"));
            return new PvEMutateGameResponse { Game = BossGameModel(call.Account, boss, run) };
        }

        // Takes what is owed from the inventory, all or nothing; a cost of nothing is always paid.
        private static bool Pay(Account account, string key, int cost, string alsoKey = null, int alsoCost = 0)
        {
            var costs = new Dictionary<string, int>();
            foreach (var owed in new[] { System.Tuple.Create(key, cost), System.Tuple.Create(alsoKey, alsoCost) }.Where(o => o.Item1 != null && o.Item2 > 0))
            {
                costs[owed.Item1] = (costs.ContainsKey(owed.Item1) ? costs[owed.Item1] : 0) + owed.Item2;
            }
            UserInventoryLineItemDto item;
            if (costs.Any(c => !account.Inventory.TryGetValue(c.Key, out item) || item.Count < c.Value))
            {
                return false;
            }
            foreach (var c in costs)
            {
                account.Inventory[c.Key] = new UserInventoryLineItemDto { Count = account.Inventory[c.Key].Count - c.Value, Modified = DateTime.UtcNow };
            }
            return true;
        }

        // Puts the rewards into the inventory and tells what was granted.
        private static GrantedRewardDto[] Grant(Account account, IEnumerable<RewardModel> rewards)
        {
            var granted = (rewards ?? new RewardModel[0]).Where(r => r.CommodityKey != null && r.Quantity > 0).Select(r => new GrantedRewardDto { CommodityKey = r.CommodityKey, Quantity = r.Quantity, CategoryKey = r.CategoryKey }).ToArray();
            foreach (var reward in granted)
            {
                UserInventoryLineItemDto item;
                account.Inventory.TryGetValue(reward.CommodityKey, out item);
                account.Inventory[reward.CommodityKey] = new UserInventoryLineItemDto { Count = (item == null ? 0 : item.Count) + reward.Quantity, Modified = DateTime.UtcNow };
            }
            return granted;
        }
    }

    // What an account keeps of Dice Duels: its record in each ranked season.
    internal partial class Account
    {
        public readonly Dictionary<string, DuelRecord> DuelRecords = new Dictionary<string, DuelRecord>();
    }

    // An account's record in a ranked season: its rank (wins, and the streak of wins since its last loss or the last
    // level it reached), losses and ties, the scores of its duels, and when its next free duel comes (none: now).
    internal class DuelRecord
    {
        public readonly RankedPlayRankModel Rank = RankedPlayRankModel.Default();
        public int Losses;
        public int Ties;
        public int Games;
        public int TotalScore;
        public DateTime? NextFreeDuel;

        public bool HasFreeDuel
        {
            get { return NextFreeDuel == null || NextFreeDuel <= DateTime.UtcNow; }
        }
    }

    internal partial class Game
    {
        private static readonly Error NoSeason = new Error(5101, "That ranked season is not on.", HttpStatusCode.NotFound);
        private static readonly Error FeeChanged = new Error(5102, "The Dice Duel's fee is not what the client expects.", HttpStatusCode.Conflict);
        private static readonly Error TooManyDuels = new Error(5103, "Too many Dice Duels are going.", HttpStatusCode.Conflict);

        // The season of each duel, by game id.
        private readonly Dictionary<string, string> _duelSeasons = new Dictionary<string, string>();

        // Dice Duels: the catalog's seasons with their tiers and levels, each with its fee, its prizes for
        // a win and for a finished duel, and the thresholds (wins, win streak) and prizes of its ranks.
        private void AddDuelsRoutes()
        {
            Add<RankedPlayActiveSeasonsResponseModel>("GET", "ranked-play/seasons", true, call => new RankedPlayActiveSeasonsResponseModel
            {
                ActiveSeasons = RankedSeasons().Select(season => RankedSeason(call.Account, season)).ToArray()
            });
            Add<GameGetResponse>("POST", "games/ranked", true, CreateDuel);
            Add<SimpleLeaderboardResponse<DiceUserInfo>>("GET", "ranked-play/leaderboard", true, DuelsLeaderboard);
            Add<SimpleLeaderboardResponse<DiceUserInfo>>("GET", "ranked-play/buddies/leaderboard", true, call =>
            {
                var buddies = Buddies(call.Account).Select(b => b.Id).ToList();
                var entries = DuelStandings(QueryOf(call, "seasonKey"), _accounts.Where(a => a == call.Account || buddies.Contains(a.Id)));
                return new SimpleLeaderboardResponse<DiceUserInfo> { Leaderboard = entries, TotalCount = entries.Count };
            });
            GameEnded.Add(DuelEnded);
            // A duel's turn clock starts again with each turn; a duel whose clock has run out is forfeited by the
            // player whose turn it is, as the games list comes to either player.
            var turns = Routes.First(r => r.Verb == "POST" && r.Pattern == "games/turn");
            var takeTurn = turns.Handle;
            turns.Handle = call =>
            {
                PlayedGame game;
                _games.TryGetValue(call.Read<TurnCreateRequest>().GameId ?? "", out game);
                var clock = game == null ? null : game.Dto.TimeLimitLastTurnDate;
                if (game != null && game.Dto.IsRanked)
                {
                    game.Dto.TimeLimitLastTurnDate = DateTime.UtcNow;
                }
                var answer = takeTurn(call);
                if (!answer.IsSuccess && game != null && game.Dto.IsRanked)
                {
                    game.Dto.TimeLimitLastTurnDate = clock;
                }
                return answer;
            };
            var list = Routes.First(r => r.Verb == "POST" && r.Pattern == "games");
            var listGames = list.Handle;
            list.Handle = call =>
            {
                ExpireDuels(call.Account);
                return listGames(call);
            };
        }

        // The seasons on now, as the catalog sets them.
        private List<RankedPlaySeasonMetadataModel> RankedSeasons()
        {
            return _catalog.Get<List<RankedPlaySeasonMetadataModel>>("challenges.rankedSeasons")
                .Where(s => s.StartDate <= DateTime.UtcNow && DateTime.UtcNow < s.EndDate).ToList();
        }

        private static DuelRecord DuelRecordOf(Account account, string season)
        {
            DuelRecord record;
            if (!account.DuelRecords.TryGetValue(season, out record))
            {
                record = account.DuelRecords[season] = new DuelRecord();
            }
            return record;
        }

        // The season as the account sees it: its rank, record and free duel, and what all players have done in it.
        private RankedPlaySeasonModel RankedSeason(Account account, RankedPlaySeasonMetadataModel season)
        {
            var record = DuelRecordOf(account, season.SeasonKey);
            return new RankedPlaySeasonModel
            {
                Season = season,
                Player = new RankedPlaySeasonPlayerModel
                {
                    Rank = record.Rank,
                    Losses = record.Losses,
                    Ties = record.Ties,
                    AverageScore = record.Games == 0 ? 0 : record.TotalScore / record.Games,
                    NumGamesForTotalPoints = record.Games,
                    HasFreeAnte = record.HasFreeDuel,
                    RemainingSecondsBeforeNextFreeAnte = record.HasFreeDuel ? 0 : (int)(record.NextFreeDuel.Value - DateTime.UtcNow).TotalSeconds
                },
                Community = new RankedPlaySeasonCommunityStatsModel
                {
                    TotalMatchesPlayed = _duelSeasons.Count(d => d.Value == season.SeasonKey),
                    NumMasters = _accounts.Count(a => a.DuelRecords.ContainsKey(season.SeasonKey) && TierAndLevel(season, a.DuelRecords[season.SeasonKey].Rank)[0] == season.Tiers.Length - 1)
                }
            };
        }

        // The tier and level that a rank has reached: the last of each whose thresholds it meets (the first if none).
        private static int[] TierAndLevel(RankedPlaySeasonMetadataModel season, RankedPlayRankModel rank)
        {
            Func<RankThresholdModel, bool> met = threshold => rank.Wins >= threshold.Wins && rank.MasterWinStreak >= threshold.WinStreak;
            var tier = Math.Max(0, Array.FindLastIndex(season.Tiers, t => met(t.TierThresholdReward.Threshold)));
            var level = Math.Max(0, Array.FindLastIndex(season.Tiers[tier].Levels, l => met(l.ThresholdRewards.Threshold)));
            return new[] { tier, level };
        }

        // What a duel costs, pays for a win and pays for a finished game, at the account's tier (a free duel costs
        // nothing).
        private static RankedPlayAnteRewardData AnteRewards(RankedPlaySeasonMetadataModel season, DuelRecord record)
        {
            var tier = season.Tiers[TierAndLevel(season, record.Rank)[0]];
            return new RankedPlayAnteRewardData { AnteCost = tier.AnteCost, WinRewards = tier.WinRewards, CompleteGameIncentive = tier.CompleteGameIncentive };
        }

        // A Dice Duel with another account, no bot: the fee (unless a free duel is due) as the client expects it, taken
        // from the inventory; the duel goes straight to play, the creator's turn first, on the season's turn clock.
        private object CreateDuel(Call call)
        {
            var request = call.Read<DiceCreateRankedGameRequest>();
            var account = call.Account;
            var season = RankedSeasons().FirstOrDefault(s => s.SeasonKey == request.SeasonKey);
            if (season == null)
            {
                return NoSeason;
            }
            var record = DuelRecordOf(account, season.SeasonKey);
            var ante = AnteRewards(season, record);
            var free = record.HasFreeDuel;
            var cost = free ? 0 : ante.AnteCost.Quantity;
            if ((request.ExpectedEntryCost ?? 0) != cost || (!free && request.ExpectedEntryCommodityKey != ante.AnteCost.CommodityKey))
            {
                return FeeChanged;
            }
            if (season.MaxOpenGames.HasValue && _games.Values.Count(g => g.Dto.IsRanked && !g.IsOver && g.Has(account)) >= season.MaxOpenGames.Value)
            {
                return TooManyDuels;
            }
            var opponent = request.FembotLust == true ? null : RandomOpponent(account);
            if (opponent == null)
            {
                return NoOpponent;
            }
            var refused = NewGameChecks.Select(check => check(account, opponent)).FirstOrDefault(e => e != null);
            if (refused != null)
            {
                return refused;
            }
            if (!Pay(account, ante.AnteCost.CommodityKey, cost))
            {
                return Errors.Economy.InsufficientFunds;
            }
            if (free)
            {
                record.NextFreeDuel = DateTime.UtcNow.AddHours(_catalog.Get<DuelTerms>("challenges.rankedPlay").FreeDuelHours);
            }
            var game = AddGame(account, opponent, dto =>
            {
                dto.IsRanked = true;
                dto.StartContext = (StartContext)(request.StartContext ?? 0);
                dto.PlayerCreatedRankedPlayAnteRewards = ante;
                dto.Player2RankedPlayAnteRewards = AnteRewards(season, DuelRecordOf(opponent, season.SeasonKey));
                dto.TurnTimeLimitMinutes = season.ForfeitTimeMinutes;
                dto.TimeLimitLastTurnDate = DateTime.UtcNow;
            });
            game.NeedsAcceptance = false;
            game.Dto.Player1.RankedPlayRank = record.Rank;
            game.Dto.Player2.RankedPlayRank = DuelRecordOf(opponent, season.SeasonKey).Rank;
            _duelSeasons[game.Id] = season.SeasonKey;
            return Answer(game, account);
        }

        // The duels of the account whose turn clock has run out: the player whose turn it was forfeits.
        private void ExpireDuels(Account account)
        {
            foreach (var game in _games.Values.Where(g => g.Dto.IsRanked && !g.IsOver && g.Has(account) && g.Dto.TimeLimitLastTurnDate.HasValue).ToList())
            {
                if (DateTime.UtcNow >= game.Dto.TimeLimitLastTurnDate.Value.AddMinutes(game.Dto.TurnTimeLimitMinutes ?? 0))
                {
                    game.Dto.ResigningPlayerId = game.Dto.CurrentPlayerId;
                    game.Dto.WinningPlayerId = game.Dto.CurrentPlayerId == game.Dto.Player1.UserId ? game.Dto.Player2.UserId : game.Dto.Player1.UserId;
                    End(game, GameStatus.ExpiredRanked);
                }
            }
        }

        // At a duel's end both ranks move by the result: a win adds a win and one to the streak, anything else ends the
        // streak, and reaching a level's wins starts it again. The winner gets his tier's win prize, both get the prize
        // for a finished duel (not for a forfeit), and a new level or tier pays its prize; the seats show the new
        // ranks.
        private void DuelEnded(PlayedGame game)
        {
            string key;
            var season = _duelSeasons.TryGetValue(game.Id, out key) ? _catalog.Get<List<RankedPlaySeasonMetadataModel>>("challenges.rankedSeasons").FirstOrDefault(s => s.SeasonKey == key) : null;
            if (season == null || game.Dto.Status == GameStatus.Rejected)
            {
                return;
            }
            var finished = game.Dto.Status == GameStatus.Won || game.Dto.Status == GameStatus.Tied;
            foreach (var account in new[] { game.Player1, game.Player2 })
            {
                var record = DuelRecordOf(account, key);
                var rank = record.Rank;
                var before = TierAndLevel(season, rank);
                var seat = game.Seat(account);
                var rewards = account == game.Player1 ? game.Dto.PlayerCreatedRankedPlayAnteRewards : game.Dto.Player2RankedPlayAnteRewards;
                if (game.Dto.WinningPlayerId == account.Id)
                {
                    rank.Wins++;
                    rank.MasterWinStreak++;
                    PayOut(account, rewards.WinRewards);
                }
                else
                {
                    rank.MasterWinStreak = 0;
                    if (game.Dto.WinningPlayerId.HasValue)
                    {
                        record.Losses++;
                    }
                    else
                    {
                        record.Ties++;
                    }
                }
                if (season.Tiers.Any(t => t.Levels.Any(l => l.ThresholdRewards.Threshold.Wins == rank.Wins)))
                {
                    rank.MasterWinStreak = 0;
                }
                if (finished)
                {
                    PayOut(account, rewards.CompleteGameIncentive);
                }
                record.Games++;
                record.TotalScore += seat.Score;
                var after = TierAndLevel(season, rank);
                if (after[0] > before[0])
                {
                    PayOut(account, season.Tiers[after[0]].TierThresholdReward.Rewards);
                }
                if (after[0] > before[0] || after[1] > before[1])
                {
                    PayOut(account, season.Tiers[after[0]].Levels[after[1]].ThresholdRewards.Rewards);
                }
                seat.RankedPlayRank = rank;
            }
        }

        private static void PayOut(Account account, IEnumerable<CommodityAndQuantityModel> rewards)
        {
            foreach (var reward in rewards ?? new CommodityAndQuantityModel[0])
            {
                Debit(account, reward.CommodityKey, -reward.Quantity);
            }
        }

        // The season's standings (by wins, then win streak) of the accounts that have played in it.
        private List<LeaderboardEntry<DiceUserInfo>> DuelStandings(string season, IEnumerable<Account> accounts)
        {
            return accounts.Where(a => a.DuelRecords.ContainsKey(season ?? "") && a.DuelRecords[season].Games > 0)
                .OrderByDescending(a => a.DuelRecords[season].Rank.Wins).ThenByDescending(a => a.DuelRecords[season].Rank.MasterWinStreak).ThenBy(a => a.Id)
                .Select((a, i) => new LeaderboardEntry<DiceUserInfo>
                {
                    UserId = a.Id,
                    Rank = i + 1,
                    Score = a.DuelRecords[season].Rank.Wins,
                    Player = new DiceUserInfo { UserId = a.Id, Name = a.Name, DisplayName = a.DisplayName, RankedPlayRank = a.DuelRecords[season].Rank, EquippedVanityItems = Equipped(a) }
                }).ToList();
        }

        // A page of the standings from a rank on (start), or the page around a user (aroundUser): empty when he has
        // not played.
        private object DuelsLeaderboard(Call call)
        {
            var entries = DuelStandings(QueryOf(call, "seasonKey"), _accounts);
            int pageSize, start, user;
            int.TryParse(QueryOf(call, "pageSize"), out pageSize);
            if (int.TryParse(QueryOf(call, "aroundUser"), out user))
            {
                var mine = entries.FindIndex(e => e.UserId == user);
                start = mine < 0 ? entries.Count + 1 : Math.Max(1, mine + 1 - pageSize / 2);
            }
            else
            {
                int.TryParse(QueryOf(call, "start"), out start);
            }
            return new SimpleLeaderboardResponse<DiceUserInfo>
            {
                Leaderboard = entries.Skip(Math.Max(0, start - 1)).Take(pageSize).ToList(),
                TotalCount = entries.Count
            };
        }

        private static string QueryOf(Call call, string key)
        {
            string value;
            return call.Query.TryGetValue(key, out value) ? value : null;
        }

        // What the catalog sets for Dice Duels beside the seasons: how long after a free duel the next one comes.
        private class DuelTerms
        {
            public int FreeDuelHours;
        }
    }
}
