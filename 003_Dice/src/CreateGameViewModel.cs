/*
 * Drives the create-game menu, where each Play method starts one way of finding an opponent. All
 * of them except PlayWithNewBuddy return early until the find-a-buddy new-user flow is finished.
 * PlayWithNewBuddy requests a random game from GamesManager and, when it arrives, loads and shows
 * the PVP gameboard, keeping the game in _createdGame until then. The read-only properties build
 * cell text from RankedPlayManager's current tier and from the Facebook connection state. OnEnable
 * raises change notifications for several of them and starts a coroutine that rotates the Facebook
 * subtitle while not connected.
 */
using System.Collections;
using Dice.Client;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Networking;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client.Modules.Game;
using System;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using UnityEngine.UI;
using Opencoding.CommandHandlerSystem;
using Debug = UnityEngine.Debug;
using TorneVik.Dice.Common;

public class CreateGameViewModel : ViewModel
{
	private bool _isSearching;
	/// <summary>
	/// Set when a random game arrives and cleared once the gameboard shows it, so CreatedGame is
	/// non-null only during that load.
	/// </summary>
	private Game _createdGame;
	private string _facebookCellSubtitle;
	private Coroutine _facebookCellSubtitleRoutine;

	public bool IsSearching
	{
		get
		{
			return this._isSearching;
		}
		set
		{
			this._isSearching = value;
			RaisePropertyChanged("IsSearching", IsSearching);
		}
	}

	public bool CanNavigate { get; set; }

    public Game CreatedGame
	{
		get { return _createdGame; }
	}

	public override void HandleSegueComplete()
	{
		base.HandleSegueComplete();

		// The new-user steps run only while this component is active and enabled, but the
		// broadcast to children below runs either way.
		if (this.isActiveAndEnabled)
		{
			NewUserExperienceManager.StartFindaBuddyNUX();
			NewUserExperienceManager.HideIfViewNotActive(this);

			// Checked after StartFindaBuddyNUX, so the FTUE check only fires once that flow
			// reports it has finished.
			if (NewUserExperienceManager.HasFinishedFindaBuddyNUX)
			{
				CommonServiceFactory.GetService<FtueManager>().CheckFtue(ScreenTrigger.RevampMainMenu);
			}
		}

		BroadcastMessage("HandleParentSegueComplete",SendMessageOptions.DontRequireReceiver);
	}

	protected override void Start()
    {
	    var rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
	    // Only the SeasonsUpdated change is forwarded, and it is raised with a null name and value
	    // rather than once per ranked property.
	    rankedPlayManager.OnPropertyChanged += propertyName =>
		    {
				if (propertyName == "SeasonsUpdated")
				{
					RaisePropertyChanged(null, null);
				}
		    };
    }

	protected override void OnEnable()
	{
		base.OnEnable();
		RaisePropertyChanged("PromotedBuddiesActivated", PromotedBuddiesActivated);

		RaisePropertyChanged("FacebookCellSubtitle", FacebookCellSubtitle);
		RaisePropertyChanged("HasActiveSeason", HasActiveSeason);

		// The routine handle is passed by ref so the helper can replace an earlier run when the
		// view is enabled again.
		this.StartOrRestartCoroutine(ref _facebookCellSubtitleRoutine, CycleFacebookCellSubtitles());
	}

	private IEnumerator CycleFacebookCellSubtitles()
	{
		FacebookManager fbManager = CommonServiceFactory. GetService<FacebookManager>();

		// Each pass shows three subtitles for 4 seconds each, a 12-second cycle. The connection is
		// checked only between full passes, so after connecting the loop can keep setting text for
		// up to 12 more seconds. While connected, the getter ignores that stored text anyway.
		while (!fbManager.IsConnected)
		{
			FacebookCellSubtitle = LocalizationManager.GetString("NewGameCell.FacebookPlayBuddies", "Play with your buddies", "One of the subtitles on the Facebook cell in the create game menu");
			
			yield return new WaitForSeconds(4);

			FacebookCellSubtitle = LocalizationManager.GetString("NewGameCell.NewGameCell.FacebookExclusiveDice", "Get Exclusive Facebook Dice", "One of the subtitles on the Facebook cell in the create game menu");

			yield return new WaitForSeconds(4);

			FacebookCellSubtitle = LocalizationManager.GetString("NewGameCell.NewGameCell.FacebookExclusiveFrame", "Show off with a Facebook Frame", "One of the subtitles on the Facebook cell in the create game menu");

			yield return new WaitForSeconds(4);
		}

		// After connecting, one more notification makes bindings re-read the getter, which now
		// returns the friend-count text.
		RaisePropertyChanged("FacebookCellSubtitle", FacebookCellSubtitle);
	}

