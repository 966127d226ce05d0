/*
 * Tracks which first-run guidance screens (NUX) the player has finished and drives an overlay view
 * model that shows and dismisses them. Each completion flag is stored in PlayerPrefs as 1 for
 * done, with a missing key or 0 meaning not done. One scene instance registers itself with the
 * service factory in Awake and stores itself in a static field, and the static Start/Complete
 * methods reach all instance state through that field. The overlay view model is fetched from the
 * service factory the first time a method needs it and cached after that. Scenes register
 * RectTransforms and ScrollRects by name so highlight code can reach objects in other scenes. The
 * class also counts consecutive in-game turns where the player held no dice or stopped rolling
 * early, and raises an alert prompt once a count reaches a threshold that Leanplum can configure.
 */
using UnityEngine;
using System;
using RentaFen;
using System.Collections;
using System.Collections.Generic;
using Opencoding.CommandHandlerSystem;
using TorneVik.Common;
using Dice.Client;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Localization;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;
using LeanplumSDK;
using UnityEngine.UI;

/// <summary>
/// New user experience manager.
/// This class manages all the different New User Experience scripts and specialized classes and helps interact with them easily.
/// </summary>
[RegisteredSingleton]
public class NewUserExperienceManager : PropertyNotifyingMonoBehaviour
{

	/// <summary>
	/// Set in Awake. Most static members dereference it without a null check, so an instance must
	/// have awoken before they are called.
	/// </summary>
	private static NewUserExperienceManager _instance;

    //True, if we are in tutorial mode. We want to make sure we dont show any NUX screens if we are in the tutorial.
    private static bool _isTutorial = false;

    /// <summary>
    /// PlayerPrefs keys for the completion flags. Each property below reads its key with a default
    /// of 0, so a key that was never written reads as not finished.
    /// </summary>
    private readonly static string NewGameNUXCompleteKey = "NewGameNUXComplete";
    private readonly static string FindABuddyNUXCompleteKey = "FindABuddyNUXComplete";
    private readonly static string BonusRollNUXCompleteKey = "BonusRollNUXComplete";
    private readonly static string PostBonusRollNUXCompleteKey = "PostBonusRollNUXComplete";
    private readonly static string DMSTowerNUXCompleteKey = "DMSTowerNUXComplete";
    private readonly static string DMSGameboardNUXCompleteKey = "DMSGameboardNUXComplete";
    private readonly static string LuckyDiceGameboardNUXCompleteKey = "LuckyDiceGameboardNUXComplete";
    private readonly static string DMSGameboardFreshStartCompleteKey = "DMSGameboardFreshStartCompleteKey";

    //Target RectTransforms for highlighting that need to be found across scenes
    private Dictionary<string, RectTransform> _highlightTargetTransforms;
    //Target ScrollRects for highlighting that need to be found across scenes
    private Dictionary<string, ScrollRect> _highlightTargetScrollRects;

    //The node holding all the NUX screens on the home view
    private NewUserExperienceOverlayViewModel _NUXVM;

    /// <summary>
    /// Gates the hardware back handler registered in Awake and is reported by AllowHardwareBack. It
    /// is cleared once back has closed the overlay, so one press dismisses it only once.
    /// </summary>
    private bool _allowHardwareBack = false;

    /// <summary>
    /// The two in-game behaviours that can trigger a contextual prompt. Each value keys the trigger
    /// counters and the Leanplum entry names, and through ToString it also builds the PlayerPrefs
    /// muted key.
    /// </summary>
    public enum InGameContextualPromptType
    {
        HoldDice,
        UseAllRolls
    }
    /// <summary>
    /// These static accessors forward to the instance, so using them before Awake throws a
    /// NullReferenceException.
    /// </summary>
    public static LeanplumSDK.Var<Dictionary<string, object>> NumConsecutiveTriggersToShowPromptVariable { get { return _instance._numConsecutiveTriggersToShowPromptVariable; } }
    public static Dictionary<InGameContextualPromptType, string> NumConsecutiveTriggersToShowPromptVariableNames { get { return _instance._numConsecutiveTriggersToShowPromptVariableNames; } }
    private static Dictionary<InGameContextualPromptType, int> NumConsecutiveTriggersTracked { get { return _instance._numConsecutiveTriggersTracked; } }

