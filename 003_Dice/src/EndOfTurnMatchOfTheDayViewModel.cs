/*
 * Match of the Day variant of the opponent promo. It takes the manager's MatchOfTheDayUser as the
 * opponent, shows that user's first incentive as the prize, and starts a Match of the Day game on
 * play.
 */
using Dice.Client;
using Dice.Client.Modules.Localization;
using TorneVik.Common;

public class EndOfTurnMatchOfTheDayViewModel : EndOfTurnBaseMatchViewModel
{
	
	public EndOfTurnMatchOfTheDayViewModel()
	{
	}

	protected override void Start()
	{
		base.Start();
		// Picks the opponent again whenever the manager reports a change to MatchOfTheDayUser.
		_suggestedUsersManager.OnPropertyChanged += (propertyName) =>
			{
				if(propertyName == "MatchOfTheDayUser")
				{
					GetMatchUser();
				}
			};
	}
	protected override void GetMatchUser()
	{
		// Keeps the previous user and images when the manager has no Match of the Day user.
		if (_suggestedUsersManager != null && _suggestedUsersManager.MatchOfTheDayUser != null)
		{
			MatchUser = _suggestedUsersManager.MatchOfTheDayUser;
			LoadImages();
		}
	}

	public string PrizeText
	{
		get
		{
			// Returns an empty string unless the first incentive exists. For example, a quantity
			// of 3 puts "3 " plus the coloured commodity sprite into "Try to Earn {0}".
			if (_matchUser != null && _matchUser.Incentives.Length > 0 && _matchUser.Incentives[0] != null)
			{
				return string.Format(LocalizationManager.GetString("EndOfTurnMatchOfTheDayPrize", "Try to Earn {0}", "Displays the reward information in the Match of the Day end of turn promo"), _matchUser.Incentives[0].Quantity + " " + CommodityStringHelper.GetColoredSprite(_matchUser.Incentives[0].CommodityKey, ActiveColorDatabase.Instance.ColorDatabase.GetEntry("WBThemeColorLightTextOnLightBackgroundContrast").colorValue));
			}
			return string.Empty;
		}
	}

	public void OnClickPlay()
	{
		if (_matchUser != null && !IsLoading)
		{
			// Blocks further taps until the start callback clears the flag.
			IsLoading = true;
			_suggestedUsersManager.StartMatchOfTheDayGame((Dice.Client.Modules.Game.Game newGame) =>
			{
				IsLoading = false;
				// With a null game, only the loading flag is cleared and no gameboard opens.
				if (newGame != null)
				{
					CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
					{
						gameboardView.Game = newGame;
					});
				}
			}, StartContext.ModalMatchOfTheDay);
		}
	}
}
