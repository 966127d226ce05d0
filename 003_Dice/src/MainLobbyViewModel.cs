/*
 * Drives the main lobby's onboarding overlays by fetching the onboarding manager, listening to its
 * property-change notifications, and turning each reported step into showing, enabling or
 * deactivating two serialized dialog views and re-raising the bound indicator properties. Start
 * must run before any onboarding state is used; until then every onboarding property reads false
 * and the re-enable hook skips its step advance. Once a user is logged in, a coroutine either
 * starts onboarding on a first run or completes it outright. Step hints are hidden first and shown
 * again from a callback handed to an application-level coroutine. The screen also registers itself
 * as a service, relays segue completion to child view models, and exposes console commands for
 * testing.
 */
using System.Collections;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.UI;
using RentaFen;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;
using TorneVik.Dice.Common;

public class MainLobbyViewModel : ViewModel
{
    /// <summary>
    /// Set in Start and null before that, which the properties and OnEnable check for.
    /// </summary>
    private OnboardingManager _onboardingManager;
    /// <summary>
    /// Assigned in the inspector and either may be left unassigned; step and completion
    /// notifications are ignored unless both are set.
    /// </summary>
    [SerializeField]
    private OnboardingDialogViewModel _onboardingTurnsModuleView;
    [SerializeField]
    private OnboardingDialogViewModel _onboardingRecommendedGamesView;

    protected override void Start()
    {
        base.Start();
        
        // Both dialogs begin hidden, and the step handler reactivates them as steps arrive.
        if (_onboardingTurnsModuleView != null)
        {
            _onboardingTurnsModuleView.Deactivate();
        }
        if (_onboardingRecommendedGamesView != null)
        {
            _onboardingRecommendedGamesView.Deactivate();
        }

        _onboardingManager = CommonServiceFactory.GetService<OnboardingManager>();
        // Reacts to three notification names, then refreshes OnboardingPromotionsActive for every
        // notification whatever its name.
        _onboardingManager.OnPropertyChanged += propertyName =>
        {
            
            // The current step picks which dialog is shown and enabled, and for hinted steps the
            // matching inactive indicator is turned off before the step's UI is set up.
            if (propertyName == OnboardingManager.OnboardingStartNextStep && _onboardingTurnsModuleView != null && _onboardingRecommendedGamesView != null)
            {
                if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.SmartMatchStartNewGame)
                {
                    // The hint is turned off now and back on only when ShowInactiveIndicator
                    // invokes the callback, which then re-raises the bound property so the view
                    // reads the new value.
                    _onboardingManager.MakeInactiveIndicatorShowable(false, OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
                    RentaFen.MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(() =>
                    {
                        _onboardingManager.MakeInactiveIndicatorShowable(true, OnboardingManager.OnboardingStep.SmartMatchShowStartGameOverlay);
                        RaisePropertyChanged("ShowNewGameInactiveIndicator", ShowNewGameInactiveIndicator);
                    }));

                    // Both dialogs advance to their next popup, but only the turns dialog is
                    // enabled here.
                    _onboardingTurnsModuleView.DisplayNextOnboardingPopup();
                    _onboardingTurnsModuleView.EnableDialogPopup(true);
                    _onboardingRecommendedGamesView.DisplayNextOnboardingPopup();
                    _onboardingRecommendedGamesView.EnableDialogPopup(false);
                }
                else if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.TurnsModuleInstruction)
                {
                    // At this step the recommended dialog carries the instruction with its button
                    // below; tapping that button is handled further down and moves onboarding to
                    // BuddiesGameTapBuddies.
                    _onboardingTurnsModuleView.Deactivate();
                    _onboardingRecommendedGamesView.DisplayNextOnboardingPopup();
                    _onboardingRecommendedGamesView.EnableDialogPopup(true);
                    _onboardingRecommendedGamesView.DialogType = OnboardingDialogViewModel.OnboardingDialogType.ButtonBelow;
                }
                else if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.BuddiesGameTapBuddies)
                {
                    _onboardingManager.MakeInactiveIndicatorShowable(false, OnboardingManager.OnboardingStep.BuddiesGameTapBuddies);
                    RentaFen.MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(() =>
                    {
                        _onboardingManager.MakeInactiveIndicatorShowable(true, OnboardingManager.OnboardingStep.BuddiesGameTapBuddies);
                        RaisePropertyChanged("ShowBuddiesInactiveIndicator", ShowBuddiesInactiveIndicator);
                    }));

