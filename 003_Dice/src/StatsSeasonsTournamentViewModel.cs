/*
 * Shows the player's active tournament season figures (trophies, average score and games played)
 * as text. Each falls back to "--" when there is no manager, no active season or no player entry.
 * Buttons open the tournament lobby in its stats context or load the tournament season
 * leaderboard. Whenever TournamentManager reports a change to Seasons, every bound property is
 * raised again.
 */
using Dice.Client;
using UnityEngine;
using TorneVik.Common;
using RentaFen;

public class StatsSeasonsTournamentViewModel : ViewModel
{
	private TournamentManager _tournamentManager;

	// Use this for initialization
	void Awake () {
		_tournamentManager = CommonServiceFactory.GetService<TournamentManager>();

		// Only a Seasons change matters here; each dependent property is re-raised with its
		// freshly computed value.
		_tournamentManager.OnPropertyChanged += (propertyName) => {
			if (propertyName == "Seasons")
			{
				RaisePropertyChanged("Trophies", Trophies);
				RaisePropertyChanged("AvgScore", AvgScore);
				RaisePropertyChanged("GamesPlayed", GamesPlayed);
				RaisePropertyChanged("HasActiveSeason", HasActiveSeason);
			}
		};
	}
	
	public void MoreTournaments() {
		RaiseTrigger("MoreTournaments");
		RaiseTrigger("StatsButton");
		var tournamentLobbyView = CommonServiceFactory.GetService<TournamentLobbyViewModel>();
		if (tournamentLobbyView != null)
		{
			// The context is set before the push so the lobby opens in its stats mode.
			tournamentLobbyView.Context = TournamentLobbyViewModel.ShowContext.Stats;
			CommonServiceFactory.GetService<RootViewStack>().Push(tournamentLobbyView, false, true);
		}
	}

	public void SeasonLeaderboard()
	{
		RaiseTrigger("StatsButton");
		if (_tournamentManager != null)
		{
			_tournamentManager.HasOpenedSeasonLeaderboardMenu = true;
			// The leaderboard view model exists only after its scene has loaded, so it is set to
			// the tournament season type and pushed inside the callback.
			CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<SeasonsLeaderboardViewModel>(vm =>
			{
				vm.SeasonDisplayType = SeasonsLeaderboardViewModel.SeasonType.Tournament;
				CommonServiceFactory.GetService<RootViewStack>().Push(vm, false, true);
			});
		}
	}

	public string Trophies {
		get {
			if (_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Player != null) {
				return _tournamentManager.ActiveSeason.Player.TotalRewards.ToString();
			}
			return "--";
		}
	}
	public string AvgScore {
		get {
			if (_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Player != null) {
				// A fractional average is truncated by the int cast, so 187.9 shows as 187.
				return ((int)_tournamentManager.ActiveSeason.Player.AverageScore).ToString();
			}
			return "--";
		}
	}
	public string GamesPlayed {
		get {
			if (_tournamentManager != null && _tournamentManager.ActiveSeason != null && _tournamentManager.ActiveSeason.Player != null) {
				return _tournamentManager.ActiveSeason.Player.TotalEntries.ToString();
			}
			return "--";
		}
	}

	public bool HasActiveSeason
	{
		get {
			// Reads the manager from the service factory on every call instead of using the cached
			// field.
			return CommonServiceFactory.GetService<TournamentManager>().ActiveSeason != null;;
		}
	}
}
