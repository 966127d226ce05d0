// Stands in for the game's server: the routes of tournaments and Fast Play. The tournaments, their seasons
// and the Fast Play tiers are the catalog's ("arenas"), read once when the server starts, so that their times count
// from then and a tournament ends while the server runs. Entries, scores, leaderboards, rooms and prizes are computed
// from the requests: an entry pays its fee from the inventory, a Fast Play entry goes into an open room of its tier, a
// finished game's score goes on its tournament's leaderboard or its room's standings, and when a tournament ends or a
// room fills and all its games are over, each prize goes to its winner's reward inbox (PutPrize).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.TournamentSeasons;
using TorneVik.Dice.Common;

namespace GameServer
{
    // An account's part in one tournament: how often it entered, its best finished game, and its result once the
    // tournament is over.
    internal class TournamentEntry
    {
        public int Entries;
        public long? HighScore;
        public DateTime FirstEntry;
        public DateTime? FreeEntryUsed;
        public long? FinalRank;
        public List<TournamentCommodity> PrizesWon;
        public string PrizeInboxId;
    }

    // A Fast Play room: the entries of one tier that play against each other's scores, up to the tier's players.
    internal class SitAndGoRoom
    {
        public string Id;
        public SitAndGoTierMetadataModel Tier;
        public DateTime Opened;
        public bool Complete;
        public readonly List<SitAndGoEntry> Entries = new List<SitAndGoEntry>();
    }

    internal class SitAndGoEntry
    {
        public Account Account;
        public SitAndGoRoom Room;
        public DateTime EntryDate;
        public string GameId;
        public bool Finished;
        public bool Hidden;
        public long Score;
        public int? Rank;
        public List<SitAndGoReward> RewardsWon;
        public string RewardInboxId;
    }

    internal partial class Account
    {
        // The tournaments the account entered, by tournament id.
        public readonly Dictionary<string, TournamentEntry> TournamentEntries = new Dictionary<string, TournamentEntry>();
        // The account's Fast Play entries, oldest first; the version changes whenever one of them does.
        public readonly List<SitAndGoEntry> SitAndGoEntries = new List<SitAndGoEntry>();
        public int SitAndGoVersion;
        // Who invited the account to which tournament: tournament id, inviters' ids.
        public readonly Dictionary<string, HashSet<int>> TournamentInvites = new Dictionary<string, HashSet<int>>();
    }

    internal partial class Game
    {
        private static readonly Error NoSuchTournament = new Error(0, "There is no such tournament.", HttpStatusCode.NotFound);
        private static readonly Error TournamentClosed = new Error(0, "The tournament takes no entries now.", HttpStatusCode.Conflict);
        private static readonly Error WrongEntryFee = new Error(0, "The entry fee has changed.", HttpStatusCode.Conflict);
        private static readonly Error NoSuchTier = new Error(0, "There is no such Fast Play tier.", HttpStatusCode.NotFound);
        private static readonly Error NoSuchRoom = new Error(0, "There is no such Fast Play room.", HttpStatusCode.NotFound);
        private static readonly Error NoSuchSeason = new Error(0, "There is no such season.", HttpStatusCode.NotFound);
        private static readonly Error NoSuchPlayer = new Error(0, "There is no such player.", HttpStatusCode.NotFound);

        private List<TournamentModel> _tournaments;
        private List<TournamentSeasonInfoDto> _seasons;
        private List<SitAndGoTierModel> _tiers;
        private readonly HashSet<string> _finishedTournaments = new HashSet<string>();
        private readonly List<SitAndGoRoom> _rooms = new List<SitAndGoRoom>();