    /// <summary>
    /// In-memory count of consecutive triggering turns for each prompt type. The counts are not
    /// persisted and start at 0 for each new instance.
    /// </summary>
    private Dictionary<InGameContextualPromptType, int> _numConsecutiveTriggersTracked = new Dictionary<InGameContextualPromptType, int> { { InGameContextualPromptType.HoldDice, 0 }, { InGameContextualPromptType.UseAllRolls, 0 } };
    /// <summary>
    /// Entry names inside the Leanplum dictionary variable, one per prompt type.
    /// ShouldShowInGameContextualPrompt looks up each threshold by these names.
    /// </summary>
    private Dictionary<InGameContextualPromptType, string> _numConsecutiveTriggersToShowPromptVariableNames = new Dictionary<InGameContextualPromptType, string> { { InGameContextualPromptType.HoldDice, "NumConsecutiveTriggersToShowPromptHoldDice" }, { InGameContextualPromptType.UseAllRolls, "NumConsecutiveTriggersToShowPromptUseAllRolls" } };
    private LeanplumSDK.Var<Dictionary<string, object>> _numConsecutiveTriggersToShowPromptVariable;

    private void Awake()
    {
        // Registers with the service factory so scripts such as RepositionHighlightedObject can
        // find this instance. The static field set next serves the static API.
        CommonServiceFactory.Register<NewUserExperienceManager>(this);
        _instance = this;
        _highlightTargetTransforms = new Dictionary<string, RectTransform>();
        _highlightTargetScrollRects = new Dictionary<string, ScrollRect>();

        // The back handler dismisses the overlay only when back is allowed and the overlay object
        // is active in the hierarchy. Otherwise the event is ignored here.
        DomainEvents.RegisterDomainEventHandler<HardwareBackEvent>((evt) =>
        {
            if (_allowHardwareBack && 
            _instance != null && 
            _instance._NUXVM != null &&
            _instance._NUXVM.gameObject.activeInHierarchy)
            {
                _instance._NUXVM.TransitionOut(false);
                _instance._allowHardwareBack = false;
            }
        }
        );

        DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>((evt) =>
        {
            // A returning user gets both home-screen flags set to true and skips that guidance. A
            // new user has both reset to false, even if they were set earlier on this device.
            HasFinishedNewGameNUX = HasFinishedFindaBuddyNUX = !evt.IsNewUser;
        }
        );

        // Defines the remote variable with a default threshold of 2 for each prompt type. Leanplum
        // may replace these dictionary values with server-side ones.
        _numConsecutiveTriggersToShowPromptVariable = LeanplumSDK.Var.Define("NumConsecutiveTriggersToShowContextualPrompt",
            new Dictionary<string, object> { { _numConsecutiveTriggersToShowPromptVariableNames[InGameContextualPromptType.HoldDice], 2 }, { _numConsecutiveTriggersToShowPromptVariableNames[InGameContextualPromptType.UseAllRolls], 2 } });
    }

    #region Generic stuff
    //Are the ones currently playing (visible)?
    public bool IsVisible
    {
        get
        {
            // True only when an instance exists and the overlay is active in the hierarchy. An
            // overlay that has not been fetched yet counts as hidden.
            return _instance != null && 
                _instance._NUXVM != null && 
                _instance._NUXVM.gameObject.activeInHierarchy;
        }
    }

