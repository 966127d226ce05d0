using Dice.Client.Modules.Localization;
using RentaFen;
using TorneVik.Common;
using UnityEngine;

/// <summary>
/// Represents the view model for the card representing the current dms season
/// in the Game Mode List (aka the main menu)
/// </summary>
public class DMSLobbyMainMenuCellViewModel : ViewModel
{
    /// <summary>
    /// Set in Start. Until then both texts show their localized fallbacks.
    /// </summary>
    private DMSSeasonManager _tournamentManager;

    public DMSLobbyMainMenuCellViewModel()
    {

    }

    protected override void Start()
    {
        _tournamentManager = CommonServiceFactory.GetService<DMSSeasonManager>();
        _tournamentManager.OnPropertyChanged += (propertyName =>
            {
                // Only a change to "Seasons" refreshes the texts. Other changes to the manager are
                // not passed on to bindings.
                if (propertyName == "Seasons")
                {
                    RaisePropertyChanged("SeasonsTournamentName", SeasonsTournamentName);
                    RaisePropertyChanged("SeasonsTournamentSubtitle", SeasonsTournamentSubtitle);
                }
            });
    }

    #region Binding Properties

    /// <summary>
    /// Returns the name of the current season
    /// This string is displayed directly on 
    /// the dmsLobbyCell
    /// </summary>
    public string SeasonsTournamentName
    {
        get
        {
            // Falls back whenever any link in the chain is null. The season name is shown as it
            // is, not localized.
            if (_tournamentManager != null && _tournamentManager.ActiveSeason != null
                && _tournamentManager.ActiveSeason.Season != null)
            {
                return _tournamentManager.ActiveSeason.Season.Name;
            }

            return LocalizationManager.GetString("MainMenuDMSLobbyCellTitle", "DMS Season Lobby", "The title of the main menu tournament lobby cell");
        }
    }
    
    /// <summary>
    /// Returns the subtitle of the current season
    /// or "play now" if there isn't one
    /// This string is displayed directly on the
    /// dmsLobbyCell
    /// </summary>
    public string SeasonsTournamentSubtitle
    {
        get
        {
            if (_tournamentManager != null && _tournamentManager.ActiveSeason != null
                && _tournamentManager.ActiveSeason.Season != null)
            {
                return _tournamentManager.ActiveSeason.Season.Subtitle;
            }

            // With no active season, this shows the localized "PlayNow" string.
            return LocalizationManager.GetString("PlayNow");
        }
    }
    
    
    
    #endregion
    
}
