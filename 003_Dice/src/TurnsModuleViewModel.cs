/*
 * Drives the turns panel by splitting the games from GamesManager into unaccepted, your-turn,
 * their-turn and finished lists, with a Show flag for each and a turn count. Start resolves the
 * managers and subscribes to their change notifications; the handlers, when visible, call
 * RaiseGameListChanged, which re-raises the four lists and then the four flags. The lucky dice
 * subscription is made only once that service becomes available. A fullscreen transition event
 * sets a flag that stops game manager changes from refreshing the lists while the state is In.
 * Onboarding step changes refresh only ShowRematchCell.
 */
using System.Collections.Generic;
using System;
using RentaFen;
using Dice.Client.Modules.Game;
using TorneVik.Dice.Common;
using Dice.Client;
using TorneVik.Common;
using System.Linq;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;
using UnityEngine.UI;
using Dice.Client.Modules.Localization;

public class TurnsModuleViewModel : ViewModel
{
	#region privates
	
	/// <summary>
	/// Null until Start runs; most list getters check for that and yield nothing.
	/// </summary>
	GamesManager _gamesManager = null;
	TowersManager _towersManager = null;
    LuckyDiceChallengeManager _luckyDiceManager = null;
	EventManager _eventManager = null;
	OnboardingManager _onboardingManager = null;
	/// <summary>
	/// True while the most recent FullscreenTransitionEvent had state In.
	/// </summary>
	bool _isFullScreenTransitioning = false;
	
	#endregion

	#region PlayPanelViewModel

	public TurnsModuleViewModel()
	{
	}
	
	protected override void Start ()
	{
		base.Start();
		_gamesManager = CommonServiceFactory.GetService<GamesManager>();
		_towersManager = CommonServiceFactory.GetService<TowersManager>();
		_eventManager = CommonServiceFactory.GetService<EventManager>();
        _onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();

		// Runs once the service is available, which may be after Start has returned.
		ServiceUtility.WaitForService<LuckyDiceChallengeManager>((mgr) => {
			_luckyDiceManager = CommonServiceFactory.GetService<LuckyDiceChallengeManager>(); 
			_luckyDiceManager.OnPropertyChanged += (propertyName) => {
				if(this.IsVisible && propertyName == "LuckyDiceInfo") {
					RaiseGameListChanged();
				}
			}; 
		});
		
		DomainEvents.RegisterDomainEventHandler<FullscreenTransitionEvent> ((evt) => {
			_isFullScreenTransitioning = (evt.State == FullscreenTransitionState.In);
		});
		
		// Any property change refreshes the lists, unlike the towers and event handlers, which
		// filter on a property name.
		_gamesManager.OnPropertyChanged += (propertyName) => {
			if (this.IsVisible && !_isFullScreenTransitioning) {
				RaiseGameListChanged();
			}
		};
		
		_towersManager.OnPropertyChanged += (propertyName) => {
			if (this.IsVisible && propertyName == "Towers") {
				RaiseGameListChanged();
			}
		};
		
		_eventManager.OnPropertyChanged += (propertyName) => {
			// Rewards changes also require the component to be active and enabled.
			if (this.IsVisible && isActiveAndEnabled && propertyName == "Rewards") {
				RaiseGameListChanged();
			}
		};

        _onboardingManager.OnPropertyChanged += (propertyName) => {//refreshe rematch cell's visibility when onboarding state changes
            if (propertyName == OnboardingManager.OnboardingStartNextStep) {
                RaisePropertyChanged("ShowRematchCell", ShowRematchCell);
            } else if (propertyName == OnboardingManager.OnboardingCompleted) {
                RaisePropertyChanged("ShowRematchCell", ShowRematchCell);
            }
        };
	}
	protected override void OnEnable()
	{
		base.OnEnable();
		// Each enable scrolls the first child ScrollRect back to its left edge.
		ScrollRect parentScrollRect = gameObject.GetComponentInChildren<ScrollRect>();
		if(parentScrollRect != null) {
			parentScrollRect.horizontalNormalizedPosition = 0f;
		}
	}

	protected virtual void OnLoaded(){
		// Registers this view model so other code can obtain it through CommonServiceFactory.
		CommonServiceFactory.Register(this);
	}

	public void OnRootViewHandleSegueComplete()
	{
		if (IsVisible && isActiveAndEnabled)
		{
			RaiseGameListChanged();
		}
	}
	[RaisesViewModelProperty("FinishedGames", "TurnInfo")]
	public IEnumerable<object> FinishedGames
	{
		get
		{
			if(_gamesManager != null) {
				// Games the opponent declined and games that are not PvP are left out.
				foreach(var entry in _gamesManager.FinishedGames.Where(e => !e.HasOpponentDeclined() && e.IsPVP())) {
					yield return entry;
				}
                // Runs only when the iterator is enumerated to the end; ShowFinishedGames uses
                // Any(), which stops after the first item, so with three finished games TurnInfo
                // is not raised from there, but with none it is.
                RaisePropertyChanged("TurnInfo", TurnInfo);
			}
		}
	}
	