        private void AddArenasRoutes()
        {
            _tournaments = _catalog.Get<List<TournamentModel>>("arenas.tournaments");
            _seasons = _catalog.Get<List<TournamentSeasonInfoDto>>("arenas.seasons");
            _tiers = _catalog.Get<List<SitAndGoTierModel>>("arenas.tiers");

            Add<TournamentResponseModel>("GET", "tournaments", true, Tournaments);
            Add<TournamentHistoryResponse>("GET", "tournaments/history", true, TournamentHistory);
            Add<TournamentSeasonsResponse>("GET", "tournaments/me/seasons", true, TournamentSeasons);
            Add<TournamentModel>("GET", "tournaments/{id}", true, call => TournamentOf(call.Path["id"]) == null ? NoSuchTournament : (object)TournamentFor(TournamentOf(call.Path["id"]), call.Account));
            Routes.Add(new Route { Verb = "POST", Pattern = "tournaments/invite", Handle = call => call.Account == null ? NoSession : InviteToTournament(call) ?? Response.Success() });
            Add<LeaderboardUserInfoResponse>("GET", "leaderboard/global", true, TournamentLeaderboard);
            Add<BuddiesLeaderboardUserInfoResponse>("GET", "leaderboard/buddies", true, TournamentBuddiesLeaderboard);
            Add<LeaderboardResponse<DiceUserInfo>>("GET", "tournaments/seasons/{key}/leaderboard", true, SeasonLeaderboard);
            Add<LeaderboardResponse<DiceUserInfo>>("GET", "tournaments/seasons/{key}/buddies/leaderboard", true, SeasonBuddiesLeaderboard);

            Add<SitAndGoListModel>("GET", "sit-and-go", true, call => new SitAndGoListModel { ActiveTiers = _tiers.Select(t => TierFor(t, call.Account)).ToList() });
            Add<SitAndGoPlayerEntriesModel>("GET", "sit-and-go/entries", true, call => SitAndGoEntries(call.Account, e => !e.Room.Complete));
            Add<SitAndGoPlayerEntriesModel>("GET", "sit-and-go/entries/recent", true, call => SitAndGoEntries(call.Account, e => true));
            Add<SitAndGoPlayerEntriesModel>("GET", "sit-and-go/rooms/{id}", true, RoomEntries);
            Add<SimpleDiceUserInfoLeaderboardResponse>("GET", "sit-and-go/rooms/{id}/leaderboard", true, RoomLeaderboard);
            Routes.Add(new Route { Verb = "POST", Pattern = "sit-and-go/rooms/{id}/hide", Handle = call => call.Account == null ? NoSession : HideRoom(call) ?? Response.Success() });
            Add<GameGetResponse>("POST", "games/tournament", true, CreateTournamentGame);
            Add<GameGetResponse>("POST", "games/sit-and-go", true, CreateSitAndGoGame);
            GameEnded.Add(ArenaGameEnded);
        }

        // ---- Games

        // A tournament's or a room's game is the player's alone: the other seat is nobody's, its board already full,
        // so that the game ends when the player's board is.
        private PlayedGame SoloGame(Account account, Action<GameDto> setUp)
        {
            var game = AddGame(account, null, dto =>
            {
                dto.Player2.State.GameBoard = dto.Player2.State.GameBoard.Select(cell => 0).ToArray();
                dto.IsGameAccepted = true;
                setUp(dto);
            });
            game.NeedsAcceptance = false;
            return game;
        }

        // Enters the tournament and answers its game.
        private object CreateTournamentGame(Call call)
        {
            var request = call.Read<DiceCreateTournamentGameRequest>();
            var error = EnterTournament(call.Account, request);
            if (error != null)
            {
                return error;
            }
            // The game's TournamentType is left out: its wire format takes only the first kinds of tournament.
            var game = SoloGame(call.Account, dto =>
            {
                dto.GameMode = GameMode.Tournament;
                dto.TournamentId = request.TournamentId;
                dto.TournamentEntryCommodityKey = request.ExpectedEntryCommodityKey;
                dto.TournamentPricePaid = request.ExpectedEntryCost ?? 0;
            });
            return Answer(game, call.Account);
        }

        // Enters the tier, in a room, and answers the entry's game.
        private object CreateSitAndGoGame(Call call)
        {
            var request = call.Read<DiceCreateSitAndGoGameRequest>();
            var entered = EnterSitAndGo(call.Account, request);
            var entry = entered as SitAndGoEntry;
            if (entry == null)
            {
                return entered;
            }
            var game = SoloGame(call.Account, dto =>
            {
                dto.GameMode = GameMode.SitAndGo;
                dto.SitAndGoTierId = entry.Room.Tier.TierId;
                dto.SitAndGoRoomId = entry.Room.Id;
            });
            entry.GameId = game.Id;
            var answer = (GameGetResponse)Answer(game, call.Account);
            var next = TierFor(TierOf(entry.Room.Tier.TierId), call.Account);
            answer.SitAndGoNextEntryCommodityKey = next.NextEntryCommodityKey;
            answer.SitAndGoNextEntryCommodityQuantity = next.NextEntryCommodityQuantity;
            return answer;
        }

        // The store's end-of-game hook: a tournament game's final score goes on the tournament's leaderboard, a room's
        // on the room's standings.
        private void ArenaGameEnded(PlayedGame game)
        {
            var score = game.Seat(game.Player1).Score;
            if (game.Dto.TournamentId != null)
            {
                TournamentGameOver(game.Player1, game.Dto.TournamentId, score);
            }
            if (game.Dto.SitAndGoRoomId != null)
            {
                SitAndGoGameOver(game.Id, score);
            }
        }

