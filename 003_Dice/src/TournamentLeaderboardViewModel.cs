using System.Collections.Generic;
using System.Linq;
using TorneVik.Client.Services;
using TorneVik.Common;

/// <summary>
/// Leaderboard of the current tournament: the leaders a page at a time and the places around the
/// signed-in player, or the player's buddies with those it can invite. Its cells read the player's
/// own entry from here.
/// </summary>
public class TournamentLeaderboardViewModel : RentaFen.ViewModel
{
    private const int PageSize = 10;

    private List<LeaderboardUserInfoEntry> _entries = new List<LeaderboardUserInfoEntry>();
    private List<PlayerEntry> _invites = new List<PlayerEntry>();
    private LeaderboardType _leaderboardType = LeaderboardType.Global;
    private bool _hasMore;
    private long _nextStart;

    public LeaderboardUserInfoEntry DeviceUser { get; private set; }

    public bool HasPlayed
    {
        get { return DeviceUser != null; }
    }

    public bool IsGlobalList
    {
        get { return _leaderboardType == LeaderboardType.Global; }
    }

    public IEnumerable<LeaderboardUserInfoEntry> LeaderboardEntries
    {
        get { return _entries; }
    }

    public IEnumerable<PlayerEntry> InviteEntries
    {
        get { return _invites; }
    }

    private void Awake()
    {
        CommonServiceFactory.Register(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        _entries = new List<LeaderboardUserInfoEntry>();
        _invites = new List<PlayerEntry>();
        DeviceUser = null;
        _hasMore = false;
        _nextStart = 1;
        var tournament = CommonServiceFactory.GetService<TournamentManager>().CurrentTournament;
        if (tournament != null)
        {
            var manager = CommonServiceFactory.GetService<TournamentManager>();
            manager.FetchLeaderboardEntries(tournament.TournamentMetadata.Id, _leaderboardType, 1, PageSize + 1, AddPage, invites =>
            {
                _invites = invites;
                RaisePropertyChanged("InviteEntries", InviteEntries);
            });
            // Only the global list has places around the player; the buddies' list holds them all.
            if (IsGlobalList)
            {
                manager.FetchNearbyLeaderboardEntries(tournament.TournamentMetadata.Id, _leaderboardType, AddEntries);
            }
        }
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// Entries from any page join the list once each, in place order.
    /// </summary>
    private void AddEntries(List<LeaderboardUserInfoEntry> entries)
    {
        _entries = _entries.Concat(entries).GroupBy(entry => entry.UserId).Select(group => group.First()).OrderBy(entry => entry.Rank).ToList();
        var userId = CommonServiceFactory.GetService<UserService>().User.Id;
        DeviceUser = _entries.Find(entry => entry.UserId == userId);
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// A page is asked for with one place more than it shows, which tells whether another page follows.
    /// </summary>
    private void AddPage(List<LeaderboardUserInfoEntry> entries)
    {
        _hasMore = entries.Count > PageSize;
        _nextStart += PageSize;
        AddEntries(entries.Take(PageSize).ToList());
    }

    /// <summary>
    /// The next page of leaders, from the place after the last page fetched, while one follows.
    /// </summary>
    public void LoadMore()
    {
        var tournament = CommonServiceFactory.GetService<TournamentManager>().CurrentTournament;
        if (tournament != null && _hasMore)
        {
            CommonServiceFactory.GetService<TournamentManager>().FetchLeaderboardEntries(tournament.TournamentMetadata.Id, _leaderboardType, _nextStart, PageSize + 1, AddPage, null);
        }
    }

    public void ShowGlobalList(bool global)
    {
        _leaderboardType = global ? LeaderboardType.Global : LeaderboardType.Buddy;
        OnEnable();
    }

    // The cells of the player's own place and of the first place report themselves, for scrolling to.
    public void SetDeviceUserCell(TournamentLeaderboardCellViewModel cell)
    {
    }

    public void SetFirstUserCell(TournamentLeaderboardCellViewModel cell)
    {
    }
}
