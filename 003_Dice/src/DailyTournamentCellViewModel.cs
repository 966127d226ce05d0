/*
 * Backs the main-menu cell for the free daily tournament. It reads that tournament from
 * TournamentManager and re-reads it whenever the manager reports its "Tournaments" property
 * changed. It exposes the name and an hours-left message, and enters the tournament on request.
 */
using RentaFen;
using TorneVik.Client.Services;
using TorneVik.Common;

public class DailyTournamentCellViewModel : ViewModel
{
    private TournamentManager _tournamentManager;
    private ClientTournamentDto _freeDaily;
    /// <summary>
    /// The first OnEnable only sets this flag and returns. Fetching and subscribing start from the
    /// second enable onward.
    /// </summary>
    private bool _hasActivated;

    protected override void OnEnable()
    {
        base.OnEnable();

        if (!_hasActivated)
        {
            _hasActivated = true;
            return;
        }

        // Unsubscribes before subscribing again, so repeated enables leave a single handler
        // attached.
        if (_tournamentManager != null)
            _tournamentManager.OnPropertyChanged -= OnTournamentManagerPropertyChanged;

        _tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
        _freeDaily = _tournamentManager.GetFreeDaily();

        if (_freeDaily != null)
            RaisePropertyChanged();

        _tournamentManager.OnPropertyChanged += OnTournamentManagerPropertyChanged;
    }

    private void OnTournamentManagerPropertyChanged(string propertyName)
    {
        // Other property names are ignored. Only a tournament list change can replace the free
        // daily.
        if (propertyName == "Tournaments")
        {
            _freeDaily = _tournamentManager.GetFreeDaily();
            RaisePropertyChanged();
        }
    }

    public string TimeRemaining
    {
        get
        {
            if (_freeDaily == null || _freeDaily.TournamentMetadata.End == null)
            {
                return null;
            }

            var gameTimer = _freeDaily.TournamentMetadata.End.Value - NetworkService.ApproximateServerTime;

            // TimeSpan.Hours is the hour component, not total hours. For example, 26 hours left
            // gives 2, and any negative span gives the short message.
            if (gameTimer.Hours >= 1)
            {
                return Dice.Client.Modules.Localization.LocalizationManager.GetString("DailyDiceCellTimer").LeanFormat(gameTimer.Hours); //{0} hours left to enter for free!
            }

            return Dice.Client.Modules.Localization.LocalizationManager.GetString("DailyDiceCellTimerShort"); //Less than an hour to enter for free!
        }
    }

    public string Name
    {
        get
        {
            if (_freeDaily == null || _freeDaily.TournamentMetadata == null)
            {
                return null;
            }

            return _freeDaily.TournamentMetadata.Name;
        }
    }

    public void EnterDailyDiceTournament()
    {
        if (_tournamentManager != null)
        {
            // If nothing was cached yet, it tries the manager once more before giving up silently.
            if (_freeDaily == null)
            {
                _freeDaily = _tournamentManager.GetFreeDaily();
            }

            if (_freeDaily != null)
            {
                _tournamentManager.EnterTournament(_freeDaily.TournamentMetadata.Id, StartContext.MainMenuCell);
            }
        }
    }
}