        // ---- Tournaments

        private TournamentModel TournamentOf(string id)
        {
            FinishTournaments();
            return _tournaments.FirstOrDefault(t => t.TournamentMetadata.Id == id);
        }

        private static bool IsRunning(TournamentModel tournament)
        {
            var now = DateTime.UtcNow;
            return tournament.TournamentMetadata.Start <= now && (tournament.TournamentMetadata.End == null || now < tournament.TournamentMetadata.End);
        }

        private static bool TakesEntries(TournamentModel tournament)
        {
            return IsRunning(tournament) && (tournament.TournamentMetadata.LastEntry == null || DateTime.UtcNow < tournament.TournamentMetadata.LastEntry);
        }

        // The running tournaments that the filters ask for (filters[i].type, filters[i].count; the subtype is not kept
        // on a tournament), each once; with no filter, all that run.
        private object Tournaments(Call call)
        {
            FinishTournaments();
            var running = _tournaments.Where(IsRunning).ToList();
            var chosen = new List<TournamentModel>();
            string type;
            for (var i = 0; call.Query.TryGetValue("filters[" + i + "].type", out type); i++)
            {
                string count;
                var take = call.Query.TryGetValue("filters[" + i + "].count", out count) ? int.Parse(count, CultureInfo.InvariantCulture) : int.MaxValue;
                chosen.AddRange(running.Where(t => (int)t.TournamentMetadata.Type == int.Parse(type, CultureInfo.InvariantCulture) && !chosen.Contains(t)).Take(take));
            }
            return new TournamentResponseModel { ActiveTournaments = (call.Query.ContainsKey("filters[0].type") ? chosen : running).Select(t => TournamentFor(t, call.Account)).ToList() };
        }

        // The tournament as this account sees it: its status now, the scores its standings take today, and the
        // account's entries, best score and free entry.
        private TournamentModel TournamentFor(TournamentModel tournament, Account account)
        {
            var metadata = tournament.TournamentMetadata;
            TournamentEntry entry;
            account.TournamentEntries.TryGetValue(metadata.Id, out entry);
            var free = metadata.Type == TournamentType.FreeDaily && (entry == null || entry.FreeEntryUsed == null || entry.FreeEntryUsed.Value.Date < DateTime.UtcNow.Date);
            return new TournamentModel
            {
                TournamentMetadata = new TournamentMetadataModel
                {
                    Id = metadata.Id,
                    Name = metadata.Name,
                    Description = metadata.Description,
                    Type = metadata.Type,
                    Status = _finishedTournaments.Contains(metadata.Id) ? TournamentStatus.Completed : IsRunning(tournament) ? TournamentStatus.Active : TournamentStatus.Pending,
                    Start = metadata.Start,
                    End = metadata.End,
                    LastEntry = metadata.LastEntry,
                    EntryCost = metadata.EntryCost,
                    IconUrl = metadata.IconUrl
                },
                LeaderboardId = tournament.LeaderboardId,
                BuddiesLeaderboardId = tournament.BuddiesLeaderboardId,
                Standings = (tournament.Standings ?? new List<TournamentRankStanding>()).Select(s => new TournamentRankStanding
                {
                    Rewards = s.Rewards,
                    RankMethod = s.RankMethod,
                    RankThreshold = s.RankThreshold,
                    RankScore = CutScore(metadata.Id, s.RankMethod, s.RankThreshold)
                }).ToList(),
                PlayerData = new ActiveTournamentV4PlayerModel
                {
                    NumEntries = entry == null ? 0 : entry.Entries,
                    HasFreeEntry = free && TakesEntries(tournament),
                    HighScore = entry == null ? null : entry.HighScore,
                    CanUseIncentivizedVideo = metadata.EntryCost != null && metadata.EntryCost.Count > 0
                }
            };
        }

        // The accounts with a finished game in the tournament, best score first.
        private List<System.Tuple<Account, long>> TournamentRanks(string tournamentId)
        {
            return _accounts.Where(a => a.TournamentEntries.ContainsKey(tournamentId) && a.TournamentEntries[tournamentId].HighScore != null)
                .Select(a => System.Tuple.Create(a, a.TournamentEntries[tournamentId].HighScore.Value))
                .OrderByDescending(t => t.Item2).ThenBy(t => t.Item1.TournamentEntries[tournamentId].FirstEntry).ToList();
        }

        // How many places a standing covers among so many players: the first n, or the best n percent (at least one).
        private static int Places(LeaderboardRankMethod method, int threshold, int players)
        {
            return method == LeaderboardRankMethod.Percentage ? Math.Max(1, (int)Math.Ceiling(players * threshold / 100.0)) : threshold;
        }

