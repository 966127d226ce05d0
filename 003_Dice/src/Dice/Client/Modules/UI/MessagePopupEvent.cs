/*
 * Domain event carrying a popup message; by default it auto-dismisses with DismissAfter set to 3.
 */
using TorneVik.Common;

namespace Dice.Client.Modules.UI
{
    public class MessagePopupEvent : IDomainEvent
    {
        public MessagePopupEvent() { AutoDismiss = true; DismissAfter = 3f; }
        public string PopupMessage { get; set; }
        public bool AutoDismiss { get; set; }
        public float DismissAfter { get; set; }
    }
}
