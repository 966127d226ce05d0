// Stands in for the game's server: the routes of the reward inbox, events, community events, goals and onboarding.
// Events, marquees, community events, achievements and lessons are the catalog's ("rewards" part). What a user has
// earned is computed from what the account did: achievement progress from its finished games and from what it claimed,
// a reward in the inbox from an achievement, level or daily goals it completed, and community event scores from the
// games it finished (the game store's) while the event ran. Another area puts a prize in a player's inbox with
// GrantReward(account, type, title, rewards[, metadata]).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

namespace GameServer
{
    internal partial class Account
    {
        // The rewards waiting to be claimed, and the version of that list (it changes whenever the list does).
        public readonly List<RewardInboxEntryModel> Inbox = new List<RewardInboxEntryModel>();
        public int InboxVersion;
        // When each inbox reward was claimed, and when each achievement was completed (a daily goal only counts on the
        // day it was completed).
        public readonly List<DateTime> RewardsClaimed = new List<DateTime>();
        public readonly Dictionary<int, DateTime> AchievementsCompleted = new Dictionary<int, DateTime>();
        // The day whose daily goals all were completed and rewarded.
        public DateTime? DailyGoalsRewarded;
    }

    internal class ServerRandom : IRandom
    {
        public Random Random { get; } = new Random();
    }

    internal partial class Game
    {
        private int _rewardIds;

        // The event currency a finished game earns, and a won one on top.
        private const int EventPointsPerGame = 10;
        private const int EventPointsPerWin = 10;

        private void AddRewardsRoutes()
        {
            // LineItemAdjustmentDto keeps its quantity obscured with the random generator that the client registers.
            if (!CommonServiceFactory.ServiceExists<IRandom>())
            {
                CommonServiceFactory.Register<IRandom>(new ServerRandom());
            }
            Add<UnclaimedRewardsResponse>("GET", "reward-inbox", true, call =>
            {
                // A tournament or room that has ended puts its prizes in the inbox before it is read.
                FinishTournaments();
                FinishRooms();
                return new UnclaimedRewardsResponse
                {
                    UnclaimedRewards = call.Account.Inbox.ToList(),
                    Version = call.Account.InboxVersion.ToString()
                };
            });
            Add<ClaimRewardResponse>("POST", "reward-inbox/{id}/claim", true, ClaimReward);
            Add<EventsResponse>("GET", "event-lobby", true, Events);
            Add<CommunityEventsListModel>("GET", "community-events", true, call => new CommunityEventsListModel { Events = CommunityEvents() });
            Add<SimpleDiceUserInfoLeaderboardResponse>("GET", "community-events/{key}/leaderboard", true, CommunityLeaderboard);
            Add<BuddiesLeaderboardDiceUserInfoResponse>("GET", "community-events/{key}/buddies/leaderboard", true, CommunityBuddiesLeaderboard);
            Add<AchievementManifestResponse>("GET", "achievements", true, call => new AchievementManifestResponse { Achievements = _catalog.Get<List<Achievement>>("rewards.achievements") });
            Add<AchievementGetResponse>("GET", "me/achievements", true, call => Achievements(call.Account));
            Add<AchievementGetResponse>("POST", "me/achievements/complete", true, CompleteAchievements);
            Add<FtueLessonsResponse>("GET", "ftue-lessons", true, call => new FtueLessonsResponse { Lessons = _catalog.Get<List<FtueLessonModel>>("rewards.lessons") });
        }

        // Puts a reward in the account's inbox; what another area grants (a prize, a game's end reward) comes in here.
        internal RewardInboxEntryModel GrantReward(Account account, RewardInboxItemType type, string title, IEnumerable<RewardModel> rewards, string metadata = null)
        {
            var entry = new RewardInboxEntryModel
            {
                RewardId = "r" + ++_rewardIds,
                Title = title,
                ItemType = type,
                Metadata = metadata,
                Rewards = rewards.Select(r => new RewardModel { CommodityKey = r.CommodityKey, Quantity = r.Quantity, CategoryKey = Commodity(r.CommodityKey)?.CategoryKey }).ToList(),
                Created = DateTime.UtcNow
            };
            account.Inbox.Add(entry);
            account.InboxVersion++;
            return entry;
        }

