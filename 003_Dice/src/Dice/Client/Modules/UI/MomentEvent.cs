/*
 * Domain event carrying a MomentType string to its registered handlers.
 */
using TorneVik.Common;

namespace Dice.Client.Modules.UI
{
    public class MomentEvent : IDomainEvent
    {
        public MomentEvent() { }

        public string MomentType { get; set; }
    }
}
