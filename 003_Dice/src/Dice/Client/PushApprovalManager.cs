/*
 * Decides when to prompt the player to turn on push notifications. It counts play milestones
 * (sessions, online turns, completed games, wins, purchases and level) in a PushApprovalState.
 * After each count changes, it offers the state to the triggers in list order and stops at the
 * first whose Evaluate returns true. Evaluation does nothing once HasAttemptedNativePushApproval
 * is set, before Start has read the permission, or when the notification permission is unknown or
 * already granted. Start counts the session, reads the POST_NOTIFICATIONS permission, evaluates
 * once and then subscribes the event handlers. An accepted UserPromisedToApprovePushEvent requests
 * the native permission.
 */
using System.Collections.Generic;
using UnityEngine;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;
using TorneVik.Common;
using System.Linq;
using Cymetec;

namespace Dice.Client
{
    [RegisteredSingleton]
    public class PushApprovalManager:MonoBehaviour
    {
        /// <summary>
        /// Created in Awake so the persisted counters are loaded before Start increments the
        /// session count.
        /// </summary>
        private PushApprovalState _persistentState;

        /// <summary>
        /// Null until Start, so any evaluation before then returns without checking triggers.
        /// </summary>
        private LoudPushStatus _pushStatus;

        /// <summary>
        /// Order is priority. One evaluation stops at the first trigger returning true, so when
        /// several match the same event, only the earliest here is reached. The session and level
        /// instances differ only in their settings.
        /// </summary>
        private List<PushPromptTrigger> _triggers = new List<PushPromptTrigger>() {
            new SecondTurnPlayedPushTrigger(),
            new FirstTurnSecondSessionPushTrigger(),
            new FirstAnyGameCompletePushTrigger(),
            new FirstWinPushTrigger(),
            new FirstTurnOnNthSessionPushTrigger() { NumSessions = 10, Style = PushPromptTriggerStyle.Prompt },
            new FirstTurnOnNthSessionPushTrigger() { NumSessions = 20, Style = PushPromptTriggerStyle.PromptIncentivized },
            new FirstTurnOnNthSessionPushTrigger() { NumSessions = 50, Style = PushPromptTriggerStyle.PromptIncentivized },
            new FirstTurnOnNthSessionPushTrigger() { NumSessions = 100, Style = PushPromptTriggerStyle.PromptIncentivized },
            new FirstTurnOnNthSessionPushTrigger() { NumSessions = 200, Style = PushPromptTriggerStyle.PromptIncentivized },
            new FirstPurchasePushTrigger(),
            new ReachedLevelPushTrigger() { Level = 4, Style = PushPromptTriggerStyle.Prompt },
            new ReachedLevelPushTrigger() { Level = 7, Style = PushPromptTriggerStyle.PromptIncentivized },
            new ReachedLevelPushTrigger() { Level = 11, Style = PushPromptTriggerStyle.PromptIncentivized },
            new ReachedLevelPushTrigger() { Level = 15, Style = PushPromptTriggerStyle.PromptIncentivized },
            new ReachedLevelPushTrigger() { Level = 20, Style = PushPromptTriggerStyle.PromptIncentivized },
        };

        void Awake()
        {
            CommonServiceFactory.Register(this);
            _persistentState = new PushApprovalState();
        }

        /// <summary>
        /// Stored as 1 or 0 under a PlayerPrefs key, so it survives restarts, and any other stored
        /// value reads as false. Once it is true, EvaluateTriggers never checks a trigger again.
        /// </summary>
        public static bool HasAttemptedNativePushApproval
        {
            get { return PlayerPrefs.GetInt("PushApproval.IsComplete", 0) == 1; }
            set { PlayerPrefs.SetInt("PushApproval.IsComplete", value ? 1 : 0); }
        }