	[RaisesViewModelProperty("UnacceptedGames", "TurnInfo")]
	public IEnumerable<object> UnacceptedGames
	{
		get
		{
			if(_gamesManager != null) {
				// Unaccepted games come from the your-turn list; YourTurnGames below takes the
				// rest, so each your-turn game appears in exactly one of the two lists.
				foreach(var entry in _gamesManager.YourTurnGames.Where(e => e.Status == GameStatus.Unaccepted)) {
					yield return entry;
				}
                RaisePropertyChanged("TurnInfo", TurnInfo);
			}
		}
	}

	public IEnumerable<object> YourTurnGames {
		get {
			foreach(var entry in _gamesManager.YourTurnGames.Where(e => e.Status != GameStatus.Unaccepted)) {
                yield return entry;
            }  
		}
	}
	
	[RaisesViewModelProperty("TheirTurnGames")]
	public IEnumerable<object> TheirTurnGames
	{
		get
		{
			if(_gamesManager != null) {
				foreach(var entry in _gamesManager.TheirTurnGames) {
					yield return entry;
				}
                RaisePropertyChanged("TurnInfo", TurnInfo);
			}
		}
	}
	
	[RaisesViewModelProperty("UnacceptedGames", "ShowUnacceptedGames")]
	public bool ShowUnacceptedGames
	{
		get
		{
			// Each read re-runs the filter over the manager's current list.
			return UnacceptedGames.Any();
		}
	}
	
	[RaisesViewModelProperty("FinishedGames", "ShowFinishedGames")]
	public bool ShowFinishedGames
	{
		get
		{
			return FinishedGames.Any();
		}
	}
	
	[RaisesViewModelProperty("YourTurnGames", "ShowYourTurnGames")]
	public bool ShowYourTurnGames
	{
		get
		{
			return YourTurnGames.Any();
		}
	}
	
	[RaisesViewModelProperty("ShowTheirTurnGames")]
	public bool ShowTheirTurnGames
	{
		get
		{
			return TheirTurnGames.Any();
		}
	}

	void RaiseGameListChanged()
	{
		// Lists are raised before the flags that are derived from them.
		RaisePropertyChanged("UnacceptedGames", UnacceptedGames);
		RaisePropertyChanged("FinishedGames", FinishedGames);
		RaisePropertyChanged("YourTurnGames", YourTurnGames);
		RaisePropertyChanged("TheirTurnGames", TheirTurnGames);

		RaisePropertyChanged("ShowUnacceptedGames", ShowUnacceptedGames);
		RaisePropertyChanged("ShowFinishedGames", ShowFinishedGames);
		RaisePropertyChanged("ShowYourTurnGames", ShowYourTurnGames);
		RaisePropertyChanged("ShowTheirTurnGames", ShowTheirTurnGames);
	}
	
	[RaisesViewModelProperty("YourTurnGames")]
	public string TurnInfo
	{
		get
		{
			IEnumerable<GameInfoDto> turnsPlayers = Enumerable.Empty<GameInfoDto>();
			if(_gamesManager != null) {
				// Counts all your-turn games, including unaccepted ones: two unaccepted plus three
				// others give a count of five.
				turnsPlayers = turnsPlayers.Concat(_gamesManager.YourTurnGames);
			}
			return LocalizationManager.GetString("TurnsCount", "Turns: ~", "The number of active turns the player has to play").LeanFormat(turnsPlayers.Count());
		}
	}

    public bool ShowRematchCell {
        get {
            // The rematch cell shows while the onboarding manager is still unresolved.
            return _onboardingManager == null || _onboardingManager.ShouldShowRematchCell;
        }
    }

	public string TurnsModuleTitle {
		get {
			return LocalizationManager.GetString("Turns", "turns", "Generic text when you want to use the word turns in game");
		}
	}

    public void OpenBuddies() {
        BuddiesViewModel _rematchBuddiesModel = CommonServiceFactory.GetService<Views>().RematchBuddies;

        if (_rematchBuddiesModel != null) {
            // The invoking view is recorded as the string "TurnsModuleViewModel".
            _rematchBuddiesModel.InvokedFrom = typeof(TurnsModuleViewModel).Name;
            CommonServiceFactory.GetService<RootViewStack>().Push (_rematchBuddiesModel);
            // The click sound plays only when the rematch buddies view exists and was pushed.
            RaiseTrigger ("GameCellClickSFX");
        }
    }
	#endregion
}
