/*
 * Domain event with no payload; its type alone carries the meaning.
 */
using TorneVik.Common;

namespace Dice.Client.Modules.UI
{
    public class HardwareBackEvent : IDomainEvent
    {
        public HardwareBackEvent() { }
    }
}