        // The score that reaches a standing now: the last covered place's score, or 1 while it covers a place nobody
        // holds yet.
        private long CutScore(string tournamentId, LeaderboardRankMethod method, int threshold)
        {
            var ranks = TournamentRanks(tournamentId);
            var places = Places(method, threshold, ranks.Count);
            return places <= ranks.Count && places > 0 ? ranks[places - 1].Item2 : 1;
        }

        // The account's entries in tournaments that have ended, with its place, score and prizes.
        private object TournamentHistory(Call call)
        {
            FinishTournaments();
            return new TournamentHistoryResponse
            {
                TournamentHistory = _tournaments.Where(t => _finishedTournaments.Contains(t.TournamentMetadata.Id) && call.Account.TournamentEntries.ContainsKey(t.TournamentMetadata.Id))
                    .Select(t =>
                    {
                        var entry = call.Account.TournamentEntries[t.TournamentMetadata.Id];
                        return new TournamentHistoryModel
                        {
                            TournamentMetadata = TournamentFor(t, call.Account).TournamentMetadata,
                            TournamentPlayer = new FinishedTournamentPlayerModel { Rank = entry.FinalRank, Score = entry.HighScore, PrizesWon = entry.PrizesWon, PrizesWonRewardInboxId = entry.PrizeInboxId }
                        };
                    }).ToList()
            };
        }

        // Enters an account in a tournament: a free daily's one free entry a day, else the fee the client expects,
        // taken from the inventory. Gives the error, or null.
        private Error EnterTournament(Account account, DiceCreateTournamentGameRequest request)
        {
            var tournament = TournamentOf(request.TournamentId);
            if (tournament == null)
            {
                return NoSuchTournament;
            }
            if (!TakesEntries(tournament))
            {
                return TournamentClosed;
            }
            var model = TournamentFor(tournament, account);
            if (!model.PlayerData.HasFreeEntry && !request.IncentivizedVideoOverrideCost)
            {
                var costs = tournament.TournamentMetadata.EntryCost ?? new List<TournamentCommodity>();
                var cost = costs.FirstOrDefault(c => c.Key == request.ExpectedEntryCommodityKey && (int)c.Quantity == request.ExpectedEntryCost);
                if (cost == null)
                {
                    return costs.Count == 0 ? TournamentClosed : WrongEntryFee;
                }
                var error = PayFee(account, cost.Key, (int)cost.Quantity);
                if (error != null)
                {
                    return error;
                }
            }
            TournamentEntry entry;
            if (!account.TournamentEntries.TryGetValue(request.TournamentId, out entry))
            {
                account.TournamentEntries[request.TournamentId] = entry = new TournamentEntry { FirstEntry = DateTime.UtcNow };
            }
            entry.Entries++;
            if (model.PlayerData.HasFreeEntry)
            {
                entry.FreeEntryUsed = DateTime.UtcNow;
            }
            return null;
        }

        // Takes a fee from the inventory, or refuses it when there is too little.
        private static Error PayFee(Account account, string key, int quantity)
        {
            UserInventoryLineItemDto item;
            account.Inventory.TryGetValue(key, out item);
            if (quantity > 0 && (item == null || item.Count < quantity))
            {
                return Errors.Economy.InsufficientFunds;
            }
            if (quantity > 0)
            {
                account.Inventory[key] = new UserInventoryLineItemDto { Count = item.Count - quantity, Modified = DateTime.UtcNow };
            }
            return null;
        }

        // A finished tournament game's score: the account's best in that tournament.
        private void TournamentGameOver(Account account, string tournamentId, long score)
        {
            TournamentEntry entry;
            if (account.TournamentEntries.TryGetValue(tournamentId, out entry) && !_finishedTournaments.Contains(tournamentId))
            {
                entry.HighScore = Math.Max(entry.HighScore ?? 0, score);
            }
        }

        // Ends each tournament whose end has passed: every entrant gets its place, and those a standing covers get its
        // rewards (the best standing that covers them) in their reward inbox.
        private void FinishTournaments()
        {
            foreach (var tournament in _tournaments.Where(t => t.TournamentMetadata.End != null && t.TournamentMetadata.End <= DateTime.UtcNow && !_finishedTournaments.Contains(t.TournamentMetadata.Id)).ToList())
            {
                var id = tournament.TournamentMetadata.Id;
                var ranks = TournamentRanks(id);
                for (var i = 0; i < ranks.Count; i++)
                {
                    var entry = ranks[i].Item1.TournamentEntries[id];
                    entry.FinalRank = i + 1;
                    var standing = (tournament.Standings ?? new List<TournamentRankStanding>()).FirstOrDefault(s => i < Places(s.RankMethod, s.RankThreshold, ranks.Count));
                    if (standing != null && standing.Rewards != null && standing.Rewards.Count > 0)
                    {
                        entry.PrizesWon = standing.Rewards;
                        entry.PrizeInboxId = PutPrize(ranks[i].Item1, RewardInboxItemType.TournamentReward, tournament.TournamentMetadata.Name,
                            standing.Rewards.Select(r => new RewardModel { CommodityKey = r.Key, CategoryKey = r.CategoryKey, Quantity = (int)r.Quantity }).ToList());
                    }
                }
                _finishedTournaments.Add(id);
            }
        }

