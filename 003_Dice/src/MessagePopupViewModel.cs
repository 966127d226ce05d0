/*
 * Shows a text popup when a MessagePopupEvent is raised and hides it on request or after an
 * optional delay. Start registers the event handler, which stores the event's auto-dismiss
 * settings and then calls Show, which leads to EnableDialogPopup. EnableDialogPopup blocks
 * dismissal for one second through DismissAllowDeferred, and it may schedule DeactivateDeferred.
 * Bound views learn of each change through RaisePropertyChanged, which passes the property name
 * and the current value.
 */
using Dice.Client;
using TorneVik.Client.Services;
using Dice.Client.Modules.UI;
using System.Collections;
using UnityEngine;

public class MessagePopupViewModel : RentaFen.ViewModel
{
    private bool _showDialog;
    private Coroutine _dismissCoroutine;
    private bool _autoDismiss;
    private float _dismissAfter;
    private bool _isDismissAllowed;

    public MessagePopupViewModel()
        : base()
    {
        // constructor is called directly and clobbers Unity properties! Use Start
    }

    protected override void Start()
    {
        base.Start();

        DomainEvents.RegisterDomainEventHandler<MessagePopupEvent>(evt => 
            {
                // These settings must be stored before Show runs, because EnableDialogPopup reads
                // _autoDismiss and _dismissAfter to decide on auto-dismiss.
                _autoDismiss = evt.AutoDismiss;
                _dismissAfter = evt.DismissAfter;
                Show(evt.PopupMessage);
            });

        // Publishes the starting value, which is false, so a bound view begins in step with it.
        RaisePropertyChanged("IsDismissAllowed", IsDismissAllowed);
    }
    
    public void Deactivate()
    {
        // A close request in the first second after showing is ignored. A deferred auto-dismiss
        // that fires within that second is ignored too.
        if (!IsDismissAllowed)
        {
            return;
        }
        
        _showDialog = false;
        DialogText = string.Empty;
        // Cleared here so that the next show also starts with dismissal blocked.
        IsDismissAllowed = false;
        
        if (_dismissCoroutine != null)
        {
            // Stops a pending auto-dismiss so it cannot later close a popup that was shown after
            // this one.
            StopCoroutine(_dismissCoroutine);
        }
        
        RaisePropertyChanged("DialogText", DialogText);
        RaisePropertyChanged("ShowDialog", ShowDialog);
    }

    public IEnumerator DeactivateDeferred(float dismissAfter)
    {
        yield return new WaitForSeconds(dismissAfter);
        Deactivate();
    }

    public IEnumerator DismissAllowDeferred()
    {
        yield return new WaitForSeconds(1f);
        IsDismissAllowed = true;
    }
    
    public void EnableDialogPopup(string text)
    {
        _showDialog = true;
        
        DialogText = text;
        RaisePropertyChanged("DialogText", DialogText);
        RaisePropertyChanged("ShowDialog", ShowDialog);
        
        IsDismissAllowed = false;
        StartCoroutine(DismissAllowDeferred());
        // The condition is true only when auto-dismiss is set and the delay is above zero. For
        // example, DismissAfter 0 means the popup stays open until it is closed by hand.
        this.StartOrRestartCoroutine(ref _dismissCoroutine, DeactivateDeferred(_dismissAfter), () => _autoDismiss && _dismissAfter > 0);
    }

    public bool ShowDialog
    {
        get
        {
            return _showDialog;
        }
    }

    public bool IsDismissAllowed
    {
        get
        {
            return _isDismissAllowed;
        }
        set
        {
            _isDismissAllowed = value;
            RaisePropertyChanged("IsDismissAllowed", IsDismissAllowed);
        }
    }
    
    public string DialogText { get; set; }

    protected virtual void Show(string popupMessage)
    {
        EnableDialogPopup(popupMessage);
    }
}
