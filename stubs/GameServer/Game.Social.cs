// Stands in for the game's server: the routes of buddies, blocking, gifts and leaderboards.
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
        // The accounts this one has blocked, by id: they can start no game with it.
        public readonly List<int> Blocked = new List<int>();
        // The buddies this one took off its list, by id, and when: a game started after that makes them buddies again.
        public readonly Dictionary<int, DateTime> RemovedBuddies = new Dictionary<int, DateTime>();
        // The Facebook user id of the Facebook sign-in linked to the account, which gifts are addressed by; null while
        // none is linked.
        public string FacebookUserId;
        // Gifts from Facebook friends, and their asks for aid, waiting in the account's inbox.
        public readonly List<AidInboxEntry> AidReceived = new List<AidInboxEntry>();
        public readonly List<AidInboxEntry> AidRequested = new List<AidInboxEntry>();
    }

    internal partial class Game
    {
        // BlockedManager shows this code as "already blocked".
        private static readonly Error AlreadyBlocked = new Error(2001, "That player is already blocked.", HttpStatusCode.Conflict);
        private static readonly Error NotBlocked = new Error(0, "That player is not blocked.", HttpStatusCode.NotFound);

        private void AddSocialRoutes()
        {
            NewGameChecks.Add((creator, opponent) => Blocks(opponent, creator) ? Errors.Games.UserHasBlockedYou : null);
            AddWithoutPayload("DELETE", "me/buddies/{id}", RemoveBuddy);
            Add<BlockListItemsResponse>("GET", "me/blocklist", true, call => new BlockListItemsResponse { Items = call.Account.Blocked.Select(id => BlockListItem(_accounts.First(a => a.Id == id))).ToList() });
            Add<BlockListItem>("POST", "me/blocklist", true, Block);
            AddWithoutPayload("DELETE", "me/blocklist/{id}", call => call.Account.Blocked.Remove(PathId(call)) ? null : NotBlocked);

            Add<AidInboxResponse>("GET", "aid", true, call => new AidInboxResponse
            {
                AidReceived = call.Account.AidReceived,
                AidRequested = call.Account.AidRequested,
                InvitableAidRequested = new List<InvitableAidInboxEntry>()
            });
            Add<AidSuggestionsResponse>("GET", "aid/suggestions", true, call => new AidSuggestionsResponse
            {
                Suggestions = _accounts.Where(a => a != call.Account && a.FacebookUserId != null && call.Account.FacebookUserId != null).Select(a => new SuggestedUser
                {
                    Id = a.Id,
                    Name = a.Name,
                    DisplayName = a.DisplayName,
                    LastLoginDate = a.LastLoginDate,
                    EquippedVanityItems = Equipped(a),
                    Type = SuggestedUserType.SuggestedUser
                }).ToList(),
                InvitableSuggestions = new List<InvitableFriendDto>()
            });
            Add<FacebookClientRequestsResponse>("POST", "aid/send", true, call => SendAid(call, true));
            Add<FacebookClientRequestsResponse>("POST", "aid/request", true, call => SendAid(call, false));
            Add<AcceptAidResults>("POST", "aid/accept", true, AcceptAid);

            Add<LeaderboardUserInfoResponse>("GET", "xp/leaderboard", true, XpLeaderboard);
            Add<BuddiesLeaderboardUserInfoResponse>("GET", "xp/buddies/leaderboard", true, call => new BuddiesLeaderboardUserInfoResponse
            {
                Leaderboard = Ranked(Buddies(call.Account).Select(b => _accounts.First(a => a.Id == b.Id)).Concat(new[] { call.Account })).ToList(),
                InviteList = new List<PlayerEntry>(),
                Messages = new List<string>()
            });
        }

        // Takes an account off the user's buddies (Buddies leaves out their games until then).
        private Error RemoveBuddy(Call call)
        {
            var buddy = _accounts.FirstOrDefault(a => a.Id == PathId(call));
            if (buddy == null)
            {
                return Errors.Games.OpponentNameNotFound;
            }
            call.Account.RemovedBuddies[buddy.Id] = DateTime.UtcNow;
            return null;
        }

        // Whether the game was started before the account took its opponent off its buddies.
        private static bool RemovedBuddy(Account account, PlayedGame game)
        {
            DateTime removed;
            return account.RemovedBuddies.TryGetValue(game.Opponent(account).Id, out removed) && game.Dto.CreatedDate <= removed;
        }

        // Whether a has blocked b: then b can start no game with a (Errors.Games.UserHasBlockedYou).
        internal bool Blocks(Account a, Account b)
        {
            return a.Blocked.Contains(b.Id);
        }

        // Blocks a player named by id, or by name or display name as chat and the block list send it.
        private object Block(Call call)
        {
            var request = call.Read<BlockListRequest>();
            var name = (request.BuddyName ?? "").Trim();
            var buddy = _accounts.FirstOrDefault(a => request.BuddyId.HasValue ? a.Id == request.BuddyId.Value
                : string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(a.DisplayName, name, StringComparison.OrdinalIgnoreCase));
            if (buddy == null || buddy == call.Account)
            {
                return Errors.Games.OpponentNameNotFound;
            }
            if (call.Account.Blocked.Contains(buddy.Id))
            {
                return AlreadyBlocked;
            }
            call.Account.Blocked.Add(buddy.Id);
            return BlockListItem(buddy);
        }

        private static BlockListItem BlockListItem(Account account)
        {
            return new BlockListItem { Id = account.Id, Name = account.Name };
        }

        // A gift (or an ask for aid) goes to the inbox of each account linked to one of the Facebook ids; it answers the
        // sender's own ask, if any. Only an account linked to Facebook sends.
        private object SendAid(Call call, bool gift)
        {
            var request = call.Read<AidRequestCreatedRequest>();
            var sender = call.Account;
            if (sender.FacebookUserId == null)
            {
                return Errors.Facebook.DoesNotHaveAccessToken;
            }
            var sent = new List<FacebookClientRequest>();
            foreach (var recipient in _accounts.Where(a => a != sender && a.FacebookUserId != null && (request.FacebookUserIds ?? new string[0]).Contains(a.FacebookUserId)))
            {
                sender.AidRequested.RemoveAll(e => e.FriendFacebookUserId == recipient.FacebookUserId);
                (gift ? recipient.AidReceived : recipient.AidRequested).Add(new AidInboxEntry
                {
                    FacebookRequestId = request.RequestId,
                    Type = FacebookRequestType.Gift,
                    FriendName = sender.DisplayName,
                    FriendFacebookUserId = sender.FacebookUserId,
                    CommodityCredit = gift ? _catalog.Get<CommodityCredit>("social.gift") : null
                });
                sent.Add(new FacebookClientRequest
                {
                    FacebookRequestId = request.RequestId,
                    RecipientFacebookUserId = recipient.FacebookUserId,
                    SenderUserId = sender.Id,
                    SenderFacebookUserId = sender.FacebookUserId,
                    Timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
                });
            }
            return new FacebookClientRequestsResponse { Requests = sent };
        }

        // Takes the inbox's entries of those request ids out; a gift's commodity goes to the inventory.
        private object AcceptAid(Call call)
        {
            var results = new Dictionary<string, AcceptAidResult>();
            foreach (var id in call.Read<AcceptAidRequest>().RequestIds ?? new string[0])
            {
                var entry = call.Account.AidReceived.Concat(call.Account.AidRequested).FirstOrDefault(e => e.FacebookRequestId == id);
                var result = new AcceptAidResult { Rewards = new List<CommodityCredit>() };
                if (entry == null)
                {
                    result.Error = new Error(0, "There is no aid request " + id, HttpStatusCode.NotFound);
                }
                else
                {
                    call.Account.AidReceived.Remove(entry);
                    call.Account.AidRequested.Remove(entry);
                    if (entry.CommodityCredit != null)
                    {
                        Credit(call.Account, entry.CommodityCredit.CommodityKey, entry.CommodityCredit.Quantity);
                        result.Rewards.Add(entry.CommodityCredit);
                    }
                }
                results[id] = result;
            }
            return new AcceptAidResults { Results = results };
        }

        private static void Credit(Account account, string commodityKey, int quantity)
        {
            UserInventoryLineItemDto item;
            account.Inventory.TryGetValue(commodityKey, out item);
            account.Inventory[commodityKey] = new UserInventoryLineItemDto { Count = (item == null ? 0 : item.Count) + quantity, Modified = DateTime.UtcNow };
        }

        // Every account ranked by the XP of its finished games, most first (the earlier account first on a tie): a page
        // from rank "start", or the page around the user "aroundUser".
        private object XpLeaderboard(Call call)
        {
            var ranked = Ranked(_accounts).ToList();
            var pageSize = Math.Max(1, Number(call, "pageSize", 20));
            var start = Number(call, "start", 1);
            if (call.Query.ContainsKey("aroundUser"))
            {
                var user = ranked.FirstOrDefault(e => e.UserId == Number(call, "aroundUser", 0));
                start = user == null ? 1 : (int)Math.Max(1, user.Rank - pageSize / 2);
            }
            return new LeaderboardUserInfoResponse
            {
                Leaderboard = ranked.Skip(Math.Max(0, start - 1)).Take(pageSize).ToList(),
                TotalEntries = ranked.Count
            };
        }

        private IEnumerable<LeaderboardUserInfoEntry> Ranked(IEnumerable<Account> accounts)
        {
            return accounts.OrderByDescending(a => a.Results.Xp).ThenBy(a => a.Id).Select((a, i) => new LeaderboardUserInfoEntry
            {
                UserId = a.Id,
                Rank = i + 1,
                Score = a.Results.Xp,
                Player = new UserInfo { UserId = a.Id, Name = a.Name, DisplayName = a.DisplayName, TotalStarsEarned = a.Results.Xp, StarLevel = Level(a), Level = Level(a), EquippedVanityItems = Equipped(a) }
            });
        }

        private static int Number(Call call, string key, int otherwise)
        {
            string text;
            int number;
            return call.Query.TryGetValue(key, out text) && int.TryParse(text, out number) ? number : otherwise;
        }

        private static int PathId(Call call)
        {
            int id;
            return int.TryParse(call.Path["id"], out id) ? id : 0;
        }

        // A route whose answer is a plain Response, with no payload.
        private void AddWithoutPayload(string verb, string pattern, Func<Call, Error> handle)
        {
            Routes.Add(new Route
            {
                Verb = verb,
                Pattern = pattern,
                Handle = call =>
                {
                    var error = call.Account == null ? NoSession : handle(call);
                    return error == null ? Response.Success() : Response.Failure(error);
                }
            });
        }
    }
}
