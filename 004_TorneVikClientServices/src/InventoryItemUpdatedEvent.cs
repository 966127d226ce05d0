/*
 * Immutable event that carries one inventory item after a change, its quantity before the change,
 * and whether the change came from replacing the whole inventory. For newly added items,
 * InventoryService reports the previous quantity as 0.
 */
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class InventoryItemUpdatedEvent : IDomainEvent
    {
        public InventoryItemUpdatedEvent(InventoryItem inventoryItem, int previousQuantity, bool entireInventoryUpdated = false)
        {
            InventoryItem = inventoryItem;
            PreviousQuantity = previousQuantity;
            EntireInventoryUpdated = entireInventoryUpdated;
        }

        public InventoryItem InventoryItem { get; private set; }
        public int PreviousQuantity { get; private set; }
        public bool EntireInventoryUpdated { get; private set; }
    }
}
