/*
 * Backs a cell for a tournament the player is still in. SetData stores the ClientTournamentDto,
 * resolves its icon and precomputes the next standing cutoff above the player's high score. While
 * the cell's GameObject is active, a coroutine started in OnEnable re-raises EndTimer every second
 * so the countdown stays current. Subtitle turns the precomputed cutoff into a score-needed line,
 * or shows an encouragement when no higher cutoff exists.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using System;
using System.Collections;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

public class SeasonsTournamentPendingTournamentCellViewModel : ViewModel
{
	ClientTournamentDto _tournament;
	Sprite _tournamentIcon;
	/// <summary>
	/// Set by CalcNextStanding; null makes Subtitle show the leading message.
	/// </summary>
	TournamentRankStanding _nextStanding;
	Coroutine _updateTimerRoutine;

	public SeasonsTournamentPendingTournamentCellViewModel()
    {
	}

	public override void SetData(object data)
	{
		_tournament = data as ClientTournamentDto;
		if (_tournament == null)
		{
			// Called even for null data so a reused cell does not keep the previous tournament's
			// cutoff.
			CalcNextStanding();
			return;
		}

		if (_tournament.TournamentMetadata == null || _tournament.TournamentMetadata.IconUrl == null)
		{
			var imageService = CommonServiceFactory.GetService<StaticImages>();
			if (_tournament.TournamentMetadata != null && _tournament.TournamentMetadata.Type == TournamentType.Premium)
			{
				_tournamentIcon = imageService.DefaultPremiumTournamentIconSprite;
			}
			else
			{
				_tournamentIcon = imageService.DefaultTournamentIconSprite;
			}
		}
		else
		{
			CommonServiceFactory.GetService<TextureManager>().GetSpriteAsync(_tournament.TournamentMetadata.IconUrl, texture =>
			{
				_tournamentIcon = texture;
				RaisePropertyChanged(nameof(Image), Image);
			});
		}

		CalcNextStanding();
	}

	protected override void OnEnable()
	{
		base.OnEnable();
		this.StartOrRestartCoroutine (ref _updateTimerRoutine, RefreshTimerCor ());
	}

	IEnumerator RefreshTimerCor()
	{
		// The loop ends once the GameObject is deactivated; OnEnable starts it again.
		while (this.gameObject.activeInHierarchy)
		{
            RaisePropertyChanged(nameof(EndTimer), EndTimer);
            yield return new WaitForSeconds (1);
		}
	}

	public Sprite Image
	{
		get
		{
			return _tournamentIcon == null ? null : _tournamentIcon;
		}
	}

	public string Name
	{
		get
		{
			return _tournament == null || _tournament.TournamentMetadata == null ? null : _tournament.TournamentMetadata.Name;
		}
	}

	public string EndTimer
	{
		get
		{
			if (_tournament == null || _tournament.TournamentMetadata == null || _tournament.TournamentMetadata.End == null)
			{
				return null;
			}
			else if (_tournament.TournamentMetadata.End <= NetworkService.ApproximateServerTime)
			{
				return LocalizationManager.GetString("PlayNow");
			}
			else
			{
				TimeSpan remaining = _tournament.TournamentMetadata.End.Value - NetworkService.ApproximateServerTime;
				return LocalizationManager.GetString("PendingCellEndTimer", "Ends in: ~", "Timer shown on pending cell").LeanFormat(remaining.FriendlyText());
			}
		}
	}

	public string Subtitle
	{
		get
		{
			if (_nextStanding == null)
			{
				return LocalizationManager.GetString("YouAreWinning", "You're winning!\nStay in the lead!", "The player has the best score in the tournament.  Encourage them to enter again to stay in the lead.");
			}

			// With Percentage ranking a threshold of 10 renders as "Top 10%"; with Rank it renders
			// as "Top 10".
			string percentage = _nextStanding.RankMethod == LeaderboardRankMethod.Percentage ? "%" : string.Empty;
			string placeOrPercentage = string.Format(LocalizationManager.GetString("TopStandingPercentage", "Top {0}{1}", "Displayed on the pending tournament cell in the tournament lobby when rank threshold is percentage"), _nextStanding.RankThreshold, percentage);
			// Example: a next cutoff of 900 and a stored high score of 600 give scoreRequired 300;
			// a null high score counts as 0.
			int playerScore = (int)_nextStanding.RankScore;
			int scoreRequired = playerScore - (int)_tournament.PlayerData.HighScore.GetValueOrDefault();

			// A rank threshold of 1 uses the 1stPlace text instead of "Top 1".
			if (_nextStanding.RankThreshold == 1 && _nextStanding.RankMethod == LeaderboardRankMethod.Rank)
			{
				placeOrPercentage = LocalizationManager.GetString("1stPlace");
			}

			return string.Format(LocalizationManager.GetString("TournamentLobbyPendingSubtitle"), scoreRequired, placeOrPercentage);
		}
	}

	public void TournamentStandings()
	{
		CommonServiceFactory.GetService<TournamentManager>().EnterTournamentDetails(_tournament);
	}

	void CalcNextStanding()
	{
		_nextStanding = null;
		if (_tournament != null && _tournament.Standings != null)
		{
			// Walks the cutoffs in list order, remembering each one the high score is below and
			// stopping at the first one it meets. Example: cutoffs 900, 500, 200 and high score
			// 600 leave 900. A null high score, or one meeting the first cutoff, leaves null.
			foreach (TournamentRankStanding cutoff in _tournament.Standings)
			{
				if (_tournament.PlayerData.HighScore == null || _tournament.PlayerData.HighScore >= cutoff.RankScore)
				{
					break;
				}
				_nextStanding = cutoff;
			}
		}
	}

	public void ClickOnTournamentCell()
	{
		CommonServiceFactory.GetService<TournamentManager>().EnterTournamentDetails(_tournament);
	}
}