        // Credits each of the reward's commodities once; a reward that is not (or no longer) in the inbox is refused.
        private object ClaimReward(Call call)
        {
            var account = call.Account;
            var entry = account.Inbox.FirstOrDefault(r => r.RewardId == call.Path["id"]);
            if (entry == null)
            {
                return new Error(0, "There is no reward " + call.Path["id"] + " to claim.", HttpStatusCode.NotFound);
            }
            account.Inbox.Remove(entry);
            account.InboxVersion++;
            account.RewardsClaimed.Add(DateTime.UtcNow);
            foreach (var reward in entry.Rewards)
            {
                Credit(account, reward.CommodityKey, reward.Quantity);
            }
            return new ClaimRewardResponse
            {
                RewardId = entry.RewardId,
                RewardsReceived = entry.Rewards.Select(r => new GrantedRewardDto { CommodityKey = r.CommodityKey, Quantity = r.Quantity, CategoryKey = r.CategoryKey }).ToList()
            };
        }

        // The events that haven't ended and the marquees that are showing now; the version changes with what is shown.
        private object Events(Call call)
        {
            var now = DateTime.UtcNow;
            var events = _catalog.Get<List<EventModel>>("rewards.events").Where(e => e.EndTime > now).ToList();
            var marquees = _catalog.Get<List<MarqueeModel>>("rewards.marquees").Where(m => m.StartTime <= now && m.EndTime > now).OrderBy(m => m.Order).ToList();
            return new EventsResponse
            {
                Events = events,
                Marquees = marquees,
                Version = CatalogVersion + ":" + string.Join(",", events.Select(e => e.Id)) + ":" + string.Join(",", marquees.Select(m => m.Id))
            };
        }

        // The catalog's community events, each with what the whole community has earned in it so far.
        private List<CommunityEventModel> CommunityEvents()
        {
            var events = _catalog.Get<List<CommunityEventModel>>("rewards.communityEvents");
            foreach (var communityEvent in events)
            {
                communityEvent.CommunityEventCurrency = _accounts.Sum(a => EventScore(a, communityEvent));
            }
            return events;
        }

        // The account's games that ended (and were played, not declined) since the time given.
        private IEnumerable<GameDto> Finished(Account account, DateTime since)
        {
            return _games.Values.Where(g => g.Has(account) && g.IsOver && g.Dto.Status != GameStatus.Rejected && g.Dto.GameOverDate >= since).Select(g => g.Dto);
        }

        // What the account's games earned in the event: the games it finished before the event ended.
        private int EventScore(Account account, CommunityEventModel communityEvent)
        {
            return Finished(account, DateTime.MinValue).Where(g => g.GameOverDate <= communityEvent.EndDate)
                .Sum(g => EventPointsPerGame + (g.WinningPlayerId == account.Id ? EventPointsPerWin : 0));
        }

        // The accounts by their score in the event, highest first; ties by who joined first.
        private List<LeaderboardDiceUserInfoEntry> Ranking(CommunityEventModel communityEvent, IEnumerable<Account> accounts)
        {
            return accounts.Select(a => new { Account = a, Score = EventScore(a, communityEvent) })
                .OrderByDescending(s => s.Score).ThenBy(s => s.Account.Id)
                .Select((s, i) => new LeaderboardDiceUserInfoEntry
                {
                    UserId = s.Account.Id,
                    Rank = i + 1,
                    Score = s.Score,
                    Player = new DiceUserInfo { UserId = s.Account.Id, Name = s.Account.Name, DisplayName = s.Account.DisplayName, StarLevel = AwardLevel(s.Account), EquippedVanityItems = Equipped(s.Account) }
                }).ToList();
        }

