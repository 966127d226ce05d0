/*
 * Tracks a player's progress through a fixed, ordered onboarding flow and exposes the per-screen
 * UI switches that depend on it. Progress lives in PlayerPrefs: one integer per step key, where 1
 * means complete, plus flags such as OnboardingInProgress and NeedsOnboarding, so it survives
 * restarts and every read goes back to PlayerPrefs. CurrentOnboardingStep is not stored; it is
 * derived as the first listed step whose key is unset. StartOnboardingUxIfAvailable advances only
 * when the caller names the step right after the current one, and RewindOnboardingUxIfAvailable
 * moves back one. Both announce changes through RaisePropertyChanged with string message names,
 * which Awake turns into FtueEvent domain events.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Dice.Client;
using UnityEngine;
using TorneVik.Client.Services;
using TorneVik.Common;

[RegisteredSingleton]
public class OnboardingManager : PropertyNotifyingMonoBehaviour
{
    /// <summary>
    /// Registers this instance with the service factory and stores it in the static _instance that
    /// the step-order methods check. It also subscribes to the class's own notifications so that
    /// step starts and completion are re-sent as FtueEvent domain events.
    /// </summary>
    void Awake()
    {
        CommonServiceFactory.Register(this);
        _instance = this;
        OnPropertyChanged += propertyName =>
        {
            if (propertyName == OnboardingStartNextStep)
            {
                // CurrentOnboardingStep is read when the notification fires, after the PlayerPrefs
                // record has been updated, so Step is the new step's enum value; for example,
                // SmartMatchStartNewGame gives 1 because NotStarted is 0.
                FtueEvent newEvent = new FtueEvent
                {
                    Step = (int)CurrentOnboardingStep, 
                    SubStep = 1,
                    FtueType = "Onboarding",
                    FtueComplete = false
                };
                DomainEvents.Raise(newEvent);
            }
            else if (propertyName == OnboardingCompleted)
            {
                // The completion event carries no step number; only the type and the completion
                // flag are set.
                FtueEvent completeEvent = new FtueEvent { FtueComplete = true, FtueType = "Onboarding" };
                DomainEvents.Raise(completeEvent);
            }
        };
    }

    /// <summary>
    /// Because the first step counts as following itself, on a fresh profile this sets
    /// OnboardingInProgress and announces the first step without recording any step as complete.
    /// </summary>
    public void StartOnboarding()
    {
        StartOnboardingUxIfAvailable(OnboardingStep.SmartMatchStartNewGame);
    }

    /// <summary>
    /// Clears the flags and sends OnboardingCompleted whatever the current step is.
    /// </summary>
    public void CompleteOnboarding()
    {
        DismissOnboardingUponCompletion();
    }
    #region PlayerPref
    // DismissOnboarding is only called from CompleteOnboarding, which is only called from the
    // RecommendedGamesCarousel end turn button. Should we ever want to have an exit out of 
    // onboarding, it'll be enough to have the UX call this method, no new plumbing needed.
    public void DismissOnboardingUponCompletion()
    {
        // The flags are written before the notification, so handlers that read
        // OnboardingInProgress or IsComplete already see onboarding as finished. Step keys are
        // left unchanged.
        OnboardingInProgress = false;
        NeedsOnboarding = false;
        RaisePropertyChanged(OnboardingCompleted);
    }

    /// <summary>
    /// This only sends the notification; nothing in this method sets GoalsVisited, so the prompt is
    /// sent on every call until a caller sets it to true.
    /// </summary>
    public void ShowGoalsPromptIfFirstOpen()
    {
        if (!GoalsVisited)
            RaisePropertyChanged(OnboardingGoalsFirstOpen);
    }

    /// <summary>
    /// Same pattern as the goals prompt, keyed on ArenasVisited.
    /// </summary>
    public void ShowArenasPromptIfFirstOpen()
    {
        if (!ArenasVisited)
            RaisePropertyChanged(OnboardingArenaFirstOpen);
    }
    #endregion

    #region Main Carousel Changes

    /// <summary>
    /// Once every step key is set, CurrentOnboardingStep falls back to OnboardingCompleted and this
    /// turns false even if the in-progress flag was never cleared.
    /// </summary>
    public bool HideMainLobbyCarousel
    {
        get
        {
            return (CurrentOnboardingStep != OnboardingStep.OnboardingCompleted) && OnboardingInProgress;
        }
    }
    #endregion
    

    #region Buddies Changes

    public bool HideFilterControlsInBuddies
    {
        get
        {
            return OnboardingInProgress;
        }
    }
    #endregion

    #region NewGames Changes

    public bool OnboardingNextButtonOverlay
    {
        get
        {
            return CurrentOnboardingStep == OnboardingStep.RecommendedGamesInstruction && OnboardingInProgress;
        }
    }

    /// <summary>
    /// Scans OnboardingSteps in order and returns the first step whose key reads 0; for example,
    /// with only the first two keys at 1 it returns SmartMatchPlayTurn. A later key set to 1 is
    /// ignored while an earlier one is still 0. If every key is set, including
    /// OnboardingCompleted's own key, it falls back to OnboardingCompleted.
    /// </summary>
    public OnboardingStep CurrentOnboardingStep
    {
        get
        {
            foreach (OnboardingStep step in OnboardingSteps)
            {
                if (OnboardStepState(step) == OnboardingStepState.Incomplete)
                    return step;
            }

            return OnboardingStep.OnboardingCompleted;
        }
    }

    /// <summary>
    /// Returns the list entry before thisStep; for example, EotoPlayTurn gives EotoSmartMatch. The
    /// first step maps to itself. Any step not in the list, such as NotStarted or
    /// RequestPushPermission, gets -1 from IndexOf and also maps to SmartMatchStartNewGame.
    /// </summary>
    public OnboardingStep OnboardingStepBeforeStep(OnboardingStep thisStep)
    {
        OnboardingStep beforeOnboardingStep = OnboardingStep.SmartMatchStartNewGame;
        int currentStepIndex = OnboardingSteps.IndexOf(thisStep);

        if (currentStepIndex > 0)
        {
            beforeOnboardingStep = OnboardingSteps[currentStepIndex - 1];
        }

        return beforeOnboardingStep;
    }

    // Rather than using enum ordering which may be up for change, or
    // creating multiple arrays of the one steps type, this is the way
    // each step is listed in sequence.
    private List<OnboardingStep> _onboardingStep;

    /// <summary>
    /// Built once on first use and then reused. This order, not the enum's numeric order, decides
    /// which step is current, what precedes each step and which steps get an inactive-indicator
    /// entry. NotStarted and RequestPushPermission are not in it.
    /// </summary>
    private List<OnboardingStep> OnboardingSteps
    {
        get
        {
            if (_onboardingStep == null)
            {
                _onboardingStep = new List<OnboardingStep>
                {
                    OnboardingStep.SmartMatchStartNewGame,
                    OnboardingStep.SmartMatchShowStartGameOverlay,
                    OnboardingStep.SmartMatchPlayTurn,
                    OnboardingStep.SmartMatchGuideBuddyTurn,
                    OnboardingStep.SmartMatchGuidePlayerToLobby,
                    OnboardingStep.TurnsModuleInstruction,
                    OnboardingStep.BuddiesGameTapBuddies,
                    OnboardingStep.BuddiesGameInstruction,
                    OnboardingStep.BuddiesGamePlayTurn,
                    OnboardingStep.EotoNextGamesInstruction,
                    OnboardingStep.EotoNewGameInstruction,
                    OnboardingStep.EotoSmartMatch,
                    OnboardingStep.EotoPlayTurn,
                    OnboardingStep.RecommendedGamesInstruction,
                    OnboardingStep.RecommendedGamesAnimateIn,
                    OnboardingStep.RecommendedGamesPassCard,
                    OnboardingStep.RecommendedGamesDismissCard,
                    OnboardingStep.RecommendedGamesPlayCard,
                    OnboardingStep.RecommendedGamesPlayTurn,
                    OnboardingStep.OnboardingCompleted
                };
            }

            return _onboardingStep;
        }
    }
    #endregion

    #region Home Changes

    /// <summary>
    /// Only the two Eoto instruction steps disable the cell.
    /// </summary>
    public bool ShouldDisableEotoCell
    {
        get
        {
            return (OnboardingInProgress && (CurrentOnboardingStep == OnboardingStep.EotoNewGameInstruction || CurrentOnboardingStep == OnboardingStep.EotoNextGamesInstruction));
        }
    }

    public bool ShowEotoInactivePrompt
    {
        get
        {
            return (OnboardingInProgress && CurrentOnboardingStep == OnboardingStep.EotoNewGameInstruction);
        }
    }

    public bool HideEotoNewGame
    {
        get
        {
            return (OnboardingInProgress && CurrentOnboardingStep == OnboardingStep.EotoNextGamesInstruction);
        }
    }

    /// <summary>
    /// Covers the instruction, pass, dismiss and play-card steps, but not RecommendedGamesAnimateIn
    /// or RecommendedGamesPlayTurn.
    /// </summary>
    public bool UseOnboardingRecommendedGamesDeck
    {
        get
        {
            return OnboardingInProgress && (CurrentOnboardingStep == OnboardingStep.RecommendedGamesDismissCard ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesPassCard ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesPlayCard ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesInstruction);
        }
    }
    #endregion

    #region NewGameOverlay Changes

    // disables any buttons that would take the user away from the onboarding flow.
    // Use if its coarse grained enough (more than 1 or 2 buttons)
    // Otherwise use ShouldDisableBackButtonInGameboard or IsBuddiesNavDisabled
    public bool ShouldDisableNewGameOverlayButtons
    {
        get
        {
            return OnboardingInProgress;
        }
    }
    #endregion

    #region Buddies Page Changes

    public bool ShouldBuddiesLoad
    {
        get
        {
            return !this.OnboardingInProgress;
        }
    }

    public bool ShouldFaceBookBuddiesBePrioritized
    {
        get
        {
            return OnboardingInProgress;
        }
    }
    #endregion

    #region Pvp and Eoto Gameboard UX

    public bool ShouldCompleteSmartMatchPvpGameboard
    {
        get
        {
            // Each of these completion switches is true on exactly one step.
            return (OnboardingInProgress && CurrentOnboardingStep == OnboardingStep.SmartMatchGuidePlayerToLobby);
        }
    }
    public bool ShouldCompleteBuddiesPvpGameboard
    {
        get
        {
            return (OnboardingInProgress && CurrentOnboardingStep == OnboardingStep.BuddiesGameInstruction);
        }
    }

    // Onboarding overlays are only shown in PVP or EOTO games
    public bool ShouldShowPvpOnboardingOverlay
    {
        get
        {
            // The PvP overlay shows only on the two SmartMatch guide steps.
            return (OnboardingInProgress &&
                (CurrentOnboardingStep == OnboardingStep.SmartMatchGuidePlayerToLobby ||
                CurrentOnboardingStep == OnboardingStep.SmartMatchGuideBuddyTurn));
        }
    }

    public bool ShouldShowEotoOverlay
    {
        get
        {
            // The test is inverted: the Eoto overlay stays visible except while onboarding is in
            // progress on one of these three SmartMatch steps. When onboarding is not in progress
            // it is always true.
            return (
                !(OnboardingInProgress &&
                (CurrentOnboardingStep == OnboardingStep.SmartMatchPlayTurn ||
                 CurrentOnboardingStep == OnboardingStep.SmartMatchGuidePlayerToLobby ||
                 CurrentOnboardingStep == OnboardingStep.SmartMatchGuideBuddyTurn)));
        }
    }

    public bool IsPlayerProfileTapEnabled
    {
        get
        {
            return !OnboardingInProgress;
        }
    }

    public bool ShouldShowRematchCell
    {
        get
        {
            return !OnboardingInProgress;
        }
    }

    /// <summary>
    /// Unlike most switches here, this is true when onboarding is not in progress; during
    /// onboarding it stays true only on the opening SmartMatch steps.
    /// </summary>
    public bool ShouldShowNewGamebutton
    {
        get
        {
            return (!OnboardingInProgress || CurrentOnboardingStep == OnboardingStep.NotStarted || 
                    CurrentOnboardingStep == OnboardingStep.SmartMatchStartNewGame ||
                    CurrentOnboardingStep == OnboardingStep.SmartMatchShowStartGameOverlay);
        }
    }

    public bool ShouldShowForfeitInPvp
    {
        get
        {
            return !OnboardingInProgress;
        }
    }

    // Blocks back button if user should not exit
    // gameboard in an Onboarding step, ';)'
    public bool ShouldDisableBackButtonInGameboard
    {
        get
        {
            // The back button stays enabled on SmartMatchGuidePlayerToLobby,
            // TurnsModuleInstruction, BuddiesGameTapBuddies, EotoPlayTurn and every
            // RecommendedGames step.
            return (OnboardingInProgress && (
                     CurrentOnboardingStep == OnboardingStep.SmartMatchStartNewGame ||
                     CurrentOnboardingStep == OnboardingStep.SmartMatchShowStartGameOverlay ||
                     CurrentOnboardingStep == OnboardingStep.SmartMatchPlayTurn ||
                     CurrentOnboardingStep == OnboardingStep.SmartMatchGuideBuddyTurn ||
                     CurrentOnboardingStep == OnboardingStep.BuddiesGameInstruction ||
                     CurrentOnboardingStep == OnboardingStep.BuddiesGamePlayTurn ||
                     CurrentOnboardingStep == OnboardingStep.EotoNextGamesInstruction ||
                     CurrentOnboardingStep == OnboardingStep.EotoNewGameInstruction ||
                     CurrentOnboardingStep == OnboardingStep.EotoSmartMatch));
        }
    }

    public bool OnboardingBehindRollPopupOverlayActive
    {
        get
        {
            return OnboardingInProgress && (
                CurrentOnboardingStep == OnboardingStep.EotoNextGamesInstruction ||
                CurrentOnboardingStep == OnboardingStep.EotoNewGameInstruction);
        }
    }
    #endregion

    #region RecommendedGames Changes
    public bool ShouldCompleteOnboarding
    {
        get
        {
            // Only the last real step of the list makes this true.
            return OnboardingInProgress && CurrentOnboardingStep == OnboardingStep.RecommendedGamesPlayTurn;
        }
    }

    public bool ShouldHaveTwoSuggestedUsersInFrontInRecommendedGames
    {
        get
        {
            return OnboardingInProgress;
        }
    }

    public bool DisableHomeAnimation
    {
        get
        {
            return OnboardingInProgress;
        }
    }
    #endregion

    #region Nav Bar Changes

    public bool IsGoalsNavDisabled
    {
        get
        {
            return OnboardingInProgress;
        }
    }

    public bool IsClashNavDisabled
    {
        get
        {
            return OnboardingInProgress;
        }
    }
    
    /// <summary>
    /// While onboarding is in progress, only SmartMatchGuideBuddyTurn, the three BuddiesGame steps
    /// and the OnboardingCompleted fallback leave the buddies tab enabled.
    /// </summary>
    public bool IsBuddiesNavDisabled
    {
        get
        {
            return (OnboardingInProgress && (CurrentOnboardingStep == OnboardingStep.SmartMatchStartNewGame ||
                                            CurrentOnboardingStep == OnboardingStep.SmartMatchShowStartGameOverlay ||
                                            CurrentOnboardingStep == OnboardingStep.SmartMatchGuidePlayerToLobby ||
                                            CurrentOnboardingStep == OnboardingStep.SmartMatchPlayTurn ||
                                            CurrentOnboardingStep == OnboardingStep.TurnsModuleInstruction ||
                                            CurrentOnboardingStep == OnboardingStep.EotoNextGamesInstruction ||
                                            CurrentOnboardingStep == OnboardingStep.EotoNewGameInstruction ||
                                            CurrentOnboardingStep == OnboardingStep.EotoSmartMatch ||
                                            CurrentOnboardingStep == OnboardingStep.EotoPlayTurn ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesInstruction ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesAnimateIn ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesPassCard ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesDismissCard ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesPlayCard ||
                                            CurrentOnboardingStep == OnboardingStep.RecommendedGamesPlayTurn));
        }
    }

    /// <summary>
    /// Home is blocked on just one step, BuddiesGameInstruction.
    /// </summary>
    public bool IsHomeNavDisabled
    {
        get
        {
            return OnboardingInProgress && CurrentOnboardingStep == OnboardingStep.BuddiesGameInstruction;
        }
    }

    public bool IsStoreNavDisabled
    {
        get
        {
            return OnboardingInProgress;
        }
    }

    public bool IsHeaderDisabled
    {
        get
        {
            return OnboardingInProgress;
        }
    }
    #endregion
    
    #region Step Order

    /// <summary>
    /// Call on SmartMatch game over turns the status of the previous step to complete and moves the next
    /// </summary>
    public void StartOnboardingUxIfAvailable(OnboardingStep step)
    {
        // The second test can be true only when every listed step's key is set, since
        // CurrentOnboardingStep otherwise returns an incomplete step. In that case, or before
        // Awake has stored an instance, the call does nothing.
        if (_instance == null || OnboardStepState(CurrentOnboardingStep) == OnboardingStepState.Complete)
        {
            return;
        }

        // Advances only when step is exactly the one after the current step. For example, with
        // SmartMatchPlayTurn current, a call naming SmartMatchGuideBuddyTurn records
        // SmartMatchPlayTurn as complete, and CurrentOnboardingStep then reports
        // SmartMatchGuideBuddyTurn. A call naming any other step is ignored.
        if (CurrentOnboardingStep == OnboardingStepBeforeStep(step))
        {
            // The first step is its own predecessor, so this branch starts the flow without
            // completing anything.
            if (step == OnboardingStep.SmartMatchStartNewGame)
            {
                OnboardingInProgress = true;
                RaisePropertyChanged(OnboardingStartNextStep);
            }
            else if (OnboardingInProgress && step == OnboardingStep.OnboardingCompleted)
            {
                DismissOnboardingUponCompletion();
            }
            else if (OnboardingInProgress)
            {
                // Marks the current step rather than the requested one, because finishing the
                // current step is what makes the requested step current. If the in-progress flag
                // is false, no branch runs and progress stays unchanged.
                RecordOnboardStepState(CurrentOnboardingStep, OnboardingStepState.Complete);
                RaisePropertyChanged(OnboardingStartNextStep);
            }
        }
    }

    /// <summary>
    /// The InactiveIndicatorBase coroutine class will play ShowInactiveIndicator without await 
    /// wrappers necessary.
        
    /// If this approach should change and we want to unify this functionality in the InactiveIndicators themselves,
    /// consider making a pure abstract class that just returns the onboarding step enum to the manager, then 
    /// replacing every monobehaviour that uses the onboarding behaviors (the three inactive indicator monobehavior/prefabs)
    /// and inherit from this class to get the pause behavior / timeout back.
    /// </summary>
    public static IEnumerator ShowInactiveIndicator(Action show)
    {
        // Meant to be run as a coroutine: it waits while there are no touches and the timeout has
        // not passed, then invokes show if one was given.
        float startWait = Time.time;
        yield return new WaitWhile(() =>
        {
            // With MaxWaitTimeInSeconds at 0, Time.time < startWait + 0 is false from the first
            // check, so the wait ends without needing a touch.
            return Input.touchCount == 0 && Time.time < startWait + MaxWaitTimeInSeconds;
        });
        
        if (show != null)
            show();
    }

    /// <summary>
    /// Inactive indicators use their currently set onboarding step to determine behavior. The steps an enum Showable set
    /// determines if the inactive indicator bubble has already been shown during this onboarding flow session.
    /// </summary>
    public void MakeInactiveIndicatorShowable(bool showable, OnboardingStep step)
    {
        // Steps missing from the dictionary are ignored rather than added.
        if (InactiveIndicatorOnboardingStepsDict.Keys.Contains(step))
            InactiveIndicatorOnboardingStepsDict[step] = showable;
    }

    /// <summary>
    /// Built lazily with one entry per listed step, all set to true, so every step starts as
    /// showable. The values live only in memory on this instance.
    /// </summary>
    public Dictionary<OnboardingStep, bool> InactiveIndicatorOnboardingStepsDict
    {
        get
        {
            if (_inactiveIndicatorOnboardingStepsDict == null)
            {
                _inactiveIndicatorOnboardingStepsDict = new Dictionary<OnboardingStep, bool>();
                foreach (OnboardingStep step in OnboardingSteps)
                {
                    _inactiveIndicatorOnboardingStepsDict.Add(step, true);
                }
            }

            return _inactiveIndicatorOnboardingStepsDict;

        }
    }

    
    private Dictionary<OnboardingStep, bool> _inactiveIndicatorOnboardingStepsDict;

    /// <summary>
    /// The timeout used by ShowInactiveIndicator; returning 0 makes that wait end at once.
    /// </summary>
    private static float MaxWaitTimeInSeconds
    {
        get
        {
            return 0.0f;
        }
    }

    public void RewindOnboardingUxIfAvailable(OnboardingStep step)
    {
        // Rewinding checks the in-progress flag up front, unlike StartOnboardingUxIfAvailable,
        // which checks it per branch.
        if (_instance == null || OnboardStepState(CurrentOnboardingStep) == OnboardingStepState.Complete || !OnboardingInProgress)
        {
            return;
        }

        // Start game step cannot be reversed with this mechanism, since it would require a new page of the flow 
        // prompting the user if they'd want to rewind out of onboarding completely
        if (CurrentOnboardingStep == step)
        {
            if (step != OnboardingStep.SmartMatchStartNewGame) 
            {
                // Clearing the previous step's key makes it the first incomplete step again. For
                // example, with EotoSmartMatch current, a call naming EotoSmartMatch sets
                // EotoNewGameInstruction's key to 0, and CurrentOnboardingStep then returns
                // EotoNewGameInstruction.
                RecordOnboardStepState(OnboardingStepBeforeStep(step), OnboardingStepState.Incomplete);
            }

            // Sent even for the first step, where nothing was cleared, so listeners re-run the
            // current step.
            RaisePropertyChanged(OnboardingStartNextStep);
        }
    }

    #endregion

    #region Support

    /// <summary>
    /// Any nonzero stored value counts as complete, and GetInt's default of 0 makes unsaved steps
    /// incomplete. Steps with no key, NotStarted and RequestPushPermission, always read as
    /// incomplete.
    /// </summary>
    private OnboardingStepState OnboardStepState(OnboardingStep step)
    {
        string key = KeyForOnboardingStep(step);
        if(key != string.Empty && PlayerPrefs.GetInt(key, 0) != 0)
        {
            return OnboardingStepState.Complete;
        }

        return OnboardingStepState.Incomplete;
    }

    /// <summary>
    /// Writes 1 for Complete and 0 for Incomplete; steps with no key are skipped silently.
    /// </summary>
    private void RecordOnboardStepState(OnboardingStep step, OnboardingStepState state)
    {
        string key = KeyForOnboardingStep(step);
        if(key == string.Empty)
        {
            return;
        }

        PlayerPrefs.SetInt(key, state == OnboardingStepState.Complete ? 1 : 0);
    }

    /// <summary>
    /// True only while onboarding is in progress, for the current step, and while its entry is
    /// still showable. The Keys.Contains test guards the indexer, which would throw for a missing
    /// key.
    /// </summary>
    public bool ShouldShowInactiveIndicator(OnboardingStep step)
    {
        return OnboardingInProgress && step == CurrentOnboardingStep && InactiveIndicatorOnboardingStepsDict.Keys.Contains(step) && (InactiveIndicatorOnboardingStepsDict[step] == true);
    }

    /// <summary>
    /// Resets step keys only; OnboardingInProgress, NeedsOnboarding, the visited flags and the
    /// inactive-indicator dictionary keep their values.
    /// </summary>
    public void ClearOnboardStepState()
    {
        // Clear the status of all known steps to incomplete to allow for
        // replaying the Onboarding sequence.

        foreach(OnboardingStep step in OnboardingSteps)
        {
            var key = KeyForOnboardingStep(step);
            if (key != string.Empty)
            {
                PlayerPrefs.SetInt(key, 0);
            }
        }
    }
    #endregion

    /// <summary>
    /// Stored as an integer under this literal name; GetInt returns 0 when unset, so a fresh
    /// install reads false. The setter is private, so within this class only
    /// StartOnboardingUxIfAvailable and DismissOnboardingUponCompletion change it.
    /// </summary>
    public bool OnboardingInProgress
    {
        get { return (PlayerPrefs.GetInt("OnboardingInProgress") == 1);  }
        private set { PlayerPrefs.SetInt("OnboardingInProgress", value ? 1 : 0);  }
    }
    /// <summary>
    /// Publicly settable; within this class it is only written as false, on completion.
    /// </summary>
    public bool NeedsOnboarding
    {
        get { return (PlayerPrefs.GetInt("NeedsOnboarding") == 1); }
        set { PlayerPrefs.SetInt("NeedsOnboarding", value ? 1 : 0); }
    }
    public bool GoalsVisited
    {
        get { return (PlayerPrefs.GetInt("GoalsVisited") == 1); }
        set { PlayerPrefs.SetInt("GoalsVisited", value ? 1 : 0); }
    }
    public bool ArenasVisited
    {
        get { return (PlayerPrefs.GetInt("ArenasVisited") == 1); }
        set { PlayerPrefs.SetInt("ArenasVisited", value ? 1 : 0); }
    }
    /// <summary>
    /// True when either flag is false; for example, a profile that needs onboarding but has not
    /// started it reads as complete.
    /// </summary>
    public bool IsComplete
    {
        get { return !NeedsOnboarding || !this.OnboardingInProgress;}
    }

    // convenience to facilitate dialog modules to call onto this instead
    // of requiring that they be able to find the carousel
    public void TapNextInDialog()
    {
        // Only sends OnboardingDialogButtonTap; step state does not change.
        RaisePropertyChanged(OnboardingDialogButtonTap);
    }

    // needed for the purposes of UI triggers to call // getting exceptions calling OnboardingInProgress directly
    public bool OnboardingFirstRun
    {
        get
        {
            return !OnboardingInProgress;
        }
    }

    /// <summary>
    /// These strings are the PlayerPrefs names of saved progress, so renaming one makes that step
    /// read as incomplete on existing installs. Steps without a case, NotStarted and
    /// RequestPushPermission, get an empty string, which every caller here treats as having no key.
    /// </summary>
    public string KeyForOnboardingStep(OnboardingStep step)
    {
        switch (step)
        {
            case OnboardingStep.SmartMatchStartNewGame:
                return SmartMatchStartNewGameKey;
            case OnboardingStep.SmartMatchShowStartGameOverlay:
                return SmartMatchShowStartGameOverlayKey;
            case OnboardingStep.SmartMatchPlayTurn:
                return SmartMatchPlayTurnKey;
            case OnboardingStep.SmartMatchGuideBuddyTurn:
                return SmartMatchGuideBuddyTurnKey;
            case OnboardingStep.SmartMatchGuidePlayerToLobby:
                return SmartMatchGuidePlayerToLobbyKey;
            case OnboardingStep.TurnsModuleInstruction:
                return TurnsModuleInstructionKey;
            case OnboardingStep.BuddiesGameTapBuddies:
                return BuddiesGameTapBuddiesKey;
            case OnboardingStep.BuddiesGameInstruction:
                return BuddiesGameInstructionKey;
            case OnboardingStep.BuddiesGamePlayTurn:
                return BuddiesGamePlayTurnKey;
            case OnboardingStep.EotoNextGamesInstruction:
                return EotoNextGamesInstructionKey;
            case OnboardingStep.EotoNewGameInstruction:
                return EotoNewGameInstructionKey;
            case OnboardingStep.EotoSmartMatch:
                return EotoSmartMatchKey;
            case OnboardingStep.EotoPlayTurn:
                return EotoPlayTurnKey;
            case OnboardingStep.RecommendedGamesAnimateIn:
                return RecommendedGamesAnimateInKey;
            case OnboardingStep.RecommendedGamesInstruction:
                return RecommendedGamesInstructionKey;
            case OnboardingStep.RecommendedGamesPassCard:
                return RecommendedGamesPassCardKey;
            case OnboardingStep.RecommendedGamesDismissCard:
                return RecommendedGamesDismissCardKey;
            case OnboardingStep.RecommendedGamesPlayCard:
                return RecommendedGamesPlayCardKey;
            case OnboardingStep.RecommendedGamesPlayTurn:
                return RecommendedGamesPlayTurnKey;
            case OnboardingStep.OnboardingCompleted:
                return OnboardingCompletedKey;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Chosen from the current step even when onboarding is not in progress; TurnsModuleInstruction
    /// and any unlisted step fall through to white.
    /// </summary>
    public Color DialogBackgroundColor
    {
        get
        {
            Color backgroundColor = new Color();
            switch (CurrentOnboardingStep)
            {
                case OnboardingStep.SmartMatchStartNewGame:
                case OnboardingStep.BuddiesGameTapBuddies:
                case OnboardingStep.BuddiesGameInstruction:
                case OnboardingStep.BuddiesGamePlayTurn:
                case OnboardingStep.OnboardingCompleted:
                    backgroundColor = Color.white;
                    break;
                case OnboardingStep.RecommendedGamesInstruction:
                case OnboardingStep.RecommendedGamesAnimateIn:
                case OnboardingStep.RecommendedGamesPassCard:
                case OnboardingStep.RecommendedGamesDismissCard:
                case OnboardingStep.RecommendedGamesPlayCard:
                case OnboardingStep.RecommendedGamesPlayTurn:
                    // White at 70 percent opacity.
                    backgroundColor = new Color(1.0f, 1.0f, 1.0f, 0.7f);
                    break;
                case OnboardingStep.SmartMatchShowStartGameOverlay:
                case OnboardingStep.SmartMatchPlayTurn:
                case OnboardingStep.SmartMatchGuideBuddyTurn:
                case OnboardingStep.SmartMatchGuidePlayerToLobby:
                case OnboardingStep.EotoNextGamesInstruction:
                case OnboardingStep.EotoNewGameInstruction:
                case OnboardingStep.EotoSmartMatch:
                case OnboardingStep.EotoPlayTurn:
                    backgroundColor = Color.clear;
                    break;
                default:
                    backgroundColor = Color.white;
                    break;
            }
            return backgroundColor;
        }
    }

    /// <summary>
    /// Numeric values follow declaration order and are sent as FtueEvent.Step, so reordering or
    /// inserting members changes those numbers. Flow order comes from OnboardingSteps instead.
    /// </summary>
    public enum OnboardingStep
    {
        NotStarted,
        SmartMatchStartNewGame,
        SmartMatchShowStartGameOverlay,
        SmartMatchPlayTurn,
        SmartMatchGuideBuddyTurn,
        SmartMatchGuidePlayerToLobby,
        TurnsModuleInstruction,
        BuddiesGameTapBuddies,
        BuddiesGameInstruction,
        BuddiesGamePlayTurn,
        EotoNextGamesInstruction,
        EotoNewGameInstruction,
        EotoSmartMatch,
        EotoPlayTurn,
        RecommendedGamesInstruction,
        RecommendedGamesAnimateIn,
        RecommendedGamesPassCard,
        RecommendedGamesDismissCard,
        RecommendedGamesPlayCard,
        RecommendedGamesPlayTurn,
        OnboardingCompleted,
        RequestPushPermission
    }

    public enum OnboardingStepState
    {
        Incomplete,
        Complete
    }

    /// <summary>
    /// Set in Awake; the step-order methods return early while it is null.
    /// </summary>
    private static OnboardingManager _instance;

    public static readonly string SmartMatchStartNewGameKey = "SmartMatchStartNewGameKey";
    public static readonly string SmartMatchShowStartGameOverlayKey = "SmartMatchShowStartGameOverlayKey";
    public static readonly string SmartMatchPlayTurnKey = "SmartMatchPlayTurnKey";
    public static readonly string SmartMatchGuideBuddyTurnKey = "SmartMatchGuideBuddyTurnKey";
    public static readonly string SmartMatchGuidePlayerToLobbyKey = "SmartMatchGuidePlayerToLobbyKey";
    public static readonly string TurnsModuleInstructionKey = "TurnsModuleInstructionKey";
    
    public static readonly string BuddiesGameTapBuddiesKey = "BuddiesGameTapBuddiesKey";
    public static readonly string BuddiesGameInstructionKey = "BuddiesGameInstructionKey";
    public static readonly string BuddiesGamePlayTurnKey = "BuddiesGamePlayTurnKey";
    /// <summary>
    /// These two Eoto keys omit the Key suffix; the stored names are exactly these strings.
    /// </summary>
    public static readonly string EotoNextGamesInstructionKey = "EotoNextGamesInstruction";
    public static readonly string EotoNewGameInstructionKey = "EotoNewGameInstruction";
    public static readonly string EotoSmartMatchKey = "EotoSmartMatchKey";
    public static readonly string EotoPlayTurnKey = "EotoPlayTurnKey";
    public static readonly string RecommendedGamesAnimateInKey = "RecommendedGamesAnimateInKey";
    public static readonly string RecommendedGamesInstructionKey = "RecommendedGamesInstructionKey";
    public static readonly string RecommendedGamesPassCardKey = "RecommendedGamesPassCardKey";
    public static readonly string RecommendedGamesDismissCardKey = "RecommendedGamesDismissCardKey";
    public static readonly string RecommendedGamesPlayCardKey = "RecommendedGamesPlayCardKey"; 
    public static readonly string RecommendedGamesPlayTurnKey = "RecommendedGamesPlayTurnKey";
    /// <summary>
    /// OnboardingCompleted is still listed in OnboardingSteps, so this key must read nonzero before
    /// CurrentOnboardingStep can fall back to OnboardingCompleted.
    /// </summary>
    private static readonly string OnboardingCompletedKey = "OnboardingCompletedKey";
    
    // Onboarding notification messages
    public static readonly string OnboardingStartNextStep = "OnboardingStartNextStep";
    /// <summary>
    /// These names are passed to RaisePropertyChanged; Awake reacts only to OnboardingStartNextStep
    /// and OnboardingCompleted.
    /// </summary>
    public static readonly string OnboardingDialogButtonTap = "OnboardingDialogButtonTap";
    public static readonly string OnboardingCompleted = "OnboardingCompleted";
    public static readonly string OnboardingGoalsFirstOpen = "OnboardingGoalsFirstOpen";
    public static readonly string OnboardingArenaFirstOpen = "OnboardingArenaFirstOpen";
}
