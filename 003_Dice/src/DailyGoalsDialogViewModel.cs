/*
 * Backs the daily goals info and completion dialogs. In Start it registers itself as a service,
 * waits for the module view model, and subscribes to award, claim and completion events that
 * re-raise all bindings. Most getters return empty, false or an empty string until the module view
 * model has arrived. Reading HasTimer while time remains restarts a one-second coroutine that
 * refreshes TimeRemaining, and OnDisable stops it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TorneVik.Common;
using Dice.Client;
using RentaFen;
using TorneVik.Client.Services;
using System.Linq;
using Opencoding.CommandHandlerSystem;

public class DailyGoalsDialogViewModel : ViewModel
{
    /// <summary>
    /// Filled in asynchronously once the module view model service is available; it stays null
    /// until then.
    /// </summary>
    DailyGoalsModuleViewModel _dailyGoalsViewModel;
    bool _shouldShowInfoDialog;
    bool _shouldShowCompletionDialog;
    /// <summary>
    /// Handle of the one-second refresh loop. It is kept so the loop can be stopped before a
    /// restart and on disable.
    /// </summary>
    Coroutine _updateTimerCoroutine;

    public DailyGoalsDialogViewModel()
    {

    }

    protected override void Start()
    {
        base.Start();

        // Registration lets ShowDailyGoalsInfoDialog in the module view model reach this instance,
        // since that method waits for this service.
        CommonServiceFactory.Register<DailyGoalsDialogViewModel>(this);

        if (_dailyGoalsViewModel == null)
        {
            ServiceUtility.WaitForService<DailyGoalsModuleViewModel>((DailyGoalsModuleViewModel vm) =>
            {
                _dailyGoalsViewModel = vm;
            });
        }

        TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler((AwardsUpdatedEvent evt) =>
        {
            RaiseAllPropertiesChanged();
        });

        TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler((AchievementClaimedEvent evt) =>
        {
            RaiseAllPropertiesChanged();
        });

        TorneVik.Client.Services.DomainEvents.RegisterDomainEventHandler((DailyGoalsCompletedEvent evt) =>
        {
            // Only a completion event arriving while the dialog is hidden turns it on. Later
            // events do nothing until it is hidden again.
            if (!ShouldShowCompletionDialog)
            {
                ShouldShowCompletionDialog = true;
                RaiseAllPropertiesChanged();
            }
        });
    }

    protected void OnDisable()
    {
        if (_updateTimerCoroutine != null)
        {
            StopCoroutine(_updateTimerCoroutine);
        }
    }

    /// <summary>
    /// Returns an empty sequence rather than null before the module view model arrives, so bindings
    /// always get something to enumerate.
    /// </summary>
    public IEnumerable<AchievementWithProgress> DailyGoalsList
    {
        get
        {
            if (_dailyGoalsViewModel == null)
            {
                return Enumerable.Empty<AchievementWithProgress>();
            }
            return _dailyGoalsViewModel.DailyGoalsList;
        }
    }

    /// <summary>
    /// The module view model only gates this result; the rewards themselves come straight from the
    /// awards manager.
    /// </summary>
    public IEnumerable<LineItemAdjustmentDto> DailyGoalsProspectiveRewards
    {
        get
        {
            if (_dailyGoalsViewModel == null)
            {
                return Enumerable.Empty<LineItemAdjustmentDto>();
            }
            return CommonServiceFactory.GetService<AwardsManager>().GetDailyGoalProspectiveRewards();
        }
    }

    public IEnumerable<LineItemAdjustmentDto> DailyGoalsCompletionRewards
    {
        get
        {
            if (_dailyGoalsViewModel == null)
            {
                return Enumerable.Empty<LineItemAdjustmentDto>();
            }
            return CommonServiceFactory.GetService<AwardsManager>().DailyGoalsCompletedRewards;
        }
    }

    public bool HasTimer
    {
        get
        {
            if (_dailyGoalsViewModel != null)
            {
                // This getter has a side effect. Each read with time left stops any running
                // refresh loop and starts a new one. For example, an end date 30 seconds after
                // approximate server time returns true and starts the loop. An end date in the
                // past returns false and leaves any running loop alone.
                TimeSpan timeLeft = _dailyGoalsViewModel.DailyGoalEndDate - NetworkService.ApproximateServerTime;

                if (timeLeft.TotalSeconds > 0)
                {
                    if (_updateTimerCoroutine != null)
                    {
                        StopCoroutine(_updateTimerCoroutine);
                    }
                    _updateTimerCoroutine = StartCoroutine(UpdateTimer());
                }

                return timeLeft.TotalSeconds > 0;
            }

            return false;
        }
    }

    public string TimeRemaining
    {
        get
        {
            if (_dailyGoalsViewModel != null)
            {
                return _dailyGoalsViewModel.TimeRemaining;
            }

            return string.Empty;
        }
    }

    public bool ShouldShowInfoDialog
    {
        get
        {
            if (_dailyGoalsViewModel == null)
            {
                return false;
            }

            return _shouldShowInfoDialog;
        }
        set
        {
            _shouldShowInfoDialog = value;
            // HasTimer is raised first, and its getter restarts the refresh loop when time
            // remains. IsAnyDialogShowing is raised last because it depends on both dialog flags.
            RaisePropertyChanged("HasTimer", HasTimer);
            RaisePropertyChanged("ShouldShowInfoDialog", ShouldShowInfoDialog);
            RaisePropertyChanged("IsAnyDialogShowing", IsAnyDialogShowing);
        }
    }

    public bool ShouldShowCompletionDialog
    {
        get
        {
            if (_dailyGoalsViewModel == null)
            {
                return false;
            }

            return _shouldShowCompletionDialog;
        }
        set
        {
            _shouldShowCompletionDialog = value;
            RaisePropertyChanged("ShouldShowCompletionDialog", ShouldShowCompletionDialog);
            RaisePropertyChanged("IsAnyDialogShowing", IsAnyDialogShowing);
        }
    }

    public bool IsAnyDialogShowing
    {
        get
        {
            // Both flags read false while the module view model is null, because their getters
            // check it.
            return ShouldShowCompletionDialog || ShouldShowInfoDialog;
        }
    }

    /// <summary>
    /// Loops until stopped by HasTimer or OnDisable, pushing TimeRemaining to bindings every
    /// second.
    /// </summary>
    IEnumerator UpdateTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
            RaisePropertyChanged("TimeRemaining", TimeRemaining);
        }
    }

    public void HideInfoDialog()
    {
        ShouldShowInfoDialog = false;
    }

    public void HideCompletionDialog()
    {
        ShouldShowCompletionDialog = false;
    }

    [CommandHandler(Name = "toggleinfodialog", Description = "Show/Hide daily goals info dialog dummy - won't have data probably")]
    public void ToggleInfoDialog()
    {
        ShouldShowInfoDialog = !ShouldShowInfoDialog;
    }

    [CommandHandler(Name = "togglecompletiondialog", Description = "Show/Hide daily goals completion dialog dummy - won't have data probably")]
    public void ToggleCompletionDialog()
    {
        ShouldShowCompletionDialog = !ShouldShowCompletionDialog;
    }

    internal override bool HandlesDebugCommandsWhileInactive
    {
        get
        {
            return true;
        }
    }
}
