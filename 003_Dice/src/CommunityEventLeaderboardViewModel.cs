/*
 * Drives the community event leaderboard screen, which shows either a global list (top ranks plus
 * the ranks around the local player) or a buddies list. When an event is running, OnEnable resets
 * state and queues requests: the first five global ranks, five entries near the local player, and
 * buddy ranks when Facebook is connected. Each response callback replaces or extends its list,
 * records the local player's entry as DeviceUser, and calls CalcEmptyCells. CalcEmptyCells
 * recomputes the placeholder rows from the current lists and then notifies the view through
 * LoadEntries. Cells read DeviceUser and IsGlobalList from the instance registered in OnLoaded.
 */
using TorneVik.Client.Services;
using RentaFen;
using System.Collections.Generic;
using Dice.Client.Modules.Networking;
using TorneVik.Common;
using UnityEngine;
using System;
using TorneVik.Dice.Common;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;


public class CommunityEventLeaderboardViewModel : ViewModel
{
    public string HeaderTitle
    {
        get{
            return LocalizationManager.GetString("LeaderboardsHeader", "Leaderboards","Header for the Leaderboards page");
        }
    }

    /// <summary>
    /// Page size for LoadMoreGlobal; a page shorter than this ends global paging.
    /// </summary>
    const int AmountToLoad = 20;
    const int TimeToCheck = 60;
    /// <summary>
    /// Number of rows each list fills, with empty cells padding out the rest.
    /// </summary>
    const int EmptyCellMaxCount = 6;
    CommunityEventManager _communityEventManager;

    List<LeaderboardDiceUserInfoEntry> _globalEntries = new List<LeaderboardDiceUserInfoEntry>();
    List<LeaderboardDiceUserInfoEntry> _nearbyEntries = new List<LeaderboardDiceUserInfoEntry>();
    List<LeaderboardDiceUserInfoEntry> _buddiesEntries = new List<LeaderboardDiceUserInfoEntry>();

    List<EmptyLeaderboardCell> _emptyGlobalCells = new List<EmptyLeaderboardCell>();
    List<EmptyLeaderboardCell> _emptyBuddyCells = new List<EmptyLeaderboardCell>();


    LeaderboardDiceUserInfoEntry _deviceUser;

    /// <summary>
    /// The tail indexes track how far each list has been loaded: the global one is the count of
    /// global entries received, and the nearby one is the rank of the last nearby entry.
    /// </summary>
    bool _hasMoreGlobal = false;
    bool _hasMoreNearby = false;
    int _globalTailIndex = 0;
    int _nearbyTailIndex = 0;
    /// <summary>
    /// Guards LoadMoreGlobal so that only one page request is in flight at a time.
    /// </summary>
    bool _isLoading = false;
    bool _isGlobalList = true;
    /// <summary>
    /// Cleared once the local player shows up in a loaded global page, which hides the nearby
    /// section.
    /// </summary>
    bool _showNearbyUsers = true;
    IDomainEventHandler<FacebookConnectedEvent> _facebookConnectedHandler;

    Color32 _activeListTextColor = new Color32(46, 101, 138, 255);
    Color32 _inactiveListTextColor = new Color32(240, 231, 231, 255);

    public CommunityEventLeaderboardViewModel(){

    }

    /// <summary>
    /// Notifies only the collections of the active list, plus both paging flags.
    /// </summary>
    void LoadEntries()
    {
        if(IsGlobalList)
        {
            RaisePropertyChanged("GlobalEntries",GlobalEntries);
            RaisePropertyChanged("NearbyEntries", NearbyEntries);
        }
        else
        {
            RaisePropertyChanged("BuddiesEntries",BuddiesEntries);
        }
        RaisePropertyChanged("HasMoreGlobal", HasMoreGlobal);
        RaisePropertyChanged("HasMoreNearby", HasMoreNearby);
    }
    public IEnumerable<LeaderboardDiceUserInfoEntry> GlobalEntries
    {
        get{
            return _globalEntries;
        }
    }

    public IEnumerable<LeaderboardDiceUserInfoEntry> NearbyEntries
    {
        get{
            return _nearbyEntries;
        }
    }
    public IEnumerable<LeaderboardDiceUserInfoEntry> BuddiesEntries
    {
        get{
            return _buddiesEntries;
        }
    }