        private void EvaluateTriggers()
        {
            if (!HasAttemptedNativePushApproval && _pushStatus != null)
            {
                if (_pushStatus.IsLoudPushEnabled.HasValue)
                {
                    // Triggers are consulted only while notifications are known to be off, so a
                    // granted permission ends prompting.
                    if (!_pushStatus.IsLoudPushEnabled.Value)
                    {
                        PushPromptTriggerStyle style = PushPromptTriggerStyle.None;

                        for (int i = 0; i < _triggers.Count && (int)style == (int)PushPromptTriggerStyle.None; i++)
                        {
                            // Each trigger gets the shared state. The first true result ends the
                            // pass, so at most one trigger returns true per call.
                            if (_triggers[i].Evaluate(_persistentState))
                            {
                                Debug.Log("Prompted " + _triggers[i].GetType());
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void Start()
        {
            // Start runs once per component lifetime, so this counts one session per launch, and
            // the state's setter saves it at once.
            _persistentState.NumSessions++;
            _pushStatus = new LoudPushStatus { IsLoudPushEnabled = CymetecPlatform.Instance.CheckPermission(DangerousAndroidPermission.POST_NOTIFICATIONS) };
            EvaluateTriggers();

            DomainEvents.RegisterDomainEventHandler<UserPromisedToApprovePushEvent>(evt =>
            {
                if (evt.DidAccept)
                {
                    // A grant sets the status to enabled, so later evaluations stop. A denial is
                    // only logged and leaves the status off, so triggers keep being checked.
                    CymetecPlatform.Instance.RequestPermission(DangerousAndroidPermission.POST_NOTIFICATIONS,
                        granted => _pushStatus.IsLoudPushEnabled = true, null, denied => Debug.Log("Push notifications denied: " + denied));
                }
            });

            DomainEvents.RegisterDomainEventHandler<PlayedTurnEvent>(evt =>
            {
                // Tutorial turns and turns in local games are not counted.
                if(!NewUserExperienceManager.IsTutorial)
                {
                    if (evt.Game != null && !evt.Game.IsLocalGame())
                    {
                        _persistentState.NumTurnsPlayed++;
                        _persistentState.NumTurnsPlayedThisSession++;
                        EvaluateTriggers();
                    }
                }
            });

            DomainEvents.RegisterDomainEventHandler<LeveledUpEvent>(evt =>
            {
                // The state keeps the level only in memory, so it is 0 after each launch until the
                // next level-up.
                _persistentState.UserLevelReached = evt.LevelReached;
                EvaluateTriggers();
            });

            DomainEvents.RegisterDomainEventHandler<GameOverEvent>(evt =>
            {
                // Local and computer games are ignored. FaceOff counts as PvP, Tournament and
                // Freeroll count as tournament games, and other modes only update wins.
                if (evt.Game != null && !evt.Game.IsLocalGame() && evt.Game.GameMode != GameMode.ComputerGame)
                {
                    if (evt.Game.GameMode == GameMode.FaceOff)
                    {
                        _persistentState.NumPvPGamesCompleted++;
                    }
                    else if (evt.Game.GameMode == GameMode.Tournament || evt.Game.GameMode == GameMode.Freeroll)
                    {
                        _persistentState.NumTournamentGamesCompleted++;
                    }
                    int? winnerId = evt.Game.WinningPlayerId;
                    // Wins count only when the winner is the current user, and never for
                    // Tournament or Freeroll games.
                    if (winnerId == Singleton<UserService>.Instance.User.Id && winnerId != (int?)null && evt.Game.GameMode != GameMode.Tournament && evt.Game.GameMode != GameMode.Freeroll)
                    {
                        _persistentState.NumGamesWon++;
                    }
                    EvaluateTriggers();
                }
            });
            
            DomainEvents.RegisterDomainEventHandler<DMSGameOverEvent>(evt =>
            {
                // Unlike GameOverEvent, every DMS game over is counted, with no mode or local-game
                // filter.
                _persistentState.NumDmsGamesCompleted++;

                int? winnerId = evt.Game.WinningPlayerId;
                if (winnerId == Singleton<UserService>.Instance.User.Id && winnerId != (int?)null)
                {
                    _persistentState.NumGamesWon++;
                }
                EvaluateTriggers();
            });

            DomainEvents.RegisterDomainEventHandler<PurchaseThanksPromptDismissEvent>(evt =>
            {
                _persistentState.NumPurchases++;
                EvaluateTriggers();
            });

            DomainEvents.RegisterDomainEventHandler<UserLoggedInEvent>(evt =>
            {
                // A login restarts session numbering at 1; the this-session turn count is not
                // touched.
                _persistentState.NumSessions = 1;
            });
        }

        /// <summary>
        /// Clears trigger and counter state, then starts at session 1 and evaluates.
        /// HasAttemptedNativePushApproval is left as is, so if it is set, the closing evaluation
        /// does nothing.
        /// </summary>
        public void Reset()
        {
            foreach (var trigger in _triggers)
            {
                trigger.Reset();
            }

            _persistentState.Reset();

            _persistentState.NumSessions = 1;

            EvaluateTriggers();
        }

        public static bool IsSilentPush
        {
            // Persisted in PlayerPrefs as 1 or 0; any other stored value reads as false.
            get { return PlayerPrefs.GetInt("SilentPush", 0) == 1; }
            set { PlayerPrefs.SetInt("SilentPush", value ? 1 : 0); }
        }

        /// <summary>
        /// Console command that wraps Reset.
        /// </summary>
        [CommandHandler(Name = "resetpushapproval", Description = "Reset all push approval tracking to start from scratch")]
        public void TestReset()
        {
            Reset();
        }

        [CommandHandler(Name = "currentNumberOfGamesWonForPush", Description = "Show the number of games won for push so far")]
        public void NumberOfGamesWon()
        {
            Debug.Log("Number of games won: " + _persistentState.NumGamesWon);
        }

        [CommandHandler(Name = "currentPushSessionCount", Description= "Show which push session the app is in")]
        public void CurrentPushSessionCount()
        {
            Debug.Log("Session count: " + _persistentState.NumSessions);
        }

    }
}