    //Debug Command: Set Debug Flag for NUX
    [CommandHandler(Name = "nonux", Description = "Mark ALL Nux as complete")]
    public void CompleteAndDismissAllNux()
    {
        // Debug path. It writes the flags first, then hides and transitions out the overlay if it
        // was already fetched, then marks the FtueManager steps complete as well.
        SetAllNuxComplete();
        if(_instance != null && _instance._NUXVM != null)
        {
            _instance._NUXVM.HideShadesAndPopups();
            _instance._NUXVM.TransitionOut(false);
        }
        CommonServiceFactory.GetService<FtueManager>().SetAllComplete();
    }
    public static void SetAllNuxComplete()
    {
        // Sets seven flags, each written straight to PlayerPrefs. The Lucky Dice gameboard flag is
        // left as it is.
        HasFinishedNewGameNUX = true;
        HasFinishedFindaBuddyNUX = true;
        HasFinishedBonusRollNUX = true;
        HasFinishedPostBonusRollNUX = true;
        HasFinishedDMSTowerNUX = true;
        HasFinishedDMSGameboardNUX = true;
        HasFinishedDMSGameboardFreshStart = true;
    }
    /// <summary>
    /// This will be used to track if we are in tutorial. 
    /// Setting is should be okay in this case but just incase this somehow gets set to true when 
    /// ideally it should not, an unset option has been provided so we can use it again to turn
    /// off the tutorial mode.
    /// </summary>
    public static bool IsTutorial
    {
        // Held only in memory and not persisted. Most Start/Complete methods and both prompt
        // handlers do nothing while it is true.
        get { return _isTutorial; }
        set { _isTutorial = value; }
    }

    public static bool HasFinishedDMSGameboardFreshStart
    {
        get { return PlayerPrefs.GetInt(DMSGameboardFreshStartCompleteKey, 0) == 1; }
        set { PlayerPrefs.SetInt(DMSGameboardFreshStartCompleteKey, value ? 1 : 0); }
    }