    public IEnumerable<EmptyLeaderboardCell> EmptyGlobalCells{ get{
            return _emptyGlobalCells;
        }
    }

    public IEnumerable<EmptyLeaderboardCell> EmptyBuddyCells{ get{
            return _emptyBuddyCells;
        }
    }

    protected override void OnEnable ()
    {
        base.OnEnable ();

        if(_communityEventManager == null)
        {
            _communityEventManager = CommonServiceFactory.GetService<CommunityEventManager>();      
        }

        // Without a current event nothing is requested, and the lists keep whatever they held
        // before.
        if(_communityEventManager.CurrentEvent != null)
        {
            ResetLeaderboardValues();

            // Requests global entries starting at 1, five of them; LoadMoreGlobal later continues
            // from _globalTailIndex + 1.
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetCommunityEventLeaderboardEntries(_communityEventManager.CurrentEvent.Key, 1 , 5 , response => 
                {
                    if(response != null &&
                        response.Error == null &&
                        response.Data != null)
                    {
                        // The response list replaces the field, so later pages are appended to
                        // this list.
                        _globalEntries = response.Data.Leaderboard;

                        if(_globalEntries != null)
                        {
                            foreach (LeaderboardDiceUserInfoEntry e in _globalEntries) 
                            {
                                if (e.UserId == CommonServiceFactory.GetService<UserService>().User.Id) 
                                {
                                    _deviceUser = e;
                                }    
                            }

                            // Set after any first page, even a short one; only LoadMoreGlobal
                            // clears it.
                            _hasMoreGlobal = true;
                            _globalTailIndex += response.Data.Leaderboard.Count;

                            CalcEmptyCells();
                        }

                    }
                    else // No response
                    {
                        CalcEmptyCells();
                    }


                });

            NetworkService.QueueNetworkRequest(request);

            if(_showNearbyUsers)
            {

                // Requests five entries around the local player's id.
                request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetCommunityEventNearbyLeaderboardEntries(_communityEventManager.CurrentEvent.Key, CommonServiceFactory.GetService<UserService>().User.Id, 5, response =>
                    {
                        if(response != null &&
                            response.Error == null &&
                            response.Data != null)
                        {
                            _nearbyEntries = response.Data.Leaderboard;

                            // An empty nearby list skips CalcEmptyCells here.
                            if(_nearbyEntries != null && _nearbyEntries.Count > 0)
                            {
                                foreach (LeaderboardDiceUserInfoEntry e in _nearbyEntries) 
                                {
                                    if (e.UserId == CommonServiceFactory.GetService<UserService>().User.Id) 
                                    {
                                        _deviceUser = e;
                                    }    
                                }

                                _hasMoreNearby = true;
                                // Uses the rank of the last nearby entry; entries ranked 48 to 52
                                // give 52.
                                _nearbyTailIndex += (int)_nearbyEntries[_nearbyEntries.Count - 1].Rank;

                                CalcEmptyCells();
                            }   
                        }
                        // No response
                        else
                        {
                            // Base case - no results:
                            CalcEmptyCells();
                        }

                    });

                NetworkService.QueueNetworkRequest(request);

            }
            LoadBuddies();

            // Re-requests buddies when Facebook connects while the screen is enabled; OnDisable
            // removes this handler.
            _facebookConnectedHandler = DomainEvents.RegisterDomainEventHandler<FacebookConnectedEvent>(e=>{               
                LoadBuddies();             
            });

        }
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        if(_facebookConnectedHandler != null)
        {
            DomainEvents.UnregisterDomainEventHandler(_facebookConnectedHandler);
            _facebookConnectedHandler = null;
        }
    }

    /// <summary>
    /// Does nothing unless Facebook is connected. A response with a null Leaderboard keeps the
    /// previous buddies and skips CalcEmptyCells.
    /// </summary>
    private void LoadBuddies()
    {
        // Check for buddy rankings
        if (CommonServiceFactory.GetService<FacebookManager>().IsConnected)
        {

            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetCommunityEventBuddiesLeaderboardEntries(_communityEventManager.CurrentEvent.Key, response =>
                {
                    if(response != null &&
                        response.Error == null &&
                        response.Data != null)
                    {
                        if(response.Data.Leaderboard != null)
                        {
                            _buddiesEntries = response.Data.Leaderboard;

                            CalcEmptyCells();
                        }

                    }
                    // No response
                    else
                    {
                        CalcEmptyCells();
                    }       

                });

            NetworkService.QueueNetworkRequest(request);


        }
    }

