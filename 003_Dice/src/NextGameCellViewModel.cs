/*
 * View model for one game cell in a games list, fed a GameInfoDto through SetData and read by
 * bound views through its properties and property-changed notifications. SetData swaps in the
 * opponent's picture (a remote sprite, or a default image when there is no URL) and starts an
 * asynchronous vanity-frame load whose result arrives through its own notification. A picture
 * request made while the object is inactive is deferred with a flag that OnEnable consumes.
 * OpenGame opens a saved local game or downloads a remote one behind fullscreen transitions, and
 * GoToNewGameScreen navigates differently depending on a feature flag.
 */
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Game;
using TorneVik.Dice;
using TorneVik.Dice.Common;
using Dice.Client.Modules.Localization;
using RentaFen;
using Dice.Client.Modules.UI;
using System.Collections.Generic;
using ServiceFactory = TorneVik.Common.CommonServiceFactory;

public class NextGameCellViewModel : ViewModel 
{
	#region Private Data Members
	
	/// <summary>
	/// Set only in SetData; properties that dereference it without a null check need SetData to
	/// have run first.
	/// </summary>
	private GameInfoDto _gameInfo;
	private Sprite _opponentPicture;
	private Sprite _userVanityFrame;
	/// <summary>
	/// Kept so GetOpponentPicture can tell the default image apart from a downloaded sprite and
	/// never release the default's texture.
	/// </summary>
	private Sprite defaultProfilePicture;
	private bool _isLoading;
	private UserService _userService;
	/// <summary>
	/// Set when a picture was requested while the GameObject was inactive; OnEnable clears it and
	/// repeats the request.
	/// </summary>
	private bool _isOpponentPictureStale;
	
	#endregion

	#region Public Members
	
	public string[] categories = new string[] 
	{
		"ones", "twos", "threes", "fours",  "fives",  "sixes",  "3 of a kind", "4 of a kind",
		"full house", "sm. straight", "large straight", "5 of a kind",  "chance"
	};
	
	#endregion
	
	#region Life Cycle
	
	public NextGameCellViewModel ()
	{
	}
	
	public override void SetData (object data)
	{
		_userService = ServiceFactory.GetService<UserService>();
		_gameInfo = (GameInfoDto)data;
		// Clears any frame left from earlier data, so a reused cell shows the default frame until
		// the new load's callback succeeds.
		_userVanityFrame = null;
		
		if (!string.IsNullOrEmpty(_gameInfo.OpponentPictureUrlMedium))
		{
			GetOpponentPicture();
		}
		else
		{
			defaultProfilePicture = ServiceFactory.GetService<StaticImages>().GetDefaultProfilePicture(_gameInfo.OpponentUserId);
			_opponentPicture = defaultProfilePicture;
		}
		
		//Always raise the property changed when SetData gets called because
		//this ViewModel will be in a state where we want to update the local 
		//propertes from the DTO. 
		RaisePropertyChanged(null, null);
		
		// Runs after the blanket notification, so a frame that loads later announces itself with
		// its own UserVanityFrame notification.
		LoadVanityFrame();
	}

	protected override void OnEnable ()
	{
		base.OnEnable ();
		
		if (_isOpponentPictureStale)
		{
			_isOpponentPictureStale = false;
			GetOpponentPicture(); 
		}
		
		LoadVanityFrame();

			
		// DisableCell and OpponentNameColor come from onboarding state, which can change while the
		// cell is disabled, so they are re-announced on every enable.
		RaiseForDisabledState();
	}
	
	#endregion
	
	#region Event Handlers
	
	private void LoadVanityFrame() {
		// The opponent is the player whose UserId equals OpponentUserId; for example,
		// OpponentUserId 7 with Player1.UserId 7 selects Player1, while any other value selects
		// Player2.
		if (_gameInfo != null && _gameInfo.Player1 != null && _gameInfo.Player2 != null) {
			PlayerInfoDto opponent = _gameInfo.OpponentUserId == _gameInfo.Player1.UserId 
									 ? _gameInfo.Player1 : _gameInfo.Player2;
			if (opponent != null && opponent.EquippedVanityItems != null && !string.IsNullOrEmpty(opponent.EquippedVanityItems.GetCommodityKeyForVanityFrame())) {
				CommonServiceFactory.GetService<VanityItemManager>().LoadVanityFrameSprite(opponent.EquippedVanityItems, delegate(Sprite texture) {
					// A null sprite is ignored, so the getter keeps returning the default frame.
					if (texture != null) {
						_userVanityFrame = texture;
						RaisePropertyChanged("UserVanityFrame", UserVanityFrame);
					}
				});
			}
		}
	}

