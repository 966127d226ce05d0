/*
 * Client-side wrapper for one tournament: it keeps the tournament's DTO in memory and writes it to
 * local storage on every assignment, and it refreshes that DTO from the server through
 * UpdateController when there is none or it is not finalized. EnterTournament starts a game
 * straight away when entry is free, already confirmed or paid by a video. Otherwise it checks the
 * entry cost against inventory and shows either a confirm dialog or a shortfall screen. The
 * confirm path sets the shared TournamentManager.TournamentIsConfirmed flag, which the next entry
 * check consumes and clears. Leaderboard fetches choose the global or buddies endpoint and wait
 * for the DTO to load when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class Tournament
{
    /// <summary>
    /// Set by both constructors and used for server requests, so calls that go to the network still
    /// work while _dto is null.
    /// </summary>
    private string _tournamentId;
    /// <summary>
    /// Backing field for Dto. The second constructor writes it directly, so a DTO just read from
    /// the cache file is not saved back to it.
    /// </summary>
    private ClientTournamentDto _dto;

    /// <summary>
    /// Goes through the Dto setter, so a DTO passed in here is also written to the cache file under
    /// its metadata id.
    /// </summary>
    public Tournament(ClientTournamentDto dto)
    {
        _tournamentId = dto.TournamentMetadata.Id;
        Dto = dto;
    }

    /// <summary>
    /// When a cached DTO exists, the callback is never invoked. When none exists, it runs only
    /// after a successful server fetch, and a failed fetch is silent because no failure callback is
    /// passed.
    /// </summary>
    public Tournament(string tournamentId, Action<ClientTournamentDto> callback)
    {
        _tournamentId = tournamentId;

        // If there is no tournament Dto, update the controller with a method as a callback
        _dto = TorneVik.Client.Services.LocalStorage.GetObject<ClientTournamentDto>(CachedDtoFilename(tournamentId));
        if (_dto == null)
            UpdateController(callback, null);
    }

    public ClientTournamentDto Dto
    {
        get { return _dto; }
        // The save is started and its result is not awaited, so the in-memory value changes before
        // the file write finishes. The file name comes from the new value's metadata id, not from
        // _tournamentId.
        set
        {
            _dto = value;
            TorneVik.Client.Services.LocalStorage.SaveObjectAsync(CachedDtoFilename(_dto.TournamentMetadata.Id), _dto);
        }
    }

    /// <summary>
    /// All work happens in CanEnterTournament. Depending on cost and inventory, the outcome is a
    /// game start, a confirm dialog, a shortfall screen or an alert.
    /// </summary>
    public void EnterTournament(StartContext startContext, bool incentivizedVideoOverrideCost)
    {
        CanEnterTournament(startContext, incentivizedVideoOverrideCost);

    }

    /// <summary>
    /// The checks run in this order: free, confirmed or video entry first, then a missing cost
    /// (alert), then whether inventory covers the cost.
    /// </summary>
    private void CanEnterTournament(StartContext startContext, bool incentivizedVideoOverrideCost)
    {
        ClientTournamentDto dto = Dto;

        // After a game start through this branch, the confirmed flag is cleared, so one
        // confirmation covers only one entry.
        if (dto.HasFreeEntry() || CommonServiceFactory.GetService<TournamentManager>().TournamentIsConfirmed || incentivizedVideoOverrideCost)
        {
            StartTournamentGame(startContext,incentivizedVideoOverrideCost);
            CommonServiceFactory.GetService<TournamentManager>().TournamentIsConfirmed = false;
            return;
        }

        // A null cost here falls through to the alert in the else branch below, because none of
        // the free conditions above applied.
        TournamentCommodity entryCost = dto.GetMyEntryCost();

        if (entryCost != null)
        {
            int inventoryCount = CommonServiceFactory.GetService<InventoryService>().Inventory.GetQuantity(entryCost.Key);

            // For example, a cost of 10 with 10 held opens the confirm dialog. With 7 held, the
            // code raises the event and shows the store with shortBy = 3.
            if (inventoryCount >= (int) entryCost.Quantity)
            {
                // ConfirmTournament is passed as the accept callback and null as the second
                // callback.
                TournamentConfirmViewModel.ShowConfirmDialog(dto, ConfirmTournament, null);
            }
            else
            {
                int cost = (int) entryCost.Quantity;
                int shortBy = cost - inventoryCount;

                // Raised before the shortfall screen is shown, carrying the full cost and the
                // missing amount.
                DomainEvents.Raise(new Dice.Client.EventNeedsInventoryEvent
                {
                    Context = "Tournament",
                    CostKey = entryCost.Key,
                    CostQuantity = cost,
                    CostShortBy = shortBy
                });

                Dice.Client.InsufficientInventoryViewModel.Show(shortBy, entryCost.Key,
                    Dice.Client.Modules.Localization.LocalizationManager.GetString("InsufficientTournamentInventoryAction",
                        "enter this tournament",
                        "Shown as the action text when the user doesn't have enough inventory to enter a tournament"),
                    "BonusRollStore");
            }
        }
        else
        {
            DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent()
                {
                    Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("ProblemEnteringTournamentTitle", "Sorry!",
                        "Shown as the title of a popup message when there is a problem entering the tournament (Should not exist)"),
                    Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("ProblemEnteringTournamentMessage", "There was a problem entering this tournament",
                        "Shown as the body of a popup message when there is a problem entering the tournament (Should not exist)")
                });
        }
    }

    /// <summary>
    /// The flag must be set before the manager call, so that the free branch of CanEnterTournament
    /// lets the next entry through without asking again.
    /// </summary>
    void ConfirmTournament()
    {
        CommonServiceFactory.GetService<TournamentManager>().TournamentIsConfirmed = true;
        CommonServiceFactory.GetService<TournamentManager>().EnterTournament(Dto.TournamentMetadata.Id, StartContext.EnterTournament);
    }

    /// <summary>
    /// Returns without a request when there is no DTO. Without an entry cost, the request goes out
    /// with a null commodity key and a quantity of 0.
    /// </summary>
    private void StartTournamentGame(StartContext startContext, bool incentivizedVideoOverrideCost)
    {
        ClientTournamentDto dto = Dto;
        if (dto == null)
            return;

        var entryCost = Dto.GetMyEntryCost();
        var entryCostInt = 0;
        string entryCommodityKey = null;
        if (entryCost != null)
        {
            entryCostInt = (int) entryCost.Quantity;
            entryCommodityKey = entryCost.Key;
        }

		// The delegate runs when the server answers. Nothing is sent until the request is queued
		// at the end of this method.
		NetworkRequest startGame = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().CreateTournamentGame(
			_tournamentId, entryCommodityKey, entryCostInt, incentivizedVideoOverrideCost, startContext, Dice.Client.AppConfig.PreferBots, false, delegate(Response<GameGetResponse> response)
			{
                // Any of a null response, an error or missing data only shows an alert. Inventory,
                // tournaments and the gameboard stay untouched.
                if (response == null || response.Error != null || response.Data == null)
                {
                    DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
                        {
                            Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("CreateTournamentErrorTitle", "Tournament Creation Error",
                                "Shown as the title of a popup message when there is an error creating a tournament"),
                            Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("CreateTournamentErrorMessage",
                                "There was an error creating this tournament.",
                                "Shown as the body of a popup message when there's an error creating a tournament")
                        });
                }
                else
                {
                    // A free daily tournament counts as "daily" whatever its metadata says. A
                    // metadata type other than the four listed stays "unknown". This block reads
                    // the _dto field at callback time, not the local dto.
                    String tournamentType = "unknown";
                    if (_dto.IsFreeDaily())
                    {
                        tournamentType = "daily";
                    }
                    else if (_dto.TournamentMetadata != null)
                    {
                        if (_dto.TournamentMetadata.Type == TorneVik.Common.TournamentType.DAILY)
                            tournamentType = "daily";
                        else if (_dto.TournamentMetadata.Type == TorneVik.Common.TournamentType.MONTHLY)
                            tournamentType = "monthly";
                        else if (_dto.TournamentMetadata.Type == TorneVik.Common.TournamentType.WEEKLY)
                            tournamentType = "weekly";
                        else if (_dto.TournamentMetadata.Type == TorneVik.Common.TournamentType.PREMIUM)
                            tournamentType = "premium";
                    }

                    // Lower-casing with the invariant culture keeps the StartContext text the same
                    // on every device locale.
                    DomainEvents.Raise(new Dice.Client.TournamentEnteredEvent
                    {
                        CostKey = entryCommodityKey,
                        CostQuantity = entryCostInt,
                        TournamentId = _tournamentId,
                        StartContext = startContext.ToString().ToLower(CultureInfo.InvariantCulture),
                        TournamentType = tournamentType
                    });

                    // Inventory on the device is lowered by the same quantity that was sent with
                    // the request, unless the entry was free or a video paid for it.
                    if (entryCost != null && !incentivizedVideoOverrideCost && !dto.HasFreeEntry())
                    {
                        // For example, an entry cost of 10 is applied as an adjustment of -10.
                        CommonServiceFactory.GetService<InventoryService>().AdjustInventoryLocally(entryCost.Key, -1*(int)entryCost.Quantity);
                    }

                    // Refreshes the tournament list after a successful entry, before the gameboard
                    // opens.
                    CommonServiceFactory.GetService<TournamentManager>().UpdateTournaments(true);

                    // Inside the loader callback, two separate Game instances are built from the
                    // same response: one goes to the view and the other updates the game summary.
                    CommonServiceFactory.GetService<Dice.Client.GameboardsLoader>().GetTournamentGameboardViewModel(delegate (TournamentGameBoardViewModel gameboardView)
                    {
                        gameboardView.Game = new Dice.Client.Modules.Game.Game(response);
                        Dice.Client.Modules.Game.Game game = new Dice.Client.Modules.Game.Game(response);
                        CommonServiceFactory.GetService<Dice.Client.Modules.Game.GamesManager>().UpdateGameSummary(game);
                        gameboardView.Show(false);
                    });
                }
            });

        // Queues the request. Everything above runs later, in the response delegate.
        NetworkService.QueueNetworkRequest(startGame);
    }

    /// <summary>
    /// Any type other than Global goes to the buddies endpoint, keyed by the tournament id; the
    /// global one is keyed by the DTO's LeaderboardId.
    /// </summary>
    private void FetchLeaderboardEntriesWithDto(LeaderboardType type, long start, int pageSize,
        Action<List<LeaderboardUserInfoEntry>> leaderboardListener, Action<List<PlayerEntry>> inviteListener)
    {
        // Only Buddy takes the tournament id; every other type uses LeaderboardId. So a type that
        // is neither Global nor Buddy reaches the buddies endpoint with LeaderboardId.
        string leaderboardId = GetLeaderboardId(_dto, type);

        if (type == LeaderboardType.Global)
        {
            NetworkRequest getLeaderboardEntries = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().GetLeaderboardEntries(leaderboardId, start, pageSize, delegate (Response<LeaderboardUserInfoResponse> response)
            {
                // Errors are dropped silently. An empty result also skips the listener, so a
                // caller gets no signal for either case.
                if (response != null && response.Error == null)
                {
                    List<LeaderboardUserInfoEntry> entries = response.Data.Leaderboard;

                    if (entries.Count > 0)
                    {
                        if (leaderboardListener != null)
                        {
                            leaderboardListener(entries);
                        }
                    }
                }
            });

            NetworkService.QueueNetworkRequest(getLeaderboardEntries);
        }
        else
        {
            NetworkRequest getLeaderboardEntries = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().GetBuddiesLeaderboardEntries(leaderboardId, start, pageSize, delegate (Response<BuddiesLeaderboardUserInfoResponse> response)
            {
                if (response != null && response.Error == null)
                {
                    List<LeaderboardUserInfoEntry> leaderboardEntries = response.Data.Leaderboard;
                    List<PlayerEntry> inviteEntries = response.Data.InviteList;

                    // Either list being non-empty is enough. So when only invites come back, the
                    // leaderboard listener still receives an empty list.
                    if (leaderboardEntries.Count > 0 || inviteEntries.Count > 0)
                    {
                        if (inviteEntries != null)
                        {
                            if (inviteListener != null)
                            {
                                // Sorts the list in place. inviteEntries refers to the same list,
                                // so the listener gets the sorted order.
                                response.Data.InviteList.Sort();
                                inviteListener(inviteEntries);
                            }
                        }

                        if (leaderboardListener != null)
                        {
                            leaderboardListener(leaderboardEntries);
                        }
                    }
                }
            });

            NetworkService.QueueNetworkRequest(getLeaderboardEntries);
        }
    }

    /// <summary>
    /// Fetches the leaderboard entries.
    /// </summary>
    /// <param name="start">Index to pull from.</param>
    /// <param name="leaderboardListener">Should only be called if there are data.</param>
    public void FetchLeaderboardEntries(LeaderboardType type, long start, int pageSize,
        Action<List<LeaderboardUserInfoEntry>> leaderboardListener, Action<List<PlayerEntry>> inviteListener)
    {
        // With a DTO in memory the fetch happens at once. Otherwise UpdateController loads the DTO
        // first and shows an alert if that fails.
        if (_dto != null)
        {
            FetchLeaderboardEntriesWithDto(type, start, pageSize, leaderboardListener, inviteListener);
        }
        else
        {
            UpdateController(
                dto =>
                {
                    FetchLeaderboardEntriesWithDto(type, start, pageSize, leaderboardListener, inviteListener);
                },
                () => DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
                {
                    Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("UpdateTournamentInfoErrorTitle", "Tournament Info Update Error", 
                        "Shown as the title of a popup message when there is an error updating tournament info"),
                    Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("UpdateTournamentInfoErrorMessage", "There was an error updating tournament information.", 
                        "Shown as the body of a popup message when there's an error updating tournament info")
                }));
        }
    }

    /// <summary>
    /// Buddy leaderboards are keyed by the tournament id, all other types by the DTO's
    /// LeaderboardId.
    /// </summary>
    private static string GetLeaderboardId(ClientTournamentDto dto, LeaderboardType type)
    {
        return type == LeaderboardType.Buddy
            ? dto.TournamentMetadata.Id
            : dto.LeaderboardId;
    }

    /// <summary>
    /// Always uses the DTO's LeaderboardId, the current user's id and a count of 5. The listener is
    /// called without a null check, and only when entries come back.
    /// </summary>
    private void FetchNearbyLeaderboardEntriesWithDto(LeaderboardType type, Action<List<LeaderboardUserInfoEntry>> aroundUserListener)
    {
        NetworkRequest getNearbyLeaderboardEntries = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().GetNearbyLeaderboardEntries(_dto.LeaderboardId, CommonServiceFactory.GetService<UserService>().User.Id, 5, delegate(Response<LeaderboardUserInfoResponse> response)
        {
            if (response != null && response.Error == null)
            {
                List<LeaderboardUserInfoEntry> entries = response.Data.Leaderboard;

                if (entries.Count > 0)
                {
                    aroundUserListener(entries);
                }
            }
        });

        NetworkService.QueueNetworkRequest(getNearbyLeaderboardEntries);
    }

    /// <summary>
    /// Fetches the leaderboard entries.
    /// </summary>
    /// <param name="aroundUserListener">Should only be called if there are data.</param>
    public void FetchNearbyLeaderboardEntries(LeaderboardType type, Action<List<LeaderboardUserInfoEntry>> aroundUserListener)
    {
        // Buddy is rejected with an alert and no request is made. Any other type goes on to use
        // the DTO's LeaderboardId.
        if (type != LeaderboardType.Buddy)
        {
            if (_dto != null)
            {
                FetchNearbyLeaderboardEntriesWithDto(type ,aroundUserListener);
            }
            else
            {
                UpdateController(
                    dto =>
                    {
                        FetchNearbyLeaderboardEntriesWithDto(type, aroundUserListener);
                    },
                    () => DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
                    {
                        Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("UpdateTournamentInfoErrorTitle", "Tournament Info Update Error", 
                            "Shown as the title of a popup message when there is an error updating tournament info"),
                        Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("UpdateTournamentInfoErrorMessage", "There was an error updating tournament information.", 
                            "Shown as the body of a popup message when there's an error updating tournament info")
                    }));
            }
        }
        else
        {
            DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
            {    
                Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("LeaderboardTypeMisMatchErrorTitle", "Leaderboard Type Mismatch", 
                    "Shown as the title of a popup message when incorrectly fetching nearby entries with a global type"),
                Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("UpdateTournamentInfoErrorMessage", "An incorrect leaderboardtype was passed.", 
                    "Shown as the title of a popup message when incorrectly fetching nearby entries with a global type")
            });
        }
    }

    /// <summary>
    /// For example, id "abc" gives "TournamentDtoabc.dat" under the persistent data path. Both
    /// constructors and the Dto setter use this name, so the cache is per tournament.
    /// </summary>
    private string CachedDtoFilename(string dtoID)
    {
        return Path.Combine(IOUtility.PersistentDataPath, "TournamentDto" + dtoID + ".dat");
    }

    /// <summary>
    /// A finalized DTO in memory is returned synchronously with no request. Anything else triggers
    /// a server fetch. If successCallback is null, a fetched DTO is neither stored nor reported.
    /// </summary>
    public void UpdateController(Action<ClientTournamentDto> successCallback, Action failureCallBack)
    {
        ClientTournamentDto dto = Dto;

        if ((dto != null && dto.IsFinalized()))
        {
            if (successCallback != null)
                successCallback(dto);
        }
        else
        {
            NetworkRequest getTournament = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().GetTournament(_tournamentId, delegate (Response<TournamentModel> newDto)
            {
                // A null response calls only the failure callback. A response without data also
                // counts as failure, but only when a success callback was given.
                if (newDto == null)
                {
                    if (failureCallBack != null)
                        failureCallBack();
                }
                else if (newDto != null && successCallback != null)
                {
                    if (newDto.Data != null)
                    {
                        ClientTournamentDto clientTournamentDto = new ClientTournamentDto(newDto);
                        // The update time is stamped from the approximate server clock before
                        // assignment, so the cached copy carries it. Assigning through Dto also
                        // writes the cache file.
                        clientTournamentDto.SetLastUpdate(NetworkService.ApproximateServerTime);
                        Dto = clientTournamentDto;
                        successCallback(clientTournamentDto);
                    }
                    else if (failureCallBack != null)
                        failureCallBack();
                }
            });

            NetworkService.QueueNetworkRequest(getTournament);
        }
    }

    /// <summary>
    /// Invite Users by ID
    /// </summary>
    public void Invite(List<int> ids)
    {
        // Only failures are reported, as an alert. A successful send gives no feedback to the
        // caller.
        NetworkRequest sendInvites = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>().SendTournamentInvite(ids, _tournamentId,
        delegate(Response response)
        {
            if (response.Error != null)
            {
                DomainEvents.Raise(new Dice.Client.Modules.UI.AlertEvent
                    {
                        Title = Dice.Client.Modules.Localization.LocalizationManager.GetString("TournamentInviteErrorTitle", "Tournament Invite Error",
                            "Shown as the title of a popup message when sending tournament invites fail"),
                        Message = Dice.Client.Modules.Localization.LocalizationManager.GetString("TournamentInviteErrorMessage", "Sending tournament invites failed.",
                            "Shown as the message of a popup when sending tournament invites fail")
                    });
            }
        });

        NetworkService.QueueNetworkRequest(sendInvites);
    }
}