        // Where a finished tournament's or room's prize goes: the winner's reward inbox, which the rewards area keeps
        // and serves (Game.Rewards.cs). Gives the inbox entry's id.
        private string PutPrize(Account account, RewardInboxItemType type, string title, List<RewardModel> prizes)
        {
            return GrantReward(account, type, title, prizes).RewardId;
        }

        private Error InviteToTournament(Call call)
        {
            var request = call.Read<TournamentInviteRequest>();
            if (TournamentOf(request.TournamentId) == null)
            {
                return NoSuchTournament;
            }
            var invited = (request.UserIds ?? new List<int>()).Select(id => _accounts.FirstOrDefault(a => a.Id == id)).ToList();
            if (invited.Count == 0 || invited.Contains(null))
            {
                return NoSuchPlayer;
            }
            foreach (var account in invited)
            {
                HashSet<int> inviters;
                if (!account.TournamentInvites.TryGetValue(request.TournamentId, out inviters))
                {
                    account.TournamentInvites[request.TournamentId] = inviters = new HashSet<int>();
                }
                inviters.Add(call.Account.Id);
            }
            return null;
        }

        // ---- Leaderboards

        // A player as a leaderboard shows it: UserInfo, or DiceUserInfo where the board's entries hold that.
        private static T ArenaPlayer<T>(Account account) where T : UserInfo, new()
        {
            return new T { UserId = account.Id, Name = account.Name, DisplayName = account.DisplayName, UserPicture = new UserPicture(), Level = 1, StarLevel = 1, EquippedVanityItems = Equipped(account) };
        }

        // The page a leaderboard query asks for, of a board ranked best first: pageSize places around the user
        // (aroundUser), or from place start on (1 is the first); as (place, item) pairs.
        private static List<System.Tuple<int, T>> Page<T>(Call call, List<T> board, Func<T, int> userId)
        {
            string value;
            var size = call.Query.TryGetValue("pageSize", out value) ? int.Parse(value, CultureInfo.InvariantCulture) : 10;
            var from = call.Query.TryGetValue("start", out value) ? Math.Max(1, int.Parse(value, CultureInfo.InvariantCulture)) : 1;
            if (call.Query.TryGetValue("aroundUser", out value))
            {
                var at = board.FindIndex(item => userId(item) == int.Parse(value, CultureInfo.InvariantCulture));
                if (at < 0)
                {
                    return new List<System.Tuple<int, T>>();
                }
                from = Math.Max(1, at + 1 - size / 2);
            }
            return board.Select((item, i) => System.Tuple.Create(i + 1, item)).Skip(from - 1).Take(size).ToList();
        }

        // A tournament's leaderboard, keyed by its leaderboard id.
        private object TournamentLeaderboard(Call call)
        {
            string id;
            FinishTournaments();
            var tournament = call.Query.TryGetValue("leaderboardId", out id) ? _tournaments.FirstOrDefault(t => t.LeaderboardId == id) : null;
            if (tournament == null)
            {
                return NoSuchTournament;
            }
            var ranks = TournamentRanks(tournament.TournamentMetadata.Id);
            var model = TournamentFor(tournament, call.Account);
            TournamentEntry mine;
            call.Account.TournamentEntries.TryGetValue(tournament.TournamentMetadata.Id, out mine);
            return new LeaderboardUserInfoResponse
            {
                Leaderboard = Page(call, ranks, r => r.Item1.Id).Select(p => new LeaderboardUserInfoEntry { UserId = p.Item2.Item1.Id, Rank = p.Item1, Score = p.Item2.Item2, Player = ArenaPlayer<UserInfo>(p.Item2.Item1) }).ToList(),
                TotalEntries = ranks.Count,
                Standings = new StandingsResponse
                {
                    PlayerHighScore = mine == null ? null : mine.HighScore,
                    GrandPrizeScore = model.Standings.Count > 0 ? model.Standings[0].RankScore : 0,
                    PlaceScore = model.Standings.Count > 1 ? model.Standings[1].RankScore : 0,
                    HonorableMentionScore = model.Standings.Count > 2 ? model.Standings[2].RankScore : 0
                }
            };
        }