    /// <summary>
    /// Rebuilds both placeholder lists from scratch, so the order in which the responses arrive
    /// does not change the final counts. Global count: 6, minus global entries, minus one while
    /// more can be loaded, minus nearby entries when shown. Two global entries with more available
    /// and no nearby entries give 3 cells; 5 global plus 5 nearby give a negative count and no
    /// cells. Buddies count: 6 minus buddy entries.
    /// </summary>
    private void CalcEmptyCells()
    {
        var emptyCountGlobal = EmptyCellMaxCount;

        if (!_globalEntries.IsNullOrEmpty())
        {
            emptyCountGlobal -= _globalEntries.Count;
        }

        if (_hasMoreGlobal)
        {
            emptyCountGlobal -= 1;
        }

        if (ShowNearbyUsers && !_nearbyEntries.IsNullOrEmpty())
        {
            emptyCountGlobal -= _nearbyEntries.Count;
        }

        _emptyGlobalCells.Clear();
        if (emptyCountGlobal > 0)
        {
            for (var emptyIndex = 0; emptyIndex < emptyCountGlobal; emptyIndex++)
            {
                _emptyGlobalCells.Add(new EmptyLeaderboardCell());
            }
        }


        var emptyCountBuddies = EmptyCellMaxCount;

        if (!_buddiesEntries.IsNullOrEmpty())
        {
            emptyCountBuddies -= _buddiesEntries.Count;
        }


        _emptyBuddyCells.Clear();
        if (emptyCountBuddies > 0)
        {
            for (var emptyIndex = 0; emptyIndex < emptyCountBuddies; emptyIndex++)
            {
                _emptyBuddyCells.Add(new EmptyLeaderboardCell());
            }
        }

        LoadEntries();
    }

    /// <summary>
    /// Installs fresh lists and default flags before new requests are sent, then raises a
    /// notification with no property name.
    /// </summary>
    void ResetLeaderboardValues()
    {
        _globalEntries = new List<LeaderboardDiceUserInfoEntry>();
        _nearbyEntries = new List<LeaderboardDiceUserInfoEntry>();
        _buddiesEntries = new List<LeaderboardDiceUserInfoEntry>();

        _showNearbyUsers = true;
        _hasMoreGlobal = false;
        _hasMoreNearby = false;
        _globalTailIndex = _nearbyTailIndex = 0;
        _isGlobalList = true;

        RaisePropertyChanged(null, null);
    }

    /// <summary>
    /// Raises CountdownText each time it runs, so the displayed countdown refreshes.
    /// </summary>
    void Update()
    {
        RaisePropertyChanged("CountdownText",CountdownText);
    }

    /// <summary>
    /// Registers this instance as the service that cells look up in SetData and IsUserPlayable, and
    /// hands it to Views.
    /// </summary>
    void OnLoaded()
    {
        CommonServiceFactory.Register<CommunityEventLeaderboardViewModel>(this);
        CommonServiceFactory.GetService<Views>().CommunityEventLeaderboardView = this;
    }



    /// <summary>
    /// The active tab's text takes the active color and the other tab takes the inactive one; the
    /// two getters mirror each other.
    /// </summary>
    public Color32 GlobalListTextColor{
        get{
            return IsGlobalList ? 
                _activeListTextColor :
                _inactiveListTextColor;
        }
    }
    public Color32 BuddyListTextColor{
        get{
            return IsGlobalList ? 
                _inactiveListTextColor :
                _activeListTextColor;
        }
    }

    /// <summary>
    /// Both toggles fire the ListSelectButton trigger, switch the list, notify the flag and both
    /// text colors, then re-notify the entries of the newly active list.
    /// </summary>
    public void ToggleGlobalList()
    {
        RaiseTrigger("ListSelectButton",null);

        _isGlobalList = true;

        RaisePropertyChanged("IsGlobalList",IsGlobalList);
        RaisePropertyChanged("GlobalListTextColor",GlobalListTextColor);
        RaisePropertyChanged("BuddyListTextColor",BuddyListTextColor);

        LoadEntries();
    }