        // A page from rank "start", or the page around the user "aroundUser" (the user in its middle).
        private object CommunityLeaderboard(Call call)
        {
            var communityEvent = CommunityEvents().FirstOrDefault(e => e.Key == call.Path["key"]);
            if (communityEvent == null)
            {
                return new Error(0, "There is no community event " + call.Path["key"], HttpStatusCode.NotFound);
            }
            var ranking = Ranking(communityEvent, _accounts);
            int pageSize, start, user;
            pageSize = call.Query.ContainsKey("pageSize") && int.TryParse(call.Query["pageSize"], out pageSize) && pageSize > 0 ? pageSize : 20;
            if (call.Query.ContainsKey("aroundUser") && int.TryParse(call.Query["aroundUser"], out user))
            {
                var at = ranking.FindIndex(e => e.UserId == user);
                start = at < 0 ? ranking.Count : Math.Max(0, at - pageSize / 2);
            }
            else
            {
                start = call.Query.ContainsKey("start") && int.TryParse(call.Query["start"], out start) ? Math.Max(0, start - 1) : 0;
            }
            return new SimpleDiceUserInfoLeaderboardResponse { Leaderboard = ranking.Skip(start).Take(pageSize).ToList() };
        }

        // The user among the players it has games with.
        private object CommunityBuddiesLeaderboard(Call call)
        {
            var communityEvent = CommunityEvents().FirstOrDefault(e => e.Key == call.Path["key"]);
            if (communityEvent == null)
            {
                return new Error(0, "There is no community event " + call.Path["key"], HttpStatusCode.NotFound);
            }
            var buddies = _games.Values.Where(g => g.Has(call.Account)).Select(g => g.Opponent(call.Account)).ToList();
            return new BuddiesLeaderboardDiceUserInfoResponse
            {
                Leaderboard = Ranking(communityEvent, _accounts.Where(a => a == call.Account || buddies.Contains(a))),
                InviteList = new List<PlayerEntry>(),
                Messages = new List<string>()
            };
        }

        // How far the account has come on a metric: over all time, or for a daily goal, today.
        private int Progress(Account account, string metric, bool today)
        {
            var since = today ? DateTime.UtcNow.Date : DateTime.MinValue;
            var finished = Finished(account, since).ToList();
            switch (metric)
            {
                case "account.login":
                    return account.LastLoginDate >= since ? 1 : 0;
                case "games.finished":
                    return finished.Count;
                case "games.won":
                    return finished.Count(g => g.WinningPlayerId == account.Id);
                case "inbox.claimed":
                    return account.RewardsClaimed.Count(d => d >= since);
                case "achievements.completed":
                    return account.AchievementsCompleted.Values.Count(d => d >= since);
                case "player.xp":
                    // Experience: 10 for each achievement completed, 5 for each game finished.
                    return 10 * account.AchievementsCompleted.Count + 5 * finished.Count;
                default:
                    return 0;
            }
        }

        // An achievement is Unavailable while its metric is short, Available once reached, and Rewarded once completed
        // (a daily goal: completed today).
        private AchievementWithProgress WithProgress(Account account, Achievement achievement)
        {
            var daily = achievement.Scope == AchievementScope.Daily;
            var progress = Progress(account, achievement.Metric, daily);
            DateTime completed;
            var status = account.AchievementsCompleted.TryGetValue(achievement.Id, out completed) && (!daily || completed >= DateTime.UtcNow.Date)
                ? AchievementStatus.Rewarded
                : progress >= achievement.MetricQuantity ? AchievementStatus.Available : AchievementStatus.Unavailable;
            return AchievementWithProgress.Create(achievement, Math.Min(progress, achievement.MetricQuantity), status, daily ? DateTime.UtcNow.Date.AddDays(1) : (DateTime?)null);
        }

