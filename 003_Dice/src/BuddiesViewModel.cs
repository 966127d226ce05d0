/*
 * Drives a buddies screen: it fetches the player's buddies from the server, can start a Facebook
 * friends update, and exposes a search-filtered, ordered list plus flags that the bound view reads
 * after each raised property change. OnLoaded registers domain-event and onboarding handlers and
 * then calls Setup, which labels the child filter buttons, subscribes to Facebook changes and
 * forces a first fetch; OnEnable also asks for a refresh that the interval check can skip.
 * RefreshBuddiesList is gated by _lastUpdated and _buddiesRefreshInProgress, so while a request is
 * outstanding further calls do nothing, and non-forced calls within 300 seconds of the last
 * response are skipped. BuddiesList recomputes filtering and ordering from _buddiesList on every
 * read, and onboarding can replace that list with converted bot suggestions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.UI;
using RentaFen;
using TorneVik.Common;
using TorneVik.Client.Services;
using TorneVik.Dice.Common;
using TorneVik.Common.Presence;
using Dice.Client.Modules.Localization;

public class BuddiesViewModel : ViewModel
{
    /// <summary>
    /// Measured in seconds; RefreshBuddiesList compares it with TotalSeconds elapsed since
    /// _lastUpdated.
    /// </summary>
    const int RefreshInterval = 300;

    enum FilterType
    {
        Search = 1,
        FbFriends = 2,
        Sort = 3
    }

    /// <summary>
    /// Source list that BuddiesList filters. Each server response clears and refills it, and
    /// OnboardingExperience replaces it outright.
    /// </summary>
    List<BuddyListItem> _buddiesList = new List<BuddyListItem>();
    bool _filtersEnabled = true;
    /// <summary>
    /// Starts at DateTime's default value, so the first non-forced refresh always passes the
    /// 300-second check.
    /// </summary>
    DateTime _lastUpdated = new DateTime();
    SuggestedUsersManager _suggestedUsersManager;
    String _searchTerm = string.Empty;
    bool _isTooltipVisible = false;
    FacebookManager _facebookManager;
    OnboardingManager _onboardingManager;
    bool _facebookOnly = false;

    /// <summary>
    /// When set, the instance registers as Views.RematchBuddies and only refreshes on enable while
    /// it is the current entry of RootViewStack.
    /// </summary>
    [SerializeField]
    bool _isIsolated;

    [SerializeField]
    OnboardingDialogViewModel _onboardingBuddiesListView;

    public string InvokedFrom
    {
        get;
        set;
    }
    
    /// <summary>
    /// Handler registration happens before Setup, so disconnection and delete events are handled
    /// from the first fetch on.
    /// </summary>
    private void OnLoaded()
    {
        DomainEvents.RegisterDomainEventHandler<FacebookDisconnectedEvent>(_ => HandleFacebookDisconnection());
        DomainEvents.RegisterDomainEventHandler<BuddyDeleteRequested>(evt => RemoveBuddy(evt.BuddyInfo));

        CommonServiceFactory.Register(this);

        if (_isIsolated)
        {
            CommonServiceFactory.GetService<Views>().RematchBuddies = this;
        }

        // first, if this view model is being displayed, the onboarding list view should not be
        if (_onboardingBuddiesListView != null)
        {
            _onboardingBuddiesListView.Deactivate();
        }

        _onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();

        if (_onboardingManager != null)
        {
            // The onboarding subscription is made before Setup triggers the first fetch, whose
            // callback can start the onboarding flow.
            _onboardingManager.OnPropertyChanged += HandleOnboardingManagerChanged;
        }
        Setup();
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // don't refresh the list from the server if we are not current in our non-singleton mode
        if (!_isIsolated || CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            RefreshBuddiesList(false);
        }
    }

    public bool FacebookOnly
    {
        get
        {
            return _facebookOnly;
        }

        set
        {
            _facebookOnly = value;
            if (!_facebookOnly)
            {
                // When the filter is switched off, BuddiesList is raised twice: first as an empty
                // sequence and then as the recomputed list.
                RaisePropertyChanged("BuddiesList", Enumerable.Empty<object>());
            }
            RaisePropertyChanged("FacebookOnly", FacebookOnly);
            RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);
            RaisePropertyChanged("BuddiesList", BuddiesList);
        }
    }

    private void OnboardingExperience()
    {
        _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.BuddiesGameInstruction);

        // Only bot suggestions are kept. Without a Facebook connection the list is cut to at most
        // three; for example, 5 bots give 3 items, while 2 bots stay 2.
        _buddiesList = this.ConvertSuggestedUserListToBuddyListItemList(_suggestedUsersManager.SuggestedUsers.Where(x => x.Type == SuggestedUserType.Bot).ToList());
        if (!IsFacebookConnected && !_buddiesList.IsNullOrEmpty())
        {
            _buddiesList = _buddiesList.GetRange(0, Math.Min(3, _buddiesList.Count));    
        }
        
        
        // This raise comes after the server list was already raised, so the view ends up showing
        // the bot list instead.
        RaisePropertyChanged("BuddiesList", BuddiesList);
        RaisePropertyChanged("FilterControlsEnabled", FilterControlsEnabled);
    }
    
    private void HandleOnboardingManagerChanged(string propertyName)
    {
        // Both branches act only when an onboarding dialog is assigned; other property names are
        // ignored.
        if (propertyName == OnboardingManager.OnboardingStartNextStep && _onboardingBuddiesListView != null)
        {
            if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.BuddiesGameInstruction)
            {
                _onboardingBuddiesListView.DisplayNextOnboardingPopup();
                _onboardingBuddiesListView.EnableDialogPopup(true);
            }
            else if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.BuddiesGamePlayTurn)
            {
                _onboardingBuddiesListView.Deactivate();
                _onboardingManager.MakeInactiveIndicatorShowable(false, OnboardingManager.OnboardingStep.BuddiesGamePlayTurn);
                // The indicator is made unshowable first, and the coroutine's callback makes it
                // showable again and notifies the view.
                MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(() =>
                    {
                        _onboardingManager.MakeInactiveIndicatorShowable(true,
                            OnboardingManager.OnboardingStep.BuddiesGamePlayTurn);
                        RaisePropertyChanged("ShowMainInactiveIndicator", ShowMainInactiveIndicator);
                    }));
            }
            else
            {
                _onboardingBuddiesListView.Deactivate();
                RaisePropertyChanged("ShowMainInactiveIndicator", ShowMainInactiveIndicator);
            }
        }

        else if (propertyName == OnboardingManager.OnboardingCompleted && _onboardingBuddiesListView != null)
        {
            _onboardingBuddiesListView.Deactivate();
            RaisePropertyChanged("ShowMainInactiveIndicator", ShowMainInactiveIndicator);
            RaisePropertyChanged("FilterControlsEnabled", FilterControlsEnabled);
            RaisePropertyChanged("BuddiesList", Enumerable.Empty<object>());
            _lastUpdated = DateTime.Now;
            // Setting the timestamp 301 seconds back makes the elapsed time exceed
            // RefreshInterval. For example, now 12:00:00 becomes 11:54:59, so the non-forced
            // refresh below goes to the server.
            _lastUpdated = _lastUpdated.AddSeconds(-301);
            RefreshBuddiesList();
        }
    }

    private void Setup()
    {
        // Filter buttons are labelled before any Facebook state is read, and they are labelled
        // again after each Facebook change.
        UpdateFilter();
        
        _suggestedUsersManager = CommonServiceFactory.GetService<SuggestedUsersManager>();

        _facebookManager = CommonServiceFactory.GetService<FacebookManager>();
        _facebookManager.OnPropertyChanged += property =>
        {
            // don't refresh the buddy list for major facebook changes (token, name, login status)
            if (property == "Friends" || property == "InvitableFriends")
            {
                RaisePropertyChanged("BuddiesList", BuddiesList);
                this.RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);
                this.RaisePropertyChanged("IsFacebookConnected", IsFacebookConnected);
                UpdateFilter();
            }
        };

        DomainEvents.RegisterDomainEventHandler<FacebookConnectedEvent>(_ =>
        {
            RefreshBuddiesList(true);
            this.RaisePropertyChanged("IsFacebookConnected", IsFacebookConnected);
            UpdateFilter();
        });

        // This is a forced fetch. If OnEnable's refresh arrives while it is in flight, the
        // in-progress flag discards that call.
        RefreshBuddiesList(true);
    }

    private void UpdateFilter()
    {
        // Buttons are matched by GameObject name, and _filters is rebuilt on every call. Buttons
        // with other names keep their current title and FilterName.
        var viewFilters = this.GetComponentsInChildren<FilterButtonViewModel>();
        _filters = new List<FilterButtonViewModel>(viewFilters);
        foreach(FilterButtonViewModel filter in _filters)
        {
            if (filter.name == "SearchFilter")
            {
                filter.ButtonTitle = LocalizationManager.GetString("FilterButtonSearch", "Search", "This is the name of search button in the buddies filter");
                filter.FilterName = "SearchFilter";
            }

            else if (filter.name == "FbFriendsFilter")
            {
                filter.ButtonTitle = LocalizationManager.GetString("FilterButtonFBFriends", "Friends only", "This is the name of FB Friends button in the buddies filter");
                filter.FilterName = "FbFriendsFilter";
            }
            else if (filter.name == "SortFilter")
            {
                filter.ButtonTitle = LocalizationManager.GetString("FilterButtonSort", "Sort", "This is the name of sort button in the buddies filter");
                filter.FilterName = "SortFilter";
            }
        }
    }


    /// <summary>
    /// Search selection disables the filter controls, and the friends button sets FacebookOnly.
    /// Sort changes nothing. Every call, Sort included, raises one analytics event; for Sort both
    /// CardType and ActionButton are empty.
    /// </summary>
    void FilterBuddyList(FilterButtonViewModel filterView)
    {
        string cardType = string.Empty;
        string actionButton = string.Empty;

        if (filterView.FilterName == "SearchFilter")
        {
            this.FilterControlsEnabled = !filterView.ButtonSelected;
            cardType = "search";
        }
        else if (filterView.FilterName == "FbFriendsFilter")
        {
            FacebookOnly = filterView.ButtonSelected;
            cardType = "fb_friendlist";
            actionButton = FacebookOnly ? "on" : "off";
        }
        else if (filterView.FilterName == "SortFilter")
        {
        }

        DomainEvents.Raise(new UXV5AnalyticsEvent 
        { 
            ScreenType = "buddy_list", 
            ModuleName = "toolbar", 
            CardType = cardType, 
            ActionButton = actionButton, 
            ActionType = "click" 
        });
    }

    public void NavigateBack()
    {
        CommonServiceFactory.GetService<RootViewStack>().Pop(null);
    }

    private void ToggleTooltip()
    {
        _isTooltipVisible = !_isTooltipVisible;
        RaisePropertyChanged("IsTooltipVisible", IsTooltipVisible);
    }

    /// <summary>
    /// The call is ignored unless the user is logged in. A forced call skips only the interval
    /// check; the in-progress flag still applies.
    /// </summary>
    public void RefreshBuddiesList(bool force = false)
    {
        //If buddies are not cached lets attempt to load them
        if (Singleton<UserService>.Instance.IsLoggedIn)
        {
            // fetch the buddy list only when we don't have a response or the list is outdated
            if (force || (DateTime.Now - _lastUpdated).TotalSeconds > RefreshInterval)
            {
                if (!_buddiesRefreshInProgress)
                {
                    _buddiesRefreshInProgress = true;

                    var networkRequest = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetBuddies(buddiesResponse =>
                    {
                        // The timestamp is set on any response, errors included, so a failed fetch
                        // also delays the next non-forced refresh by 300 seconds.
                        _lastUpdated = DateTime.Now;

                        // fetch the facebook list after the buddy list has been returned and if the user is logged in w/ facebook. otherwise the list will be empty
                        if (_facebookManager != null && _facebookManager.IsConnected)
                        {
                            // The friends update is started but not awaited. The buddy list below
                            // is raised before it completes, and only an error is handled in this
                            // callback.
                            _facebookManager.UpdateFriends(facebookResponse =>
                            {
                                if (facebookResponse.Error != null)
                                {
                                    Debug.LogError("Error fetching friends from API: " + facebookResponse.Error);

                                    DomainEvents.Raise(new AlertEvent
                                    {
                                        Title = LocalizationManager.GetString("FetchFriendsErrorTitle",
                                            "Sorry!",
                                            "Shown when a request to get friends has failed"),
                                        Message = LocalizationManager.GetString("FetchFriendsErrorMessage",
                                            "We could not find any facebook friends. Please try again in a moment.",
                                            "Shown when a request to get buddes to rematch has failed")
                                    });
                                }
                            });
                        }

                        // The list is cleared before the error check, so a failed response leaves
                        // it empty.
                        _buddiesList.Clear();

                        if (buddiesResponse.Error != null)
                        {
                            Debug.LogError("Error fetching rivals from API: " + buddiesResponse.Error);

                            DomainEvents.Raise(new AlertEvent
                            {
                                Title = LocalizationManager.GetString("FetchRivalsErrorTitle",
                                    "Sorry!",
                                    "Shown when a request to get buddes to rematch has failed"),
                                Message = LocalizationManager.GetString("FetchRivalsErrorMessage",
                                    "We could not find any buddies to rematch at this time. Please try again in a moment.",
                                    "Shown when a request to get buddes to rematch has failed")
                            });
                        }
                        else if (buddiesResponse.Data != null)
                        {
                            _buddiesList.AddRange(buddiesResponse.Data.Items.NullSafeEnumerable());
                        }

                        RaisePropertyChanged("BuddiesList", BuddiesList);

                        // Onboarding may override the server result right after it is published.
                        if (_onboardingManager != null && _onboardingManager.ShouldFaceBookBuddiesBePrioritized)
                        {
                            OnboardingExperience();
                        }
                        
                        // The flag is reset only at the end of the response callback. Until then,
                        // every refresh request is dropped.
                        _buddiesRefreshInProgress = false;
                    });

                    NetworkService.QueueNetworkRequest(networkRequest);
                }
            }
        }
    }

    public bool IsTooltipVisible
    {
        get{ return _isTooltipVisible; }
    }

    public bool ShowFacebookConnect
    {
        // do not show the connect button if the filter isn't for facebook, and if you are already connected
        get{ return FacebookOnly && !_facebookManager.IsConnected;} 
    }

    bool ShouldBeInSearchResults(string name)
    {
        // Matching is a case-insensitive substring test; for example, the term "Al" matches
        // "alice". An empty or null term lets every name through.
        return !HasEnteredSearchTerm || name.ToLowerInvariant().Contains(_searchTerm.ToLowerInvariant());
    }

    public void ClearSearch()
    {
        SearchTerm = string.Empty;
    }

    public bool FilterControlsEnabled
    {
        // onboarding experience
        get
        {
            // Onboarding can force this to false whatever _filtersEnabled holds.
            if (_onboardingManager != null && _onboardingManager.HideFilterControlsInBuddies) return false;
            return _filtersEnabled;
            
        }

        // The raised value comes from the getter, so it can be false right after true is assigned.
        set { _filtersEnabled = value; RaisePropertyChanged("FilterControlsEnabled", FilterControlsEnabled); }
    }

    public bool HasEnteredSearchTerm
    {
        // A null term counts as empty.
        get { return (_searchTerm ?? String.Empty).Length > 0; }
    }

    public string SearchTerm
    {
        get { return _searchTerm; }
        set
        {
            // Assigning the current value raises nothing.
            if (_searchTerm != value)
            {
                _searchTerm = value;

                if (string.IsNullOrEmpty(_searchTerm))
                {
                    // Clearing the term publishes an empty list first and then the full list.
                    RaisePropertyChanged("BuddiesList", Enumerable.Empty<object>());
                }

                RaisePropertyChanged("HasEnteredSearchTerm", HasEnteredSearchTerm);
                RaisePropertyChanged("SearchTerm", _searchTerm);
                RaisePropertyChanged("BuddiesList", BuddiesList);
            }
        }
    }
    /// <summary>
    /// Set when a buddies request is queued and cleared in its response callback.
    /// </summary>
    bool _buddiesRefreshInProgress;

    List<FilterButtonViewModel> _filters;


    public IEqualityComparer<object> BuddiesListComparer
    {
        get
        {
            // A new comparer is created on each read.
            return new BuddyComparer();
        }
    }

    /// <summary>
    /// Items are equal only when both are the same known type with matching keys. Mixed types, or
    /// types not listed here, are never equal.
    /// </summary>
    public class BuddyComparer : IEqualityComparer<object>
    {
        public bool Equals(object x, object y)
        {
            var bX = x as BuddyListItem;
            var bY = y as BuddyListItem;
            if (bX != null && bY != null)
            {
                return bX.Id == bY.Id;
            }

            var fX = x as FriendDto;
            var fY = y as FriendDto;
            if (fX != null && fY != null)
            {
                return fX.FacebookUid == fY.FacebookUid;
            }

            var ifX = x as InvitableFriendDto;
            var ifY = y as InvitableFriendDto;
            if (ifX != null && ifY != null)
            {
                // This compares the items' own GetHashCode results, not the composite hash built
                // in GetHashCode below.
                return ifX.GetHashCode() == ifY.GetHashCode();
            }

            return false;
        }

        public int GetHashCode(object obj)
        {
            var bX = obj as BuddyListItem;
            // A buddy's hash is its Id, which is consistent with Equals comparing Ids.
            if (bX != null) { return bX.Id; }

            var fX = obj as FriendDto;
            if (fX != null) { return fX.FacebookUid.ToString().GetHashCode(); }

            var ifX = obj as InvitableFriendDto;
            if (ifX != null) 
            {
                // The hash combines the invite token, name and picture URL into one string.
                var hashS = ifX.InviteToken + ifX.Name + ifX.PictureUrl;
                return hashS.GetHashCode();
            }

            // Every unrecognised object hashes to 0.
            return 0;
        }
    }

    public IEnumerable<object> BuddiesList
    {
        get
        {
            // Hidden items and search misses are dropped first. Items whose presence is neither
            // Offline nor Online, including those with no presence, come first, newest LastPlayed
            // first. Items that are Offline or Online follow, newest LastPlayedTogether first. For
            // example, one item with no presence and one Online item yield the no-presence item
            // first.
            var filteredBuddies = _buddiesList.Where(f => !f.IsHidden && ShouldBeInSearchResults(f.Name)).ToList();
            var friends = filteredBuddies.Where(f => f.Presence?.Status != PresenceStatus.Offline && f.Presence?.Status != PresenceStatus.Online).OrderByDescending(f => f.LastPlayed);
            var rivals = filteredBuddies.Where(f => f.Presence?.Status == PresenceStatus.Offline || f.Presence?.Status == PresenceStatus.Online).OrderByDescending(f => f.LastPlayedTogether);

            return friends.Concat<object>(rivals);
        }
    }

    public void RemoveBuddy(BuddyListItem buddy)
    {
        // The popup is released in the callback for both success and error.
        var popUp = new IndeterminateOperationPopup();

        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>()
            .RemoveBuddy(buddy.Id.AsString(), response =>
            {
                popUp.ReleaseReservation();
                if (response.Error != null)
                {
                    Debug.LogError("Error removing buddy from API: " + response.Error);

                    DomainEvents.Raise(new AlertEvent
                    {
                        Title = LocalizationManager.GetString("RemoveBuddyErrorTitle",
                            "Sorry!",
                            "Shown when a request to get remove a buddy has failed"),
                        Message = LocalizationManager.GetString("RemoveBuddyErrorMessage",
                            "We were unable to remove this buddy. Please try again in a moment.",
                            "Shown when a request to get remove a buddy has failed")
                    });
                }
                else 
                {
                    // A successful removal forces a refresh that bypasses the interval; an error
                    // keeps the current list and raises an alert.
                    RefreshBuddiesList(true);
                }
            }));

    }

    public void LoginFacebook()
    {
        CommonServiceFactory.GetService<FacebookManager>().ConnectCurrentAccount(
            true,
            null,
            null,
            ()=>
            {
                // This refresh is not forced, so it is skipped if the last response arrived within
                // the past 300 seconds.
                RefreshBuddiesList();
                RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);
                RaisePropertyChanged("IsFacebookConnected", IsFacebookConnected);
                UpdateFilter();
            });
    }

    void HandleFacebookDisconnection()
    {
        // The forced refresh and flag updates repeat the path used after a successful connection.
        RefreshBuddiesList(true);
        RaisePropertyChanged("ShowFacebookConnect", ShowFacebookConnect);
        RaisePropertyChanged("IsFacebookConnected", IsFacebookConnected);
        UpdateFilter();
    }

    public bool IsFacebookConnected
    {
        get{ return _facebookManager != null && _facebookManager.IsConnected;}
    }

    public bool ShowSwipeToRemove
    {
        get{         
            // Evaluating this runs the full filter and ordering of BuddiesList.
            return !BuddiesList.NullSafeEmpty(); 
        }
    }

    public bool ShowMainInactiveIndicator
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.BuddiesGamePlayTurn); }
    }

    private List<BuddyListItem> ConvertSuggestedUserListToBuddyListItemList(List<SuggestedUser> suggestedUsers)
    {
        // Both a null list and an empty list give a new empty list.
        if (suggestedUsers.NullSafeCount() < 1)
        {
            return new List<BuddyListItem>();
        }
        var tempBuddyList = new List<BuddyListItem>();
        foreach (SuggestedUser user in suggestedUsers)
        {
            var buddyToAppend = this.ConvertSuggestedUserDtoToBuddyListItemDto(user);
            tempBuddyList.Add(buddyToAppend);
        }
        return tempBuddyList;
    }

    private BuddyListItem ConvertSuggestedUserDtoToBuddyListItemDto(SuggestedUser suggestedUser)
    {
        if (suggestedUser == null)
        {
            // A null suggestion becomes a null entry in the converted list.
            return null;
        }
        // Both timestamps are set to the conversion time. Items converted in one pass therefore
        // get near-identical ordering keys in BuddiesList.
        var tempBuddyListItemDto = new BuddyListItem
        {
            Id = suggestedUser.Id,
            Name = suggestedUser.Name,
            DisplayName = suggestedUser.DisplayName,
            PictureUrlSmall = suggestedUser.PictureSmall,
            PictureUrlMedium = suggestedUser.PictureMedium,
            PictureUrlLarge = suggestedUser.PictureLarge,
            Level = suggestedUser.StarLevel,
            EquippedVanityItems = suggestedUser.EquippedVanityItems,
            Presence = suggestedUser.Presence,
            PlayerType = PlayerType.Human,
            LastPlayed = DateTime.Now,
            LastPlayedTogether = DateTime.Now
        };
        return tempBuddyListItemDto;
    }
}