	public Sprite UserVanityFrame {
		get {
			return (_userVanityFrame != null) ? _userVanityFrame : ServiceFactory.GetService<StaticImages>().DefaultVanityFrameSprite;
		}
	}

	
	/// <summary>
	/// Opens the game.
	/// </summary>
	public void OpenGame () 
	{
		// Taps are ignored while onboarding disables this cell.
		if (DisableCell)
			return ;
		
		// Blocks repeat taps while a download is running; the local branch never sets IsLoading.
		if (IsLoading == false)
		{
			//for games saved to disk we just need to open the game, nothing needs to be downloaded
			if (_gameInfo.IsLocalGame())
			{
				// Transition In is raised before the load, and Out is raised inside the callback
				// after the gameboard has been requested.
				DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
				ServiceFactory.GetService<GamesManager>().GetLocalGame(_gameInfo.GameId, delegate (Game game) 
				{
					ServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView)
					{
						gameboardView.Game = game;
					});
					
					DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
				}); 
			}
			else
			{
				// Set before the request so a second tap during the download falls through the
				// check above.
				IsLoading = true;
				DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.In));
				ServiceFactory.GetService<GamesManager>().DownloadGame(_gameInfo.GameId, delegate(Error error, Game game) 
				{
					DomainEvents.Raise(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
					IsLoading = false;
				
					// A null game counts as a failure even without an error; it is also logged,
					// and either way the user gets the same localized alert.
					if (error != null || game == null)
					{
						if (game == null) 
						{
							Debug.LogError("Null received for GetGame even though there was no error reported");
						}
						
						DomainEvents.Raise(new AlertEvent()
						{
							Title = LocalizationManager.GetString("OpenGameErrorTitle"),
							Message = LocalizationManager.GetString("OpenGameErrorMessage"),
						});
						
						return;
					}
					ServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView)
					{
						gameboardView.Game = game;
					});
			
				});
			}
		}
	}
	
	public void GoToNewGameScreen()
	{
		// With the flag on, the lobby is opened and the stack is popped back to the root before
		// the new-game overlay is pushed, tagged with this class name as its source.
		if (Singleton<FeatureService>.Instance.HasFeature("DiceUXV5")) {
			ApplicationRootViewModel root = ServiceFactory.GetService<ApplicationRootViewModel>();
			root.OpenMainLobby();
			ServiceFactory.GetService<RootViewStack>().Pop(root);

			NewGameOverlayViewModel view = ServiceFactory.GetService<Views>().NewGameOverlayView;
			if(view != null) {
				view.InvokedFrom = typeof(NextGameCellViewModel).Name;
				ServiceFactory.GetService<RootViewStack>().Push(view, true, true);
				
				OnboardingManager onboardingManager = ServiceFactory.GetService<OnboardingManager>();
				// Moves onboarding on from the new-game instruction step to the smart-match step
				// only when that instruction step is current.
				if (onboardingManager != null && onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoNewGameInstruction) {
					onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.EotoSmartMatch);
				}
			}
		} else {
			var views = ServiceFactory.GetService<Views>();
			var createView = views.CreateGameView;
			var rootView = ServiceFactory.GetService<RootViewStack>();
			
			if (createView != null)
			{
				// Takes the create view out of the stack before pushing it, so that this instance
				// ends up on top.
				rootView.Remove(views.CreateGameView, segueRemovedView: false);
				rootView.Push(createView);
				
				ServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView)
				{
					// The gameboard is also taken off the stack once the loader hands it back.
					rootView.Remove(gameboardView, segueRemovedView: false);
				});
			}			
		}
	}

	#endregion
	
	#region Public Properties

	public bool IsLoading
	{
		get
		{
			return _isLoading;
		}
		set
		{
			_isLoading = value;

			// Raises a notification on every set, even when the value is unchanged.
			RaisePropertyChanged("IsLoading", value);
		}
	}
	
	public bool IsGameOver
	{
		get
		{
			return _gameInfo.IsGameOver;
		}
	}
	
	public string OpponentName
	{
		get
		{
			// Returns an empty string when no data has been set.
			return (_gameInfo != null) ? LocalizationManager.SwapSearchingText(_gameInfo.OpponentName) : string.Empty;
		}
	}
	
	public Sprite OpponentPicture
	{
		get
		{
			return _opponentPicture;
		}
	}
	
	public string GameOverSummary
	{
		get
		{
			// Stays empty for any status not handled below, or when there is no data or no
			// signed-in user.
			string summary = string.Empty;
			
			if (_gameInfo != null && _userService.User != null)
			{
				if (_gameInfo.Status == GameStatus.Declined)
				{
					// For a declined game, a user who is Player2 sees "You declined"; anyone else
					// sees "You were declined".
					if (_gameInfo.Status == GameStatus.Declined && _gameInfo.Player2.UserId == _userService.User.Id)
					{
						summary = LocalizationManager.GetString("GameOverYouDeclined", "You declined", "Shown as the game over blurb in game cells on the main menu");
					}
					else
					{
						summary = LocalizationManager.GetString("GameOverTheyDeclined", "You were declined", "Shown as the game over blurb in game cells on the main menu");
					}
				}
				else if (_gameInfo.Status == GameStatus.GameOver)
				{
					if (_userService.User.Id == _gameInfo.WinningPlayerId)
					{
						summary = LocalizationManager.GetString("GameOverYouWon", "You won!", "Shown as the game over blurb in game cells on the main menu");
					}
					else
					{
						summary = LocalizationManager.GetString("GameOverTheyWon", "You lost!", "Shown as the game over blurb in game cells on the main menu");
					}
				}
				else if (_gameInfo.Status == GameStatus.Tie)
				{
					summary = LocalizationManager.GetString("GameOverTied", "You tied!", "Shown as the game over blurb in game cells on the main menu");
				}
				else if (_gameInfo.Status == GameStatus.Resigned)
				{
					// In a resignation, the resigning player is shown as the loser and the other
					// player as the winner.
					if (_userService.User.Id == _gameInfo.ResigningPlayerId)
					{
						summary = LocalizationManager.GetString("GameOverTheyWon", "You lost!", "Shown as the game over blurb in game cells on the main menu");
					}
					else
					{
						summary = LocalizationManager.GetString("GameOverYouWon", "You won!", "Shown as the game over blurb in game cells on the main menu");
					}
				}
			}
			
			return summary;
		}
	}

	#endregion
	
	#region Private Methods

	private void GetOpponentPicture()
	{
		// Unity cannot start coroutines on an inactive GameObject, so the request is deferred
		// through the stale flag.
		if (this.gameObject.activeInHierarchy)
		{	
			var textureManager = ServiceFactory.GetService<TextureManager>();
			// Releases the texture of a previously downloaded picture before replacing it; the
			// default image is left alone.
			if (_opponentPicture != null && _opponentPicture != defaultProfilePicture)
			{
				textureManager.ReleaseTexture(_opponentPicture.texture);
			}
			StartCoroutine(textureManager.GetSprite(
				_gameInfo.OpponentPictureUrlMedium,
				true,
				delegate(Sprite texture)
			{
				_opponentPicture = texture;
				RaisePropertyChanged("OpponentPicture", OpponentPicture);
			}));
		}
		else
		{
			_isOpponentPictureStale = true;
		}
	}
	

	private void RaiseForDisabledState()
	{
		RaisePropertyChanged ("DisableCell", DisableCell);
		RaisePropertyChanged ("OpponentNameColor", OpponentNameColor);
	}
	#endregion
	
	#region Public Methods

	public bool DisableCell {
		get
		{
			OnboardingManager om = ServiceFactory.GetService<OnboardingManager>();
			// The cell is disabled only when an onboarding manager exists and asks for it.
			return om != null && om.ShouldDisableEotoCell;
		}
	}

	public Color OpponentNameColor {
		get {
			// Grey when disabled; otherwise the color comes from a theme database entry.
			return DisableCell ? Color.grey : ActiveColorDatabase.Instance.ColorDatabase.GetEntry("UXV5ThemeColorNextGameMainText").colorValue;
		}
	}


	#endregion
}
