/*
 * Shows a modal alert in response to AlertForVMEvent domain events and shares its showing state
 * with the AlertManager service. Start fetches the manager, subscribes to the event and hides the
 * object. ProcessEvent filters each event and either queues it with the manager when an alert is
 * already up, or passes it to Show. Show fills the bindable text properties, raises their change
 * notifications, stores the callbacks and raises ModalActiveEvent true. Accept or Dismiss runs the
 * matching callback once, starts the next pending alert, transitions out, raises ModalActiveEvent
 * false and clears the manager flags.
 */
using System;
using UnityEngine;
using Dice.Client;
using Dice.Client.Modules.Localization;
using TorneVik.Common;
using Opencoding.CommandHandlerSystem;
using TorneVik.Client.Services;

public class AlertViewModel : RentaFen.ViewModel
{
    protected System.Action _onAccept;
    protected System.Action _onDismiss;
    protected AlertManager _alertManager;

    protected override void Start()
    {
        base.Start();

        _alertManager = CommonServiceFactory.GetService<AlertManager>();

        DomainEvents.RegisterDomainEventHandler<AlertForVMEvent>(evt => ProcessEvent(evt));
        // The handler stays registered after the object is hidden, so events still reach
        // ProcessEvent while it is inactive.
        gameObject.SetActive(false);
    }

    protected virtual bool EventIsForMe(AlertForVMEvent evt)
    {
        // The base filter takes events with no payload or a Default payload; subclasses override
        // it so other alert types can go to other view models.
        return evt.CustomData == null || evt.CustomData.Type == CustomAlertPayload.AlertType.Default;
    }

    public void ProcessEvent(AlertForVMEvent evt)
    {
        if (!EventIsForMe(evt)) {
            return;
        }
        // This is set before the queue check, so a queued event's back-button setting also applies
        // to the alert already on screen.
        _alertManager.DisableBackButtonDismiss = evt.DisableBackButtonDismiss;
        // While an alert is up, the new event waits in the manager's pending queue instead of
        // replacing the current one.
        if (_alertManager.HasAlert) {
            _alertManager.PendingAlertEnqueue(evt);
        } else {
            Show(evt.Title, evt.Message, evt.ActionLabel, evt.OnDismiss, evt.IsConfirm, evt.DeclineLabel, evt.OnAccept, evt.IsConfirmOnRight, evt.CustomData);
        }
    }
    
    public string Message
    {
        get;
        set;
    }
    
    public string Title
    {
        get;
        set;
    }

    public string ActionLabel
    {
        get;
        set;
    }

    public string DeclineLabel
    {
        get;
        set;
    }
    
    public bool IsConfirm
    {
        get;
        set;
    }
    
    public bool IsConfirmOnRight
    {
        get;
        set;
    }

    public bool DisableBackButtonDismiss
    {
        get;
        set;
    }
    
    public void Accept()
    {
        // Ignores the call when no alert is recorded or this object is not active, for example a
        // second tap after the alert has already closed.
        if (!_alertManager.HasAlert || !isActiveAndEnabled) {
            return;
        }

        if (_onAccept != null) {
            _onAccept();
            // Clearing the callback after it runs means it fires at most once per Show.
            _onAccept = null;
        }

        // The pending-alert coroutine starts before HasAlert and AlertVisible are reset at the end
        // of this method.
        if (_alertManager.HasPendingAlerts) {
            CommonServiceFactory.GetService<RootViewStack>()
                                .StartCoroutine(_alertManager.ShowPendingAlert(this));
        }

        TransitionOut(false);
        DomainEvents.Raise(new ModalActiveEvent() {IsActive = false});
            
        _alertManager.HasAlert = false;
        _alertManager.AlertVisible = false;
    }
    
    public virtual void Dismiss()
    {
        // Same guard and sequence as Accept, but it runs the dismiss callback, and unlike Accept
        // it also clears CurrentAlert.
        if (!_alertManager.HasAlert || !isActiveAndEnabled) {
            return;
        }

        if (_onDismiss != null) {
            _onDismiss();
            _onDismiss = null;
        }

        if (_alertManager.HasPendingAlerts) {
            CommonServiceFactory.GetService<RootViewStack>()
                                .StartCoroutine(_alertManager.ShowPendingAlert(this));
        }

        TransitionOut(false);
        DomainEvents.Raise(new ModalActiveEvent() {IsActive = false});
            
        _alertManager.HasAlert = false;
        _alertManager.AlertVisible = false;
        _alertManager.CurrentAlert = null;
    }
    
    protected virtual void Show(String title, String message, String actionLabel, System.Action onDismiss, bool isConfirm = false, String declineLabel = "", System.Action onAccept = null, bool isConfirmOnRight = true, CustomAlertPayload customData = null)
    {
        Transition(null, false);

        // Setting these flags makes later ProcessEvent calls queue instead of show, and lets
        // Accept and Dismiss pass their guard.
        _alertManager.CurrentAlert = this;
        _alertManager.HasAlert = true;
        _alertManager.AlertVisible = true;

        Message = message;
        Title = title;
        ActionLabel = actionLabel;
        DeclineLabel = declineLabel;
        IsConfirm = isConfirm;
        IsConfirmOnRight = isConfirmOnRight;
        // Each property is raised by name with its new value so bound views refresh.
        RaisePropertyChanged("Message", Message);
        RaisePropertyChanged("Title", Title);
        RaisePropertyChanged("ActionLabel", ActionLabel);
        RaisePropertyChanged("DeclineLabel", DeclineLabel);
        RaisePropertyChanged("IsConfirm", IsConfirm);
        RaisePropertyChanged("IsConfirmOnRight", IsConfirmOnRight);

        _onDismiss = onDismiss;
        // With the default null onAccept, Accept only closes the alert.
        _onAccept = onAccept;
        DomainEvents.Raise(new ModalActiveEvent() {IsActive = true});
    }

    /// <summary>  
    /// Dev Console command for showing a test alert box
    /// </summary>
    [CommandHandler(Name="showTestAlert", Description="Show a test alert box")]
    public void ShowTestAlert(String title="test", String message="This is a test", String actionLabel = null)
    {
        if (actionLabel == null) {
            // With no label given, the localized action label is used, falling back to "OK".
            actionLabel = LocalizationManager.GetString("AlertDialogActionLabel", "OK", "Default button label to dismiss an alert dialog popup");
        }
        // Calls Show directly, so the event filter and the pending queue are bypassed even if an
        // alert is already showing.
        Show(title, message, actionLabel, null, false, string.Empty, null, true, null);
    }
}
