/*
 * Keeps two leaderboard lists for the active ranked season and refills them from network requests
 * whenever the view is enabled or the list type changes. Global mode asks for the first page of
 * leaders and, separately, a page around the signed-in player. Buddies mode fills only the main
 * list. LoadMore appends further global pages, guarded by a loading flag and a has-more flag. Each
 * response replaces or extends a list and then raises change notifications for all properties, and
 * a failed response leaves the list as Reload emptied it.
 */
using System.Collections.Generic;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

/// <summary>
/// The Dice Duels (ranked play) leaderboard screen, loaded with its scene and pushed from the
/// Dice Duels leaderboard tab. For the active season it shows the leaders a page at a time and
/// the page around the signed-in player, or the player's buddies.
/// </summary>
public class RankedPlayLeaderboardViewModel : RentaFen.ViewModel
{
    /// <summary>
    /// Entries per page request; the nearby request asks for the same count.
    /// </summary>
    private const int PageSize = 10;

    /// <summary>
    /// Replaced rather than cleared on each reload, so a list handed out earlier by
    /// LeaderboardEntries keeps its old contents.
    /// </summary>
    private List<LeaderboardEntry<DiceUserInfo>> _entries = new List<LeaderboardEntry<DiceUserInfo>>();
    private List<LeaderboardEntry<DiceUserInfo>> _nearbyEntries = new List<LeaderboardEntry<DiceUserInfo>>();
    /// <summary>
    /// True by default, so the first enable shows the global list.
    /// </summary>
    private bool _isGlobalList = true;
    /// <summary>
    /// Set only from global page responses, so in buddies mode it stays false and LoadMore does
    /// nothing.
    /// </summary>
    private bool _hasMoreEntries;
    /// <summary>
    /// Keeps LoadMore requests from overlapping; only LoadMore sets and clears it.
    /// </summary>
    private bool _isLoading;

    public IEnumerable<LeaderboardEntry<DiceUserInfo>> LeaderboardEntries
    {
        get { return _entries; }
    }

    public IEnumerable<LeaderboardEntry<DiceUserInfo>> NearbyEntries
    {
        get { return _nearbyEntries; }
    }

    /// <summary>
    /// The signed-in player's own entry, from either list; null until he has played a duel.
    /// </summary>
    public LeaderboardEntry<DiceUserInfo> DeviceUser
    {
        get
        {
            var userId = CommonServiceFactory.GetService<UserService>().User.Id;
            // The main list is searched first, so an entry present in both lists comes from the
            // main list.
            return _entries.Find(entry => entry.UserId == userId) ?? _nearbyEntries.Find(entry => entry.UserId == userId);
        }
    }

    public bool IsGlobalList
    {
        get { return _isGlobalList; }
    }

    public bool HasMoreEntries
    {
        get { return _hasMoreEntries; }
    }

    public string SeasonName
    {
        get
        {
            var season = CommonServiceFactory.GetService<RankedPlayManager>().ActiveSeason;
            // Empty text when there is no active season.
            return season == null ? string.Empty : season.Season.Name;
        }
    }

    private void OnLoaded()
    {
        // Registers this view model so other code can get it from CommonServiceFactory.
        CommonServiceFactory.Register(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Every enable refetches from scratch and drops pages loaded earlier.
        Reload();
    }

    public void ShowGlobalList(bool global)
    {
        _isGlobalList = global;
        Reload();
    }

    /// <summary>
    /// The next page of leaders, from the rank after the last one shown.
    /// </summary>
    public void LoadMore()
    {
        var season = CommonServiceFactory.GetService<RankedPlayManager>().ActiveSeason;
        // Does nothing while a page is in flight, when the last response showed no more entries,
        // or without an active season.
        if (_isLoading || !_hasMoreEntries || season == null)
        {
            return;
        }
        _isLoading = true;
        // The start rank is one past the entries held; with 10 entries loaded, this asks for ranks
        // 11 to 20.
        NetworkService.QueueNetworkRequest(CommonServiceFactory.GetService<DiceNetworkRequestFactory>().GetRankedPlayLeaderboardEntries(season.Season.SeasonKey, _entries.Count + 1, PageSize, response =>
        {
            // Cleared before the response is checked, so a failed page can be requested again.
            _isLoading = false;
            if (response.Error == null && response.Data != null && response.Data.Leaderboard != null)
            {
                _entries.AddRange(response.Data.Leaderboard);
                // With 20 entries held and TotalCount 25, more remain; once 25 are held, LoadMore
                // stops.
                _hasMoreEntries = _entries.Count < response.Data.TotalCount;
            }
            RaiseAllPropertiesChanged();
        }));
    }

    private void Reload()
    {
        // Both lists start empty and the has-more flag is off until the new responses arrive.
        _entries = new List<LeaderboardEntry<DiceUserInfo>>();
        _nearbyEntries = new List<LeaderboardEntry<DiceUserInfo>>();
        _hasMoreEntries = false;
        var season = CommonServiceFactory.GetService<RankedPlayManager>().ActiveSeason;
        if (season == null)
        {
            // Without a season no request is made; the view is only told to redraw the empty
            // lists.
            RaiseAllPropertiesChanged();
            return;
        }
        var factory = CommonServiceFactory.GetService<DiceNetworkRequestFactory>();
        var seasonKey = season.Season.SeasonKey;
        if (!_isGlobalList)
        {
            // Buddies mode fills only the main list, and the nearby list stays empty.
            NetworkService.QueueNetworkRequest(factory.GetBuddiesRankedPlayLeaderboardEntries(seasonKey, response =>
            {
                if (response.Error == null && response.Data != null && response.Data.Leaderboard != null)
                {
                    _entries = response.Data.Leaderboard;
                }
                RaiseAllPropertiesChanged();
            }));
            return;
        }
        // Two independent requests; each raises change notifications on its own, in whatever order
        // the responses arrive.
        NetworkService.QueueNetworkRequest(factory.GetRankedPlayLeaderboardEntries(seasonKey, 1, PageSize, response =>
        {
            if (response.Error == null && response.Data != null && response.Data.Leaderboard != null)
            {
                _entries = response.Data.Leaderboard;
                _hasMoreEntries = _entries.Count < response.Data.TotalCount;
            }
            RaiseAllPropertiesChanged();
        }));
        NetworkService.QueueNetworkRequest(factory.GetNearbyRankedPlayLeaderboardEntries(seasonKey, CommonServiceFactory.GetService<UserService>().User.Id, PageSize, response =>
        {
            if (response.Error == null && response.Data != null && response.Data.Leaderboard != null)
            {
                _nearbyEntries = response.Data.Leaderboard;
            }
            RaiseAllPropertiesChanged();
        }));
    }
}
