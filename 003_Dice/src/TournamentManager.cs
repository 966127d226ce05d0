/*
 * A registered singleton that keeps a controller for each tournament id and loads active
 * tournaments, seasons and history from the network. It also pushes the tournament views. Start
 * waits for services and authentication, then forces the first update, fetches history and
 * subscribes to invite pushes and deep links. UpdateTournaments refreshes the controller map and
 * the active list and sets the ready flag when its response arrives. Most view-entry methods do
 * nothing until that flag is set. GetController creates a controller on demand, so any lookup by
 * id can add an entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Common.TournamentSeasons;

[RegisteredSingleton]
public class TournamentManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Minutes. This is compared with TimeSpan.TotalMinutes when a non-forced update is throttled.
    /// </summary>
    private const long UpdateTimer = 30;
    /// <summary>
    /// Keyed by tournament id. GetController and update responses add entries, and nothing here
    /// removes them.
    /// </summary>
    private readonly Dictionary<string, Tournament> _controllers = new Dictionary<string, Tournament>();
    /// <summary>
    /// Keyed by season key. The whole map is cleared and refilled on each successful season fetch.
    /// </summary>
    private readonly Dictionary<string, TournamentSeasonDto> _seasons= new Dictionary<string, TournamentSeasonDto>();
    private Tournament _controller;
    private bool _isUpdating;
    /// <summary>
    /// Approximate server time at which the last update request was started, not when it finished.
    /// </summary>
    private DateTime _lastUpdated;
    /// <summary>
    /// Set to false when a request starts and back to true when its response arrives, whether or
    /// not that response succeeded.
    /// </summary>
    private bool _tournamentsReady;
    private List<TournamentHistoryModel> _tournamentHistory;
    private List<ClientTournamentDto> _activeTournaments;
    private bool _seasonsEnabled;
    private TournamentSeasonDto _activeSeason;
    private bool _finishedRetrievingSeasons;

    public bool TournamentIsConfirmed { get; set; } 

    private IEnumerator Start()
    {
        // Registers itself before the wait, so the factory can already find this manager while
        // Start is still waiting.
        CommonServiceFactory.Register(this);

        var authManager = CommonServiceFactory.GetService<AuthenticationManager>();
        // WaitWhile checks every frame until both the service initialization and the ready-to-play
        // check hold.
        yield return new WaitWhile(() => !AppConfig.IsTorneVikServicesInitialized || !authManager.IsReadyToPlay);
        // Seasons are enabled only after this wait, so any FetchSeasons call made earlier returns
        // without a request.
        _seasonsEnabled = true;
        UpdateTournaments(true);
        GetTournamentHistory();

        DomainEvents.RegisterDomainEventHandler<PushMessageReceivedEvent>(evt =>
            {
                // A tournament invite forces a refresh. The coroutine then waits for the refresh
                // before it opens the invited tournament.
                if (evt.Message.Type == PushMessageType.TournamentInvite && evt.Message.Params != null)
                {
                    UpdateTournaments(true);
                    object tourId = null;
                    // The values in Params are untyped objects, so the id is turned into a string
                    // with ToString inside the coroutine.
                    if (evt.Message.Params.TryGetValue("TournamentId", out tourId))
                    {
                        StartCoroutine( HandleTournamentInvitePushNotification(tourId));
                    }
                }
            });

        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
            {
                // Only matches host "game" and path "/tournament/enter", with the path compared
                // case-insensitively. A tournamentid parameter wins over tournamenttype.
                if (evt.Uri.Host == "game" &&
                    evt.Uri.AbsolutePath.Equals("/tournament/enter", StringComparison.InvariantCultureIgnoreCase))
                {
                    var tournamentType = "";
                    string tournamentId;
                    if (evt.QueryParameters.TryGetValue("tournamentid", out tournamentId))
                    {
                        var tournamentsManager = CommonServiceFactory.GetService<TournamentManager>();

                        tournamentsManager.EnterTournamentDetails(tournamentId);
                    }
                    else if (evt.QueryParameters.TryGetValue("tournamenttype", out tournamentType))
                    {
                        // Compares the query text with the integer value of FreeDaily written as a
                        // string.
                        if (tournamentType == ((int)TournamentType.FreeDaily).ToString())
                        {
                            // GetFreeDaily searches only the active list. Before the first
                            // successful update it returns null and nothing is entered.
                            var tournamentDto = GetFreeDaily();
                            if (tournamentDto != null)
                                EnterTournament(tournamentDto.TournamentMetadata.Id, StartContext.DailyTournamentDeepLink);
                        }
                    }
                }
            });


        yield return null;
    }


    private IEnumerator HandleTournamentInvitePushNotification(object tournamentId)
    {
        // TournamentsReady turns true after any completed update response, including a failed one.
        yield return new WaitWhile(() => !TournamentsReady);
        EnterTournamentDetails(tournamentId.ToString());
    }

    public ClientTournamentDto GetDto(string tournamentId, Action<ClientTournamentDto> callback = null)
    {
        // Creates the controller if it is missing. A non-null callback is invoked right away with
        // the current Dto, which may be null.
        return GetController(tournamentId, callback).Dto;
    }

    /// <summary>
    /// A null Dto returns false. Otherwise the tournament must be of type FreeDaily, be enterable
    /// and have no entry cost.
    /// </summary>
    public static bool IsFreeDaily(Tournament tournament)
    {
        var dto = tournament.Dto;
        return dto != null
               && dto.TournamentMetadata.Type == TournamentType.FreeDaily
               && dto.IsEnterable
               && dto.TournamentMetadata.EntryCost == null;
    }

    public void EnterTournament(string tournamentId, StartContext startContext)
    {
        GetController(tournamentId).EnterTournament(startContext, false);
    }

    public void EnterTournamentWithIncentivizedVideoOverride(string tournamentId, StartContext startContext)
    {
        // Same as EnterTournament except that true is passed as the second argument.
        GetController(tournamentId).EnterTournament(startContext, true);
    }

    public void UpdateTournaments(bool force)
    {
        // A non-forced call is skipped when the last request started at most 30 minutes ago, or
        // while one is in flight. For example, after 20 minutes it returns, and after 31 it
        // proceeds. Forced calls, and calls made while ActiveTournaments is still null, always
        // proceed, even during an update.
        if (ActiveTournaments != null && !force)
        {
            var diff = NetworkService.ApproximateServerTime - _lastUpdated;
            if (diff.TotalMinutes <= UpdateTimer || _isUpdating)
            {
                return;
            }
        }

        // Readiness is cleared at the start of the request, so the view-entry methods do nothing
        // until the response arrives.
        _tournamentsReady = false;
        _lastUpdated = NetworkService.ApproximateServerTime;
        _isUpdating = true;


        // Asks for one free daily tournament and five freemium daily ones.
        var request = new List<TournamentRequestHolder>()
        {
            new TournamentRequestHolder(TournamentType.FreeDaily, TournamentSubType.Free, 1),
            new TournamentRequestHolder(TournamentType.FreemiumDaily, TournamentSubType.Free, 5) //show 5 freemium daily tournaments
        };

        var service = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>();
        var callback = service.GetTournaments(request, response =>
        {
            // Only a successful, non-empty response changes controllers and the active list.
            // Errors and empty lists leave both as they were but still mark the manager ready.
            if (response.Error == null && response.Data != null && !response.Data.ActiveTournaments.IsNullOrEmpty())
            {
                foreach (var x in response.Data.ActiveTournaments)
                {
                    var clientDto = new ClientTournamentDto(x)
                    {
                        LastUpdated = NetworkService.ApproximateServerTime,
                    };


                    Tournament tournament;
                    // An existing controller gets its Dto replaced in place, so callers holding
                    // that controller see the new data.
                    _controllers.TryGetValue(clientDto.TournamentMetadata.Id, out tournament);

                    if (tournament != null)
                    {
                        var c = GetController(clientDto.TournamentMetadata.Id);
                        c.Dto = clientDto;
                    }
                    else
                    {
                        _controllers.Add(clientDto.TournamentMetadata.Id, new Tournament(clientDto));
                    }
                }

                if (response.Data.ActiveTournaments == null)
                {
                    if (_activeTournaments != null)
                        _activeTournaments.Clear();
                }
                else
                {
                    // The active list is rebuilt from new ClientTournamentDto instances, separate
                    // from the objects stored in the controllers.
                    _activeTournaments =
                        new List<ClientTournamentDto>(response.Data.ActiveTournaments.Count);

                    foreach (var model in response.Data.ActiveTournaments)
                    {
                        _activeTournaments.Add(new ClientTournamentDto(model));
                    }
                }

                RaisePropertyChanged("Tournaments");
            }

            // Reset on every outcome, so a failed request does not block later updates or leave
            // waiters stuck.
            _isUpdating = false;
            _tournamentsReady = true;
        });

        // Fetch AvailableSeasons
        FetchSeasons();

        // FetchSeasons has already queued the season request, so it is queued before this
        // tournament request.
        NetworkService.QueueNetworkRequest(callback);
    }

    private void FetchSeasons()
    {
        // Returns early until Start has set _seasonsEnabled.
        if (!SeasonsEnabled)
            return;
        var service = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>();
        var request = service.GetTournamentSeasons(response =>
            {
                if (response.Error == null)
                {
                    // The cached seasons and active season are cleared only on success. On error
                    // the earlier values stay.
                    _seasons.Clear();
                    _activeSeason = null;
                    if (response.Data.ActiveSeasons != null)
                    {
                        foreach (
                            var availableSeasonsResponse in
                                response.Data.ActiveSeasons)
                        {
                            // Add to dictionary
                            _seasons.Set(availableSeasonsResponse.Season.SeasonKey, availableSeasonsResponse);
                    
                            // Start coroutine to download currency
                            StartCoroutine(CommonServiceFactory.GetService<Dice.Client.Modules.Economy.CommodityAssetManager>()
                                .GetCommunityEventCurrency(availableSeasonsResponse.Season.TrackedCommodityKey,
                                    textures =>
                                    {
                                        // Empty texture results are ignored. Otherwise the last
                                        // texture becomes the sprite for the season's tracked
                                        // commodity key.
                                        if(textures == null || textures.Length <= 0)
                                            return;
                                        CommonServiceFactory.GetService<CommoditySpritesheetBuilder>().AddSprite(textures[textures.Length-1], availableSeasonsResponse.Season.TrackedCommodityKey);
                                    }));
                            // A season is active only if it started strictly before now and ends
                            // strictly after now. If several match, the last one in the response
                            // wins.
                            if (availableSeasonsResponse.Season.StartDate < NetworkService.ApproximateServerTime
                                && availableSeasonsResponse.Season.EndDate > NetworkService.ApproximateServerTime)
                            {
                                _activeSeason = availableSeasonsResponse;
                            }
                        }
                        // Set only when the response holds a season list. Once true, it is never
                        // cleared here.
                        _finishedRetrievingSeasons = true;
                    }
                    // Raised on every successful response, even one that lists no seasons.
                    RaisePropertyChanged("Seasons");
                }
                else
                {
                    Debug.LogWarning(response.Error.Message);
                }
            }
            );
        NetworkService.QueueNetworkRequest(request);
    }

    public TournamentSeasonDto GetSeasonDto(string seasonKey)
    {
        TournamentSeasonDto seasonDto;
        // Returns null for an unknown key.
        _seasons.TryGetValue(seasonKey, out seasonDto);
        return seasonDto;
    }

    /// <summary>
    /// An unknown id creates a Tournament built from the id and the callback, and stores it. A
    /// non-null callback is then also called with the controller's current Dto.
    /// </summary>
    private Tournament GetController(string tournamentId, Action<ClientTournamentDto> callback = null)
    {
        Tournament controller;
        _controllers.TryGetValue(tournamentId, out controller);
        if ( controller == null)
        {
            controller = new Tournament(tournamentId, callback);
            _controllers.Add(tournamentId, controller);
        }

        if (callback != null)
        {
            callback(controller.Dto);
        }

        return controller;
    }

    public void FetchLeaderboardEntries(string id, LeaderboardType leaderboardType, long i, int fetch_size, Action<List<LeaderboardUserInfoEntry>> leaderboardListener, Action<List<PlayerEntry>> inviteListener)
    {
        GetController(id).FetchLeaderboardEntries(leaderboardType,  i, fetch_size, leaderboardListener, inviteListener);
    }

    public void FetchNearbyLeaderboardEntries(string id, LeaderboardType leaderboardType, Action<List<LeaderboardUserInfoEntry>> aroundUserListener)
    {
        GetController(id).FetchNearbyLeaderboardEntries(leaderboardType, aroundUserListener);
    }

    public void FetchTournament(string tournamentId)
    {
        // Passes null as the first argument. The second argument raises a localized error alert.
        GetController(tournamentId).UpdateController(null, () =>
        {
            DomainEvents.Raise(new AlertEvent
            {
                Title = LocalizationManager.GetString("TournamentFetchErrorTitle", "Tournament Loading Error", "Shown as the title of a popup message when fetching a tournament fails"),
                Message = LocalizationManager.GetString("TournamentFetchErrorMessage", "Error loading tournament.", "Shown as the message of a popup when fetching a tournament fails")
            });
        });
    }


    public ClientTournamentDto GetCurrentTournament(TournamentType type)
    {
        // Returns the first enterable tournament of that type in the dictionary's enumeration
        // order, or null.
        foreach(var controller in _controllers)
        {
            var dto = controller.Value.Dto;
            if (dto != null && type == dto.TournamentMetadata.Type && dto.IsEnterable )
            {
                return dto;
            }
        }

        return null;
    }

    public ClientTournamentDto GetNextEnterableTournament(TournamentType type )
    {
        var ttypes = GetTournamentsOfType(type);
        // Sorts by start time and returns the earliest one that starts strictly after now. For
        // example, with starts one hour ago, in two hours and in five hours, it returns the
        // two-hour one.
        ttypes.Sort((x, y) => x.TournamentMetadata.Start.CompareTo(y.TournamentMetadata.Start));
        var t = NetworkService.ApproximateServerTime;
        foreach (var dto in ttypes)
        {
            if (dto.TournamentMetadata.Start > t)
            {
                return dto;
            }
        }


        return null;
    }

    private List<ClientTournamentDto> GetTournamentsOfType(TournamentType type)
    {
        var returnList = new List<ClientTournamentDto>();
        foreach (var controller in _controllers)
        {
            var dto = controller.Value.Dto;
            if (dto != null && type == dto.TournamentMetadata.Type)
            {
                returnList.Add(dto);
            }
        }
        return returnList;
    }

    public void GetTournamentHistory()
    {
        var service = CommonServiceFactory.GetService<Dice.Client.Modules.Networking.DiceNetworkRequestFactory>();
        var callback = service.GetTournamentHistory(response =>
        {
            // History is replaced only on success with a non-null list. An error raises an alert,
            // and "History" change is raised in every case.
            if (response.Error == null && response.Data.TournamentHistory != null)
            {
                _tournamentHistory = new List<TournamentHistoryModel>(response.Data.TournamentHistory);
            }

            if (response.Error != null)
            {
                DomainEvents.Raise(new AlertEvent
                {
                    Title = LocalizationManager.GetString("TournamentHistoryFetchErrorTitle", "Tournament History Fetch Error", "Shown as the title of a popup message when fetching tournament history fails"),
                    Message = LocalizationManager.GetString("TournamentHistoryFetchErrorMessage", "There was an error fetching tournament history.", "Shown as the message of a popup when fetching tournament history fails")
                });
            }

            RaisePropertyChanged("History");
        });
        NetworkService.QueueNetworkRequest(callback);
    }

    public void Invite(string tournamentId, List<int> ids)
    {
            GetController(tournamentId).Invite(ids);
    }

    public ClientTournamentDto GetFreeDaily()
    {
        // The null-or-empty check keeps this from enumerating before the first successful update.
        if (!ActiveTournaments.IsNullOrEmpty())
        {
            foreach (var x in ActiveTournaments)
            {
                // Uses the IsFreeDaily method of the DTO, not the static check on Tournament
                // above.
                if (x.IsFreeDaily())
                    return x;
            }
        }
        return null;
    }

    public bool TournamentsReady {  get { return _tournamentsReady; } }

    public List<TournamentHistoryModel> TournamentHistory { get { return _tournamentHistory; } }

    public List<ClientTournamentDto> ActiveTournaments { get { return _activeTournaments;} }

    public bool isUpdating {  get { return _isUpdating; } }

    public bool SeasonsEnabled { get { return _seasonsEnabled; } }

    public TournamentSeasonDto ActiveSeason { get { return _activeSeason; } }

    /// <summary>
    /// Null when there is no active season or that season has no Season data.
    /// </summary>
    public string ActiveSeasonCommodity {
        get
        {
            if (_activeSeason != null && _activeSeason.Season != null)
                return _activeSeason.Season.TrackedCommodityKey;
            return null;
        }
    }

    public bool FinishedRetrievingSeasons { get { return _finishedRetrievingSeasons; } }

    /// <summary>
    /// Set by the entry methods and exposed read-only through CurrentTournament.
    /// </summary>
    private ClientTournamentDto _cTournament { get; set; }
    public ClientTournamentDto CurrentTournament { get { return _cTournament; } }

    private ClientTournamentDto _cHistory { get; set; }

    public ClientTournamentDto CurrentHistory { get { return _cHistory; } set { _cHistory = value; } }

    private Dice.Client.Modules.Game.Game _cGame { get; set; }

    public bool HasOpenedSeasonLeaderboardMenu { get; set; }
    public bool HasOpenedRankedPlayLeaderboardMenu { get; set; }

    public Dice.Client.Modules.Game.Game CurrentGame { get { return _cGame; } set { _cGame = value; } }

    public void EnterLeaderboards(ClientTournamentDto currentDto)
    {
        // When the manager is not ready, nothing happens and the caller is not told.
        if (TournamentsReady)
        {
            _cTournament = currentDto;
            CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().TournamentLeaderboardView, false, true);
        }
    }

    /// <summary>
    /// Returns true only if the view was pushed. An unknown id still adds a controller entry
    /// through GetController, even when false is returned.
    /// </summary>
    public bool EnterTournamentDetails(string tournamentId)
    {
        bool returnValue = false;
        if (TournamentsReady)
        {
            var tournament = GetController(tournamentId);
            if (tournament != null && tournament.Dto != null)
            {
                _cTournament = tournament.Dto;
                CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().TournamentView, false, true);
                returnValue = true;
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Unlike the overload that takes an id, this one does not check the DTO for null before
    /// pushing the view.
    /// </summary>
    public void EnterTournamentDetails(ClientTournamentDto tournament)
    {
        if (TournamentsReady)
        {
            _cTournament = tournament;
            CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().TournamentView, false, true);
        }
    }

    /// <summary>
    /// Swaps the top view for the standings view, while EnterTournamentStandings pushes it on top.
    /// </summary>
    public void SwapToTournamentStandings(ClientTournamentDto history, Dice.Client.Modules.Game.Game game)
    {
        if (TournamentsReady)
        {
            _cGame = game;
            _cHistory = history;
            CommonServiceFactory.GetService<RootViewStack>().Swap(CommonServiceFactory.GetService<Views>().StandingsView, false, true);
        }
    }

    public void EnterTournamentStandings(ClientTournamentDto history, Dice.Client.Modules.Game.Game game)
    {
        if (TournamentsReady)
        {
            _cGame = game;
            _cHistory = history;
            CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().StandingsView, false, true);
        }
    }

    [Opencoding.CommandHandlerSystem.CommandHandler(Name = "logtournaments", Description = "Log basic info about all available tournaments")]
    public void LogTournaments()
    {
        foreach (var controller in _controllers)
        {
            // Logs "Unknown" when the Dto or its metadata is null.
            var name = controller.Value.Dto == null || controller.Value.Dto.TournamentMetadata == null? "Unknown" : controller.Value.Dto.TournamentMetadata.Name;
            Debug.Log("Tournament id " + controller.Key + " = " + name);
        }
    }

    public int GetTournamentCostQuantity(ClientTournamentDto dto)
    {
        // Returns 0 when there is no entry cost or a free entry applies. Otherwise it returns this
        // player's cost quantity cast to int.
        if (dto.TournamentMetadata.EntryCost == null || dto.HasFreeEntry())
        {
            return 0;
        }
        else 
        {
            return (int) dto.GetMyEntryCost().Quantity;
        }
    }
}
/// <summary>
/// One request entry: a tournament type, a subtype and how many such tournaments to fetch, for
/// example FreemiumDaily, Free, 5.
/// </summary>
public class TournamentRequestHolder
{
    public TournamentRequestHolder( TournamentType type, TournamentSubType subtype, int count )
    {
        Type = type;
        Subtype = subtype;
        Count = count;
    }

    public TournamentType Type { get; set; }
    public TournamentSubType Subtype { get; set; }
    public int Count { get; set; }
}
