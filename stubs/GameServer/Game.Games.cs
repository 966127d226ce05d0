// Stands in for the game's server: the routes of the lobby, starting and playing PvP games, and the
// store of games that every kind of game shares.
//
// How another area adds a game and hears of its end:
//   var game = AddGame(call.Account, opponent, dto => { dto.TournamentId = id; ... });
//       stores a new game between two accounts (the creator's turn first) and shows it in both players' POST games
//       lists; a route answers it with Answer(game, call.Account), the GameGetResponse that the client decodes.
//       Set game.NeedsAcceptance = false where the other player is not asked to accept a challenge.
//   Its turns come through POST games/turn (TakeTurn) like any other: the state version and whose turn it is are
//   checked, the turn is stored and passed to the other seat, and the game ends when both boards are full (the
//   winner from ClientGameState.GetScore), on a forfeit or a decline.
//   GameEnded.Add(game => ...) in your Add<Area>Routes(): called once when any game ends, after both accounts'
//       Results (games, wins, high score, categories, XP) have counted it.
//   NewGameChecks.Add((creator, opponent) => ...): an Error that refuses a new game between the two, or null.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace GameServer
{
    // A game between two accounts, stored once: the record that both players see (Dto), the turns as the client sent
    // them, the chat, and each seat's triple replays.
    internal class PlayedGame
    {
        public GameDto Dto;
        public Account Player1;
        // Null for a game with a Facebook friend who has not joined (a phantom game).
        public Account Player2;
        // The second player accepts or declines before his first turn.
        public bool NeedsAcceptance = true;
        public readonly List<TurnCreateRequest> Turns = new List<TurnCreateRequest>();
        public readonly List<MessageDto> Messages = new List<MessageDto>();
        // The chat each player has read, up to when.
        public readonly Dictionary<int, DateTime> ReadUntil = new Dictionary<int, DateTime>();
        public readonly Dictionary<int, DoOverState> DoOvers = new Dictionary<int, DoOverState>();
        // Each player's chat cleared up to when.
        public readonly Dictionary<int, DateTime> ClearedUntil = new Dictionary<int, DateTime>();
        public readonly List<DateTime> Nudges = new List<DateTime>();
        // What the creator earns with his first turn (the match of the day's reward).
        public IncentiveModel[] Incentives;

        public string Id { get { return Dto.GameId; } }

        public bool IsOver { get { return Dto.GameOverDate.HasValue; } }

        public bool Has(Account account)
        {
            return account != null && (account == Player1 || account == Player2);
        }

        public PlayerDto Seat(Account account)
        {
            return account == Player1 ? Dto.Player1 : Dto.Player2;
        }

        public PlayerDto OtherSeat(Account account)
        {
            return account == Player1 ? Dto.Player2 : Dto.Player1;
        }

        public Account Opponent(Account account)
        {
            return account == Player1 ? Player2 : Player1;
        }

        // Every change that players see raises the version.
        public void Changed()
        {
            Dto.Version++;
        }
    }

    // What an account's ended games add up to; the stats, XP and leaderboard routes read it.
    internal class GameResults
    {
        public int Games;
        public int Wins;
        public int Losses;
        public int Ties;
        public int Forfeits;
        public int HighScore;
        public int LowScore;
        public int TotalScore;
        public int Xp;
        // How many ended games scored in each category (RollCategory order); FiveOfAKind counts the five-of-a-kinds.
        public readonly int[] Categories = new int[13];
        public int UpperBonuses;
        // Games with more than one five-of-a-kind (a bonus in the five-of-a-kind cell).
        public int MultiFiveOfAKindGames;
        // The scores of the ended games, the last first.
        public readonly List<int> LastScores = new List<int>();
    }

    internal partial class Account
    {
        public readonly GameResults Results = new GameResults();
        // The account's match of the day, and the day it was picked on (days since 1970).
        public Account DayMatch;
        public int DayMatchPicked;
    }

    internal partial class Game
    {
        private static readonly Error NotYourTurn = new Error(5002, "It is not your turn.", HttpStatusCode.Conflict);
        private static readonly Error StaleState = new Error(5003, "The game has changed since this turn was started.", HttpStatusCode.Conflict);
        private static readonly Error GameIsOver = new Error(5004, "The game is over.", HttpStatusCode.Conflict);
        private static readonly Error NotATurn = new Error(5005, "A turn fills one more category of the board.", HttpStatusCode.BadRequest);
        private static readonly Error NoOpponent = Errors.Games.OpponentNameNotFound;
        private static readonly Error NoDoOver = new Error(5006, "There is no triple replay left for this turn.", HttpStatusCode.Conflict);
        private static readonly Error TooSoon = new Error(5007, "The opponent can't be nudged yet.", HttpStatusCode.Conflict);
        private static readonly Error GameIsNotOver = new Error(5008, "Only a finished game can be hidden.", HttpStatusCode.Conflict);
        private static readonly Error EmptyMessage = new Error(5009, "A message needs some text.", HttpStatusCode.BadRequest);

        // How many earlier messages a chat loads at a time.
        private const int MessagesPerPage = 20;

        // How many dice a turn may take: three rolls and a bonus roll of five.
        private const int DicePerTurn = 20;

        private readonly Dictionary<string, PlayedGame> _games = new Dictionary<string, PlayedGame>();
        private int _lastGameId = 1000;
        private readonly Random _dice = new Random();

        public readonly List<Action<PlayedGame>> GameEnded = new List<Action<PlayedGame>>();
        public readonly List<Func<Account, Account, Error>> NewGameChecks = new List<Func<Account, Account, Error>>();

        private void AddGamesRoutes()
        {
            Add<GameListResponse>("POST", "games", true, GameList);
            // The client obfuscates these requests and their answers.
            Add<GameGetResponse>("GET", "games/{id}", true, call => Answer(Find(call), call.Account), true);
            Add<GameGetResponse>("POST", "games/random", true, CreateRandom, true);
            Add<GameGetResponse>("POST", "games/pvp", true, CreatePvp, true);
            Add<GameGetResponse>("POST", "games/turn", true, TakeTurn, true);
            Add<GameGetResponse>("POST", "games/motd", true, CreateMatchOfTheDay, true);
            Add<GameGetResponse>("POST", "games/phantom", true, CreatePhantom, true);
            Add<GameGetResponse>("POST", "games/{id}/do-over", true, DoOver);
            // These answer a plain Response: success without a payload, or the error.
            Add<GameGetResponse>("POST", "games/{id}/nudge", true, Nudge);
            Add<GameGetResponse>("DELETE", "games/{id}", true, Hide);
            Add<MessageDtosResponse>("GET", "messages/{gameId}", true, Messages);
            Add<MessageDto>("POST", "messages/{gameId}", true, SendMessage);
            Add<GameGetResponse>("PUT", "messages/{gameId}", true, ClearMessages);
            Add<SuggestedUsersResponse>("GET", "suggested-users", true, SuggestedUsers);
            Add<SuggestedUsersResponse>("POST", "suggested-users", true, SuggestedUsers);
            Add<BuddyListItemsResponse>("GET", "me/buddies", true, call => new BuddyListItemsResponse { Items = Buddies(call.Account).ToList() });
            Add<GetRivalsResponse>("GET", "rivals/me", true, Rivals);
            Add<FriendListResponse>("GET", "me/facebook-friends/{token}", true, call => Errors.Facebook.InvalidAccessToken);
            Add<UsersStatsResponse>("GET", "stats", true, Stats);
            Add<XpResponse>("GET", "xp", true, Xp);
            Add<DicePvPStatisticsDocument>("GET", "stats/pvp", true, PvPStats);
        }

        // A new game between the two accounts, the creator's turn first; the opponent is null for a phantom game.
        public PlayedGame AddGame(Account creator, Account opponent, Action<GameDto> setUp = null)
        {
            var game = new PlayedGame
            {
                Player1 = creator,
                Player2 = opponent,
                Dto = new GameDto
                {
                    GameId = (++_lastGameId).ToString(),
                    CreatedDate = DateTime.UtcNow,
                    LastMoveDate = DateTime.UtcNow,
                    CurrentPlayerId = creator.Id,
                    Status = GameStatus.Playing,
                    GameMode = GameMode.Pvp,
                    Version = 1,
                    Player1 = NewSeat(creator),
                    Player2 = opponent == null ? new PlayerDto { UserId = -1, State = ClientGameState.Initial() } : NewSeat(opponent)
                }
            };
            if (setUp != null)
            {
                setUp(game.Dto);
            }
            _games[game.Id] = game;
            return game;
        }

        private PlayerDto NewSeat(Account account)
        {
            return new PlayerDto
            {
                UserId = account.Id,
                Name = account.Name,
                DisplayName = account.DisplayName,
                State = ClientGameState.Initial(),
                StateVersion = 0,
                RolledDice = Roll(),
                GameBonusRollCount = _catalog.Get<GamesSettings>("games.settings").BonusRollsPerGame,
                Level = Level(account),
                EquippedVanityItems = Equipped(account)
            };
        }

        private int[] Roll()
        {
            return Enumerable.Range(0, DicePerTurn).Select(i => _dice.Next(1, 7)).ToArray();
        }

        // The game of the route's {id}, when the caller plays in it.
        private PlayedGame Find(Call call)
        {
            return Find(call.Path["id"], call.Account);
        }

        private PlayedGame Find(string id, Account account)
        {
            PlayedGame game;
            return id != null && _games.TryGetValue(id, out game) && game.Has(account) ? game : null;
        }

        // The games the account plays in, and hasn't hidden.
        private IEnumerable<PlayedGame> GamesOf(Account account)
        {
            return _games.Values.Where(g => g.Has(account) && !g.Seat(account).HasHiddenGame);
        }

        // A game with another account, no bot.
        private object CreateRandom(Call call)
        {
            var request = call.Read<DiceCreateRandomGameRequest>();
            return request.FembotLust == true ? NoOpponent : NewGame(call, request, RandomOpponent(call.Account), true);
        }

        private object NewGame(Call call, DiceCreateGameRequestBase request, Account opponent, bool isRandom)
        {
            if (opponent == null)
            {
                return NoOpponent;
            }
            var refused = NewGameChecks.Select(check => check(call.Account, opponent)).FirstOrDefault(e => e != null);
            if (refused != null)
            {
                return refused;
            }
            var game = AddGame(call.Account, opponent, dto =>
            {
                dto.IsRandom = isRandom;
                dto.StartContext = (StartContext)(request.StartContext ?? 0);
            });
            return Answer(game, call.Account);
        }

        // Another account, no bot: the one seen most recently that has no game going with the user, else any.
        private Account RandomOpponent(Account account)
        {
            var others = _accounts.Where(a => a != account).OrderByDescending(a => a.LastLoginDate).ToList();
            return others.FirstOrDefault(a => !GamesOf(account).Any(g => !g.IsOver && g.Has(a))) ?? others.FirstOrDefault();
        }

        // By id, or by username; the id -1 (a deep link's new game) asks for any opponent.
        private object CreatePvp(Call call)
        {
            var request = call.Read<DiceCreatePvPGameRequest>();
            if (request.OpponentUserId == -1)
            {
                return NewGame(call, request, RandomOpponent(call.Account), true);
            }
            var opponent = request.OpponentUserId.HasValue
                ? _accounts.FirstOrDefault(a => a.Id == request.OpponentUserId.Value)
                : _accounts.FirstOrDefault(a => string.Equals(a.Name, (request.OpponentName ?? "").Trim(), StringComparison.OrdinalIgnoreCase));
            if (opponent == call.Account)
            {
                return Errors.Games.CannotPlaySelf;
            }
            return NewGame(call, request, opponent, false);
        }

        // The game as the viewer gets it: the opponent's pre-drawn dice left out, the viewer's chat and inventory.
        private object Answer(PlayedGame game, Account viewer)
        {
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            var dto = (GameDto)Program.Model.DeepClone(game.Dto);
            foreach (var seat in new[] { dto.Player1, dto.Player2 })
            {
                var account = seat.UserId == game.Player1.Id ? game.Player1 : game.Player2;
                if (account != null)
                {
                    seat.Name = account.Name;
                    seat.DisplayName = account.DisplayName;
                    seat.EquippedVanityItems = Equipped(account);
                    seat.DoOverStatus = DoOverStatus(game, account);
                }
                if (account != viewer)
                {
                    seat.RolledDice = null;
                }
            }
            UserInventoryLineItemDto bonusRolls;
            viewer.Inventory.TryGetValue("BonusRoll", out bonusRolls);
            return new GameGetResponse
            {
                Game = dto,
                Messages = game.Messages.ToList(),
                MessageCount = game.Messages.Count,
                BonusRollCount = bonusRolls == null ? 0 : bonusRolls.Count
            };
        }

        // The game as the viewer's list shows it.
        private GameInfoDto Summary(PlayedGame game, Account viewer)
        {
            var info = new GameInfoDto(game.Dto);
            var opponent = game.OtherSeat(viewer);
            var account = game.Opponent(viewer);
            info.IsYourTurn = !game.IsOver && game.Dto.CurrentPlayerId == viewer.Id;
            info.OpponentUserId = opponent.UserId;
            info.OpponentName = account == null ? opponent.Name : account.Name;
            info.OpponentDisplayName = account == null ? opponent.DisplayName : account.DisplayName;
            info.TournamentId = game.Dto.TournamentId;
            info.TournamentType = game.Dto.TournamentType;
            DateTime read;
            game.ReadUntil.TryGetValue(viewer.Id, out read);
            info.UnreadMessageCount = game.Messages.Count(m => m.FromPlayerId != viewer.Id && m.CreatedDate > read);
            return info;
        }

        // Shows the games the client lacks or holds at another version, hides those it holds that aren't the user's.
        private object GameList(Call call)
        {
            var request = call.Read<GameListRequest>();
            var games = GamesOf(call.Account).ToDictionary(g => g.Id);
            var existing = (request.ExistingGames ?? new List<GameVersionDto>()).GroupBy(g => g.GameId).ToDictionary(g => g.Key, g => g.First().Version);
            return new GameListResponse
            {
                ShowGames = games.Values.Where(g => !existing.ContainsKey(g.Id) || existing[g.Id] != g.Dto.Version).Select(g => Summary(g, call.Account)).ToList(),
                HideGames = existing.Keys.Where(id => !games.ContainsKey(id)).Select(id => new GameInfoDto { GameId = id }).ToList()
            };
        }

        // One turn of any kind of game: a board with one more category filled, a decline of the challenge, or a
        // forfeit. The turn passes to the other seat, also on the turn that ends the game, as the client takes the
        // player not on turn for the one who moved, declined or resigned last; the game ends when both boards are full.
        private object TakeTurn(Call call)
        {
            var turn = call.Read<TurnCreateRequest>();
            var account = call.Account;
            var game = Find(turn.GameId, account);
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            if (game.IsOver)
            {
                return GameIsOver;
            }
            var dto = game.Dto;
            var seat = game.Seat(account);
            if (turn.Resigned)
            {
                game.Turns.Add(turn);
                dto.ResigningPlayerId = account.Id;
                dto.WinningPlayerId = game.OtherSeat(account).UserId;
                dto.CurrentPlayerId = game.OtherSeat(account).UserId;
                End(game, GameStatus.Resigned);
                return Answer(game, account);
            }
            if (turn.Declined)
            {
                if (account != game.Player2 || dto.IsGameAccepted)
                {
                    return NotYourTurn;
                }
                game.Turns.Add(turn);
                dto.CurrentPlayerId = game.OtherSeat(account).UserId;
                End(game, GameStatus.Rejected);
                return Answer(game, account);
            }
            if (dto.CurrentPlayerId != account.Id)
            {
                return NotYourTurn;
            }
            ulong version;
            if (!ulong.TryParse(turn.StateVersion, out version) || version != (seat.StateVersion ?? 0))
            {
                return StaleState;
            }
            var before = seat.State.GameBoard;
            var after = turn.State == null ? null : turn.State.GameBoard;
            if (after == null || after.Length != before.Length || Enumerable.Range(0, before.Length).Count(i => before[i] != after[i]) != 1
                || Enumerable.Range(0, before.Length).Any(i => before[i] != -1 && before[i] != after[i]))
            {
                return NotATurn;
            }
            var category = Enumerable.Range(0, before.Length).First(i => before[i] != after[i]);

            game.Turns.Add(turn);
            if (turn.UsedBonusRoll)
            {
                if (seat.GameBonusRollCount > 0)
                {
                    seat.GameBonusRollCount--;
                }
                else
                {
                    Debit(account, "BonusRoll", 1);
                }
            }
            seat.State = turn.State;
            seat.StateVersion = version + 1;
            seat.Score = turn.State.GetScore();
            seat.LastRoll = new LastRollDto { Category = (RollCategory)category, Points = after[category], Dice = turn.State.CurrentTurn };
            seat.RolledDice = Roll();
            if (account == game.Player1 && seat.State.GetScoreCount() == 1)
            {
                foreach (var incentive in game.Incentives ?? new IncentiveModel[0])
                {
                    Debit(account, incentive.CommodityKey, -incentive.Quantity);
                }
            }
            if (account == game.Player2 && !dto.IsGameAccepted)
            {
                dto.IsGameAccepted = true;
                dto.AcceptedDate = DateTime.UtcNow;
            }
            dto.LastRoll = seat.LastRoll;
            dto.LastMove = after[category] + ", " + (RollCategory)category;
            dto.LastMoveDate = DateTime.UtcNow;
            var other = game.OtherSeat(account);
            if (seat.State.GetScoreCount() == before.Length && other.State.GetScoreCount() == before.Length)
            {
                dto.WinningPlayerId = seat.Score == other.Score ? (int?)null : seat.Score > other.Score ? seat.UserId : other.UserId;
                dto.CurrentPlayerId = other.UserId;
                End(game, seat.Score == other.Score ? GameStatus.Tied : GameStatus.Won);
                return Answer(game, account);
            }
            if (other.State.GetScoreCount() < before.Length)
            {
                dto.CurrentPlayerId = other.UserId;
            }
            // Until the second player accepts, the game waits on his answer to the challenge.
            dto.Status = game.NeedsAcceptance && !dto.IsGameAccepted && dto.CurrentPlayerId == other.UserId ? GameStatus.Requested : GameStatus.Playing;
            game.Changed();
            return Answer(game, account);
        }

        // Ends the game with that status, counts it in both players' results, and tells the areas that listen.
        private void End(PlayedGame game, GameStatus status)
        {
            var dto = game.Dto;
            dto.Status = status;
            dto.GameOverDate = DateTime.UtcNow;
            dto.LastMoveDate = dto.GameOverDate;
            foreach (var seat in new[] { dto.Player1, dto.Player2 })
            {
                seat.State.GameOver = true;
            }
            game.Changed();
            foreach (var account in new[] { game.Player1, game.Player2 }.Where(a => a != null))
            {
                Count(account.Results, game, account);
            }
            foreach (var listener in GameEnded)
            {
                listener(game);
            }
        }

        // A declined game counts for neither player; a forfeit counts as a loss for the one who forfeited.
        private static void Count(GameResults results, PlayedGame game, Account account)
        {
            var dto = game.Dto;
            if (dto.Status == GameStatus.Rejected)
            {
                return;
            }
            var seat = game.Seat(account);
            results.Games++;
            if (dto.WinningPlayerId == account.Id)
            {
                results.Wins++;
            }
            else if (dto.WinningPlayerId.HasValue)
            {
                results.Losses++;
            }
            else
            {
                results.Ties++;
            }
            if (dto.ResigningPlayerId == account.Id)
            {
                results.Forfeits++;
            }
            results.HighScore = Math.Max(results.HighScore, seat.Score);
            results.LowScore = results.Games == 1 ? seat.Score : Math.Min(results.LowScore, seat.Score);
            results.TotalScore += seat.Score;
            for (var i = 0; i < results.Categories.Length; i++)
            {
                results.Categories[i] += seat.State.GameBoard[i] > 0 ? 1 : 0;
            }
            results.UpperBonuses += seat.State.GetUpperScoreForBonus() >= 63 ? 1 : 0;
            results.MultiFiveOfAKindGames += seat.State.GameBoard[(int)RollCategory.FiveOfAKind] > 50 ? 1 : 0;
            results.LastScores.Insert(0, seat.Score);
            // XP: the game's score, and as much again for a win.
            results.Xp += seat.Score * (dto.WinningPlayerId == account.Id ? 2 : 1);
        }

        // Takes from the account's inventory, down to none; a negative quantity gives.
        private static void Debit(Account account, string key, int quantity)
        {
            UserInventoryLineItemDto item;
            account.Inventory.TryGetValue(key, out item);
            account.Inventory[key] = new UserInventoryLineItemDto { Count = Math.Max(0, (item == null ? 0 : item.Count) - quantity), Modified = DateTime.UtcNow };
        }

        // The triple replays left to the seat's player on this turn, from the catalog's rules and what was used.
        private DoOverStatusModel DoOverStatus(PlayedGame game, Account account)
        {
            var config = _catalog.Get<DoOverConfig>("games.doOver");
            var used = DoOvers(game, account, config);
            var turn = Math.Min(game.Seat(account).State.TurnCount, 12);
            var cost = config.HasCost() ? config.CostByTurn[turn] : new DoOverCost { CostCommodityKey = "BonusRoll" };
            var remaining = Math.Max(0, config.GameLimit - used.GetNumberUsed());
            return new DoOverStatusModel
            {
                CostCommodityKey = cost.CostCommodityKey,
                Cost = cost.Cost,
                NumberRemainingInGame = remaining,
                NumberAvailable = Math.Min(remaining, Math.Max(0, config.TurnLimit - used.GetUsedOnTurn(turn))),
                FreeNumberAvailable = Math.Max(0, config.FreeLimit - used.GetFreeUsed())
            };
        }

        // The triple replays the account has used in the game, kept with the game's own DoOverState.
        private static DoOverState DoOvers(PlayedGame game, Account account, DoOverConfig config)
        {
            DoOverState used;
            if (!game.DoOvers.TryGetValue(account.Id, out used))
            {
                used = game.DoOvers[account.Id] = new DoOverState(config);
            }
            return used;
        }

        // The other players, most recently seen first, as smart matches; and the day's match again, of the type that
        // the client takes for it (the older menu's cell and the lobby deck's card), with its reward.
        private object SuggestedUsers(Call call)
        {
            var matchOfTheDay = MatchOfTheDay(call.Account);
            var users = _accounts.Where(a => a != call.Account).OrderByDescending(a => a.LastLoginDate).Take(20).Select(a => Suggested(a, SuggestedUserType.SmartMatch)).ToList();
            if (matchOfTheDay != null)
            {
                var match = Suggested(matchOfTheDay, SuggestedUserType.MatchOfTheDay);
                match.Incentives = _catalog.Get<GamesSettings>("games.settings").MatchOfTheDayIncentives;
                users.Add(match);
            }
            return new SuggestedUsersResponse { SuggestedUsers = users, NextRefresh = DateTime.UtcNow.AddHours(1) };
        }

        private SuggestedUser Suggested(Account account, SuggestedUserType type)
        {
            return new SuggestedUser
            {
                Id = account.Id,
                Name = account.Name,
                DisplayName = account.DisplayName,
                LastLoginDate = account.LastLoginDate,
                StarLevel = Level(account),
                EquippedVanityItems = Equipped(account),
                Type = type
            };
        }

        // Today's match for the account: another account, taken in turn by the day, and kept for the rest of the day
        // (the client holds the card it was shown), however many accounts register meanwhile.
        private Account MatchOfTheDay(Account account)
        {
            var day = (int)(DateTime.UtcNow - DateTime.UnixEpoch).TotalDays;
            if (account.DayMatch == null || account.DayMatchPicked != day)
            {
                var others = _accounts.Where(a => a != account).ToList();
                account.DayMatch = others.Count == 0 ? null : others[day % others.Count];
                account.DayMatchPicked = day;
            }
            return account.DayMatch;
        }

        // Today's match, with the account the client names.
        private object CreateMatchOfTheDay(Call call)
        {
            var request = call.Read<DiceCreatePvPGameRequest>();
            var opponent = MatchOfTheDay(call.Account);
            if (opponent == null || opponent.Id != request.OpponentUserId)
            {
                return NoOpponent;
            }
            var game = NewGame(call, request, opponent, false);
            var played = game as GameGetResponse;
            if (played != null)
            {
                _games[played.Game.GameId].Incentives = _catalog.Get<GamesSettings>("games.settings").MatchOfTheDayIncentives;
            }
            return game;
        }

        // A game with a Facebook friend who has no account here yet: his seat waits for him.
        private object CreatePhantom(Call call)
        {
            var request = call.Read<DiceCreatePhantomGameRequest>();
            if (string.IsNullOrEmpty(request.PhantomUserId) || request.PhantomUserType != PhantomUserType.Facebook)
            {
                return NoOpponent;
            }
            var game = AddGame(call.Account, null, dto =>
            {
                dto.PhantomUserType = request.PhantomUserType;
                dto.PhantomUserId = request.PhantomUserId;
                dto.StartContext = (StartContext)(request.StartContext ?? 0);
            });
            return Answer(game, call.Account);
        }

        // The accounts the user has played, last played first.
        private IEnumerable<BuddyListItem> Buddies(Account account)
        {
            return _games.Values.Where(g => g.Has(account) && g.Opponent(account) != null && !RemovedBuddy(account, g))
                .GroupBy(g => g.Opponent(account))
                .Select(group => new BuddyListItem
                {
                    Id = group.Key.Id,
                    Name = group.Key.Name,
                    DisplayName = group.Key.DisplayName,
                    Level = Level(group.Key),
                    EquippedVanityItems = Equipped(group.Key),
                    LastPlayed = group.Key.LastLoginDate,
                    LastPlayedTogether = group.Max(g => g.Dto.LastMoveDate ?? g.Dto.CreatedDate)
                })
                .OrderByDescending(b => b.LastPlayedTogether);
        }

        // The accounts the user has finished games with, most games first.
        private object Rivals(Call call)
        {
            return new GetRivalsResponse
            {
                Rivals = _games.Values.Where(g => g.IsOver && g.Has(call.Account) && g.Opponent(call.Account) != null && g.Dto.Status != GameStatus.Rejected)
                    .GroupBy(g => g.Opponent(call.Account))
                    .OrderByDescending(group => group.Count())
                    .Select(group => new UserInfo { UserId = group.Key.Id, Name = group.Key.Name, DisplayName = group.Key.DisplayName, Level = Level(group.Key), EquippedVanityItems = Equipped(group.Key) })
                    .ToList()
            };
        }

        // A level for every 1000 XP.
        private static int Level(Account account)
        {
            return 1 + account.Results.Xp / 1000;
        }

        // The stats that PlayerStatsViewModel reads, for each user asked for.
        private object Stats(Call call)
        {
            var stats = new Dictionary<int, StatsResponse>();
            foreach (var id in Ids(call, "userIds"))
            {
                var account = _accounts.FirstOrDefault(a => a.Id == id);
                if (account == null)
                {
                    continue;
                }
                var results = account.Results;
                Func<int, string> share = count => results.Games == 0 ? "0" : ((float)count / results.Games).ToString(System.Globalization.CultureInfo.InvariantCulture);
                stats[id] = new StatsResponse
                {
                    StatsStrings = new Dictionary<string, string>
                    {
                        { "TotalGames", results.Games.ToString() },
                        { "Wins", results.Wins.ToString() },
                        { "HighestScore", results.HighScore.ToString() },
                        { "TotalScore", results.TotalScore.ToString() },
                        { "AverageScore", (results.Games == 0 ? 0 : results.TotalScore / results.Games).ToString() },
                        { "MultiFiveOfAKindGames", results.MultiFiveOfAKindGames.ToString() },
                        { "LastTenGames", string.Concat(results.LastScores.Take(10).Select(score => score + ",")) },
                        { "UpperBonusesPct", share(results.UpperBonuses) },
                        { "ThreeOfAKindsPct", share(results.Categories[(int)RollCategory.ThreeOfAKind]) },
                        { "FourOfAKindsPct", share(results.Categories[(int)RollCategory.FourOfAKind]) },
                        { "FullHousesPct", share(results.Categories[(int)RollCategory.FullHouse]) },
                        { "SmallStraightsPct", share(results.Categories[(int)RollCategory.SmallStraight]) },
                        { "LargeStraightsPct", share(results.Categories[(int)RollCategory.LargeStraight]) },
                        { "YahtzeesPct", share(results.Categories[(int)RollCategory.FiveOfAKind]) }
                    },
                    Behaviors = new List<UserBehaviorDto>()
                };
            }
            return new UsersStatsResponse { StatsResponsesPerUser = stats };
        }

        private object Xp(Call call)
        {
            var accounts = Ids(call, "ids").Select(id => _accounts.FirstOrDefault(a => a.Id == id)).Where(a => a != null).ToList();
            return new XpResponse
            {
                XpByUser = accounts.ToDictionary(a => a.Id, a => a.Results.Xp),
                LevelByUser = accounts.ToDictionary(a => a.Id, a => Level(a))
            };
        }

        // The user's record against the opponent, from their ended games.
        private object PvPStats(Call call)
        {
            var user = _accounts.FirstOrDefault(a => a.Id == Ids(call, "userId").FirstOrDefault());
            var opponent = _accounts.FirstOrDefault(a => a.Id == Ids(call, "opponentId").FirstOrDefault());
            var games = _games.Values.Where(g => g.IsOver && g.Has(user) && g.Has(opponent) && user != opponent && g.Dto.Status != GameStatus.Rejected).ToList();
            var document = new DicePvPStatisticsDocument { RollCategories = new RollCategoriesDocument(), OpponentRollCategories = new RollCategoriesDocument() };
            if (games.Count == 0)
            {
                return document;
            }
            var mine = games.Select(g => g.Seat(user).Score).ToList();
            var theirs = games.Select(g => g.OtherSeat(user).Score).ToList();
            document.RivalsSince = games.Min(g => g.Dto.CreatedDate);
            document.TotalPlayed = games.Count;
            document.Wins = games.Count(g => g.Dto.WinningPlayerId == user.Id);
            document.Losses = games.Count(g => g.Dto.WinningPlayerId == opponent.Id);
            document.Ties = games.Count(g => !g.Dto.WinningPlayerId.HasValue);
            document.Forfeits = games.Count(g => g.Dto.ResigningPlayerId == user.Id);
            document.OpponentForfeits = games.Count(g => g.Dto.ResigningPlayerId == opponent.Id);
            document.HighScore = mine.Max();
            document.LowScore = mine.Min();
            document.TotalScore = mine.Sum();
            document.OpponentHighScore = theirs.Max();
            document.OpponentLowScore = theirs.Min();
            document.OpponentTotalScore = theirs.Sum();
            document.HighCombinedScore = games.Max(g => g.Dto.Player1.Score + g.Dto.Player2.Score);
            return document;
        }

        // The ids in a query parameter, separated by commas.
        private static IEnumerable<int> Ids(Call call, string key)
        {
            string value;
            int id;
            return call.Query.TryGetValue(key, out value) ? value.Split(',').Where(v => int.TryParse(v, out id)).Select(int.Parse).ToList() : new List<int>();
        }

        // A triple replay of the turn: the turn's dice are drawn again, paid from the inventory as the request says
        // unless the replay is free.
        private object DoOver(Call call)
        {
            var game = Find(call);
            var account = call.Account;
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            if (game.IsOver || game.Dto.CurrentPlayerId != account.Id)
            {
                return NotYourTurn;
            }
            var status = DoOverStatus(game, account);
            if (status.NumberAvailable <= 0)
            {
                return NoDoOver;
            }
            var free = status.FreeNumberAvailable > 0 || status.Cost == 0;
            var spent = call.Read<DoOverRequest>().BonusRollsSpent;
            UserInventoryLineItemDto owned;
            account.Inventory.TryGetValue(status.CostCommodityKey, out owned);
            if (!free && (spent != status.Cost || owned == null || owned.Count < spent))
            {
                return Errors.Economy.InsufficientFunds;
            }
            var seat = game.Seat(account);
            var used = DoOvers(game, account, _catalog.Get<DoOverConfig>("games.doOver"));
            var turn = Math.Min(seat.State.TurnCount, 12);
            if (free)
            {
                used.FreeUsedByTurn[turn]++;
            }
            else
            {
                Debit(account, status.CostCommodityKey, spent);
                used.PaidUsedByTurn[turn]++;
            }
            seat.RolledDice = Roll();
            game.Changed();
            return Answer(game, account);
        }

        // A nudge is allowed on the opponent's turn once he has let a day go by, as the client allows it.
        private object Nudge(Call call)
        {
            var game = Find(call);
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            if (game.IsOver || game.Dto.CurrentPlayerId == call.Account.Id || DateTime.UtcNow - (game.Dto.LastMoveDate ?? game.Dto.CreatedDate) < TimeSpan.FromDays(1))
            {
                return TooSoon;
            }
            game.Nudges.Add(DateTime.UtcNow);
            return null;
        }

        // Hides a finished game from the account's list; the other player keeps it.
        private object Hide(Call call)
        {
            var game = Find(call);
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            if (!game.IsOver)
            {
                return GameIsNotOver;
            }
            game.Seat(call.Account).HasHiddenGame = true;
            return null;
        }

        // The game's chat as the user sees it: what he hasn't cleared, after an id or before a date.
        private object Messages(Call call)
        {
            var game = Find(call.Path["gameId"], call.Account);
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            IEnumerable<MessageDto> messages = Chat(game, call.Account);
            string after, before;
            long afterId;
            DateTime beforeDate;
            if (call.Query.TryGetValue("AfterId", out after) && long.TryParse(after, out afterId))
            {
                messages = messages.Where(m => m.MessageId > afterId);
            }
            if (call.Query.TryGetValue("BeforeDate", out before) && DateTime.TryParseExact(before, "ddd MMM d yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out beforeDate))
            {
                messages = messages.Where(m => m.CreatedDate < beforeDate).Reverse().Take(MessagesPerPage).Reverse();
            }
            return new MessageDtosResponse { Messages = messages.ToList() };
        }

        private static IEnumerable<MessageDto> Chat(PlayedGame game, Account account)
        {
            DateTime cleared;
            game.ClearedUntil.TryGetValue(account.Id, out cleared);
            return game.Messages.Where(m => m.CreatedDate > cleared);
        }

        private object SendMessage(Call call)
        {
            var request = call.Read<TorneVik.Dice.Common.MessageCreateRequest>();
            var game = Find(call.Path["gameId"], call.Account);
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            if (string.IsNullOrWhiteSpace(request.Message))
            {
                return EmptyMessage;
            }
            var message = new MessageDto
            {
                MessageId = game.Messages.Count + 1,
                FromPlayerId = call.Account.Id,
                ToPlayerId = game.OtherSeat(call.Account).UserId,
                Text = request.Message,
                CreatedDate = DateTime.UtcNow
            };
            game.Messages.Add(message);
            game.ReadUntil[call.Account.Id] = message.CreatedDate;
            return message;
        }

        // Clears the chat for the user, up to the cutoff, and marks it read.
        private object ClearMessages(Call call)
        {
            var request = call.Read<MessagesUpdateRequest>();
            var game = Find(call.Path["gameId"], call.Account);
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            var cutoff = request.Cutoff > DateTime.UtcNow ? DateTime.UtcNow : request.Cutoff;
            game.ClearedUntil[call.Account.Id] = cutoff;
            game.ReadUntil[call.Account.Id] = DateTime.UtcNow;
            return null;
        }

        // What the catalog sets for PvP games.
        private class GamesSettings
        {
            public int BonusRollsPerGame;
            // What the match of the day earns its challenger on his first turn.
            public IncentiveModel[] MatchOfTheDayIncentives;
        }
    }
}
