using TorneVik.Common;
using UnityEngine;

/// <summary>
/// Season leaderboard screen, shown for tournaments or for dice master showdowns. Its cells read
/// which season it shows and whether the global or the buddies list is open.
/// </summary>
public class SeasonsLeaderboardViewModel : RentaFen.ViewModel
{
    public enum SeasonType
    {
        Tournament,
        Dms
    }

    [SerializeField]
    private SeasonType _seasonDisplayType;

    public SeasonType SeasonDisplayType
    {
        get { return _seasonDisplayType; }
        set { _seasonDisplayType = value; }
    }

    public bool IsGlobalList { get; private set; } = true;

    private void Awake()
    {
        CommonServiceFactory.Register(this);
    }

    public void ShowGlobalList(bool global)
    {
        IsGlobalList = global;
        RaiseAllPropertiesChanged();
    }
}
