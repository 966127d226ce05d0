/*
 * Event with no payload, raised after each set of InventoryService's inventory.
 */
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class InventoryUpdatedEvent : IDomainEvent
    {
    }
}