                    _onboardingTurnsModuleView.Deactivate();
                    _onboardingRecommendedGamesView.DisplayNextOnboardingPopup();
                    _onboardingRecommendedGamesView.EnableDialogPopup(true);
                    _onboardingRecommendedGamesView.DialogType = OnboardingDialogViewModel.OnboardingDialogType.Default;
                }
                else if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesInstruction)
                {
                    _onboardingManager.MakeInactiveIndicatorShowable(false, OnboardingManager.OnboardingStep.RecommendedGamesInstruction);
                    RentaFen.MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(() =>
                    {
                        _onboardingManager.MakeInactiveIndicatorShowable(true, OnboardingManager.OnboardingStep.RecommendedGamesInstruction);
                        RaisePropertyChanged("ShowCardNextInactiveIndicator", ShowCardNextInactiveIndicator);
                    }));

                    _onboardingTurnsModuleView.DisplayNextOnboardingPopup();
                    _onboardingTurnsModuleView.EnableDialogPopup(true);
                    _onboardingRecommendedGamesView.Deactivate();
                    RaisePropertyChanged("OnboardingNextButtonOverlayActive", OnboardingNextButtonOverlayActive);
                }
                else if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesAnimateIn ||
                         _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesPassCard ||
                         _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesDismissCard ||
                         _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.RecommendedGamesPlayCard)
                {
                    // The four card steps share one layout: the card-next indicator is refreshed,
                    // then the per-step indicator is handled by
                    // RaisePropertiesForOnboardingCardsWithDelayIfAppropriate.
                    RaisePropertyChanged("ShowCardNextInactiveIndicator", ShowCardNextInactiveIndicator);
                    RaisePropertiesForOnboardingCardsWithDelayIfAppropriate(_onboardingManager.CurrentOnboardingStep);

                    _onboardingTurnsModuleView.DisplayNextOnboardingPopup();
                    _onboardingTurnsModuleView.EnableDialogPopup(true);
                    _onboardingRecommendedGamesView.Deactivate();
                    RaisePropertyChanged("OnboardingNextButtonOverlayActive", OnboardingNextButtonOverlayActive);
                }
                else
                {
                    // Any other step disables both popups without deactivating the views and
                    // re-raises every indicator, so bound views drop hints left from the previous
                    // step.
                    _onboardingTurnsModuleView.EnableDialogPopup(false);
                    _onboardingRecommendedGamesView.EnableDialogPopup(false);

                    RaisePropertyChanged("ShowNewGameInactiveIndicator", ShowNewGameInactiveIndicator);
                    RaisePropertyChanged("ShowBuddiesInactiveIndicator", ShowBuddiesInactiveIndicator);
                    RaisePropertyChanged("OnboardingNextButtonOverlayActive", OnboardingNextButtonOverlayActive);
                    RaisePropertyChanged("ShowCardPassInactiveIndicator", ShowCardPassInactiveIndicator);
                    RaisePropertyChanged("ShowCardDismissInactiveIndicator", ShowCardDismissInactiveIndicator);
                    RaisePropertyChanged("ShowCardPlayInactiveIndicator", ShowCardPlayInactiveIndicator);
                    RaisePropertyChanged("ShowCardNextInactiveIndicator", ShowCardNextInactiveIndicator);
                }
            }
            else if (propertyName == OnboardingManager.OnboardingDialogButtonTap)
            {
                // A dialog button tap advances onboarding only from TurnsModuleInstruction; taps
                // at other steps change nothing here.
                if (_onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.TurnsModuleInstruction)
                {
                    _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.BuddiesGameTapBuddies);
                }
            }
            else if (propertyName == OnboardingManager.OnboardingCompleted && _onboardingTurnsModuleView != null && _onboardingRecommendedGamesView != null)
            {
                // On completion both dialogs are deactivated and every indicator re-raised, so
                // each getter reports the manager's current answer for its step.
                _onboardingTurnsModuleView.Deactivate();
                _onboardingRecommendedGamesView.Deactivate();
                
                RaisePropertyChanged("ShowNewGameInactiveIndicator", ShowNewGameInactiveIndicator);
                RaisePropertyChanged("ShowBuddiesInactiveIndicator", ShowBuddiesInactiveIndicator);
                RaisePropertyChanged("OnboardingNextButtonOverlayActive", OnboardingNextButtonOverlayActive);
                RaisePropertyChanged("ShowCardPassInactiveIndicator", ShowCardPassInactiveIndicator);
                RaisePropertyChanged("ShowCardDismissInactiveIndicator", ShowCardDismissInactiveIndicator);
                RaisePropertyChanged("ShowCardPlayInactiveIndicator", ShowCardPlayInactiveIndicator);
                RaisePropertyChanged("ShowCardNextInactiveIndicator", ShowCardNextInactiveIndicator);
            }

            // Runs for every notification name, including names not handled above.
            RaisePropertyChanged("OnboardingPromotionsActive", OnboardingPromotionsActive);
        };
        // Started after the handler is attached, so step notifications raised by StartOnboarding
        // or CompleteOnboarding reach it.
        RentaFen.MojoApplication.StartApplicationCoroutine(StartOnboardingProcessIfNecessary());
    }

    private IEnumerator StartOnboardingProcessIfNecessary()
    {
        // Polls the user service each frame until login, so onboarding is never started or
        // completed before then. A user who needs onboarding but is not on a first run has it
        // completed rather than replayed.
        yield return new WaitWhile(() => !CommonServiceFactory.GetService<UserService>().IsLoggedIn);
        if (_onboardingManager.NeedsOnboarding)
        {
            if (_onboardingManager.OnboardingFirstRun)
            {
                _onboardingManager.StartOnboarding();
            }
            else
            {
                _onboardingManager.CompleteOnboarding();
            }
        }
    }

    /// <summary>
    /// Hides the given step's indicator at once and re-shows it when the callback runs. Only the
    /// pass, dismiss and play steps raise a property from the callback; RecommendedGamesAnimateIn
    /// is made showable again with nothing raised for it.
    /// </summary>
    public void RaisePropertiesForOnboardingCardsWithDelayIfAppropriate(OnboardingManager.OnboardingStep step)
    {
        _onboardingManager.MakeInactiveIndicatorShowable(false, step);
        RentaFen.MojoApplication.StartApplicationCoroutine(OnboardingManager.ShowInactiveIndicator(() =>
        {
            _onboardingManager.MakeInactiveIndicatorShowable(true, step);
            switch (step)
            {
                case OnboardingManager.OnboardingStep.RecommendedGamesPassCard:
                    RaisePropertyChanged("ShowCardPassInactiveIndicator", ShowCardPassInactiveIndicator);
                    break;
                case OnboardingManager.OnboardingStep.RecommendedGamesDismissCard:
                    RaisePropertyChanged("ShowCardDismissInactiveIndicator", ShowCardDismissInactiveIndicator);
                    break;
                case OnboardingManager.OnboardingStep.RecommendedGamesPlayCard:
                    RaisePropertyChanged("ShowCardPlayInactiveIndicator", ShowCardPlayInactiveIndicator);
                    break;
            }
        }));

        // Raised right away so bound views see the indicator turned off before the callback turns
        // it back on.
        RaisePropertyChanged("ShowCardPassInactiveIndicator", ShowCardPassInactiveIndicator);
        RaisePropertyChanged("ShowCardDismissInactiveIndicator", ShowCardDismissInactiveIndicator);
        RaisePropertyChanged("ShowCardPlayInactiveIndicator", ShowCardPlayInactiveIndicator);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // Unity calls OnEnable before Start, so on the first enable the manager is still null and
        // this advance is skipped; it applies when the lobby is re-enabled while onboarding sits
        // at EotoPlayTurn.
        if (_onboardingManager != null && _onboardingManager.CurrentOnboardingStep == OnboardingManager.OnboardingStep.EotoPlayTurn)
        {
            _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.RecommendedGamesInstruction);
        }
        
        // On every enable, UpdateNextChallengeAvailable is called on the challenge manager as soon
        // as that service exists.
        ServiceUtility.WaitForService<LuckyDiceChallengeManager>(mgr => {
            mgr.UpdateNextChallengeAvailable();
        });
    }

    #region Required Implimentation of IContainedViewModel

    protected virtual void OnLoaded()
    {
        // Registers this instance so other code can fetch the lobby through CommonServiceFactory.
        CommonServiceFactory.Register<MainLobbyViewModel>(this);
    }

    #endregion

    #region RentaFen.IScreenViewController

    public override void HandleSegueComplete()
    {
        base.HandleSegueComplete();
        
        // Child view models are told only when a user is logged in and this lobby is the top of
        // the root view stack; segues that finish under another screen are not forwarded.
        if (CommonServiceFactory.GetService<UserService>().IsLoggedIn && CommonServiceFactory.GetService<RootViewStack>().Current == this)
        {
            RaiseMessageToChildViewModels("OnRootViewHandleSegueComplete");
        }
    }

    #endregion

    #region OnboardingProcess

    /// <summary>
    /// Each property below reads false until Start has fetched the manager, and otherwise reports a
    /// manager flag or the manager's indicator answer for one step.
    /// </summary>
    public bool OnboardingPromotionsActive
    { 
        get { return _onboardingManager != null && _onboardingManager.HideMainLobbyCarousel; }
    }

    public bool OnboardingNextButtonOverlayActive
    {
        get { return _onboardingManager != null && _onboardingManager.OnboardingNextButtonOverlay; }
    }

    public void TapOnboardingNext()
    {
        if (_onboardingManager != null)
        {
            // Requests the two card steps in order, animate-in first and pass-card second.
            _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.RecommendedGamesAnimateIn);
            _onboardingManager.StartOnboardingUxIfAvailable(OnboardingManager.OnboardingStep.RecommendedGamesPassCard);
        }
    }

    public bool ShowNewGameInactiveIndicator
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.SmartMatchStartNewGame); }
    }

    public bool ShowBuddiesInactiveIndicator
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.BuddiesGameTapBuddies); }
    }

    public bool ShowCardNextInactiveIndicator
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.RecommendedGamesInstruction); }
    }

    public bool ShowCardPassInactiveIndicator
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.RecommendedGamesPassCard); }
    }

    public bool ShowCardPlayInactiveIndicator
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.RecommendedGamesPlayCard); }
    }

    public bool ShowCardDismissInactiveIndicator
    {
        get { return _onboardingManager != null && _onboardingManager.ShouldShowInactiveIndicator(OnboardingManager.OnboardingStep.RecommendedGamesDismissCard); }
    }

    #endregion

    #region Debug

    [Opencoding.CommandHandlerSystem.CommandHandler(Name = "startOnboarding", Description = "Start onboarding experience")]
    private void StartOnboardingTest()
    {
        if (_onboardingManager != null)
        {
            // Console command that forces a fresh run: NeedsOnboarding is set and the stored step
            // state cleared before StartOnboarding is called.
            _onboardingManager.NeedsOnboarding = true;
            _onboardingManager.ClearOnboardStepState();
            _onboardingManager.StartOnboarding();
        }
    }

    [Opencoding.CommandHandlerSystem.CommandHandler(Name = "completeOnboarding", Description = "Complete onboarding experience")]
    private void CompleteOnboardingTest()
    {
        if (_onboardingManager != null)
        {
            _onboardingManager.CompleteOnboarding();
        }
    }

    [Opencoding.CommandHandlerSystem.CommandHandler(Name = "NorsavanMoment", Description = "Show a test norsavan moment")]
    public void ShowNorsavanMoment()
    {
        // Console command that raises a popup with fixed text.
        DomainEvents.Raise<MessagePopupEvent>(new MessagePopupEvent()
        {
            PopupMessage = "Norsavan Moment",
        });
    }

    /// <summary>
    /// HandlesDebugCommandsWhileInactive returns true, as we want the ability to complete onboarding for testing,
    /// however no coroutines are allowed to run on this object while it is inactive.  It is the onboarding manager's
    /// responsibility to clear anything planned and allow quick startup between tests
    /// </summary>
    internal override bool HandlesDebugCommandsWhileInactive { get { return true; } }
    #endregion
}