        // The highest level award whose experience the account has reached.
        private int AwardLevel(Account account)
        {
            return 1 + _catalog.Get<List<Achievement>>("rewards.achievements").Count(a => a.Type == AchievementType.Level && Progress(account, a.Metric, false) >= a.MetricQuantity);
        }

        private AchievementGetResponse Achievements(Account account)
        {
            var achievements = _catalog.Get<List<Achievement>>("rewards.achievements").Select(a => WithProgress(account, a)).ToList();
            var daily = achievements.Where(a => a.Scope == AchievementScope.Daily).ToList();
            var stars = achievements.Where(a => a.Status == AchievementStatus.Rewarded).SelectMany(a => a.AchievementRewards).Where(r => r.CommodityKey == "Stars").Sum(r => r.Quantity ?? 0);
            UserInventoryLineItemDto starsOwned;
            account.Inventory.TryGetValue("Stars", out starsOwned);
            return new AchievementGetResponse
            {
                Achievements = achievements.GroupBy(a => a.Scope).ToDictionary(s => s.Key, s => s.GroupBy(a => a.Type).ToDictionary(t => t.Key, t => t.ToList())),
                UserAchievements = new UserAchievementsV4Dto
                {
                    UserId = account.Id,
                    Stars = stars,
                    StarsInInventory = starsOwned == null ? 0 : starsOwned.Count,
                    Progress = achievements.ToDictionary(a => a.Id, a => (int)a.MetricProgress),
                    Complete = account.AchievementsCompleted.ToDictionary(c => c.Key, c => c.Value)
                },
                DailyAchievementRewards = DailyGoalsBonus(),
                CompletedAllDailyAchievements = account.DailyGoalsRewarded == DateTime.UtcNow.Date && daily.Count > 0
            };
        }

        // The bonus for completing all of a day's goals.
        private List<LineItemAdjustmentDto> DailyGoalsBonus()
        {
            return _catalog.Get<List<LineItemAdjustmentDto>>("rewards.dailyGoalsBonus");
        }

        // Completes the achievements that are reached and not yet completed, putting each one's rewards in the inbox; an
        // achievement that isn't reached, or was completed already, is refused. Completing the day's last daily goal
        // also puts the daily goals bonus in the inbox.
        private object CompleteAchievements(Call call)
        {
            var account = call.Account;
            var ids = call.Read<AchievementCompleteRequest>().Ids ?? new List<int>();
            var catalog = _catalog.Get<List<Achievement>>("rewards.achievements");
            var completing = ids.Distinct().Select(id => catalog.FirstOrDefault(a => a.Id == id)).ToList();
            if (completing.Count == 0 || completing.Any(a => a == null || WithProgress(account, a).Status != AchievementStatus.Available))
            {
                return new Error(0, "Achievement " + string.Join(", ", ids) + " is not ready to complete.", HttpStatusCode.Conflict);
            }
            foreach (var achievement in completing)
            {
                account.AchievementsCompleted[achievement.Id] = DateTime.UtcNow;
                GrantReward(account, RewardInboxItemType.Currency, achievement.Title, achievement.AchievementRewards.Select(r => new RewardModel { CommodityKey = r.CommodityKey, Quantity = r.Quantity ?? 0 }));
            }
            var response = Achievements(account);
            var daily = catalog.Where(a => a.Scope == AchievementScope.Daily).ToList();
            if (completing.Any(a => a.Scope == AchievementScope.Daily) && account.DailyGoalsRewarded != DateTime.UtcNow.Date && daily.All(a => WithProgress(account, a).Status == AchievementStatus.Rewarded))
            {
                account.DailyGoalsRewarded = DateTime.UtcNow.Date;
                GrantReward(account, RewardInboxItemType.Currency, "Daily goals", DailyGoalsBonus().Select(r => new RewardModel { CommodityKey = r.CommodityKey, Quantity = r.Quantity }));
                response.UserReceivedDailyAchievementReward = true;
                response.CompletedAllDailyAchievements = true;
            }
            return response;
        }
    }
}
