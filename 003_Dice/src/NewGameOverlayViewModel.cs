/*
 * Runs the new-game overlay, which offers smart match, rematch, invite, username search and local
 * pass-and-play, and keeps its buttons and inactive indicator in step with onboarding. Start
 * registers the instance with Views, subscribes to onboarding changes and then deactivates the
 * object, so each later activation runs OnEnable with the manager already set. Callers set
 * InvokedFrom before a button is used, because it selects both the analytics module name and the
 * StartContext passed on. Every action writes its CardSubType into the one shared analytics event,
 * raises it, then moves on through RootViewStack or the gameboard loader.
 */
using RentaFen;
using UnityEngine;
using TorneVik.Common;
using System.Text;
using Dice.Client;
using Dice.Client.Analytics;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.Game;
using TorneVik.Client.Services;

public class NewGameOverlayViewModel : ViewModel
{
	/// <summary>
	/// Optional onboarding dialog; every use checks it for null, so the overlay also works without
	/// one.
	/// </summary>
	[SerializeField]
	private OnboardingDialogViewModel _onboardingNewGameOverlayView;

	private OnboardingManager _onboardingManager;

	/// <summary>
	/// Holds the type name of the view model that opened the overlay; names other than the three
	/// checked leave ModuleName unchanged and StartContext at None.
	/// </summary>
	private string _invokedFrom;

	/// <summary>
	/// One event object is reused for every action, so ModuleName keeps its last value and
	/// CardSubType is overwritten per action before raising.
	/// </summary>
	private UXV5AnalyticsEvent _analyticsEvent = new UXV5AnalyticsEvent()
	{
		ScreenType = "main_lobby", 
		CardType = "new_game", 
		ActionType = "click"
	};