	public void OnLoaded()
    {
		CanNavigate = true;
        CommonServiceFactory.GetService<Views>().CreateGameView = this;

        DomainEvents.RegisterDomainEventHandler<DeepLinkRequestedEvent>(evt =>
            {
                // Only the path is compared ignoring case. A matching deep link pushes this view
                // onto the root stack.
                if (evt.Uri.Host == "game" && evt.Uri.AbsolutePath.Equals( "/challenge/open",StringComparison.OrdinalIgnoreCase))
                {
                    CommonServiceFactory.GetService<RootViewStack>().Push(this);
                }
            });
    }

	public void PlayWithFacebookFriend()
	{
		// It's too soon!
		if (!NewUserExperienceManager.HasFinishedFindaBuddyNUX) return;

		CommonServiceFactory.GetService<Views>().RematchBuddyView.SetFacebookOnly(true);
		CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().RematchBuddyView);
	}

	public void PlayWithNewBuddy()
	{
		// The popup and the fullscreen transition-in start before either branch, and the callback
		// of each branch ends them whatever the result.
		var popUp = new IndeterminateOperationPopup(LocalizationManager.GetString("SearchingBuddyUsername", "Searching...", "Shown in indeterminate progress spinner popup while searching for an opponent by username"));
		DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
        // First-time players take this branch: the request passes true for both flags instead of
        // AppConfig.PreferBots and false. The flow is then marked complete right after the request
        // is sent, without waiting for the callback.
        if (! NewUserExperienceManager.HasFinishedFindaBuddyNUX)
		{
			IsSearching = true;
			CommonServiceFactory.GetService<GamesManager>().CreateRandomGame(StartContext.MainMenu, true, true,
				(err, newGame) =>
				{
					DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
					popUp.ReleaseReservation();
					IsSearching = false;
					if (newGame != null)
					{
						_createdGame = newGame;
						var gameboardsLoader = CommonServiceFactory.GetService<GameboardsLoader>();
						// The gameboard loads asynchronously, and _createdGame holds the game
						// until the board has been given it and shown.
						gameboardsLoader.GetPVPGameboardViewModel(gameboardView =>
						{
							gameboardView.Game = newGame;
							gameboardView.Show(false);
							_createdGame = null;
						});
					}
				});

			NewUserExperienceManager.CompleteFindaBuddyNUX(true);

			return;
		}

		IsSearching = true;

		CommonServiceFactory.GetService<GamesManager>().CreateRandomGame(StartContext.MainMenu, AppConfig.PreferBots,
			false, (err, newGame) =>
			{
				DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
				popUp.ReleaseReservation();
				IsSearching = false;
				if (newGame != null)
				{
					_createdGame = newGame;
					var gameboardsLoader = CommonServiceFactory.GetService<GameboardsLoader>();
					gameboardsLoader.GetPVPGameboardViewModel(gameboardView =>
					{
						gameboardView.Game = newGame;
						gameboardView.Show(false);
						_createdGame = null;
					});
				}
			});
	}


	public void PlayDiceDuel()
	{

        if( ! NewUserExperienceManager.HasFinishedFindaBuddyNUX)
			return;

        RankedPlayManager rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();

        // With no active season, the tap does nothing.
        if( rankedPlayManager.ActiveSeason != null )
		    rankedPlayManager.CreateRankedGame(StartContext.MenuRankedCell);
	}

    public bool HasFreeRanked
    {
        get
        {
            RankedPlayManager rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
            // Reports false whenever no season is active.
            return rankedPlayManager.ActiveSeason != null && rankedPlayManager.ActiveSeason.Player.HasFreeAnte;
        }
    }

	public string RankedCost
	{
		get
		{
            RankedPlayManager rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
            // Returns null when there is no tier or no ante cost. Otherwise the quantity and the
            // commodity's sprite string are joined, for example an ante of 50 gives "50" followed
            // by the sprite, and passed into the localized template.
            if( rankedPlayManager.GetCurrentTier() == null || rankedPlayManager.GetCurrentTier().AnteCost == null )
				return null;

			return LocalizationManager.GetString("RankedCostv2", "Ante ~ to start!", "Cost shown on ranked cell")
                .LeanFormat(new object[] { rankedPlayManager.GetCurrentTier().AnteCost.Quantity + CommodityStringHelper.GetSprite(rankedPlayManager.GetCurrentTier().AnteCost.CommodityKey) });
		}
	}
    public string FreeDiceDuelText
    {
        get
        {
			string free = LocalizationManager.GetString("FreeCaps", "FREE", "Shown as the cost on a button when the cost is free should be capitalized");

			// The localized word for free goes through CommodityStringHelper.FormatString before
			// it is put into the template.
			return LocalizationManager.GetString("FreeRankedCostText", "Start a ~ Dice Duel", "Cost shown on ranked cell when free game available"
				).LeanFormat(new object[1]{ 
					CommodityStringHelper.FormatString(free,true,false,false) });
			}
	   }

	public string RankedPrize
	{
        get
        {
            RankedPlayManager rankedPlayManager = CommonServiceFactory.GetService<RankedPlayManager>();
            // A missing tier or an empty reward list gives null. Otherwise only the first win
            // reward is shown, built the same way as RankedCost.
            if( rankedPlayManager == null || rankedPlayManager.GetCurrentTier() == null || rankedPlayManager.GetCurrentTier().WinRewards.Length == 0)
                return null;

            return LocalizationManager.GetString("RankedPrize", "Winner gets ~", "Prize shown on ranked cell")
                .LeanFormat(new object[] { rankedPlayManager.GetCurrentTier().WinRewards[0].Quantity + CommodityStringHelper.GetSprite(rankedPlayManager.GetCurrentTier().WinRewards[0].CommodityKey) });
        }
	}

	public void PlayRematch()
	{
		// It's too soon!
		if (!NewUserExperienceManager.HasFinishedFindaBuddyNUX) return;

		CommonServiceFactory.GetService<Views>().RematchBuddyView.SetFacebookOnly(false);

		CommonServiceFactory.GetService<RootViewStack>().Push(CommonServiceFactory.GetService<Views>().RematchBuddyView);
	}

	public void PlayUsernameSearch()
	{
		// It's too soon!
		if (!NewUserExperienceManager.HasFinishedFindaBuddyNUX) return;

		// The username search view lives in its own scene and is pushed only after the scene
		// loader returns its view model.
		CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<SearchBuddyUsernameViewModel>(
		viewModel =>
		{
			CommonServiceFactory.GetService<RootViewStack>().Push(viewModel, true);
		});
	}

	public void PlayLocal()
	{
		// It's too soon!
		if (!NewUserExperienceManager.HasFinishedFindaBuddyNUX) return;

		var gameboardsLoader = CommonServiceFactory.GetService<GameboardsLoader>();
		gameboardsLoader.GetPVPGameboardViewModel(gameboardView =>
		{
			// The board is prepared for a local game before it is shown.
			gameboardView.PrepareLocalGame(false);
			gameboardView.Show(false);
		});
	}



	public bool PromotedBuddiesActivated
	{
		get
		{
			return AppConfig.PromotedBuddiesActivated;
		}
	}

	public void ActivatePromotedBuddies()
	{
		var userService = CommonServiceFactory.GetService<UserService>();
		// Only a successful update sets the local flag and notifies bindings. On error the flag is
		// left as it was and an alert is raised instead.
		userService.Update(userService.User.Name, null, null, true, (error) =>
			{
				if (error == null)
				{
					AppConfig.PromotedBuddiesActivated = true;
					RaisePropertyChanged("PromotedBuddiesActivated", PromotedBuddiesActivated);
				}
				else
				{
					DomainEvents.Raise(new AlertEvent()
					{
						Title = string.Empty,
						Message = LocalizationManager.GetString("PromotedBuddiesActivationFailed", "Could not activate Promoted Buddies, try again in a moment",
																"This message is called when a user's attempt to activate Promoted Buddies Fails")
					});
				}
			});
	}

    public bool HasActiveSeason
    {
		// Ranked cells stay hidden until the find-a-buddy flow is done, which matches the early
		// return in PlayDiceDuel.
		get { return NewUserExperienceManager.HasFinishedFindaBuddyNUX && CommonServiceFactory.GetService<RankedPlayManager>().ActiveSeason != null; }
    }

	public string FacebookCellSubtitle
	{
		get
		{
			FacebookManager fbManager = CommonServiceFactory.GetService<FacebookManager>();

			// When connected, the stored subtitle is ignored and the text is built from
			// TotalFriendCount; with the default string, 12 friends gives "12 Buddies to play".
			if (fbManager.IsConnected)
			{
				return string.Format(LocalizationManager.GetString(
					"FacebookButtonConnectedDesc2", "{0} Buddies to play",
					"Subtitle of the Facebook Button when connected."), fbManager.TotalFriendCount);
			}

			return _facebookCellSubtitle;
		}
		set
		{
			_facebookCellSubtitle = value;
			// The notification carries the stored value, which can differ from what the getter
			// returns while connected.
			RaisePropertyChanged("FacebookCellSubtitle", value);
		}
	}

}