    //Check if the NUX (message) exists for new game in the player prefs.
    //If it does not exist, it means the user has just loaded the app for the first time.
    public static bool HasFinishedNewGameNUX
    {
        get
        {
            // GetInt defaults to 0, so a fresh install returns false.
            return PlayerPrefs.GetInt(NewGameNUXCompleteKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(NewGameNUXCompleteKey, value ? 1 : 0);
        }
    }
    //Check if the NUX (message) exists for find a buddy message in the player prefs.
    //If it does not exist, it means the user has just loaded the app for the first time.
    public static bool HasFinishedFindaBuddyNUX
    {
        get
        {
            return PlayerPrefs.GetInt(FindABuddyNUXCompleteKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(FindABuddyNUXCompleteKey, value ? 1 : 0);
        }
    }

    public static bool HasFinishedDMSTowerNUX
    {
        get
        {
            // Also reports finished once TowersManager has any progress, so this can be true while
            // the stored flag is 0. The setter writes only the flag, which means setting false has
            // no visible effect after progress exists.
            return PlayerPrefs.GetInt(DMSTowerNUXCompleteKey, 0) == 1 || CommonServiceFactory.GetService<TowersManager>().HasAnyProgress;
        }
        set
        {
            PlayerPrefs.SetInt(DMSTowerNUXCompleteKey, value ? 1 : 0);
        }
    }

    public static bool HasFinishedDMSGameboardNUX
    {
        get
        {
            return PlayerPrefs.GetInt(DMSGameboardNUXCompleteKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(DMSGameboardNUXCompleteKey, value ? 1 : 0);
        }
    }

    public static bool HasFinishedLuckyDiceGameboardNUX
    {
        get
        {
            return PlayerPrefs.GetInt(LuckyDiceGameboardNUXCompleteKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(LuckyDiceGameboardNUXCompleteKey, value ? 1 : 0);
        }
    }

    public static bool HasFinishedBonusRollNUX
    {
        get
        {
            return PlayerPrefs.GetInt(BonusRollNUXCompleteKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(BonusRollNUXCompleteKey, value ? 1 : 0);
        }
    }

    public static bool HasFinishedPostBonusRollNUX
    {
        get
        {
            return PlayerPrefs.GetInt(PostBonusRollNUXCompleteKey, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(PostBonusRollNUXCompleteKey, value ? 1 : 0);
        }
    }

    public static bool AllowHardwareBack
    {
        get
        {
            // Returns true when no instance exists, so back navigation is allowed before the
            // manager has awoken.
            if (_instance != null)
                return _instance._allowHardwareBack;
            return true;
        }
    }

    public static bool IsStartNewGameNUXReady
    {
        get
        {
            if (_instance != null)
            {
                if (_instance._NUXVM == null)
                {
                    // ServiceExists is checked first so an absent overlay leaves the cache null
                    // and the property returns false instead of fetching. Readiness also needs a
                    // "NewGame" target registered through AddHighlightTargetTransform.
                    if (CommonServiceFactory.ServiceExists<NewUserExperienceOverlayViewModel>())
                    {
                        _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
                    }
                }
                if (_instance._NUXVM != null && _instance._highlightTargetTransforms != null)
                {
                    return _instance._highlightTargetTransforms.ContainsKey("NewGame");
                }
            }
            return false;
        }
    }
    #endregion

    #region Functions for starting and completing NUXes
    //Starts the NUX for new game
    public static void StartNewGameNUX()
    {
        if (!IsTutorial && !HasFinishedNewGameNUX)
        {
            if (_instance != null && _instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                // Transition brings the overlay in and the popup is then displayed on it. No flag
                // is set here; completion is recorded elsewhere.
                _instance._NUXVM.Transition();
                _instance._NUXVM.DisplayNewGamePopup();
            }
        }
    }

    //Completes the NUX for new game
    public static void CompleteNewGameNUX(bool popView = true)
    {
        // Hides the popup without setting HasFinishedNewGameNUX. That flag is set by
        // CompleteFindaBuddyNUX, so StartNewGameNUX can show the popup again until then.
        if (!IsTutorial && !HasFinishedNewGameNUX)
        {
            if (_instance != null && _instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.HideShadesAndPopups();
                // With popView false only the shades and popups are hidden, and the overlay itself
                // stays up.
                if (popView)
                {
                    _instance._NUXVM.TransitionOut(false);
                }
            }
        }
    }

    /// <summary>
    /// Starts the NUX for finding a buddy. This message is to explain the Play Buddy button.
    /// </summary>
    public static void StartFindaBuddyNUX()
    {
        if (!IsTutorial && !HasFinishedFindaBuddyNUX)
        {
            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.Transition();
                _instance._NUXVM.DisplayPlayBuddyPopup();
            }
        }
    }

    //Completes the NUX for find a buddy.
    public static void CompleteFindaBuddyNUX(bool popView = true)
    {
        if (!IsTutorial && !HasFinishedFindaBuddyNUX)
        {
            // Finishing the buddy step records the new-game step as finished too.
            HasFinishedNewGameNUX = true;
            HasFinishedFindaBuddyNUX = true;
            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.HideShadesAndPopups();
                if (popView)
                {
                    _instance._NUXVM.TransitionOut(false);
                }
            }
        }
    }
    /// <summary>
    /// Callback stored by StartBonusRollNUX and invoked by CompleteBonusRollNUX. A later call to
    /// StartBonusRollNUX replaces it.
    /// </summary>
    private static System.Action _bonusRollNUXOnComplete;
    /// <summary>
    /// Will show the Bonus Roll NUX. Will call the assigned action if complete is clicked.
    /// </summary>
    /// <param name="onComplete">The action to be called if bonus Roll Complete is clicked</param>
    public static void StartBonusRollNUX(Action onComplete = null)
    {
        if (!IsTutorial && !HasFinishedBonusRollNUX)
        {
            // Stored before the overlay is fetched, so the callback is kept even when no overlay
            // is available.
            _bonusRollNUXOnComplete = onComplete;
            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.Transition();
                _instance._NUXVM.DisplayFreeBonusRollPopup();
            }
        }
    }

    //Completes the NUX for bonus roll.
    public static void CompleteBonusRollNUX(bool popView = true)
    {
        if (!IsTutorial && !HasFinishedBonusRollNUX)
        {
            // Runs before the flag is written, so a callback that reads HasFinishedBonusRollNUX
            // still sees false.
            if (_bonusRollNUXOnComplete != null)
            {
                _bonusRollNUXOnComplete.Invoke();
            }
            HasFinishedBonusRollNUX = true;

            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.HideShadesAndPopups();
                if (popView)
                {
                    _instance._NUXVM.TransitionOut(false);
                }
            }
        }
    }

    private static System.Action _postBonusRollNUXOnComplete;
    /// <summary>
    /// Will show the Post Bonus Roll NUX. Will call the assigned action if complete is clicked.
    /// </summary>
    /// <param name="onComplete">The action to be called if bonus Roll Complete is clicked</param>
    public static void StartPostBonusRollNUX(Action onComplete = null)
    {
        // The inventory is read before the flag checks, so InventoryService is queried even when
        // the NUX is skipped.
        var inventoryService = CommonServiceFactory.GetService<InventoryService>();
        int bonusRolls = inventoryService.Inventory.GetQuantity("BonusRoll");
        if (!IsTutorial && !HasFinishedPostBonusRollNUX)
        {
            _postBonusRollNUXOnComplete = onComplete;
            // A player who already holds bonus rolls sees no popup. In that case the bonus-roll
            // flag is set, while the post-bonus-roll flag stays false so this method can run
            // again. For example, with 1 roll the flag is set and nothing shows, and with 0 rolls
            // the post popup is displayed.
            if (bonusRolls > 0)
            {
                HasFinishedBonusRollNUX = true;
            }
            else
            {
                if (_instance._NUXVM == null)
                {
                    _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
                }
                if (_instance._NUXVM != null)
                {
                    _instance._NUXVM.Transition();
                    _instance._NUXVM.DisplayPostBonusRollPopup();
                }
            }
        }
    }

    //Completes the NUX for post bonus roll.
    public static void CompletePostBonusRollNUX(bool popView = true)
    {
        if (!IsTutorial && !HasFinishedPostBonusRollNUX)
        {
            if (_postBonusRollNUXOnComplete != null)
            {
                // As with the bonus-roll callback, this runs before the flag is written.
                _postBonusRollNUXOnComplete.Invoke();
            }
            HasFinishedPostBonusRollNUX = true;

            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.HideShadesAndPopups();
                if (popView)
                {
                    _instance._NUXVM.TransitionOut(false);
                }
            }
        }
    }

    //Starts the DMS NUX for the Tower
    public static void StartDMSTowerNUX()
    {
        if (!IsTutorial && !HasFinishedDMSTowerNUX)
        {
            // The tower NUX is shown by setting a property on the tower view model rather than
            // through the overlay. It is skipped when the getter is true, which includes any tower
            // progress.
            var tower = CommonServiceFactory.GetService<DMSTowerViewModel>();
            if (tower != null)
            {
                tower.ShowDMSTowerNUX = true;
            }
        }
    }

    //Set the DMS Tower NUX to complete
    public static void SetDMSTowerNUXComplete()
    {
        // Unconditional, with no tutorial check.
        HasFinishedDMSTowerNUX = true;
    }

    //Disable the Tower scroll rect
    public static void DisableDMSTowerScrollRect()
    {
        // Disables the scroll rect registered as "DMSChallengeButton". HideDMSTowerNUX and
        // CompleteDMSTowerNUX re-enable it, but only outside the tutorial and while the tower NUX
        // is unfinished.
        ScrollRect dmsTowerScrollRect = _instance.GetHighlightTargetScrollRect("DMSChallengeButton");
        if (dmsTowerScrollRect != null)
        {
            dmsTowerScrollRect.enabled = false;
        }
    }

    //Hide the NUX for DMS Tower
    public static void HideDMSTowerNUX(bool popView = true)
    {
        // Hides the tower NUX without marking it finished, so StartDMSTowerNUX can show it again.
        if (!IsTutorial && !HasFinishedDMSTowerNUX)
        {
            var tower = CommonServiceFactory.GetService<DMSTowerViewModel>();
            ScrollRect dmsTowerScrollRect = _instance.GetHighlightTargetScrollRect("DMSChallengeButton");
            if (dmsTowerScrollRect != null)
            {
                dmsTowerScrollRect.enabled = true;
            }

            if (tower != null)
            {
                tower.ShowDMSTowerNUX = false;
            }
        }
    }

    //Completes the NUX for DMS Tower and hides it
    public static void CompleteDMSTowerNUX(bool popView = true)
    {
        if (!IsTutorial && !HasFinishedDMSTowerNUX)
        {
            // The flag is written first. The rest of the body still runs because the guard was
            // already evaluated.
            SetDMSTowerNUXComplete();
            ScrollRect dmsTowerScrollRect = _instance.GetHighlightTargetScrollRect("DMSChallengeButton");
            if (dmsTowerScrollRect != null)
            {
                dmsTowerScrollRect.enabled = true;
            }

            var tower = CommonServiceFactory.GetService<DMSTowerViewModel>();
            if (tower != null)
            {
                tower.ShowDMSTowerNUX = false;
            }
        }
    }

    //Load DMS Tower info and setup some buttons
    public static void LoadDMSTowerInfo(TorneVik.Dice.Common.TowerInfoModel tower)
    {
        // Guarded by the gameboard flag rather than the tower flag. It passes the tower model to
        // the overlay.
        if (!IsTutorial && !HasFinishedDMSGameboardNUX)
        {
            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.LoadDMSTower(tower);
            }
        }
    }