	protected override void Start()
	{
		base.Start();
		if(_onboardingNewGameOverlayView != null)
		{
			// The dialog stays hidden until an onboarding step asks for it.
			_onboardingNewGameOverlayView.Deactivate();
		}
		CommonServiceFactory.GetService<Views>().NewGameOverlayView = this;
		_onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();
		// Whatever property changed, the handler ends by re-raising the four button flags, so
		// bound buttons re-read the onboarding disable rule.
		_onboardingManager.OnPropertyChanged += delegate(string propertyName)
		{
			if(propertyName == OnboardingManager.OnboardingStartNextStep)
			{
				if(_onboardingNewGameOverlayView != null)
				{
					if(_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay)
					{
						// The indicator is made unshowable first; the callback passed to
						// ShowInactiveIndicator makes it showable again and raises the property so
						// the view re-reads it.
						_onboardingManager.MakeInactiveIndicatorShowable(false, OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
						MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(delegate
						{
							_onboardingManager.MakeInactiveIndicatorShowable(true, OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
							RaisePropertyChanged("ShowNewGameOverlayInactiveIndicator", ShowNewGameOverlayInactiveIndicator);
						}));
						_onboardingNewGameOverlayView.DisplayOnboardingPopup(OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
					}
					else if(_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoSmartMatch)
					{
						// In EotoSmartMatch the dialog is hidden, but the same indicator cycle
						// runs under the SmartMatchShowStartGameOverlay step.
						_onboardingNewGameOverlayView.Deactivate();
						_onboardingManager.MakeInactiveIndicatorShowable(false, OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
						MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(delegate
						{
							_onboardingManager.MakeInactiveIndicatorShowable(true, OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
							RaisePropertyChanged("ShowNewGameOverlayInactiveIndicator", ShowNewGameOverlayInactiveIndicator);
						}));
					}
					else
					{
						// Any other step only hides the dialog and refreshes the indicator
						// binding.
						_onboardingNewGameOverlayView.Deactivate();
						RaisePropertyChanged("ShowNewGameOverlayInactiveIndicator", ShowNewGameOverlayInactiveIndicator);
					}
				}
			}
			else if(propertyName == OnboardingManager.OnboardingCompleted)
			{
				if(_onboardingNewGameOverlayView != null)
				{
					_onboardingNewGameOverlayView.Deactivate();
					RaisePropertyChanged("ShowNewGameOverlayInactiveIndicator", ShowNewGameOverlayInactiveIndicator);
				}
			}
			RaisePropertyChanged("RematchButtonInteractiveEnabled", RematchButtonInteractiveEnabled);
			RaisePropertyChanged("UsernameButtonInteractiveEnabled", UsernameButtonInteractiveEnabled);
			RaisePropertyChanged("InviteButtonInteractiveEnabled", InviteButtonInteractiveEnabled);
			RaisePropertyChanged("LocalPlayButtonInteractiveEnabled", LocalPlayButtonInteractiveEnabled);
		};
		// Deactivating after setup means Start's subscription and registration survive while the
		// overlay is later shown and hidden.
		gameObject.SetActive(false);
	}
	
	protected override void OnEnable()
	{
		base.OnEnable();
		// On the first activation Unity calls OnEnable before Start, so the manager is still null
		// and this step is skipped; later activations start the onboarding step.
		if(_onboardingManager != null)
		{
			_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
		}
	}
	
	public void Dismiss()
	{
		Hide();
		// After popping, closing during SmartMatchShowStartGameOverlay rewinds that step, while
		// closing during EotoSmartMatch starts EotoPlayTurn and then RecommendedGamesInstruction,
		// in that order.
		if(_onboardingManager != null)
		{
			if(_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay)
			{
				_onboardingManager.RewindOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
			}
			else if(_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoSmartMatch)
			{
				_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.EotoPlayTurn);
				_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.RecommendedGamesInstruction);
			}
		}
	}

	public string InvokedFrom
	{
		get
		{
			return _invokedFrom;
		}
		set
		{
			_invokedFrom = value;
			
			// For example, setting "HeaderViewModel" gives ModuleName "banner"; the comparison
			// uses the type's simple name.
			if(value == typeof(HeaderViewModel).Name)
			{
				_analyticsEvent.ModuleName = "banner";
			}
			else if(value == typeof(NextGameCellViewModel).Name)
			{
				_analyticsEvent.ModuleName = "eoto";
			}
			else if(value == typeof(RecommendedGamesModuleViewModel).Name)
			{
				_analyticsEvent.ModuleName = "start_games";
			}
		}
	}
	
	private void Hide()
	{
		// Popping only when this view is active and on top keeps Hide from removing some other
		// view.
		if(this.IsActiveAndOnTopOfViewStack())
		{
			TorneVik.Common.CommonServiceFactory.GetService<RootViewStack>().Pop();
		}
	}

	public void CreateSmartMatch()
	{
		_analyticsEvent.CardSubType = "smart_match";
		DomainEvents.Raise<UXV5AnalyticsEvent>(_analyticsEvent);
		// The transition goes In before the request; the callback sends Out whether or not a game
		// came back.
		DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.In));
		IndeterminateOperationPopup popUp = new IndeterminateOperationPopup(LocalizationManager.GetString("SearchingBuddyUsername", "Searching...", "Shown in indeterminate progress spinner popup while searching for an opponent by username"));
		// Read when the player taps, before the asynchronous request; the callback checks the
		// current step again after the board loads.
		bool onboardingIsRunning = _onboardingManager != null && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay;
		StartContext startContext = StartContext.None;
		if(InvokedFrom == typeof(HeaderViewModel).Name)
		{
			startContext = StartContext.HeaderAutomatchButton;
		}
		else if(InvokedFrom == typeof(NextGameCellViewModel).Name)
		{
			startContext = StartContext.NextGameCardNewGameOverlayButton;
		}
		else if(InvokedFrom == typeof(RecommendedGamesModuleViewModel).Name)
		{
			startContext = StartContext.StartGamesCardNewGameOverlayButton;
		}
		CommonServiceFactory.GetService<GamesManager>().CreateRandomGame(startContext, AppConfig.PreferBots, onboardingIsRunning, delegate(Error err, Game newGame)
			{
				DomainEvents.Raise<FullscreenTransitionEvent>(new FullscreenTransitionEvent(FullscreenTransitionState.Out));
				// The popup reservation is released on success and on error alike.
				popUp.ReleaseReservation();
				// A null game ends the flow here; err is not read.
				if(newGame != null)
				{
					CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView)
						{
							Hide();
							gameboardView.Game = newGame;
							gameboardView.Show();
							// The next onboarding step is chosen only after the board is shown,
							// depending on which step is current at that time.
							if(_onboardingManager != null)
							{
								if(_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay)
								{
									_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.SmartMatchPlayTurn);
								}
								else if(_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoSmartMatch)
								{
									_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.EotoPlayTurn);
								}
							}
						});
				}
			});
	}
	
	public void ShowRematch()
	{
		_analyticsEvent.CardSubType = "match_tornevik";
		DomainEvents.Raise<UXV5AnalyticsEvent>(_analyticsEvent);
		// Dismissing first pops the overlay and adjusts onboarding before the rematch view is
		// pushed; if RematchBuddies is null, only the dismiss happens.
		Dismiss();
		BuddiesViewModel rematchBuddies = CommonServiceFactory.GetService<Views>().RematchBuddies;
		if(rematchBuddies != null)
		{
			rematchBuddies.InvokedFrom = InvokedFrom;
			CommonServiceFactory.GetService<RootViewStack>().Push(rematchBuddies);
		}
	}

	public void ShowInvite()
	{
		_analyticsEvent.CardSubType = "invite_friends";
		DomainEvents.Raise<UXV5AnalyticsEvent>(_analyticsEvent);
		Dismiss();
		InviteBuddiesViewModel vm = CommonServiceFactory.GetService<Views>().InviteBuddies;
		if(vm != null)
		{
			// The invite view gets a StartContext only for the three known callers; otherwise its
			// existing value is kept.
			if(InvokedFrom == typeof(HeaderViewModel).Name)
			{
				vm.StartContext = StartContext.HeaderBuddyContactsHubNewGameOverlayButton;
			}
			else if(InvokedFrom == typeof(NextGameCellViewModel).Name)
			{
				vm.StartContext = StartContext.NextGameCardBuddyContactsHubNewGameOverlayButton;
			}
			else if(InvokedFrom == typeof(RecommendedGamesModuleViewModel).Name)
			{
				vm.StartContext = StartContext.StartGamesCardBuddyContactsHubNewGameOverlayButton;
			}
			CommonServiceFactory.GetService<RootViewStack>().Push(vm);
		}
	}

	public void ShowUsernamePrompt()
	{
		_analyticsEvent.CardSubType = "match_by_username";
		DomainEvents.Raise<UXV5AnalyticsEvent>(_analyticsEvent);
		// Unlike rematch and invite, this path does not dismiss the overlay; a created game comes
		// back through HandleSearchGameCreated.
		CommonServiceFactory.GetService<SceneLoader>().LoadSceneForViewModel<SearchBuddyUsernameViewModel>((SearchBuddyUsernameViewModel viewModel) => {
			viewModel.CreatedGameHandler = HandleSearchGameCreated;
			if(InvokedFrom == typeof(HeaderViewModel).Name)
			{
				viewModel.StartContext = StartContext.HeaderSearchFriendUsernameNewGameOverlayButton;
			}
			else if(InvokedFrom == typeof(NextGameCellViewModel).Name)
			{
				viewModel.StartContext = StartContext.NextGameCardSearchFriendUsernameNewGameOverlayButton;
			}
			else if(InvokedFrom == typeof(RecommendedGamesModuleViewModel).Name)
			{
				viewModel.StartContext = StartContext.StartGamesCardSearchFriendUsernameNewGameOverlayButton;
			}
			CommonServiceFactory.GetService<RootViewStack>().Push(viewModel, true);
		});
	}
	
	public void CreateLocalGame()
	{
		_analyticsEvent.CardSubType = "local_pass_play";
		DomainEvents.Raise<UXV5AnalyticsEvent>(_analyticsEvent);
		// Local play prepares the board itself and leaves onboarding alone.
		CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView)
			{
				gameboardView.PrepareLocalGame();
				Hide();
				gameboardView.Show();
			});
	}

	/// <summary>
	/// All four button flags use the same rule: enabled unless an onboarding manager exists and
	/// asks for the overlay buttons to be disabled, so a null manager leaves them enabled.
	/// </summary>
	public bool RematchButtonInteractiveEnabled
	{
		get
		{
			return !(_onboardingManager != null && _onboardingManager.ShouldDisableNewGameOverlayButtons);
		}
	}

	public bool UsernameButtonInteractiveEnabled
	{
		get
		{
			return !(_onboardingManager != null && _onboardingManager.ShouldDisableNewGameOverlayButtons);
		}
	}

	public bool LocalPlayButtonInteractiveEnabled
	{
		get
		{
			return !(_onboardingManager != null && _onboardingManager.ShouldDisableNewGameOverlayButtons);
		}
	}

	public bool InviteButtonInteractiveEnabled
	{
		get
		{
			return !(_onboardingManager != null && _onboardingManager.ShouldDisableNewGameOverlayButtons);
		}
	}

	/// <summary>
	/// False when there is no onboarding manager; otherwise the manager decides for the
	/// SmartMatchShowStartGameOverlay step.
	/// </summary>
	public bool ShowNewGameOverlayInactiveIndicator
	{
		get
		{
			return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
		}
	}

	private void HandleSearchGameCreated(Game newGame)
	{
		// A null game from the username search does nothing; otherwise the board is loaded, the
		// overlay hidden and the game shown.
		if(newGame != null)
		{
			CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel(delegate(PVPGameBoardViewModel gameboardView)
				{
					Hide();
					gameboardView.Game = newGame;
					gameboardView.Show();
				});
		}
	}
}
