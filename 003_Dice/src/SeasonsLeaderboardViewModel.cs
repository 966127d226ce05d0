using System.Collections.Generic;
using System.Linq;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;
using UnityEngine;

/// <summary>
/// Season leaderboard screen, shown for tournaments or for dice master showdowns. Its cells read
/// which season it shows and whether the global or the buddies list is open. The tournament season's
/// list holds the leaders' first page and the places around the player, or the player's buddies.
/// </summary>
public class SeasonsLeaderboardViewModel : RentaFen.ViewModel
{
    public enum SeasonType
    {
        Tournament,
        Dms
    }

    private const int PageSize = 10;

    [SerializeField]
    private SeasonType _seasonDisplayType;

    private List<LeaderboardEntry<DiceUserInfo>> _entries = new List<LeaderboardEntry<DiceUserInfo>>();

    public SeasonType SeasonDisplayType
    {
        get { return _seasonDisplayType; }
        set { _seasonDisplayType = value; }
    }

    public bool IsGlobalList { get; private set; } = true;

    public IEnumerable<LeaderboardEntry<DiceUserInfo>> LeaderboardEntries
    {
        get { return _entries; }
    }

    /// <summary>
    /// The prizes of the active tournament season's ranks.
    /// </summary>
    public IEnumerable<RankRewardModel> Prizes
    {
        get
        {
            var season = CommonServiceFactory.GetService<TournamentManager>().ActiveSeason;
            return _seasonDisplayType == SeasonType.Tournament && season != null && season.Season.RankRewards != null ? season.Season.RankRewards : new List<RankRewardModel>();
        }
    }

    private void Awake()
    {
        CommonServiceFactory.Register(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        _entries = new List<LeaderboardEntry<DiceUserInfo>>();
        var season = CommonServiceFactory.GetService<TournamentManager>().ActiveSeason;
        if (_seasonDisplayType == SeasonType.Tournament && season != null)
        {
            var factory = CommonServiceFactory.GetService<DiceNetworkRequestFactory>();
            var key = season.Season.SeasonKey;
            if (IsGlobalList)
            {
                NetworkService.QueueNetworkRequest(factory.GetTournamentSeasonLeaderboardEntries(key, 1, PageSize, AddEntries));
                NetworkService.QueueNetworkRequest(factory.GetNearbyTournamentSeasonLeaderboardEntries(key, CommonServiceFactory.GetService<UserService>().User.Id, PageSize, AddEntries));
            }
            else
            {
                NetworkService.QueueNetworkRequest(factory.GetBuddiesTournamentSeasonLeaderboardEntries(key, AddEntries));
            }
        }
        RaiseAllPropertiesChanged();
    }

    /// <summary>
    /// Entries from any answer join the list once each, in place order; a failed answer adds none.
    /// </summary>
    private void AddEntries(Response<LeaderboardResponse<DiceUserInfo>> response)
    {
        if (response != null && response.Error == null && response.Data != null && response.Data.Leaderboard != null)
        {
            _entries = _entries.Concat(response.Data.Leaderboard).GroupBy(entry => entry.UserId).Select(group => group.First()).OrderBy(entry => entry.Rank).ToList();
            RaisePropertyChanged("LeaderboardEntries", LeaderboardEntries);
        }
    }

    public void ShowGlobalList(bool global)
    {
        IsGlobalList = global;
        OnEnable();
    }
}
