using System.Collections.Generic;
using TorneVik.Client.Services;
using TorneVik.Common;

/// <summary>
/// Leaderboard of the current tournament, around the signed-in player. Its cells read the
/// player's own entry from here.
/// </summary>
public class TournamentLeaderboardViewModel : RentaFen.ViewModel
{
    private List<LeaderboardUserInfoEntry> _entries = new List<LeaderboardUserInfoEntry>();
    private LeaderboardType _leaderboardType = LeaderboardType.Global;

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

    private void Awake()
    {
        CommonServiceFactory.Register(this);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        var tournament = CommonServiceFactory.GetService<TournamentManager>().CurrentTournament;
        if (tournament != null)
        {
            CommonServiceFactory.GetService<TournamentManager>().FetchNearbyLeaderboardEntries(tournament.TournamentMetadata.Id, _leaderboardType, entries =>
            {
                _entries = entries ?? new List<LeaderboardUserInfoEntry>();
                var userId = CommonServiceFactory.GetService<UserService>().User.Id;
                DeviceUser = _entries.Find(entry => entry.UserId == userId);
                RaiseAllPropertiesChanged();
            });
        }
    }

    public void ShowGlobalList(bool global)
    {
        _leaderboardType = global ? LeaderboardType.Global : LeaderboardType.Buddy;
        OnEnable();
    }
}
