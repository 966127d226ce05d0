// Stands in for the game's server: the routes of the weekly challenge, gifting game and PvP wagering. The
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
                Buddies = ChallengeBuddies(call.Account).Select(b => new RecurringChallengeBuddyDto { User = UserInfo(b), Progress = b.WeeklyScore }).ToList()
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
            // The client obfuscates these requests and their answers.
            Add<GameGetResponse>("POST", "games/gifting-game", true, CreateGiftingGame, true);
            Add<GameGetResponse>("POST", "games/pvp-wagering", true, CreateWageringGame, true);
            Add<GameGetResponse>("POST", "games/autoplay", true, Autoplay);
            GameEnded.Add(WeeklyGameEnded);
        }

        // A gifting game of a duplicate die (one the sender holds twice) with the chosen player, or with any player
        // when none is chosen (feeling lucky). The recipient gets the die when the game ends, the sender a bonus box.
        private object CreateGiftingGame(Call call)
        {
            var request = call.Read<DiceCreateGiftingGameRequest>();
            var commodity = request.CommodityKey == null ? null : Commodity(request.CommodityKey);
            if (commodity == null || commodity.CategoryKey != "VanityDice")
            {
                return new Error(0, "There are no dice " + request.CommodityKey, HttpStatusCode.BadRequest);
            }
            if (Count(call.Account, commodity.Key) < 2)
            {
                return Errors.Economy.InsufficientFunds;
            }
            var opponent = request.OpponentUserId.HasValue ? _accounts.FirstOrDefault(a => a.Id == request.OpponentUserId.Value) : RandomOpponent(call.Account);
            if (opponent == call.Account)
            {
                return Errors.Games.CannotPlaySelf;
            }
            var refused = opponent == null ? NoOpponent : NewGameChecks.Select(check => check(call.Account, opponent)).FirstOrDefault(e => e != null);
            if (refused != null)
            {
                return refused;
            }
            var game = AddGame(call.Account, opponent, dto =>
            {
                dto.IsRandom = !request.OpponentUserId.HasValue;
                dto.StartContext = (StartContext)(request.StartContext ?? 0);
                dto.Player1Gift = new GiftRewardDto();
                dto.Player2Gift = new GiftRewardDto { CommodityKey = commodity.Key, Quantity = 1 };
            });
            return Answer(game, call.Account);
        }

        // A game of the tier's stakes with the chosen player, or any player when none is named: both players' wagers
        // are taken from their inventories, and the game's end pays the tier's rewards.
        private object CreateWageringGame(Call call)
        {
            var request = call.Read<DiceCreatePvPWageringGameRequest>();
            var tier = _catalog.Get<List<PvPWageringTierDto>>("weekly.wageringTiers").FirstOrDefault(t => t.TierKey == request.WageringTierKey);
            if (tier == null)
            {
                return new Error(0, "There is no wagering tier " + request.WageringTierKey, HttpStatusCode.BadRequest);
            }
            if (request.ExpectedEntryCost != Wager(tier) || request.ExpectedEntryCommodityKey != "BonusRoll")
            {
                return new Error(0, "The tier's wager is " + Wager(tier) + " BonusRoll", HttpStatusCode.Conflict);
            }
            var opponent = request.OpponentUserId.HasValue ? _accounts.FirstOrDefault(a => a.Id == request.OpponentUserId.Value)
                : request.OpponentName != null ? _accounts.FirstOrDefault(a => string.Equals(a.Name, request.OpponentName, StringComparison.OrdinalIgnoreCase))
                : RandomOpponent(call.Account);
            if (opponent == call.Account)
            {
                return Errors.Games.CannotPlaySelf;
            }
            var refused = opponent == null ? NoOpponent : NewGameChecks.Select(check => check(call.Account, opponent)).FirstOrDefault(e => e != null);
            if (refused != null)
            {
                return refused;
            }
            if (Count(call.Account, "BonusRoll") < Wager(tier))
            {
                return Errors.Economy.InsufficientFunds;
            }
            if (Count(opponent, "BonusRoll") < Wager(tier))
            {
                return new Error(Errors.Economy.InsufficientFunds.ErrorCode, opponent.Name + " does not have enough to bet this.", HttpStatusCode.PaymentRequired);
            }
            Adjust(call.Account, "BonusRoll", -Wager(tier));
            Adjust(opponent, "BonusRoll", -Wager(tier));
            var game = AddGame(call.Account, opponent, dto =>
            {
                dto.IsRandom = !request.OpponentUserId.HasValue && request.OpponentName == null;
                dto.StartContext = (StartContext)(request.StartContext ?? 0);
                dto.PvPWageringTier = tier;
            });
            return Answer(game, call.Account);
        }

        private static int Wager(PvPWageringTierDto tier)
        {
            return Lines(tier.Wager).Where(l => l.CommodityKey == "BonusRoll").Select(l => l.Quantity).LastOrDefault();
        }

        // Plays the rest of a game at once (the debug menu's autoplay): each seat's empty categories are scored towards
        // a total in its range, the caller's seat in MinScore-MaxScore and the other in OpponentMinScore-MaxScore.
        private object Autoplay(Call call)
        {
            var request = call.Read<AutoplayRequest>();
            var game = Find(request.GameId, call.Account);
            if (game == null)
            {
                return Errors.Games.DoesntHaveGame;
            }
            if (game.IsOver)
            {
                return GameIsOver;
            }
            Fill(game.Seat(call.Account), request.MinScore ?? 0, request.MaxScore ?? 0);
            Fill(game.OtherSeat(call.Account), request.OpponentMinScore ?? 0, request.OpponentMaxScore ?? 0);
            var dto = game.Dto;
            dto.IsGameAccepted = true;
            dto.WinningPlayerId = dto.Player1.Score == dto.Player2.Score ? (int?)null : dto.Player1.Score > dto.Player2.Score ? dto.Player1.UserId : dto.Player2.UserId;
            End(game, dto.WinningPlayerId == null ? GameStatus.Tied : GameStatus.Won);
            return Answer(game, call.Account);
        }

        // Scores the seat's empty categories, each as high as the rest of a target total in the range allows.
        private void Fill(PlayerDto seat, int min, int max)
        {
            var board = seat.State.GameBoard;
            var target = _draws.Next(Math.Min(min, max), Math.Max(min, max) + 1);
            // Each category's scores: the upper ones multiples of their face, the fixed ones all or nothing.
            var scores = new[] { 1, 2, 3, 4, 5, 6 }.Select(face => Enumerable.Range(0, 6).Select(n => n * face).ToArray())
                .Concat(new[] { Enumerable.Range(5, 26).ToArray(), Enumerable.Range(5, 26).ToArray(), new[] { 25 }, new[] { 30 }, new[] { 40 }, new[] { 50 }, Enumerable.Range(5, 26).ToArray() })
                .ToArray();
            foreach (var category in new[] { 11, 10, 9, 8, 5, 4, 3, 2, 1, 0, 6, 7, 12 }.Where(c => board[c] == -1))
            {
                var rest = target - seat.State.GetScore();
                board[category] = scores[category].Where(v => v <= rest).DefaultIfEmpty(0).Max();
            }
            seat.Score = seat.State.GetScore();
            seat.StateVersion = (seat.StateVersion ?? 0) + 1;
        }

        // A game's end: both players' weekly points, the gift of a gifting game, the stakes of a wagering game.
        private void WeeklyGameEnded(PlayedGame game)
        {
            var dto = game.Dto;
            var players = new[] { game.Player1, game.Player2 }.Where(a => a != null).ToList();
            if (dto.Status != GameStatus.Rejected)
            {
                foreach (var account in players)
                {
                    AddWeeklyPoints(account, game.Seat(account).Score, dto.WinningPlayerId == account.Id);
                }
            }
            if (dto.Player2Gift != null && dto.Player2Gift.CommodityKey != null && dto.Status != GameStatus.Rejected && game.Player2 != null
                && Count(game.Player1, dto.Player2Gift.CommodityKey) > 0)
            {
                // The player who forfeits gets no prize of his own: the recipient no die, the sender no box.
                var forfeiter = dto.Status == GameStatus.Resigned ? dto.ResigningPlayerId : null;
                if (forfeiter != game.Player2.Id)
                {
                    Adjust(game.Player1, dto.Player2Gift.CommodityKey, -1);
                    Adjust(game.Player2, dto.Player2Gift.CommodityKey, 1);
                }
                if (forfeiter != game.Player1.Id)
                {
                    dto.Player1Gift.PrizeBox = PrizeBox("GiftingGame");
                    foreach (var content in dto.Player1Gift.PrizeBox.Contents)
                    {
                        Adjust(game.Player1, content.CommodityKey, content.Quantity);
                    }
                }
            }
            var tier = dto.PvPWageringTier;
            if (tier != null)
            {
                foreach (var account in players)
                {
                    var lines = dto.Status == GameStatus.Rejected ? tier.Wager
                        : dto.WinningPlayerId == null ? tier.TieRewards
                        : dto.WinningPlayerId == account.Id ? tier.WinnerRewards : tier.LoserRewards;
                    foreach (var line in Lines(lines))
                    {
                        Adjust(account, line.CommodityKey, line.Quantity);
                    }
                }
            }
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

        // The account's buddies in the challenge: the players it has a game with.
        private List<Account> ChallengeBuddies(Account account)
        {
            return _games.Values.Where(g => g.Has(account) && g.Opponent(account) != null).Select(g => g.Opponent(account)).Distinct().ToList();
        }

        private static UserInfo UserInfo(Account account)
        {
            return new UserInfo { UserId = account.Id, Name = account.Name, DisplayName = account.DisplayName, UserPicture = new UserPicture(), EquippedVanityItems = Equipped(account) };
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
                    GamesPlayed = _games.Values.Count(g => g.Has(call.Account) && g.Has(a)),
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
                    EquippedVanityItems = Equipped(a),
                    BonusRollCount = Count(a, "BonusRoll")
                }).ToList(),
                TierKey = tiers.Where(t => t.MinBonusRoll <= rolls).Select(t => t.TierKey).LastOrDefault()
            };
        }
    }
}