        // The user's and its buddies' places in a tournament (keyed by the tournament's id), and the buddies who have
        // not played it to invite, each marked when the user has invited it.
        private object TournamentBuddiesLeaderboard(Call call)
        {
            string id;
            var tournament = call.Query.TryGetValue("leaderboardId", out id) ? TournamentOf(id) : null;
            if (tournament == null)
            {
                return NoSuchTournament;
            }
            var friends = ArenaBuddies(call.Account).ToList();
            var ranks = TournamentRanks(id).Where(r => r.Item1 == call.Account || friends.Contains(r.Item1)).ToList();
            return new BuddiesLeaderboardUserInfoResponse
            {
                Leaderboard = ranks.Select((r, i) => new LeaderboardUserInfoEntry { UserId = r.Item1.Id, Rank = i + 1, Score = r.Item2, Player = ArenaPlayer<UserInfo>(r.Item1) }).ToList(),
                InviteList = friends.Where(f => !ranks.Any(r => r.Item1 == f)).Select(f => new PlayerEntry
                {
                    UserId = f.Id,
                    Player = ArenaPlayer<UserInfo>(f),
                    Invited = f.TournamentInvites.ContainsKey(id) && f.TournamentInvites[id].Contains(call.Account.Id)
                }).ToList(),
                Messages = new List<string>()
            };
        }

        // The accounts the user has played (its buddies), whom buddy leaderboards and invites show.
        private IEnumerable<Account> ArenaBuddies(Account account)
        {
            return Buddies(account).Select(buddy => _accounts.First(a => a.Id == buddy.Id));
        }

        // ---- Seasons

        private static bool InSeason(TournamentSeasonInfoDto season, DateTime date)
        {
            return date >= season.StartDate && date <= season.EndDate;
        }

        // What an account did in a season: its tournament and Fast Play entries, the scores of their finished games, and
        // its trophies (the prizes it won).
        private TournamentSeasonPlayerDto SeasonPlayer(TournamentSeasonInfoDto season, Account account)
        {
            var tournaments = account.TournamentEntries.Where(e => InSeason(season, e.Value.FirstEntry)).Select(e => e.Value).ToList();
            var rooms = account.SitAndGoEntries.Where(e => InSeason(season, e.EntryDate)).ToList();
            var scores = tournaments.Where(e => e.HighScore != null).Select(e => e.HighScore.Value).Concat(rooms.Where(e => e.Finished).Select(e => e.Score)).ToList();
            return new TournamentSeasonPlayerDto
            {
                TotalEntries = tournaments.Sum(e => e.Entries) + rooms.Count,
                TotalRewards = tournaments.Count(e => e.PrizesWon != null) + rooms.Count(e => e.RewardsWon != null && e.RewardsWon.Count > 0),
                AverageScore = scores.Count == 0 ? 0 : scores.Average()
            };
        }

        // The season's players, most trophies first, then best average.
        private List<System.Tuple<Account, TournamentSeasonPlayerDto>> SeasonRanks(TournamentSeasonInfoDto season)
        {
            FinishTournaments();
            return _accounts.Select(a => System.Tuple.Create(a, SeasonPlayer(season, a))).Where(t => t.Item2.TotalEntries > 0)
                .OrderByDescending(t => t.Item2.TotalRewards).ThenByDescending(t => t.Item2.AverageScore).ToList();
        }

        private object TournamentSeasons(Call call)
        {
            return new TournamentSeasonsResponse
            {
                ActiveSeasons = _seasons.Select(season =>
                {
                    var ranks = SeasonRanks(season);
                    var player = SeasonPlayer(season, call.Account);
                    player.Rank = ranks.FindIndex(r => r.Item1 == call.Account) + 1;
                    return new TournamentSeasonDto
                    {
                        Season = season,
                        Player = player,
                        Community = new TournamentSeasonCommunityDto { TotalMatchesPlayed = ranks.Sum(r => r.Item2.TotalEntries) }
                    };
                }).ToList()
            };
        }

        private object SeasonLeaderboard(Call call)
        {
            var season = _seasons.FirstOrDefault(s => s.SeasonKey == call.Path["key"]);
            if (season == null)
            {
                return NoSuchSeason;
            }
            var ranks = SeasonRanks(season);
            return new LeaderboardResponse<DiceUserInfo>
            {
                Leaderboard = Page(call, ranks, r => r.Item1.Id).Select(p => new LeaderboardEntry<DiceUserInfo> { UserId = p.Item2.Item1.Id, Rank = p.Item1, Score = p.Item2.Item2.TotalRewards, Player = ArenaPlayer<DiceUserInfo>(p.Item2.Item1) }).ToList(),
                TotalEntries = ranks.Count
            };
        }

