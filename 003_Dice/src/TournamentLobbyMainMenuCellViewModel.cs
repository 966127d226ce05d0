/*
 * Supplies the title and subtitle of the main menu tournament lobby cell, using the active
 * season's name and subtitle or localized defaults. Start subscribes to the tournament manager, a
 * "Seasons" change re-raises both texts, and OnDestroy unsubscribes.
 */
using UnityEngine;
using RentaFen;
using Dice.Client.Modules.Localization;
using TorneVik.Common;

public class TournamentLobbyMainMenuCellViewModel : ViewModel
{
	private TournamentManager _tournamentManager;

	protected override void Start() 
	{
		_tournamentManager = CommonServiceFactory.GetService<TournamentManager>();
		_tournamentManager.OnPropertyChanged += HandleTournamentManagerPropertyChanged;
	}

	private void HandleTournamentManagerPropertyChanged(string propertyName)
	{
		// Other property names from the manager are ignored.
		if (propertyName == "Seasons")
		{
			RaisePropertyChanged("SeasonsTournamentName", SeasonsTournamentName);
			RaisePropertyChanged("SeasonsTournamentSubtitle", SeasonsTournamentSubtitle);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// The null check covers an object destroyed before Start ran, when nothing was subscribed.
		if (_tournamentManager != null)
		{
			_tournamentManager.OnPropertyChanged -= HandleTournamentManagerPropertyChanged;
		}
	}

	public string SeasonsTournamentName
	{
		get
		{
			// Before Start runs, _tournamentManager is null and the localized default is returned.
			if (_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Season != null)
			{
				return _tournamentManager.ActiveSeason.Season.Name;
			}
			return LocalizationManager.GetString("MainMenuTournamentLobbyCellTitle", "Tournament Lobby", "The title of the main menu tournament lobby cell");
		}
	}

	public string SeasonsTournamentSubtitle
	{
		get
		{
			if (_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Season != null)
			{
				return _tournamentManager.ActiveSeason.Season.Subtitle;
			}
			return LocalizationManager.GetString("MainMenuTournamentLobbyCellSubtitle", "Play Now!", "The subtitle of the main menu tournament lobby cell");
		}
	}
}