    //Starts the NUX for DMS Gameboard when over having played one game against an npc
    public static void StartDMSGameboardNUX(string masterName)
    {
        if (!IsTutorial && !HasFinishedDMSGameboardNUX)
        {
            // Runs only while a DMS gameboard is the current root view. Otherwise nothing is shown
            // and no flag changes.
            if (CommonServiceFactory.GetService<RootViewStack>().Current is DMSGameBoardViewModel)
            {
                if (_instance._NUXVM == null)
                {
                    _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
                }
                if (_instance._NUXVM != null)
                {
                    _instance._NUXVM.Transition();
                    _instance._NUXVM.DisplayDMSGameboardPopup(masterName);
                }
            }
        }
    }


    public static void StartDMSGameboardFreshStartNUX()
    {
        if (!IsTutorial && !HasFinishedDMSGameboardFreshStart)
        {
            if (CommonServiceFactory.GetService<RootViewStack>().Current is DMSGameBoardViewModel)
            {
                // The gameboard view model is delivered through a callback, and
                // TransitionFreshStartNux(true) shows the fresh-start NUX on it.
                CommonServiceFactory.GetService<GameboardsLoader>().GetDMSGameboardViewModel( gameboardView =>
                {
                    gameboardView.TransitionFreshStartNux(true);
                });
            }
        }
    }

