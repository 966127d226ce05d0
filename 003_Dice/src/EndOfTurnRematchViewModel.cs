/*
 * Rematch variant of the opponent promo. On each enable it picks a random non-promoted suggested
 * user, and play creates a game with that user. A failure shows an alert; success opens the PVP
 * gameboard with the new game.
 */
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.Localization;
using TorneVik.Dice.Common;
using UnityEngine;

public class EndOfTurnRematchViewModel : EndOfTurnBaseMatchViewModel
{
	
	public EndOfTurnRematchViewModel()
	{
	}

	protected override void GetMatchUser()
	{
		// With no users, the previous opponent and images stay in place.
		if (_suggestedUsersManager != null && _suggestedUsersManager.NonPromotedUsers != null && _suggestedUsersManager.NonPromotedUsers.NullSafeCount() > 0)
		{
			// The upper bound of the integer Random.Range is exclusive, so 4 users give an index
			// from 0 to 3.
			int index = Random.Range(0, _suggestedUsersManager.NonPromotedUsers.NullSafeCount());
			MatchUser = _suggestedUsersManager.NonPromotedUsers[index];
			LoadImages();
		}
	}

	public void OnClickPlay()
	{
		if (IsLoading || MatchUser == null)
		{
			return;
		}
		IsLoading = true;
		GamesManager gamesManager = CommonServiceFactory.GetService<GamesManager>();
		gamesManager.CreateGame(MatchUser.Id, StartContext.EotoNewGame, (error, game) =>
		{
			IsLoading = false;
			// Shows the alert on any error or on a null game. A null game is logged as well.
			if (error != null || game == null)
			{
				if (game == null)
				{
					UnityEngine.Debug.LogError("Null received for GetGame even though there was no error reported");
				}
				
                DomainEvents.Raise(new AlertEvent()
                {
                    Title = LocalizationManager.GetString("OpenGameErrorTitle"),
                    Message = LocalizationManager.GetString("OpenGameErrorMessage")
                });
			}
			else
			{
				// Opens the PVP gameboard with the created game.
				CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
				{
					gameboardView.Game = game;
				});
			}
		});
	}
}