    public void ToggleBuddyList()
    {
        RaiseTrigger("ListSelectButton",null);

        _isGlobalList = false;

        RaisePropertyChanged("IsGlobalList",IsGlobalList);
        RaisePropertyChanged("GlobalListTextColor",GlobalListTextColor);
        RaisePropertyChanged("BuddyListTextColor",BuddyListTextColor);

        LoadEntries();
    }

    public bool IsGlobalList
    {
        get{
            return _isGlobalList;
        }
    }

    public bool HasMoreGlobal
    { 
        get{ 
            return (_hasMoreGlobal);
        }
    }

    /// <summary>
    /// Stays false after the nearby section is hidden, whatever _hasMoreNearby holds.
    /// </summary>
    public bool HasMoreNearby
    { 
        get{ 
            return _hasMoreNearby && _showNearbyUsers;
        }
    }

    public bool ShowNearbyUsers
    {
        get{ 
            return _showNearbyUsers;
        }
    }

    /// <summary>
    /// Loads the next page after _globalTailIndex; with 5 entries loaded, it asks for 20 starting
    /// at 6. A page of 20 moves the tail to 25 and keeps paging, while a page of 12 moves it to 17
    /// and clears HasMoreGlobal. _isLoading is cleared when any response arrives, including an
    /// error.
    /// </summary>
    public void LoadMoreGlobal()
    {
        if (!_isLoading)
        {
            _isLoading = true;
            var request = CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetCommunityEventLeaderboardEntries(_communityEventManager.CurrentEvent.Key, _globalTailIndex + 1, AmountToLoad, response => {
                _isLoading = false;

                if (response != null 
                    && response.Error == null
                    && response.Data != null)
                {
                    _globalTailIndex += response.Data.Leaderboard.Count;
                    if (response.Data.Leaderboard.Count < AmountToLoad)
                    {
                        _hasMoreGlobal = false;
                        RaisePropertyChanged("HasMoreGlobal", HasMoreGlobal);
                    }

                    foreach (LeaderboardDiceUserInfoEntry e in response.Data.Leaderboard) 
                    {
                        if (e.UserId == CommonServiceFactory.GetService<UserService>().User.Id) 
                        {
                            _deviceUser = e;

                            // Once the local player appears in the global list, the separate
                            // nearby section is hidden.
                            _showNearbyUsers = false;

                            RaisePropertyChanged("ShowNearbyUsers",ShowNearbyUsers);
                            RaisePropertyChanged("HasMoreNearby",HasMoreNearby);
                        }    
                    }

                    _globalEntries.AddRange(response.Data.Leaderboard);

                    CalcEmptyCells();
                }

            });
            NetworkService.QueueNetworkRequest(request);
        }
    }

    public string EventName
    {
        get{ if(_communityEventManager.CurrentEvent != null)
            {
                return _communityEventManager.CurrentEvent.Name;
            }
            else
            {
                return String.Empty;
            }
        }
    }

    /// <summary>
    /// Time left is the event's end date minus the approximate server time, formatted by
    /// FriendlyText into the localized template; null until an event is available.
    /// </summary>
    public string CountdownText
    {
        get
        {
            if (_communityEventManager == null || _communityEventManager.CurrentEvent == null) return null;
            var timeRemaining = _communityEventManager.CurrentEvent.EndDate - NetworkService.ApproximateServerTime;
            return string.Format(LocalizationManager.GetString("CommunityEventEnds", "Current Event Ends: {0}", 
                "Countdown timer shown on community event."), timeRemaining.FriendlyText());
        }
    }

    /// <summary>
    /// The local player's entry from whichever response found it last; null until one does.
    /// </summary>
    public LeaderboardDiceUserInfoEntry DeviceUser
    {
        get{return _deviceUser;}
    }

}

/// <summary>
/// Carries no data; each instance stands for one placeholder row in EmptyGlobalCells or
/// EmptyBuddyCells.
/// </summary>
public class EmptyLeaderboardCell
{
}