        private object SeasonBuddiesLeaderboard(Call call)
        {
            var season = _seasons.FirstOrDefault(s => s.SeasonKey == call.Path["key"]);
            if (season == null)
            {
                return NoSuchSeason;
            }
            var friends = ArenaBuddies(call.Account).ToList();
            var ranks = SeasonRanks(season).Where(r => r.Item1 == call.Account || friends.Contains(r.Item1)).ToList();
            return new LeaderboardResponse<DiceUserInfo>
            {
                Leaderboard = ranks.Select((r, i) => new LeaderboardEntry<DiceUserInfo> { UserId = r.Item1.Id, Rank = i + 1, Score = r.Item2.TotalRewards, Player = ArenaPlayer<DiceUserInfo>(r.Item1) }).ToList(),
                TotalEntries = ranks.Count
            };
        }

        // ---- Fast Play

        private SitAndGoTierModel TierOf(int tierId)
        {
            return _tiers.FirstOrDefault(t => t.TierMetadata.TierId == tierId);
        }

        // The tier as this account sees it: its entries today, the fee of its next one (nothing while it has free
        // entries left today), and the average finished score in the tier.
        private SitAndGoTierModel TierFor(SitAndGoTierModel tier, Account account)
        {
            var metadata = tier.TierMetadata;
            var today = account.SitAndGoEntries.Count(e => e.Room.Tier.TierId == metadata.TierId && e.EntryDate.Date == DateTime.UtcNow.Date);
            var finished = _rooms.Where(r => r.Tier.TierId == metadata.TierId).SelectMany(r => r.Entries).Where(e => e.Finished).ToList();
            var free = today < metadata.NumFreeEntries;
            return new SitAndGoTierModel
            {
                TierMetadata = metadata,
                AverageScore = finished.Count == 0 ? 0 : (long)finished.Average(e => e.Score),
                NumUserEntriesToday = today,
                NextEntryCommodityKey = free ? null : metadata.EntryCommodityKey,
                NextEntryCommodityQuantity = free ? 0 : metadata.EntryCommodityQuantity
            };
        }

        // Enters an account in a tier: the fee the client expects for its next entry, taken from the inventory, and a
        // place in the tier's open room (the oldest that is not full), or a new room. Gives the error, or the entry.
        private object EnterSitAndGo(Account account, DiceCreateSitAndGoGameRequest request)
        {
            FinishRooms();
            var tier = TierOf(request.SitAndGoTierId);
            if (tier == null)
            {
                return NoSuchTier;
            }
            var next = TierFor(tier, account);
            if ((request.ExpectedEntryCost ?? 0) != next.NextEntryCommodityQuantity || (next.NextEntryCommodityQuantity > 0 && request.ExpectedEntryCommodityKey != next.NextEntryCommodityKey))
            {
                return WrongEntryFee;
            }
            var error = next.NextEntryCommodityQuantity > 0 ? PayFee(account, next.NextEntryCommodityKey, next.NextEntryCommodityQuantity) : null;
            if (error != null)
            {
                return error;
            }
            var room = _rooms.FirstOrDefault(r => r.Tier.TierId == tier.TierMetadata.TierId && !r.Complete && r.Entries.Count < tier.TierMetadata.MaxPlayers && r.Entries.All(e => e.Account != account));
            if (room == null)
            {
                room = new SitAndGoRoom { Id = "room" + (_rooms.Count + 1), Tier = tier.TierMetadata, Opened = DateTime.UtcNow };
                _rooms.Add(room);
            }
            var entry = new SitAndGoEntry { Account = account, Room = room, EntryDate = DateTime.UtcNow };
            room.Entries.Add(entry);
            account.SitAndGoEntries.Add(entry);
            RoomChanged(room);
            return entry;
        }

        // A finished Fast Play game's score goes on its room's standings.
        private void SitAndGoGameOver(string gameId, long score)
        {
            var entry = _rooms.SelectMany(r => r.Entries).FirstOrDefault(e => e.GameId == gameId);
            if (entry != null && !entry.Finished)
            {
                entry.Score = score;
                entry.Finished = true;
                RoomChanged(entry.Room);
                FinishRooms();
            }
        }

