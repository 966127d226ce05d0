// Stands in for the game's server: the routes of the weekly challenge, gifting game and PvP wagering (jobs 52-54). The
// challenge (its period, goal, featured dice, milestones and the rules of its points), the prize-box types and the
// wagering tiers are the catalog's "weekly" part; each account's points, prize boxes, gifts and wagers are computed
// from the requests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.PrizeBoxes;
using TorneVik.Common.RecurringChallenges;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;

namespace GameServer
{
    internal partial class Account
    {
        // The weekly challenge's points this period, and the prize boxes that its milestones gave (by milestone score).
        public int WeeklyScore;
        public readonly Dictionary<int, PrizeBoxDto> MilestoneBoxes = new Dictionary<int, PrizeBoxDto>();
    }

    // What a finished game is worth to the weekly challenge: points per point scored, and for a win.
    internal class WeeklyRules
    {
        public int PointsPerScore;
        public int PointsForWin;
    }

    internal partial class Game
    {
        private static readonly Error NoSuchChallenge = new Error(0, "There is no such challenge.", HttpStatusCode.NotFound);

        private void AddWeeklyRoutes()
        {
            Add<RecurringChallengesResponse>("GET", "me/challenges", true, call => new RecurringChallengesResponse
            {
                Challenges = new List<RecurringChallengeDto> { Challenge(call.Account) },
                CurrentTime = DateTime.UtcNow
            });
            Add<RecurringChallengeResponse>("GET", "me/challenges/{id}", true, call => IsChallenge(call) ? new RecurringChallengeResponse { Challenge = Challenge(call.Account), CurrentTime = DateTime.UtcNow } : (object)NoSuchChallenge);
            Add<RecurringChallengeBuddiesResponse>("GET", "me/challenges/{id}/buddies", true, call => IsChallenge(call) ? new RecurringChallengeBuddiesResponse
            {
                Buddies = Buddies(call.Account).Select(b => new RecurringChallengeBuddyDto { User = UserInfo(b), Progress = b.WeeklyScore }).ToList()
            } : (object)NoSuchChallenge);
            Add<PrizeBoxesResponse>("GET", "me/prize-boxes", true, call => new PrizeBoxesResponse { PrizeBoxes = call.Account.MilestoneBoxes.Values.ToList() });
            Add<PrizeBoxTypesResponse>("GET", "prize-box-types", true, call => new PrizeBoxTypesResponse { PrizeBoxTypes = _catalog.Get<List<PrizeBoxTypeDto>>("weekly.prizeBoxTypes") });
            Add<SuggestedGiftingGameUsersResponse>("GET", "suggested-users/gifting-game/{key}", true, SuggestedGiftingGameUsers);
            Add<PvPWageringConfigResponse>("GET", "pvp-wagering/config", true, call => new PvPWageringConfigResponse
            {
                Configuration = _catalog.Get<PvPWageringConfigDto>("weekly.wagering"),
                Tiers = _catalog.Get<List<PvPWageringTierDto>>("weekly.wageringTiers")
            });
            Add<PvPWageringBuddiesListResponse>("GET", "pvp-wagering/buddies", true, WageringBuddies);
        }

        // A finished game's points, as the challenge's rules say; each milestone that they reach gives its prize box,
        // and the goal the featured dice (a second one is a duplicate, which can be given away in a gifting game).
        private void AddWeeklyPoints(Account account, int score, bool won)
        {
            var challenge = _catalog.Get<RecurringChallengeDto>("weekly.challenge");
            var rules = _catalog.Get<WeeklyRules>("weekly.rules");
            if (DateTime.UtcNow < challenge.PeriodStartDate || DateTime.UtcNow > challenge.PeriodEndDate)
            {
                return;
            }
            var before = account.WeeklyScore;
            account.WeeklyScore += score * rules.PointsPerScore + (won ? rules.PointsForWin : 0);
            foreach (var milestone in (challenge.Milestones ?? new List<RecurringChallengeMilestoneDto>()).Where(m => m.Score > before && m.Score <= account.WeeklyScore))
            {
                var box = PrizeBox(milestone.PrizeBoxTypeId);
                foreach (var content in box.Contents)
                {
                    Adjust(account, content.CommodityKey, content.Quantity);
                }
                account.MilestoneBoxes[milestone.Score] = box;
            }
            if (before < challenge.Goal && account.WeeklyScore >= challenge.Goal)
            {
                Adjust(account, challenge.FeaturedItem.CommodityKey, challenge.FeaturedItem.Quantity);
            }
        }

