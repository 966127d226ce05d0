/*
 * Builds the client's HTTP requests for a dice game server by turning each game, social,
 * leaderboard, tournament, store and event action into a NetworkRequest. Each public method picks
 * a relative path, an HTTP verb, an optional body object, optional query parameters and a
 * priority. It then passes them, with a typed callback, to the inherited CreateNetworkRequest and
 * returns that result. Two pieces of state are shared by every method. One is a static
 * UserService, whose current user id is read at call time. The other is a reused StringBuilder
 * inside ToQueryParams, which flattens request objects into query dictionaries for the GET calls
 * that take a request DTO.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using Dice.Client.Modules.Game;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.Modules.Buffs;
using TorneVik.Common.PrizeBoxes;
using TorneVik.Common.RecurringChallenges;
using TorneVik.Dice.Common;
using TorneVik.Dice.Common.GiftingGame;
using TorneVik.Dice.Common.Modules;
using CommonServiceFactory = TorneVik.Common.CommonServiceFactory;
using Game = Dice.Client.Modules.Game.Game;
using MessageCreateRequest = TorneVik.Dice.Common.MessageCreateRequest;
using HttpMethod = TorneVik.Common.HttpMethod;
using TournamentSeasonsResponse = TorneVik.Common.TournamentSeasons.TournamentSeasonsResponse;

namespace Dice.Client.Modules.Networking
{
    /// <summary>
    /// Adds the game's endpoints on top of NetworkRequestFactory. Every public method ends in a
    /// call to an inherited CreateNetworkRequest, directly or through an overload here, and returns
    /// its NetworkRequest unchanged. The typed overloads pair a path with the Response&lt;T&gt;
    /// type the callback expects. The untyped overload is used for calls whose callback only takes
    /// a plain Response.
    /// </summary>
    public class DiceNetworkRequestFactory : NetworkRequestFactory
    {
        /// <summary>
        /// Reused by ToQueryParams to join string lists, and cleared by setting Length to 0 before
        /// each list. Two ToQueryParams calls running at the same time on one instance would write
        /// into the same buffer and mix their output, so an instance must only be used from one
        /// thread.
        /// </summary>
        private readonly StringBuilder _singleThreadedBuilder = new StringBuilder();

        /// <summary>
        /// Resolved once through CommonServiceFactory when the class is first used, and shared by
        /// every instance. UserService.User.Id is read each time GetGames or a buddies leaderboard
        /// call runs, so a current user must exist by then.
        /// </summary>
        private static readonly UserService UserService = CommonServiceFactory.GetService<UserService>();

        public NetworkRequest GetSettings(Action<Response<SettingGetResponse>> callback)
        {
            // Fetches the configuration with HIGH priority, with no body and no query parameters.
            return CreateNetworkRequest<SettingGetResponse>("config", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetGames(IEnumerable<GameVersionDto> existingGames, Action<Response<GameListResponse>> callback)
        {
            // Copies existingGames into a new list, so a lazy enumerable is evaluated here, once,
            // and later changes to the caller's collection do not reach the request. The current
            // user's id is read from the shared UserService at this moment.
            var baseRequest = new GameListRequest()
            {
                ExistingGames = new List<GameVersionDto>(existingGames),
                UserId = UserService.User.Id
            };
            // Uses POST rather than GET, so the list of known game versions travels in the body.
            // string.Format with no placeholders just returns "games".
            return CreateNetworkRequest<GameListResponse>(string.Format("games"), HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.NORMAL);
        }


        public NetworkRequest GetGame(string gameId, Action<Response<GameGetResponse>> callback)
        {
            // gameId is placed into the path without escaping, so it must already be a single safe
            // path segment. The final true is the same trailing argument passed by the other calls
            // that return or change game state.
            return CreateNetworkRequest<GameGetResponse>(string.Format("games/{0}", gameId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest HideGame(string gameId, Action<Response> callback)
        {
            // Uses the same "games/{id}" path as GetGame with DELETE, and has an untyped callback
            // because no body is read back.
            return CreateNetworkRequest(string.Format("games/{0}", gameId), HttpMethod.DELETE, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest CreatePvpBuddyGame(string opponentUsername, StartContext startContext, bool againstBot, Action<Response<GameGetResponse>> callback)
        {
            // This overload names the opponent by username and leaves OpponentUserId at its
            // default. The overload taking an int id below sets OpponentUserId instead. Both post
            // to "games/pvp". StartContext is sent as its underlying int value.
            var baseRequest = new DiceCreatePvPGameRequest() { StartContext = (int)startContext, OpponentName = opponentUsername };
            return CreateNetworkRequest<GameGetResponse>("games/pvp", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest CreatePhantomGame(string phantomUserId, PhantomUserType phantomType, StartContext startContext, Action<Response<GameGetResponse>> callback)
        {
            // Sends the phantom opponent's id and PhantomUserType in the body. StartContext is
            // cast to int, as in every other game-creation request here.
            var baseRequest = new DiceCreatePhantomGameRequest()
            {
                PhantomUserType = phantomType,
                PhantomUserId = phantomUserId,
                StartContext = (int)startContext
            };

            return CreateNetworkRequest<GameGetResponse>("games/phantom", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest CreatePvpBuddyGame(int opponentId, StartContext startContext, bool againstBot, Action<Response<GameGetResponse>> callback)
        {
            // Identifies the opponent by numeric id and leaves OpponentName unset. Apart from that
            // it matches the username overload.
            var baseRequest = new DiceCreatePvPGameRequest() { StartContext = (int)startContext, OpponentUserId = opponentId };
            return CreateNetworkRequest<GameGetResponse>("games/pvp", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH, null, null, true);

        }

        public NetworkRequest CreateRandomGame(StartContext startContext, bool againstBot, bool isTutorial, Action<Response<GameGetResponse>> callback)
        {
            // Only StartContext is set up front. Each flag below is written only when its argument
            // is true, so a false argument leaves the request type's default in place.
            var baseRequest = new DiceCreateRandomGameRequest() { StartContext = (int)startContext };
            // Example: againstBot=true and isTutorial=false sets FembotLust to true and leaves
            // IsTutorialGame at its default.
            if (againstBot)
            {
                baseRequest.FembotLust = true;
            }
            // Assigning isTutorial inside this branch is the same as assigning true, because the
            // branch only runs when it is true.
            if (isTutorial)
            {
                baseRequest.IsTutorialGame = isTutorial;
            }
            return CreateNetworkRequest<GameGetResponse>("games/random", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest CreateTournamentGame(string tournamentId, string expectedEntryCommodityKey, int expectedEntryCost, bool incentivizedVideoOverrideCost, StartContext startContext, bool againstBot, bool isTutorial, Action<Response<GameGetResponse>> callback)
        {
            // Sends the entry commodity key and cost the client expects, plus whether an
            // incentivized video replaces the cost, so the server receives the client's view of
            // the entry price with the join.
            var baseRequest = new DiceCreateTournamentGameRequest()
            {
                StartContext = (int)startContext,
                TournamentId = tournamentId,
                ExpectedEntryCommodityKey = expectedEntryCommodityKey,
                ExpectedEntryCost = expectedEntryCost,
                IncentivizedVideoOverrideCost = incentivizedVideoOverrideCost
            };

            // Unlike the PvP and random creation calls, this one omits the trailing arguments and
            // uses the base overload's defaults for them.
            return CreateNetworkRequest<GameGetResponse>("games/tournament", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest CreateFastPlayGame(int fastPlayTierId, int expectedEntryCost, string expectedCommodityKey, StartContext startContext, Action<Response<GameGetResponse>> callback)
        {
            // Fast play maps onto the server's sit-and-go endpoint, with fastPlayTierId sent as
            // SitAndGoTierId along with the expected entry commodity and cost.
            var baseRequest = new DiceCreateSitAndGoGameRequest()
            {
                StartContext = (int)startContext,
                SitAndGoTierId = fastPlayTierId,
                ExpectedEntryCommodityKey = expectedCommodityKey,
                ExpectedEntryCost = expectedEntryCost
            };
            return CreateNetworkRequest<GameGetResponse>("games/sit-and-go", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }
        
        public NetworkRequest CreateRankedPlayGame(string seasonKey, int expectedEntryCost, string expectedCommodityKey,
            StartContext startContext, Action<Response<GameGetResponse>> callback)
        {
            // Ranked play identifies the season by key and, like fast play, sends the entry
            // commodity and cost the client expects.
            var baseRequest = new DiceCreateRankedGameRequest()
            {
                StartContext = (int)startContext,
                SeasonKey = seasonKey,
                ExpectedEntryCommodityKey = expectedCommodityKey,
                ExpectedEntryCost = expectedEntryCost
            };
            return CreateNetworkRequest<GameGetResponse>("games/ranked", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetAidInbox(bool includeInvitableAid, Action<Response<AidInboxResponse>> callback)
        {
            // bool.ToString produces "True" or "False" with a capital letter. That text is what
            // the includeInvitableAid query value carries.
            return CreateNetworkRequest<AidInboxResponse>("aid", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null,
                new Dictionary<string, string>
                {
                    {"includeInvitableAid", includeInvitableAid.ToString()}
                });
        }

        public NetworkRequest GetAidSuggestions(bool includeInvitableSuggestions, Action<Response<AidSuggestionsResponse>> callback)
        {
            // Same pattern as GetAidInbox. The flag becomes "True" or "False" under
            // includeInvitableSuggestions.
            return CreateNetworkRequest<AidSuggestionsResponse>("aid/suggestions", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null,
                new Dictionary<string, string>
                {
                    {"includeInvitableSuggestions", includeInvitableSuggestions.ToString()}
                });
        }

        public NetworkRequest SendAid(string[] facebookUserIds, string facebookRequestId, Action<Response<FacebookClientRequestsResponse>> callback)
        {
            // The same AidRequestCreatedRequest body is built in RequestAid. The two calls differ
            // only in posting to "aid/send" versus "aid/request".
            var baseRequest = new AidRequestCreatedRequest
            {
                FacebookUserIds = facebookUserIds,
                RequestId = facebookRequestId
            };
            return CreateNetworkRequest<FacebookClientRequestsResponse>("aid/send", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest RequestAid(string[] facebookUserIds, string facebookRequestId, Action<Response<FacebookClientRequestsResponse>> callback)
        {
            var baseRequest = new AidRequestCreatedRequest
            {
                FacebookUserIds = facebookUserIds,
                RequestId = facebookRequestId
            };
            return CreateNetworkRequest<FacebookClientRequestsResponse>("aid/request", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }


        public NetworkRequest AcceptAid(string[] requestIds, Action<Response<AcceptAidResults>> callback)
        {
            // Accepts several aid requests at once. The ids array is placed on the request as
            // given.
            var baseRequest = new AcceptAidRequest
            {
                RequestIds = requestIds
            };
            return CreateNetworkRequest<AcceptAidResults>("aid/accept", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetSuggestedAidReminders(Action<Response<AidSentResponse>> callback)
        {
            // Reads from "aid/sent" with HIGH priority, although the method is named for
            // reminders.
            return CreateNetworkRequest<AidSentResponse>("aid/sent", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetWageringConfig(Action<Response<PvPWageringConfigResponse>> callback)
        {
            return CreateNetworkRequest<PvPWageringConfigResponse>("pvp-wagering/config", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest ActivatePvPTripleReplay(string gameId, int bonusRollsSpent, Action<Response<GameGetResponse>> callback)
        {
            // PvP do-over: the game is named in the path, and the body only carries the bonus
            // rolls spent.
            var baseRequest = new DoOverRequest();

            baseRequest.BonusRollsSpent = bonusRollsSpent;
            return CreateNetworkRequest<GameGetResponse>(string.Format("games/{0}/do-over", gameId), HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest ActivateDMSTripleReplay(string towerId, string gameId, int bonusRollsSpent, Action<Response<MutateGameResponse>> callback)
        {
            // Tower do-over: the tower goes in the path, unescaped here unlike the other tower
            // calls, and the game id goes in the body with the bonus rolls spent.
            var request = new DoOverMutateGameRequest();
            request.GameId = gameId;

            request.BonusRollsSpent = bonusRollsSpent;
            return CreateNetworkRequest<MutateGameResponse>(string.Format("me/towers/{0}/do-over", towerId), HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest SubmitTurn(Dice.Client.Modules.Game.Game game, ClientGameState state, ulong stateVersion, bool accepted, bool declined, bool resigned, bool usedBonusRoll, bool disableRollValidation, Action<Response<GameGetResponse>> callback)
        {
            // Builds the turn body from the game and the caller's state. stateVersion is a ulong
            // sent as an invariant-culture decimal string, so 18446744073709551615 becomes
            // "18446744073709551615" with no group separators whatever the device locale.
            var turn = new TurnCreateRequest
            {
                GameId = game.GameId,
                State = state,
                StateVersion = stateVersion.ToString(CultureInfo.InvariantCulture),
                Accepted = accepted,
                Declined = declined,
                Resigned = resigned,
                UsedBonusRoll = usedBonusRoll,
                DisableRollValidation = disableRollValidation
            };

            // Rolls are attached only when the game, its DevicePlayer and that player's State are
            // all present. Otherwise Rolls keeps the default value of TurnCreateRequest.
            if (game != null && game.DevicePlayer != null && game.DevicePlayer.State != null)
            {
                turn.Rolls = game.DevicePlayer.State.Rolls;
            }

            // Posts to a single "games/turn" endpoint. The game id travels inside the body, not in
            // the path.
            return CreateNetworkRequest<GameGetResponse>("games/turn", HttpMethod.POST, turn, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest GetSuggestedUsers(Action<Response<SuggestedUsersResponse>> callback)
        {
            // GET reads the current suggestions with NORMAL priority. RefreshSuggestedUsers uses
            // POST on the same path.
            return CreateNetworkRequest<SuggestedUsersResponse>("suggested-users", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL);
        }

        public NetworkRequest RefreshSuggestedUsers(Action<Response<SuggestedUsersResponse>> callback)
        {
            // Same path as GetSuggestedUsers, but with POST, HIGH priority and refresh set to the
            // literal "true".
            var queryParams = new Dictionary<string, string>();
            queryParams["refresh"] = "true";
            return CreateNetworkRequest<SuggestedUsersResponse>("suggested-users", HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH, queryParams);
        }

        public NetworkRequest RedeemIncentivizedVideoBonusRolls(Action<Response<InventoryTransactionResponse>> callback)
        {
            // Redemption needs no body. The endpoint alone selects bonus rolls, and the scratcher
            // variant below differs only in its last path segment.
            return CreateNetworkRequest<InventoryTransactionResponse>("offerwall/redeem/video-incentives/bonus-rolls", HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest RedeemIncentivizedVideoScratchers(Action<Response<InventoryTransactionResponse>> callback)
        {
            return CreateNetworkRequest<InventoryTransactionResponse>("offerwall/redeem/video-incentives/scratchers", HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetTowers(Action<Response<TowersResponse>> callback)
        {
            // Lists the towers. The "me/towers" calls below act on one tower each.
            return CreateNetworkRequest<TowersResponse>("towers", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL);
        }

        public NetworkRequest DmsGetGame(string towerId, Action<Response<GameResponse>> callback)
        {
            // Tower ids pass through Uri.EscapeDataString, so reserved characters cannot split the
            // path. An id of "a/b" becomes "a%2Fb" and stays one segment.
            return CreateNetworkRequest<GameResponse>(string.Format("me/towers/{0}", Uri.EscapeDataString(towerId)), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest DmsPayAhead(TowerInfoModel tower, Action<Response<MutateGameResponse>> callback)
        {
            // Reads tower.Status.GameId for the body and tower.Tower.Id for the path, so both
            // Status and Tower must be set on the model passed in.
            var baseRequest = new PayAheadRequest
            {
                GameId = tower.Status.GameId
            };
            return CreateNetworkRequest<MutateGameResponse>(string.Format("me/towers/{0}/pay-ahead", Uri.EscapeDataString(tower.Tower.Id)), HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest DmsResurrect(string towerId, bool incentivizedVideoOverrideCost, Action<Response<MutateGameResponse>> callback)
        {
            // The video-override flag goes as "True" or "False" in the query string, and the POST
            // has no body.
            var queryParams = new Dictionary<string, string>
            {
                {"incentivizedVideoOverrideCost", incentivizedVideoOverrideCost.ToString() }
            };

            return CreateNetworkRequest<MutateGameResponse>(string.Format("me/towers/{0}/resurrect", Uri.EscapeDataString(towerId)), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH, null, queryParams);
        }

        public NetworkRequest DmsRewind(string towerId, string gameId, Action<Response<MutateGameResponse>> callback)
        {
            // The tower is named in the escaped path and the game to rewind in the body.
            var baseRequest = new RewindGameRequest
            {
                GameId = gameId
            };

            return CreateNetworkRequest<MutateGameResponse>(string.Format("me/towers/{0}/rewind", Uri.EscapeDataString(towerId)), HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest DmsSubmitTurn(string towerId, string gameId, int turnNumber, Roll[][] rolls, int categoryId, bool disableRollValidation, Action<Response<PlayTurnResponse>> callback)
        {
            // Same PlayTurnRequest shape as LuckyDiceSubmitTurn. Rolls is a jagged array of Roll
            // values, one inner array per entry, passed as given, together with the turn number
            // and chosen category.
            var baseRequest = new PlayTurnRequest
            {
                GameId = gameId,
                TurnNumber = turnNumber,
                Rolls = rolls,
                CategoryId = categoryId,
                DisableRollValidation = disableRollValidation
            };

            return CreateNetworkRequest<PlayTurnResponse>(string.Format("me/towers/{0}/turns", Uri.EscapeDataString(towerId)), HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest DmsAutoPlay(string towerId, bool? win, Action<Response<PlayTurnResponse>> callback)
        {
            // A null win sends no query dictionary at all. Otherwise the nullable bool formats as
            // "True" or "False", so win=false sends win=False.
            var queryParams = win == null ? null : new Dictionary<string, string>
            {
                {"win", win.ToString() }
            };
            return CreateNetworkRequest<PlayTurnResponse>(string.Format("me/towers/{0}/autoplay", Uri.EscapeDataString(towerId)), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH, null, queryParams);
        }

        public NetworkRequest DmsReset(TowerInfoModel tower, bool maintainPosition, Action<Response<MutateGameResponse>> callback)
        {
            // MaintainPosition and the game id go in the body, and the tower id in the escaped
            // path. Like DmsPayAhead, this needs tower.Status and tower.Tower to be set.
            var baseRequest = new ResetExpirationRequest
            {
                MaintainPosition = maintainPosition,
                GameId = tower.Status.GameId
            };

            return CreateNetworkRequest<MutateGameResponse>(string.Format("me/towers/{0}/reset", Uri.EscapeDataString(tower.Tower.Id)), HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetFacebookFriends(string facebookAccessToken, Action<Response<FriendListResponse>> callback)
        {
            // The access token appears both as a path segment and as the FacebookAccessToken query
            // value. It is unescaped in the path. IncludeInvitableFriends is always the literal
            // "true".
            var queryParams = new Dictionary<string, string>()
            {
                {"FacebookAccessToken", facebookAccessToken },
                {"IncludeInvitableFriends", "true" }
            };
            // This call passes false as the trailing argument, where the game-state calls pass
            // true.
            return CreateNetworkRequest<FriendListResponse>(string.Format("me/facebook-friends/{0}", facebookAccessToken), HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, queryParams, false);
        }

        public NetworkRequest GetBuddies(Action<Response<BuddyListItemsResponse>> callback)
        {
            // Buddies live under "me/buddies", and a single buddy is removed by DELETE on
            // "me/buddies/{id}" below.
            return CreateNetworkRequest<BuddyListItemsResponse>("me/buddies", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest RemoveBuddy(string userId, Action<Response> callback)
        {
            return CreateNetworkRequest(string.Format("me/buddies/{0}", userId), HttpMethod.DELETE, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetRivals(Action<Response<GetRivalsResponse>> callback)
        {
            // Rivals are read from "rivals/me", with "me" after the resource unlike the "me/..."
            // paths elsewhere.
            return CreateNetworkRequest<GetRivalsResponse>("rivals/me", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetContent(FormFactor formFactor, FidelityType fidelity, string version, Action<Response<GetContentResponse>> callback)
        {
            // The query dictionary stays null unless a version is given, so a null version sends
            // no parameters at all.
            Dictionary<string, string> queryParams = null;
            if (version != null)
            {
                queryParams = new Dictionary<string, string>()
                {
                    { "version", version }
                };
            }
            // formFactor and fidelity are enums, and string.Format writes their member names into
            // the path.
            return CreateNetworkRequest<GetContentResponse>(string.Format("content/{0}/{1}", formFactor, fidelity), HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, queryParams);
        }
        
        public NetworkRequest GetAwards(Action<Response<AchievementGetResponse>> callback)
        {
            return CreateNetworkRequest<AchievementGetResponse>("me/achievements", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }
        public NetworkRequest GetCommodityList(string domain, Action<Response<CommoditiesResponse>> callback)
        {
            // Both null and empty domain send no query. A non-empty domain becomes
            // commodityCategoryKeys.
            Dictionary<string, string> queryParams = null;
            if (!string.IsNullOrEmpty(domain))
            {
                queryParams = new Dictionary<string, string>()
                {
                    { "commodityCategoryKeys", domain }
                };
            }
            // The format string has no placeholder, so the path is always "commodities". domain
            // reaches the server only through the query dictionary above.
            return CreateNetworkRequest<CommoditiesResponse>(string.Format("commodities", domain), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, queryParams);
        }

        public NetworkRequest GetEquippedItems(Action<Response<EquippedVanityItems>> callback)
        {
            return CreateNetworkRequest<EquippedVanityItems>("me/vanity-items", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest EquipItem(string domain, VanityItem item, Action<Response> callback)
        {
            // Only the item's CommodityKey goes in the PUT body. The domain is escaped and
            // appended as the last path segment, the same path UnEquipItem deletes.
            var baseRequest = new DiceEquipVanityItemRequest { CommodityKey = item.CommodityKey };

            return CreateNetworkRequest("me/vanity-items/" + Uri.EscapeDataString(domain), HttpMethod.PUT, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest UnEquipItem(string domain, Action<Response> callback)
        {
            return CreateNetworkRequest(string.Format("me/vanity-items/{0}", Uri.EscapeDataString(domain)), HttpMethod.DELETE, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetVanityItemInventory(long userId, string domain, Action<Response<InventoryGetResponse>> callback)
        {
            // Here the query string is built into the path itself rather than passed as a
            // dictionary. The domain is escaped by hand, and an empty or null domain yields plain
            // "inventory".
            string path = string.IsNullOrEmpty(domain) ? "inventory" : string.Format("inventory?commodityCategoryKey={0}", Uri.EscapeDataString(domain));
            return CreateNetworkRequest<InventoryGetResponse>(path, HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetAwardsManifest(Action<Response<AchievementManifestResponse>> callback)
        {
            return CreateNetworkRequest<AchievementManifestResponse>("achievements", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL);
        }
        

        public NetworkRequest GetCommunityEventLeaderboardEntries(string eventKey, long start, int pageSize, Action<Response<SimpleDiceUserInfoLeaderboardResponse>> callback)
        {
            // Offset paging: start is the first rank to return and pageSize the count. The Nearby
            // variant below replaces start with aroundUser to centre the page on a user.
            var queryParams = new Dictionary<string, string>()
            {
                { "start", start.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            var path = string.Format("community-events/{0}/leaderboard", eventKey);
            return CreateNetworkRequest<SimpleDiceUserInfoLeaderboardResponse>(path, HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetCommunityEventNearbyLeaderboardEntries(string eventKey, int aroundUser, int pageSize, Action<Response<SimpleDiceUserInfoLeaderboardResponse>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "aroundUser", aroundUser.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            var path = string.Format("community-events/{0}/leaderboard", eventKey);
            return CreateNetworkRequest<SimpleDiceUserInfoLeaderboardResponse>(path, HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetCommunityEventBuddiesLeaderboardEntries(string eventKey, Action<Response<BuddiesLeaderboardDiceUserInfoResponse>> callback)
        {
            // The query dictionary is empty but not null. The event key is the only input and goes
            // into the path unescaped.
            var queryParams = new Dictionary<string, string>();
            var path = string.Format("community-events/{0}/buddies/leaderboard", eventKey);
            return CreateNetworkRequest<BuddiesLeaderboardDiceUserInfoResponse>(path, HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetFastPlayLeaderboardEntries(string roomId, long start, int pageSize, Action<Response<SimpleDiceUserInfoLeaderboardResponse>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "start", start.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            // roomId is already a string, and string.ToString(IFormatProvider) returns the same
            // string, so the room id enters the path unchanged and unescaped.
            var path = string.Format("sit-and-go/rooms/{0}/leaderboard", roomId.ToString(CultureInfo.InvariantCulture));
            return CreateNetworkRequest<SimpleDiceUserInfoLeaderboardResponse>(path, HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetFastPlayNearbyLeaderboardEntries(string roomId, int aroundUser, int pageSize, Action<Response<SimpleDiceUserInfoLeaderboardResponse>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "aroundUser", aroundUser.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            var path = string.Format("sit-and-go/rooms/{0}/leaderboard", roomId.ToString(CultureInfo.InvariantCulture));
            return CreateNetworkRequest<SimpleDiceUserInfoLeaderboardResponse>(path, HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetAwardsLeaderboardEntries(LeaderboardLoadBehavior loadBehavior, long start, int pageSize, Action<Response<LeaderboardUserInfoResponse>> callback)
        {
            // initialLoad carries the enum member name from ToString, so
            // LeaderboardLoadBehavior.DEFAULT is sent as "DEFAULT".
            var queryParams = new Dictionary<string, string>()
            {
                { "initialLoad", loadBehavior.ToString() },
                { "start", start.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<LeaderboardUserInfoResponse>("xp/leaderboard", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetAwardsNearbyLeaderboardEntries(LeaderboardLoadBehavior loadBehavior, int aroundUser, int pageSize, Action<Response<LeaderboardUserInfoResponse>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "initialLoad", loadBehavior.ToString() },
                { "aroundUser", aroundUser.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<LeaderboardUserInfoResponse>("xp/leaderboard", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetAwardsBuddiesLeaderboardEntries(LeaderboardLoadBehavior loadBehavior, Action<Response<BuddiesLeaderboardUserInfoResponse>> callback)
        {
            // The buddies board is scoped by the current user's id from the shared UserService,
            // not by a caller argument.
            var queryParams = new Dictionary<string, string>()
            {
                { "initialLoad", loadBehavior.ToString() },
                { "userId", UserService.User.Id.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<BuddiesLeaderboardUserInfoResponse>("xp/buddies/leaderboard", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetLeaderboardEntries(string leaderboardId, LeaderboardLoadBehavior initialLoad, long start, int pageSize, Action<Response<LeaderboardUserInfoResponse>> callback)
        {
            // The global board is chosen by leaderboardId in the query, with the same
            // start/pageSize paging and initialLoad member name as above.
            var queryParams = new Dictionary<string, string>()
            {
                { "leaderboardId", leaderboardId.ToString(CultureInfo.InvariantCulture) },
                { "start", start.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) },
                { "initialLoad", initialLoad.ToString() }
            };
            return CreateNetworkRequest<LeaderboardUserInfoResponse>("leaderboard/global", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetLeaderboardEntries(string leaderboardId, long start, int pageSize, Action<Response<LeaderboardUserInfoResponse>> callback)
        {
            // Convenience overload that fills initialLoad with LeaderboardLoadBehavior.DEFAULT.
            return GetLeaderboardEntries(leaderboardId, LeaderboardLoadBehavior.DEFAULT, start, pageSize, callback);
        }

        public NetworkRequest GetBuddiesLeaderboardEntries(string leaderboardId, LeaderboardLoadBehavior initialLoad, long start, long end, Action<Response<BuddiesLeaderboardUserInfoResponse>> callback)
        {
            // Buddies boards take a start and end range instead of a page size, and add the
            // current user's id from UserService.
            var queryParams = new Dictionary<string, string>()
            {
                { "leaderboardId", leaderboardId.ToString(CultureInfo.InvariantCulture) },
                { "start", start.ToString(CultureInfo.InvariantCulture) },
                { "end", end.ToString(CultureInfo.InvariantCulture) },
                { "initialLoad", initialLoad.ToString() },
                { "userId", UserService.User.Id.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<BuddiesLeaderboardUserInfoResponse>("leaderboard/buddies", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetBuddiesLeaderboardEntries(string leaderboardId, long start, long end, Action<Response<BuddiesLeaderboardUserInfoResponse>> callback)
        {
            // Delegates with LeaderboardLoadBehavior.DEFAULT, mirroring the GetLeaderboardEntries
            // overload.
            return GetBuddiesLeaderboardEntries(leaderboardId, LeaderboardLoadBehavior.DEFAULT, start, end, callback);
        }

        public NetworkRequest GetNearbyLeaderboardEntries(string leaderboardId, int userId, int pageSize, Action<Response<LeaderboardUserInfoResponse>> callback)
        {
            // The caller's userId is sent under the key aroundUser, centring the page on that
            // user.
            var queryParams = new Dictionary<string, string>()
            {
                { "leaderboardId", leaderboardId.ToString(CultureInfo.InvariantCulture) },
                { "aroundUser", userId.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<LeaderboardUserInfoResponse>("leaderboard/global", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetRankedPlayLeaderboardEntries(string seasonKey, long start, int pageSize, Action<Response<SimpleLeaderboardResponse<DiceUserInfo>>> callback)
        {
            // Ranked boards are selected by seasonKey in the query. The path stays
            // "ranked-play/leaderboard" for both offset and nearby paging.
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) },
                { "start", start.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<SimpleLeaderboardResponse<DiceUserInfo>>("ranked-play/leaderboard", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetBuddiesRankedPlayLeaderboardEntries(string seasonKey,
            Action<Response<SimpleLeaderboardResponse<DiceUserInfo>>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) },
            };
            // The format string has no placeholder, so the season travels only as the seasonKey
            // query value.
            return CreateNetworkRequest<SimpleLeaderboardResponse<DiceUserInfo>>(string.Format("ranked-play/buddies/leaderboard", seasonKey), HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetNearbyRankedPlayLeaderboardEntries(string seasonKey, long userId, int pageSize, Action<Response<SimpleLeaderboardResponse<DiceUserInfo>>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) },
                { "aroundUser", userId.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<SimpleLeaderboardResponse<DiceUserInfo>>("ranked-play/leaderboard", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        

        public NetworkRequest GetTournamentSeasonLeaderboardEntries(string seasonKey, long start, int pageSize, Action<Response<LeaderboardResponse<DiceUserInfo>>> callback)
        {
            // For tournament seasons the key appears twice: in the path and as the seasonKey query
            // value.
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) },
                { "start", start.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<LeaderboardResponse<DiceUserInfo>>(string.Format("tournaments/seasons/{0}/leaderboard", seasonKey), HttpMethod.GET, null, callback,
                NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetBuddiesTournamentSeasonLeaderboardEntries(string seasonKey,
            Action<Response<LeaderboardResponse<DiceUserInfo>>> callback)
        {
            // The buddies season board also sends the current user's id from UserService.
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) },
                { "userId", UserService.User.Id.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<LeaderboardResponse<DiceUserInfo>>(string.Format("tournaments/seasons/{0}/buddies/leaderboard", seasonKey), HttpMethod.GET, null,
                callback,
                NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetNearbyTournamentSeasonLeaderboardEntries(string seasonKey, long userId, int pageSize,
            Action<Response<LeaderboardResponse<DiceUserInfo>>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) },
                { "aroundUser", userId.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<LeaderboardResponse<DiceUserInfo>>(
                string.Format("tournaments/seasons/{0}/leaderboard", seasonKey),
                HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL,
                null, queryParams);
        }


        public NetworkRequest GetDMSLeaderboardEntries(string seasonKey, long? start, int? aroundUser, int pageSize, Action<Response<LeaderboardResponse<DiceUserInfo>>> callback)
        {
            // start and aroundUser are nullable. A missing one still leaves its key in the
            // dictionary, with a null value, because the ?. operator yields null instead of
            // skipping the entry.
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) },
                { "start", start?.ToString(CultureInfo.InvariantCulture) },
                { "aroundUser", aroundUser?.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<LeaderboardResponse<DiceUserInfo>>(string.Format("dms/seasons/{0}/leaderboard", seasonKey), HttpMethod.GET, null, callback,
                NetworkRequestPriority.NORMAL,
                null, queryParams);
        }

        public NetworkRequest GetDMSBuddyLeaderboardEntries(string seasonKey,
            Action<Response<BuddiesLeaderboardResponse<DiceUserInfo>>> callback)
        {
            // Only the season key is sent, in both path and query, and no user id is added, unlike
            // the tournament buddies board.
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonKey", seasonKey.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<BuddiesLeaderboardResponse<DiceUserInfo>>(
                string.Format("dms/seasons/{0}/buddies/leaderboard", seasonKey),
                HttpMethod.GET, null, callback,
                NetworkRequestPriority.NORMAL,
                null, queryParams);
        }


        public NetworkRequest GetInventoryInfo(Action<Response<InventoryGetResponse>> callback)
        {
            return CreateNetworkRequest<InventoryGetResponse>("inventory", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest CompleteAward(List<AchievementWithProgress> achievements, Action<Response<AchievementGetResponse>> callback)
        {
            // Copies each achievement's Id into a new list. An empty input list sends an empty Ids
            // list, and a null one throws in the foreach.
            var request = new AchievementCompleteRequest();
            request.Ids = new List<int>();
            foreach (var achievement in achievements)
            {
                request.Ids.Add(achievement.Id);
            }
            return CreateNetworkRequest<AchievementGetResponse>("me/achievements/complete", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest CompleteAward(List<int> ids, Action<Response<AchievementGetResponse>> callback)
        {
            // This overload assigns the caller's list object itself to Ids, without copying it.
            var request = new AchievementCompleteRequest()
            {
                Ids = ids
            };
            return CreateNetworkRequest<AchievementGetResponse>("me/achievements/complete", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetStatsForUser(long userId, Action<Response<UsersStatsResponse>> callback)
        {
            // Asks for stats of one user by putting a single id under the plural userIds key.
            var qparams = new Dictionary<string, string>()
            {
                { "userIds", userId.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<UsersStatsResponse>("stats", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, qparams);

        }

        public NetworkRequest GetPvPStatsForUsers(long userId, long opponentId, Action<Response<DicePvPStatisticsDocument>> callback)
        {
            // Sends both ids for head-to-head PvP statistics between userId and opponentId.
            var qparams = new Dictionary<string, string>()
            {
                { "userId", userId.ToString(CultureInfo.InvariantCulture) },
                { "opponentId", opponentId.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<DicePvPStatisticsDocument>("stats/pvp", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, qparams);

        }

        public NetworkRequest GetXPForUser(long userId, bool includeLevels, Action<Response<XpResponse>> callback)
        {
            var queryParams = new Dictionary<string, string>()
            {
                { "ids", userId.ToString(CultureInfo.InvariantCulture) },
                { "includeLevels", includeLevels.AsString() }
            };
            return CreateNetworkRequest<XpResponse>("xp", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, queryParams);

        }

        public NetworkRequest GetTournament(string tournamentId, Action<Response<TournamentModel>> callback)
        {
            return CreateNetworkRequest<TournamentModel>(string.Format("tournaments/{0}", tournamentId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetTournaments(List<TournamentRequestHolder> holders, Action<Response<TournamentResponseModel>> callback)
        {
            // Builds indexed filter keys, three per holder. Two holders give filters[0].type,
            // filters[0].subtype, filters[0].count, then the same three for filters[1]. Type and
            // Subtype are sent as their int values. An empty list sends no parameters.
            var queryParams = new Dictionary<string, string>();

            for (var i = 0; i < holders.Count; i++)
            {
                var holder = holders[i];
                queryParams.Add($"filters[{i}].type", ((int)holder.Type).ToString(CultureInfo.InvariantCulture));
                queryParams.Add($"filters[{i}].subtype", ((int)holder.Subtype).ToString(CultureInfo.InvariantCulture));
                queryParams.Add($"filters[{i}].count", holder.Count.ToString(CultureInfo.InvariantCulture));
            }

            return CreateNetworkRequest<TournamentResponseModel>("tournaments", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, queryParams);
        }

        public NetworkRequest GetTournamentSeasons(Action<Response<TournamentSeasonsResponse>> callback)
        {
            return CreateNetworkRequest<TournamentSeasonsResponse>("tournaments/me/seasons", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetDMSSeasons(Action<Response<DmsSeasonsResponse>> callback)
        {
            return CreateNetworkRequest<DmsSeasonsResponse>("dms/me/seasons", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest SendTournamentInvite(List<int> ids, string tournamentId, Action<Response> callback)
        {
            // The invited ids and the tournament id are wrapped by TournamentInviteRequest's
            // constructor, and the response body is not read.
            var request = new TournamentInviteRequest(ids, tournamentId);

            return CreateNetworkRequest("tournaments/invite", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetTournamentHistory(Action<Response<TournamentHistoryResponse>> callback)
        {
            return CreateNetworkRequest<TournamentHistoryResponse>("tournaments/history", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetDMSHistory(string seasonId, int pageSize, DateTime? before, Action<Response<DefeatedMastersResponse>> callback)
        {
            // seasonId appears in both path and query. before is nullable: when absent, the before
            // key is still present with a null value. When present, it is formatted with the
            // invariant culture.
            var queryParams = new Dictionary<string, string>()
            {
                { "seasonId", seasonId.ToString(CultureInfo.InvariantCulture) },
                { "pageSize", pageSize.ToString(CultureInfo.InvariantCulture) },
                { "before", before?.ToString(CultureInfo.InvariantCulture) }
            };
            return CreateNetworkRequest<DefeatedMastersResponse>(string.Format("me/dms/history/{0}", seasonId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, queryParams);
        }

        public NetworkRequest GetRankedSeasons(Action<Response<RankedPlayActiveSeasonsResponseModel>> callback)
        {
            return CreateNetworkRequest<RankedPlayActiveSeasonsResponseModel>("ranked-play/seasons", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetUnclaimedRewards(string version, Action<Response<UnclaimedRewardsResponse>> callback)
        {
            // version is sent under "version" as given, including null.
            var queryParams = new Dictionary<string, string>
            {
                { "version", version }
            };
            return CreateNetworkRequest<UnclaimedRewardsResponse>("reward-inbox", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, queryParams);
        }

        public NetworkRequest GetEvents(string version, Action<Response<EventsResponse>> callback)
        {
            var queryParams = new Dictionary<string, string>
            {
                { "version", version }
            };
            return CreateNetworkRequest<EventsResponse>("event-lobby", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, queryParams);
        }

        public NetworkRequest GetCommunityEvents(Action<Response<CommunityEventsListModel>> callback)
        {
            return CreateNetworkRequest<CommunityEventsListModel>("community-events", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetFastPlayTiers(Action<Response<SitAndGoListModel>> callback)
        {
            return CreateNetworkRequest<SitAndGoListModel>("sit-and-go", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetFastPlayPlayerEntries(string roomId, Action<Response<SitAndGoPlayerEntriesModel>> callback)
        {
            // A null roomId lists the player's entries across rooms. Any other value, even an
            // empty string, selects "sit-and-go/rooms/{roomId}".
            if (roomId == null)
            {
                return CreateNetworkRequest<SitAndGoPlayerEntriesModel>("sit-and-go/entries", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
            }

            var path = string.Format("sit-and-go/rooms/{0}", roomId);
            return CreateNetworkRequest<SitAndGoPlayerEntriesModel>(path, HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetFastPlayRecentPlayerEntries(string version, Action<Response<SitAndGoPlayerEntriesModel>> callback)
        {
            // version is optional here. A null version leaves the query dictionary null.
            Dictionary<string, string> queryParams = null;
            if (version != null)
            {
                queryParams = new Dictionary<string, string>()
                {
                    { "version", version }
                };

            }
            return CreateNetworkRequest<SitAndGoPlayerEntriesModel>("sit-and-go/entries/recent", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, queryParams);
        }

        public NetworkRequest HideStandings(string roomId, Action<Response> callback)
        {
            // Hides a room's standings with a bodiless POST on the room path.
            return CreateNetworkRequest(string.Format("sit-and-go/rooms/{0}/hide", roomId), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest CreateMatchOfTheDayGame(string opponentUserName, int opponentId, StartContext startContext, bool againstBot, Action<Response<GameGetResponse>> callback)
        {
            // Match of the day sends both the opponent id and name in a PvP request body, posted
            // to "games/motd".
            var baseRequest = new DiceCreatePvPGameRequest() { StartContext = (int)startContext, OpponentUserId = opponentId, OpponentName = opponentUserName ?? null };
            return CreateNetworkRequest<GameGetResponse>("games/motd", HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest CreatePromotedBuddyGame(string opponentUserName, int opponentId, StartContext startContext, bool againstBot, Action<Response<GameGetResponse>> callback)
        {
            // The request carries no body or query parameters. Only the "games/promoted" path is
            // sent.
            return CreateNetworkRequest<GameGetResponse>("games/promoted", HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest ClaimReward(string rewardId, Action<Response<ClaimRewardResponse>> callback)
        {
            // The reward id is placed into the path unescaped, and the POST has no body.
            return CreateNetworkRequest<ClaimRewardResponse>(string.Format("reward-inbox/{0}/claim", rewardId), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetMessage(string gameId, MessageConversationRequest request, Action<Response<MessageDtosResponse>> callback)
        {
            // ToQueryParams flattens the conversation request's public properties first, so any
            // key set after this overwrites what reflection produced under the same name.
            var queryParams = ToQueryParams(request);
            if (request.BeforeDate != null)
            {
                // Replaces the reflected BeforeDate value with a fixed invariant pattern:
                // abbreviated day and month names, a day without padding, a four-digit year and
                // 24-hour time. The result does not depend on the device culture.
                queryParams["BeforeDate"] = request.BeforeDate.Value.ToString("ddd MMM d yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            }
            return CreateNetworkRequest<MessageDtosResponse>(string.Format("messages/{0}", gameId), HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, queryParams);
        }

        public NetworkRequest SendMessage(string gameId, MessageCreateRequest request, Action<Response<MessageDto>> callback)
        {
            // Sending, reading and clearing messages share the "messages/{gameId}" path, with
            // POST, GET and PUT respectively.
            return CreateNetworkRequest<MessageDto>(string.Format("messages/{0}", gameId), HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest ClearMessages(string gameId, MessagesUpdateRequest request, Action<Response> callback)
        {
            return CreateNetworkRequest(string.Format("messages/{0}", gameId), HttpMethod.PUT, request, callback, NetworkRequestPriority.HIGH);
        }

        /// <summary>
        /// The new modifier hides an inherited GetProducts. A call through a
        /// NetworkRequestFactory-typed reference reaches the base member, not this one.
        /// </summary>
        public new NetworkRequest GetProducts(StorefrontVariablesRequest request, Action<Response<CommodityListAllResponse>> callback)
        {
            return CreateNetworkRequest<CommodityListAllResponse>("iap/all", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetStore(string version, StoreListRequest request, Action<Response<StoreResponseDto>> callback)
        {
            // Order matters: the reflected properties go in first, then "version" is written over
            // any value under that exact key.
            var queryParams = ToQueryParams(request);
            queryParams["version"] = version;

            // Only the first override is sent. Any value ToQueryParams built for
            // StoreFrontMappingOverrides is replaced by that single element.
            if (!request.StoreFrontMappingOverrides.IsNullOrEmpty())
            {
                //only take the first one.
                queryParams["StoreFrontMappingOverrides"] = request.StoreFrontMappingOverrides[0];
            }

            return CreateNetworkRequest<StoreResponseDto>("store", HttpMethod.GET, null, callback, NetworkRequestPriority.NORMAL, null, queryParams);
        }

        public NetworkRequest GetScratchersManifest(Action<Response<ScratcherManifestResponse>> callback)
        {
            return CreateNetworkRequest<ScratcherManifestResponse>("scratchers/manifest", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest RedeemScratcher(string commodityKey, Action<Response<RedeemScratcherResponse>> callback)
        {
            // The commodity key is concatenated into the path without escaping.
            return CreateNetworkRequest<RedeemScratcherResponse>("scratchers/redeem/" + commodityKey, HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest Purchase(PurchaseRequest request, Action<Response<PurchaseResponse>> callback)
        {
            return CreateNetworkRequest<PurchaseResponse>("store/purchase", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest PurchaseInternal(string storeListingName, Action<Response<PurchaseResponse>> callback)
        {
            // The listing name is the only value the caller supplies. Both receipt fields are set
            // to a single underscore and posted to the internal purchase path.
            var request = new PurchaseRequest
            {
                StoreListingName = storeListingName,
                StoreReceiptData = "_",
                StoreReceiptSignature = "_"
            };
            return CreateNetworkRequest<PurchaseResponse>("store/internal/purchase", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }

        /// <summary>
        /// Turns a request object into query parameters, one entry per readable public property
        /// declared on the object's own type, keyed by the property name. Properties whose value is
        /// null are left out.
        /// </summary>
        private Dictionary<string, string> ToQueryParams(object o)
        {
            var emptyParams = new object[] { };
            var queryParams = new Dictionary<string, string>();
            // DeclaredOnly leaves out properties inherited from base classes, so only members
            // declared on the runtime type itself become parameters.
            var properties = o.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public);

            foreach (var propertyInfo in properties)
            {
                if (propertyInfo.CanRead)
                {
                    var value = propertyInfo.GetValue(o, emptyParams);
                    if (value != null)
                    {
                        // A boxed int or long is written with the invariant culture and is not
                        // URL-escaped. A boxed enum does not match "is int", so enums fall through
                        // to the last branch.
                        if (value is int)
                        {
                            queryParams[propertyInfo.Name] = ((int)value).ToString(CultureInfo.InvariantCulture);
                        }
                        else if (value is long)
                        {
                            queryParams[propertyInfo.Name] = ((long)value).ToString(CultureInfo.InvariantCulture);
                        }
                        else if (value is List<string>)
                        {
                            // A List<string> is joined with commas and not escaped. ["a","b","c"]
                            // becomes "a,b,c", a single entry has no comma, and an empty list
                            // gives an empty string.
                            var values = ((List<string>)value);
                            // The shared builder is emptied before each list, so output from an
                            // earlier property does not carry over.
                            _singleThreadedBuilder.Length = 0;
                            for (int i = 0; i < values.Count; i++)
                            {
                                _singleThreadedBuilder.Append(values[i]);
                                if (i < (values.Count - 1))
                                {
                                    _singleThreadedBuilder.Append(",");
                                }
                            }
                            queryParams[propertyInfo.Name] = _singleThreadedBuilder.ToString();
                        }
                        else
                        {
                            string valueStr = propertyInfo.GetValue(o, emptyParams).ToString();
                            queryParams[propertyInfo.Name] = WWW.EscapeURL(valueStr);
                        }
                    }
                }
            }

            return queryParams;
        }

        #region FTUE
        public NetworkRequest GetFtueLessons(Action<Response<FtueLessonsResponse>> callback)
        {
            // Reads the lessons list with no parameters.
            return CreateNetworkRequest<FtueLessonsResponse>("ftue-lessons", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        #endregion
        #region block list
        public NetworkRequest GetBlockList(long userId, Action<Response<BlockListItemsResponse>> callback)
        {
            // Only the "me/blocklist" path is sent. userId does not appear in the request.
            return CreateNetworkRequest<BlockListItemsResponse>("me/blocklist", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest BlockBuddy(int userId, string buddyName, Action<Response<BlockListItem>> callback)
        {
            // Blocks by name. The overload below blocks by numeric id. Each sets a single field of
            // BlockListRequest and posts to the same path.
            var blockRequest = new BlockListRequest { BuddyName = buddyName };
            return CreateNetworkRequest<BlockListItem>("me/blocklist", HttpMethod.POST, blockRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest BlockBuddy(int userId, int buddyId, Action<Response<BlockListItem>> callback)
        {
            var blockRequest = new BlockListRequest { BuddyId = buddyId };
            return CreateNetworkRequest<BlockListItem>("me/blocklist", HttpMethod.POST, blockRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest NudgeUser(string gameId, Action<Response> callback)
        {
            // Nudges the opponent of a game with a bodiless POST. gameId is unescaped in the path.
            return CreateNetworkRequest(string.Format("games/{0}/nudge", gameId), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest UnblockBuddy(long userId, long buddyId, Action<Response> callback)
        {
            // Only buddyId reaches the request, as the last segment of the DELETE path.
            return CreateNetworkRequest(string.Format("me/blocklist/{0}", buddyId), HttpMethod.DELETE, null, callback, NetworkRequestPriority.HIGH);
        }
        #endregion

        #region Profile Settings

        public NetworkRequest LoadProfileSettings(Action<Response<UserGetResponse>> callback)
        {
            // Loads the current user's profile, typed as UserGetResponse.
            return CreateNetworkRequest<UserGetResponse>("me/profile", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        #endregion

        #region WeeklyChallenge
        public NetworkRequest GetWeeklyChallenges(Action<Response<RecurringChallengesResponse>> callback)
        {
            // Weekly challenges are read from "me/challenges". GetPVPWageringChallenges below uses
            // the same path and response type.
            return CreateNetworkRequest<RecurringChallengesResponse>("me/challenges", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetWeeklyChallenge(int challengeId, Action<Response<RecurringChallengeResponse>> callback)
        {
            // One challenge by id. The int formats into the path, so 7 gives "me/challenges/7".
            return CreateNetworkRequest<RecurringChallengeResponse>(string.Format("me/challenges/{0}", challengeId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetWeeklyChallengeBuddies(int challengeId, Action<Response<RecurringChallengeBuddiesResponse>> callback)
        {
            return CreateNetworkRequest<RecurringChallengeBuddiesResponse>(string.Format("me/challenges/{0}/buddies", challengeId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }
        #endregion

        #region GiftingGame

        public NetworkRequest GetSuggestedBuddies(string commodityKey, Action<Response<SuggestedGiftingGameUsersResponse>> callback, bool bypassSignature = false)
        {
            // The query string is built into the path. bypassSignature formats as "True" or
            // "False", and the default false gives "?BypassSignature=False". The commodity key is
            // not escaped.
            return CreateNetworkRequest<SuggestedGiftingGameUsersResponse>(string.Format("suggested-users/gifting-game/{0}?BypassSignature={1}", commodityKey, bypassSignature), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetPrizeBoxes(Action<Response<PrizeBoxesResponse>> callback)
        {
            return CreateNetworkRequest<PrizeBoxesResponse>("me/prize-boxes", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetPrizeBoxType(Action<Response<PrizeBoxTypesResponse>> callback)
        {
            // This overload's path ends in a slash, while the id overload appends the id after the
            // same slash.
            return CreateNetworkRequest<PrizeBoxTypesResponse>("prize-box-types/", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }
        public NetworkRequest GetPrizeBoxType(int prizeBoxTypeId, Action<Response<PrizeBoxTypeResponse>> callback)
        {
            return CreateNetworkRequest<PrizeBoxTypeResponse>(string.Format("prize-box-types/{0}", prizeBoxTypeId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest HeartbeatTimeSync()
        {

            // Passes a null callback, so no typed result comes back through this method.
            return CreateNetworkRequest("heartbeat/object", HttpMethod.GET, null, null, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest CreateGiftGame(string commodityKey, int? opponentId, StartContext startContext, bool againstBot, Action<Response<GameGetResponse>> callback)
        {
            // opponentId is nullable, and null is copied as-is into OpponentUserId.
            var request = new DiceCreateGiftingGameRequest
            {
                CommodityKey = commodityKey,
                OpponentUserId = opponentId
            };

            return CreateNetworkRequest<GameGetResponse>("games/gifting-game", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH, null, null, true);
        }
        #endregion


        #region WAGERING

        public NetworkRequest GetPvPWageringBuddies(Action<Response<PvPWageringBuddiesListResponse>> callback)
        {
            return CreateNetworkRequest<PvPWageringBuddiesListResponse>("pvp-wagering/buddies", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest CreatePVPWageringGame(string wageringTierKey, string expectedEntryCommodityKey, int cost, PvPWageringBuddy opponent, StartContext startContext, bool againstBot, Action<Response<GameGetResponse>> callback)
        {
            // The opponent must be non-null, because both its DisplayName and Id are read into the
            // body along with the tier and expected entry price.
            var request = new DiceCreatePvPWageringGameRequest
            {
                WageringTierKey = wageringTierKey,
                ExpectedEntryCommodityKey = expectedEntryCommodityKey,
                ExpectedEntryCost = cost,
                OpponentName = opponent.DisplayName,
                OpponentUserId = opponent.Id
            };

            return CreateNetworkRequest<GameGetResponse>("games/pvp-wagering", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest GetPVPWageringChallenges(Action<Response<RecurringChallengesResponse>> callback)
        {
            // Same request as GetWeeklyChallenges: the same path, verb and response type.
            return CreateNetworkRequest<RecurringChallengesResponse>("me/challenges", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetPVPWageringChallenge(int challengeId, Action<Response<RecurringChallengeResponse>> callback)
        {
            // Same request as GetWeeklyChallenge for a given id.
            return CreateNetworkRequest<RecurringChallengeResponse>(string.Format("me/challenges/{0}", challengeId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }
        #endregion
        #region 0.5.0 additional requests

        public NetworkRequest GetMyInventory(Action<Response<InventoryResponse>> callback)
        {
            // Reads "inventory/me/inventory", a different path from GetInventoryInfo's
            // "inventory".
            return CreateNetworkRequest<InventoryResponse>("inventory/me/inventory", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest AutoplayPvpGame(string gameId, int minScore, int maxScore, int opponentMinScore, int opponentMaxScore, Action<Response<GameGetResponse>> callback)
        {
            // Sends score bounds for both sides of an existing PvP game. The values are passed as
            // given, so min and max are not checked here.
            var request = new AutoplayRequest
            {
                GameId = gameId,
                MinScore = minScore,
                MaxScore = maxScore,
                OpponentMinScore = opponentMinScore,
                OpponentMaxScore = opponentMaxScore
            };
            return CreateNetworkRequest<GameGetResponse>("games/autoplay", HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH);
        }
        #endregion

        #region LuckyDice
        public NetworkRequest GetLuckyDiceChallenges(Action<Response<BossChallengeResponse>> callback)
        {
            // Lists lucky dice challenges from the "boss-challenges" endpoint.
            return CreateNetworkRequest<BossChallengeResponse>("boss-challenges", HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest GetLuckyDiceChallenge(Action<Response<PvEMutateGameResponse>> callback, string luckyDiceKey = "guest-lucky-dice")
        {
            // luckyDiceKey defaults to "guest-lucky-dice" here and in the other lucky dice calls
            // that take it, so callers who omit it all address the same challenge.
            return CreateNetworkRequest<PvEMutateGameResponse>(string.Format("boss-challenges/{0}/game", luckyDiceKey), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest LuckyDiceSubmitTurn(string gameId, int turnNumber, Roll[][] rolls, int categoryId, bool disableRollValidation, Action<Response<BossChallengeTurnResponse>> callback, string luckyDiceKey = "guest-lucky-dice")
        {
            // Same turn body as DmsSubmitTurn. The challenge key is in the path and not in the
            // body.
            var request = new PlayTurnRequest
            {
                GameId = gameId,
                TurnNumber = turnNumber,
                Rolls = rolls,
                CategoryId = categoryId,
                DisableRollValidation = disableRollValidation
            };
            return CreateNetworkRequest<BossChallengeTurnResponse>(string.Format("boss-challenges/{0}/game/turn", luckyDiceKey), HttpMethod.POST, request, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest LuckyDiceRetry(string bossKey, Action<Response<PvEMutateGameResponse>> callback)
        {
            // Retry takes its key as bossKey, with no default, and posts with no body.
            return CreateNetworkRequest<PvEMutateGameResponse>(string.Format("boss-challenges/{0}/retry", bossKey), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest GetBuff(string buffId, Action<Response<UserBuffResponse>> callback)
        {
            // Reads one of the user's buffs by id. The id is unescaped in the path.
            return CreateNetworkRequest<UserBuffResponse>(string.Format("me/buffs/{0}", buffId), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest GetBuffsActive(Action<Response<List<UserBuffDto>>> callback)
        {
            return CreateNetworkRequest<List<UserBuffDto>>(string.Format("me/buffs/active"), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest GetBuffManifest(Action<Response<BuffsManifest>> callback)
        {
            return CreateNetworkRequest<BuffsManifest>(string.Format("buffs/manifest"), HttpMethod.GET, null, callback, NetworkRequestPriority.HIGH, null, null, true);
        }

        public NetworkRequest ActvateLuckyDiceTripleReplay(string gameID, int bonusRollsSpent, Action<Response<PvEMutateGameResponse>> callback, string luckyDiceKey = "guest-lucky-dice")
        {
            // Same body as the tower do-over, with the game id and bonus rolls spent, posted under
            // the lucky dice game path.
            var baseRequest = new DoOverMutateGameRequest();
            baseRequest.GameId = gameID;
            baseRequest.BonusRollsSpent = bonusRollsSpent;

            return CreateNetworkRequest<PvEMutateGameResponse>(string.Format("boss-challenges/{0}/game/do-over", luckyDiceKey), HttpMethod.POST, baseRequest, callback, NetworkRequestPriority.HIGH);
        }

        public NetworkRequest LuckyDiceAutoPlay(bool win, Action<Response<BossChallengeTurnResponse>> callback, string luckyDiceKey = "guest-lucky-dice")
        {
            // The key is "won", not "win" as in DmsAutoPlay, and the bool is sent as "True" or
            // "False".
            var queryParam = new Dictionary<string, string>
            {
                {"won", win.ToString() }
            };
            return CreateNetworkRequest<BossChallengeTurnResponse>(string.Format("boss-challenges/{0}/game/autoplay", luckyDiceKey), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH, null, queryParam);
        }

        public NetworkRequest LuckyDiceReset(Action<Response<BossChallengeResponse>> callback, string luckyDiceKey = "guest-lucky-dice")
        {
            // Resets the challenge named by luckyDiceKey with a bodiless POST.
            return CreateNetworkRequest<BossChallengeResponse>(string.Format("boss-challenges/{0}/reset", luckyDiceKey), HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH);

        }
        #endregion

        #region Debug Menu

        public NetworkRequest TestGiftingGameAvailableEvent(string commodityKey, Action<Response> callback)
        {
            // The null assignment is immediately replaced. The commodity key goes under the
            // lowercase key "commoditykey" to a debug endpoint.
            Dictionary<string, string> queryParams = null;
            queryParams = new Dictionary<string, string>
            {
                { "commoditykey", commodityKey }
            };
            return CreateNetworkRequest("debug-menu/test-gifting-game", HttpMethod.POST, null, callback, NetworkRequestPriority.HIGH, null, queryParams);
        }
        #endregion
    }
}
