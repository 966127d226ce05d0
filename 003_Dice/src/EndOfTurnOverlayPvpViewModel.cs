/*
 * Drives the overlay shown after the device player ends a PVP turn. It lists the games waiting on
 * the player followed by unfinished towers, and it advances the onboarding steps tied to the
 * overlay. OnLoaded registers this instance as a service and fetches the managers; Start then
 * subscribes to onboarding changes and game-list events. Callers check ShouldShow first. Show
 * transitions in, ties Close to the gameboard leaving, advances onboarding and raises a shown
 * event, while Close removes that tie and transitions out. DisableHome, HomeTextColor, ShowNewGame
 * and ShowInactivePrompt are re-raised whenever an onboarding step starts.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Dice.Client;
using Dice.Client.Modules.Game;
using TorneVik.Common;
using Dice.Client.Modules;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;
using RentaFen;
using UnityEngine;


using TorneVik.Dice.Common;

public class EndOfTurnOverlayPvpViewModel : ViewModel
{
	/// <summary>
	/// True from Show until Close.
	/// </summary>
	private bool _isShown;
	private GamesManager _gamesManager;
    private OnboardingManager _onboardingManager;
    private TowersManager _towersManager;
	
	protected virtual void OnLoaded()
	{
		// Registering lets other code get this overlay through CommonServiceFactory. Start
		// dereferences _onboardingManager, which is fetched here.
		CommonServiceFactory.Register(this);
		_gamesManager = CommonServiceFactory.GetService<GamesManager>();
        _onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();
        _towersManager = CommonServiceFactory.GetService<TowersManager>();
	}

    protected override void Start()
    {
        base.Start();

        _onboardingManager.OnPropertyChanged += (propertyName) => HandleOnboardingEvents(propertyName);
        // Re-raises the list on every games-list update.
        DomainEvents.RegisterDomainEventHandler<GamesListUpdatedEvent>(evt =>
        {
            RaisePropertyChanged("YourTurnGames", YourTurnGames);
        });
    }

	public bool ShouldShow(Game game)
	{
        // Shows only when this overlay is not already active on top, the game is PVP, the turn has
        // passed to another player, and the PVP board is active. Onboarding must also be complete
        // or not at the SmartMatchPlayTurn step.
        return (!this.IsActiveAndOnTopOfViewStack() &&
            game != null &&
            game.IsPVP &&
            game.CurrentPlayerId != game.DevicePlayer.UserId &&
            CommonServiceFactory.GetService<PVPGameBoardViewModel>().isActiveAndEnabled &&
            (_onboardingManager.IsComplete || (!_onboardingManager.IsComplete && _onboardingManager.CurrentOnboardingStep != OnboardingManager.OnboardingStep.SmartMatchPlayTurn)));
	}
	public virtual void Show(bool ignoreOngoingTransition = false)
	{
		_isShown = true;
		Transition(null, false);
		CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
		{
			// Makes the overlay close when the gameboard transitions out; Close removes this
			// handler.
			gameboardView.WillTransitionOut += Close;
		});

		// Only during BuddiesGameInstruction: it tries the next steps, and asks for the new-game
		// instruction only when the list is empty. The list also counts towers, so it must hold no
		// games and no towers.
		if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.BuddiesGameInstruction)
		{
			_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.BuddiesGamePlayTurn);

			_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.EotoNextGamesInstruction);
			
			if (YourTurnGames.NullSafeCount() < 1)
			{
				_onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.EotoNewGameInstruction);
			}
		}
		
		RaiseAllPropertiesChanged();

		// The count comes from YourTurnGames, so unfinished towers are counted along with games.
		DomainEvents.Raise(new EndOfTurnoverlayShownEvent()
		{
			NumTurnsWaitingOnMe = YourTurnGames.NullSafeCount(),
			Action = EndOfTurnoverlayShownEvent.EndOfTurnAction.PlayPvpTurn
		});
	}


    private void HandleOnboardingEvents(string propertyName)
    {
        // A dialog tap during the next-games instruction moves on to the new-game instruction.
        if (propertyName == OnboardingManager.OnboardingDialogButtonTap &&
            _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoNextGamesInstruction)
        {
            StartNextOnboardingStep(OnboardingManager.OnboardingStep.EotoNewGameInstruction);
        }
        else if (propertyName == OnboardingManager.OnboardingStartNextStep)
        {
            // A start-next-step notice during either overlay step goes back to the next-games
            // instruction.
            if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoNextGamesInstruction ||
                _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoNewGameInstruction)
            {
                StartNextOnboardingStep(OnboardingManager.OnboardingStep.EotoNextGamesInstruction);
            }
        }
    }

    private void StartNextOnboardingStep(OnboardingManager.OnboardingStep step)
    {
        // Hides the inactive indicator for the step first. For the next-games step, the callback
        // passed to ShowInactiveIndicator makes it showable again.
        _onboardingManager.MakeInactiveIndicatorShowable(false, step);
        if (step == OnboardingManager.OnboardingStep.EotoNextGamesInstruction)
        {
            MojoApplication.StartApplicationCoroutine(
                OnboardingManager.ShowInactiveIndicator(() => _onboardingManager.MakeInactiveIndicatorShowable(true, step)));
        }
        else
        {
            _onboardingManager.StartOnboardingUxIfAvailable(step);
            // Unity cannot start a coroutine on an inactive object, so scrolling is skipped when
            // this overlay is not active.
            if (isActiveAndEnabled)
            {
                StartCoroutine(ScrollToNewGame());
            }
        }
        RaiseOnboardingPropertiesChanged();
    }

    private void RaiseOnboardingPropertiesChanged()
    {
        RaisePropertyChanged("DisableHome", DisableHome);
        RaisePropertyChanged("HomeTextColor", HomeTextColor);
        RaisePropertyChanged("ShowNewGame", ShowNewGame);
        RaisePropertyChanged("ShowInactivePrompt", ShowInactivePrompt);
    }

	public virtual void Close()
	{
		CommonServiceFactory.GetService<GameboardsLoader>().GetPVPGameboardViewModel((gameboardView) =>
		{
			// Removes the handler added in Show.
			gameboardView.WillTransitionOut -= Close;
		});

		_isShown = false;
		TransitionOut(false);
	}

	public virtual void NavigateBack()
	{
		// Opens the main lobby, then pops the root stack to the application root.
		ApplicationRootViewModel appRootViewModel = CommonServiceFactory.GetService<ApplicationRootViewModel>();
		appRootViewModel.OpenMainLobby();
		CommonServiceFactory.GetService<RootViewStack>().Pop(appRootViewModel);
	}

    private IEnumerator ScrollToNewGame()
    {
        yield return null;  // Let layout update.
        // Fired one frame after the onboarding step starts.
        RaiseTrigger("ScrollToNewGame");
    }

    public bool DisableHome
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldDisableEotoCell; }
    }

    public Color HomeTextColor
    {
        // Greyed out while onboarding disables the home cell.
        get { return DisableHome ? Color.grey : ActiveColorDatabase.Instance.ColorDatabase.GetEntry("UXV5ThemeColorNextGameMainText").colorValue; }
    }

    public bool ShowInactivePrompt
    {
        get { return _onboardingManager != null && _onboardingManager.ShowEotoInactivePrompt; }
    }

    public bool IsShown
	{
		get { return _isShown; }
	}

    public bool ShowNewGame
    {
        // True when there is no onboarding manager.
        get { return _onboardingManager == null || _onboardingManager.HideEotoNewGame == false; }
    }

    public virtual List<object> YourTurnGames
	{
        get
        {
            // Returns a fresh list mixing game entries and towers. Games without a LastMoveDate
            // come first, then dated ones, each group in the manager's order with no sort by date.
            // For example, A (dated), B (no date), C (dated) gives B, A, C. Played towers whose
            // master challenge is not defeated are appended unless DisableHome is set.
            if (_gamesManager != null)
            {
                IEnumerable<GameInfoDto> turnGames = _gamesManager.YourTurnGames;
                var nulledGames = new List<object>();
                var datedGames = new List<object>();
                var sortedGames = new List<object>();
                foreach (var game in turnGames)
                {
                    if (game.LastMoveDate.HasValue)
                    {
                        datedGames.Add(game);
                    }
                    else
                    {
                        nulledGames.Add(game);
                    }
                }
                sortedGames.AddRange(nulledGames);
                sortedGames.AddRange(datedGames);

                if (_towersManager != null && !DisableHome)
                {
                    foreach (var dmsTower in _towersManager.Towers.Where(tower => !tower.Status.NeverPlayed && tower.Status.MasterChallengeStatus != MasterChallengeStatus.Defeated))
                    {
                        sortedGames.Add(dmsTower);
                    }
                }

                return sortedGames;
            }

            // Empty when there is no games manager.
            return new List<object>();
        }
    }
}