        // A box of the type: each loot line by its chance, in a quantity between its least and most.
        private PrizeBoxDto PrizeBox(string type)
        {
            var loot = _catalog.Get<List<PrizeBoxTypeDto>>("weekly.prizeBoxTypes").First(t => t.Id == type).Loot;
            return new PrizeBoxDto
            {
                Id = Guid.NewGuid().ToString("N"),
                PrizeBoxTypeId = type,
                Date = DateTime.UtcNow,
                Claimed = true,
                Contents = loot.Where(l => (decimal)_draws.NextDouble() < l.Chance)
                    .Select(l => new PrizeBoxContentDto { CommodityKey = l.CommodityKey, Quantity = _draws.Next(l.Min, l.Max + 1) }).ToList()
            };
        }

        // The catalog's challenge as the account stands in it: its points, and the prize box of each milestone reached.
        private RecurringChallengeDto Challenge(Account account)
        {
            var challenge = _catalog.Get<RecurringChallengeDto>("weekly.challenge");
            challenge.CurrentScore = account.WeeklyScore;
            foreach (var milestone in challenge.Milestones ?? new List<RecurringChallengeMilestoneDto>())
            {
                PrizeBoxDto box;
                milestone.PrizeBoxId = account.MilestoneBoxes.TryGetValue(milestone.Score, out box) ? box.Id : null;
            }
            return challenge;
        }

        private bool IsChallenge(Call call)
        {
            return call.Path["id"] == _catalog.Get<RecurringChallengeDto>("weekly.challenge").Id.ToString();
        }

        // The account's buddies: the players it has a game with.
        private List<Account> Buddies(Account account)
        {
            var ids = account.Games.Values.SelectMany(g => new[] { g.Player1, g.Player2 }).Where(p => p != null && p.UserId != account.Id).Select(p => p.UserId).ToList();
            return _accounts.Where(a => ids.Contains(a.Id)).ToList();
        }

        private static UserInfo UserInfo(Account account)
        {
            return new UserInfo { UserId = account.Id, Name = account.Name, DisplayName = account.DisplayName, UserPicture = new UserPicture(), EquippedVanityItems = new EquippedVanityItems() };
        }

        // The players to give the die to: the other players, those who don't own it first, then those played most.
        private object SuggestedGiftingGameUsers(Call call)
        {
            var key = call.Path["key"];
            return new SuggestedGiftingGameUsersResponse
            {
                SuggestedUsers = _accounts.Where(a => a != call.Account).Select(a => new SuggestedGiftingGameUserDto
                {
                    User = UserInfo(a),
                    GamesPlayed = call.Account.Games.Values.Count(g => g.Player1 != null && g.Player1.UserId == a.Id || g.Player2 != null && g.Player2.UserId == a.Id),
                    AlreadyOwned = Count(a, key) > 0
                }).OrderBy(u => u.AlreadyOwned).ThenByDescending(u => u.GamesPlayed).Take(20).ToList()
            };
        }

        // The other players as opponents to bet against, with the bonus rolls they can bet; the tier is the highest
        // that the caller's bonus rolls reach.
        private object WageringBuddies(Call call)
        {
            var tiers = _catalog.Get<List<PvPWageringTierDto>>("weekly.wageringTiers");
            var rolls = Count(call.Account, "BonusRoll");
            return new PvPWageringBuddiesListResponse
            {
                Buddies = _accounts.Where(a => a != call.Account).Select(a => new PvPWageringBuddy
                {
                    Id = a.Id,
                    Name = a.Name,
                    DisplayName = a.DisplayName,
                    LastPlayed = a.LastLoginDate,
                    PlayerType = PlayerType.Human,
                    PvPWageringInvitesEnabled = true,
                    EquippedVanityItems = new EquippedVanityItems(),
                    BonusRollCount = Count(a, "BonusRoll")
                }).ToList(),
                TierKey = tiers.Where(t => t.MinBonusRoll <= rolls).Select(t => t.TierKey).LastOrDefault()
            };
        }
    }
}
