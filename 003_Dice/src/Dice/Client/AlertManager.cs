using System.Collections;
using System.Collections.Generic;
using Dice.Client.Modules.UI;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;

namespace Dice.Client
{
    /// <summary>
    /// Turns each raised AlertEvent into an AlertForVMEvent for the alert views, and keeps the
    /// alerts that arrive while one is showing until it closes.
    /// </summary>
    [RegisteredSingleton]
    public class AlertManager : MonoBehaviour
    {
        private readonly Queue<AlertForVMEvent> _pendingAlerts = new Queue<AlertForVMEvent>();

        public bool HasAlert { get; set; }

        public bool AlertVisible { get; set; }

        public bool DisableBackButtonDismiss { get; set; }

        public AlertViewModel CurrentAlert { get; set; }

        public bool HasPendingAlerts
        {
            get { return _pendingAlerts.Count > 0; }
        }

        private void Awake()
        {
            CommonServiceFactory.Register(this);
            DomainEvents.RegisterDomainEventHandler<AlertEvent>(evt => DomainEvents.Raise(new AlertForVMEvent
            {
                DisableBackButtonDismiss = evt.DisableBackButtonDismiss,
                Title = evt.Title,
                Message = evt.Message,
                ActionLabel = evt.ActionLabel,
                DeclineLabel = evt.DeclineLabel,
                IsConfirm = evt.IsConfirm,
                IsConfirmOnRight = evt.IsConfirmOnRight,
                OnDismiss = evt.OnDismiss,
                OnAccept = evt.OnAccept,
                CustomData = evt.CustomData
            }));
        }

        public void PendingAlertEnqueue(AlertForVMEvent evt)
        {
            _pendingAlerts.Enqueue(evt);
        }

        /// <summary>
        /// Waits a frame for the closing alert to finish, then hands the next alert to the view.
        /// </summary>
        public IEnumerator ShowPendingAlert(AlertViewModel alertView)
        {
            yield return null;
            if (_pendingAlerts.Count > 0)
            {
                alertView.ProcessEvent(_pendingAlerts.Dequeue());
            }
        }

        /// <summary>
        /// Closes the visible alert as its dismiss button would, unless it forbids the back button.
        /// </summary>
        public void DismissCurrentAlert()
        {
            if (CurrentAlert != null && !DisableBackButtonDismiss)
            {
                CurrentAlert.Dismiss();
            }
        }
    }
}
