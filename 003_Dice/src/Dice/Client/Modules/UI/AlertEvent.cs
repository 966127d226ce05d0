/*
 * A domain event that describes an alert popup: its title, message, button labels and layout
 * flags, plus callbacks for accept and dismiss. The constructor presets a localized action label,
 * falling back to "OK", and sets IsConfirmOnRight to true. Every other property starts at its type
 * default until the raiser sets it.
 */
using System;
using Dice.Client.Modules.Localization;
using TorneVik.Common;

namespace Dice.Client.Modules.UI
{
    public class AlertEvent : IDomainEvent
    {
        public AlertEvent()
        {
            ActionLabel = LocalizationManager.GetString("AlertDialogActionLabel", "OK", "Default button label to dismiss an alert dialog popup");
            IsConfirmOnRight = true;
        }
        public bool DisableBackButtonDismiss { get; set; }
        public string Title { get; set; }
        public string Message { get; set; }
        public string ActionLabel { get; set; }
        public string DeclineLabel { get; set; }
        public bool IsConfirm { get; set; }
        public bool IsConfirmOnRight { get; set; }
        /// <summary>
        /// Internal, so only code in the same assembly can attach the dismiss and accept callbacks.
        /// </summary>
        internal System.Action OnDismiss { get; set; }
        internal System.Action OnAccept { get; set; }
        public CustomAlertPayload CustomData { get; set; }
    }
}