        // Ends each room that is full with all its games over, or whose time is up: the prizes of the tier's rank
        // rewards go to the places they cover.
        private void FinishRooms()
        {
            foreach (var room in _rooms.Where(r => !r.Complete && ((r.Entries.Count >= r.Tier.MaxPlayers && r.Entries.All(e => e.Finished)) || DateTime.UtcNow >= r.Opened.AddMinutes(r.Tier.MaxDurationMinutes))).ToList())
            {
                room.Complete = true;
                var ranked = RoomRanks(room);
                for (var i = 0; i < ranked.Count; i++)
                {
                    var reward = (room.Tier.RankRewards ?? new List<SitAndGoRankReward>()).FirstOrDefault(r => i < Places(r.RankMethod, r.RankThreshold, ranked.Count));
                    if (reward != null && reward.Rewards != null && reward.Rewards.Count > 0 && ranked[i].Finished)
                    {
                        ranked[i].RewardsWon = reward.Rewards;
                        ranked[i].RewardInboxId = PutPrize(ranked[i].Account, RewardInboxItemType.TournamentReward, room.Tier.TierName,
                            reward.Rewards.Select(r => new RewardModel { CommodityKey = r.CommodityKey, CategoryKey = r.CategoryKey, Quantity = r.Quantity }).ToList());
                    }
                }
                RoomChanged(room);
            }
        }

        // A room's entries, best score first (games still going after those that are over); each learns its place.
        private static List<SitAndGoEntry> RoomRanks(SitAndGoRoom room)
        {
            var ranked = room.Entries.OrderByDescending(e => e.Finished).ThenByDescending(e => e.Score).ThenBy(e => e.EntryDate).ToList();
            for (var i = 0; i < ranked.Count; i++)
            {
                ranked[i].Rank = i + 1;
            }
            return ranked;
        }

        private static void RoomChanged(SitAndGoRoom room)
        {
            RoomRanks(room);
            foreach (var entry in room.Entries)
            {
                entry.Account.SitAndGoVersion++;
            }
        }

        // An entry as its player sees it: Playing while its game goes on, Active while it waits for the room's other
        // players, Completed once the room is over.
        private static SitAndGoPlayerModel EntryModel(SitAndGoEntry entry)
        {
            return new SitAndGoPlayerModel
            {
                UserId = entry.Account.Id,
                RoomId = entry.Room.Id,
                EntryDate = entry.EntryDate,
                Status = entry.Room.Complete ? SitAndGoStatus.Completed : entry.Finished ? SitAndGoStatus.Active : SitAndGoStatus.Playing,
                Rank = entry.Rank,
                NumEntries = entry.Room.Entries.Count,
                Score = entry.Score,
                RewardsWon = entry.RewardsWon,
                SitAndGoTier = entry.Room.Tier,
                RewardsWonRewardInboxId = entry.RewardInboxId
            };
        }

        private SitAndGoPlayerEntriesModel SitAndGoEntries(Account account, Func<SitAndGoEntry, bool> which)
        {
            FinishRooms();
            return new SitAndGoPlayerEntriesModel
            {
                Entries = account.SitAndGoEntries.Where(e => !e.Hidden && which(e)).Select(EntryModel).ToList(),
                Version = account.SitAndGoVersion.ToString(CultureInfo.InvariantCulture)
            };
        }

        private object RoomEntries(Call call)
        {
            FinishRooms();
            var room = _rooms.FirstOrDefault(r => r.Id == call.Path["id"]);
            return room == null ? NoSuchRoom : (object)new SitAndGoPlayerEntriesModel { Entries = RoomRanks(room).Select(EntryModel).ToList(), Version = call.Account.SitAndGoVersion.ToString(CultureInfo.InvariantCulture) };
        }

        private object RoomLeaderboard(Call call)
        {
            FinishRooms();
            var room = _rooms.FirstOrDefault(r => r.Id == call.Path["id"]);
            if (room == null)
            {
                return NoSuchRoom;
            }
            return new SimpleDiceUserInfoLeaderboardResponse
            {
                Leaderboard = Page(call, RoomRanks(room), e => e.Account.Id).Select(p => new LeaderboardDiceUserInfoEntry { UserId = p.Item2.Account.Id, Rank = p.Item1, Score = p.Item2.Score, Player = ArenaPlayer<DiceUserInfo>(p.Item2.Account) }).ToList()
            };
        }

        // The user no longer wants to see its entry in that room.
        private Error HideRoom(Call call)
        {
            var entry = call.Account.SitAndGoEntries.FirstOrDefault(e => e.Room.Id == call.Path["id"]);
            if (entry == null)
            {
                return NoSuchRoom;
            }
            entry.Hidden = true;
            call.Account.SitAndGoVersion++;
            return null;
        }
    }
}