    public static void CompleteDMSGameboardFreshStartNUX()
    {
        if (!IsTutorial && !HasFinishedDMSGameboardFreshStart)
        {
            if (CommonServiceFactory.GetService<RootViewStack>().Current is DMSGameBoardViewModel)
            {
                // The flag is written before the callback runs. Completion is recorded only while
                // the gameboard is the current view; elsewhere the flag stays unset.
                HasFinishedDMSGameboardFreshStart = true;

                CommonServiceFactory.GetService<GameboardsLoader>().GetDMSGameboardViewModel( gameboardView =>
                {
                    gameboardView.TransitionFreshStartNux(false);
                });
            }
        }
    }

    //Completes the NUX for the DMS Gameboard Nux
    public static void CompleteDMSGameboardNUX(bool popView = true)
    {
        if (!IsTutorial && !HasFinishedDMSGameboardNUX)
        {
            // The flag is set before the overlay is touched, so it is recorded even if no overlay
            // is available.
            HasFinishedDMSGameboardNUX = true;
            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.HideShadesAndPopups();
                if (popView)
                {
                    _instance._NUXVM.TransitionOut(false);
                }
            }
        }
    }

    //Completes the NUX for the Lucky Dice Gameboard Nux
    public static void CompleteLuckyDiceGameboardNUX(bool popView = true)
    {
        if (!IsTutorial && !HasFinishedLuckyDiceGameboardNUX)
        {
            // This flag is not covered by SetAllNuxComplete and changes only here or through its
            // setter.
            HasFinishedLuckyDiceGameboardNUX = true;
            if (_instance._NUXVM == null)
            {
                _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
            }
            if (_instance._NUXVM != null)
            {
                _instance._NUXVM.HideShadesAndPopups();
                if (popView)
                {
                    _instance._NUXVM.TransitionOut(false);
                }
            }
        }
    }


    public static void HideIfViewNotActive(ViewModel vm)
    {
        // The coroutine runs on the manager's MonoBehaviour, so it keeps going for as long as this
        // manager is alive.
        _instance.StartCoroutine(_instance.HideIfViewNotActiveCor(vm));
    }

    protected IEnumerator HideIfViewNotActiveCor(ViewModel vm)
    {
        var viewStack = CommonServiceFactory.GetService<RootViewStack>();

		// Checked each frame. The wait ends once a different view is on top of the stack. The
		// shades and popups are then hidden, but the overlay is not transitioned out.
		yield return new WaitWhile(() => viewStack.Current == vm || viewStack.Current == null);

        if (_instance._NUXVM == null)
        {
            _instance._NUXVM = CommonServiceFactory.GetService<NewUserExperienceOverlayViewModel>();
        }
        if (_instance._NUXVM != null)
        {
            _instance._NUXVM.HideShadesAndPopups();
        }
    }
    #endregion

    #region Helper methods to get objects across nested scenes
    public RectTransform GetHighlightTargetTransform(string name)
    {
        RectTransform returnVal = null;
        // TryGetValue leaves returnVal null for a name that was never registered, so callers get
        // null rather than an exception.
        _highlightTargetTransforms.TryGetValue(name, out returnVal);

        return returnVal;
    }

    public void AddHighlightTargetTransform(string name, RectTransform targetRect)
    {
        if (_highlightTargetTransforms == null)
            _highlightTargetTransforms = new Dictionary<string, RectTransform>();

        // The indexer overwrites an earlier registration under the same name.
        _highlightTargetTransforms[name] = targetRect;
    }

    public void RemoveHighlightTargetTransform(string name)
    {
        // Removing a name that was never registered does nothing.
        if (_highlightTargetTransforms.ContainsKey(name))
        {
            _highlightTargetTransforms.Remove(name);
        }
    }

    public ScrollRect GetHighlightTargetScrollRect(string name)
    {
        ScrollRect returnVal = null;
        _highlightTargetScrollRects.TryGetValue(name, out returnVal);

        return returnVal;
    }

    public void AddHighlightTargetScrollRect(string name, ScrollRect targetRect)
    {
        // This also overwrites, but unlike the transform version it relies on Awake having created
        // the dictionary.
        _highlightTargetScrollRects[name] = targetRect;
    }

    public void RemoveHighlightTargetScrollRect(string name)
    {
        if (_highlightTargetScrollRects.ContainsKey(name))
        {
            _highlightTargetScrollRects.Remove(name);
        }
    }
    #endregion

    #region Helper methods to track and show contextual prompts
    public static bool ShouldShowInGameContextualPrompt(InGameContextualPromptType promptType)
    {
        // The muted flag is keyed by the enum name plus "-muted" and is written by
        // MuteInGameContextualPrompt.
        string mutedKey = promptType.ToString() + "-muted";
        bool muted = PlayerPrefs.GetInt(mutedKey, 0) == 1;

        var triggersInterval = NumConsecutiveTriggersToShowPromptVariable.Value;
        object triggersIntervalObject;
        int triggersIntervalInt = 0;
        // The threshold is parsed through ToString, so a remote value arriving as an int, long or
        // string "3" all work. A missing, unparseable or non-positive threshold means the prompt
        // never shows. For example, with a threshold of 2 a count of 1 returns false and a count
        // of 2 returns true.
        if (!muted && triggersInterval.TryGetValue(NumConsecutiveTriggersToShowPromptVariableNames[promptType], out triggersIntervalObject) && int.TryParse(triggersIntervalObject.ToString(), out triggersIntervalInt) && triggersIntervalInt > 0 && NumConsecutiveTriggersTracked[promptType] >= triggersIntervalInt)
        {
			return true;
        }

        return false;
    }

    public static void MuteInGameContextualPrompt(InGameContextualPromptType promptType)
    {
        string mutedKey = promptType.ToString() + "-muted";
        // Persisted across launches. Once set, ShouldShowInGameContextualPrompt returns false for
        // that type.
        PlayerPrefs.SetInt(mutedKey, 1);
    }

    public static void ShowInGameContextualPrompt(InGameContextualPromptType promptType)
    {
        string ctaText = string.Empty;
        string message = string.Empty;
        switch (promptType)
        {
            case InGameContextualPromptType.HoldDice:
                {
                    ctaText = LocalizationManager.GetString("InGameContextualPromptHoldDiceTitle","Hold Your Dice!","Title for prompt to educate users to hold some dice before rolling again to get better scores");
                    message = LocalizationManager.GetString("InGameContextualPromptHoldDiceMessage","You can tap dice to hold them in between rolls and build a better combination.","Message for prompt to educate users to hold some dice before rolling again to get better scores");
                }
                break;
            case InGameContextualPromptType.UseAllRolls:
                {
                    ctaText = LocalizationManager.GetString("InGameContextualPromptUseAllRollsTitle","Roll 3 Times!","Title for prompt to educate users to use all their rolls before submitting turn to get better scores");
                    message = LocalizationManager.GetString("InGameContextualPromptUseAllRollsMessage","You can roll three times per turn to score a better combo.","Message for prompt to educate users to use all their rolls before submitting turn to get better scores");
                }
                break;
            // For an unknown type both strings stay empty, and the alert is still raised.
            default:
                break;
		}

        // The payload carries the prompt type so whoever handles the alert can tell which prompt
        // was shown.
        DomainEvents.Raise<AlertEvent>(new AlertEvent
        {
            Title = ctaText,
            Message = message,
            CustomData = new CustomAlertPayload(CustomAlertPayload.AlertType.ContextualPrompt, new Dictionary<string, object> { { "PromptType", promptType } })
        });
        // Setting the count to -1 makes the next cycle longer. With a threshold of 2, triggers
        // then take the count to 0, 1 and 2, so three triggering turns are needed after a prompt
        // compared with two at the start.
        NumConsecutiveTriggersTracked[promptType] = -1;
    }

    public static bool HandleHoldDiceContextualPrompt(int numDiceHeld)
    {
        if (!IsTutorial)
        {
            // A turn with no dice held counts as a trigger, and holding any die resets the streak
            // to 0. For example, two zero-hold turns in a row from 0 reach 2 and show the prompt.
            // The method returns true only when the prompt was shown.
            if (numDiceHeld == 0)
            {
                NumConsecutiveTriggersTracked[InGameContextualPromptType.HoldDice]++;
                if (ShouldShowInGameContextualPrompt(InGameContextualPromptType.HoldDice))
                {
                    ShowInGameContextualPrompt(InGameContextualPromptType.HoldDice);
                    return true;
                }
            }
            else
            {
                NumConsecutiveTriggersTracked[InGameContextualPromptType.HoldDice] = 0;
            }
        }

        return false;
    }

    public static bool HandleUseAllRollsContextualPrompt(int rollSequenceNumber)
    {
        if (!IsTutorial)
        {
            // A roll sequence number below 2 counts as a trigger, and 2 or more resets the streak
            // to 0.
            if (rollSequenceNumber < 2)
            {
                NumConsecutiveTriggersTracked[InGameContextualPromptType.UseAllRolls]++;
                if (ShouldShowInGameContextualPrompt(InGameContextualPromptType.UseAllRolls))
                {
                    ShowInGameContextualPrompt(InGameContextualPromptType.UseAllRolls);
                    return true;
                }
            }
            else
            {
                NumConsecutiveTriggersTracked[InGameContextualPromptType.UseAllRolls] = 0;
            }
        }

        return false;
    }

    [CommandHandler(Name = "showContextualPrompt", Description = "Show a contextual prompt")]
    public void ShowTestContextualPrompt(InGameContextualPromptType type)
    {
        // Shows the prompt directly, skipping the tutorial, mute and threshold checks, and still
        // resets that type's count to -1.
        ShowInGameContextualPrompt(type);
    }
    #endregion
}
