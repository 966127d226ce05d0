using TorneVik.Common;

namespace Dice.Client
{
    /// <summary>
    /// Raised when a player takes an action that requires inventory to complete (like starting a
    /// tournament) and doesn't have sufficient inventory to take the action
    /// </summary>
    public class EventNeedsInventoryEvent : IDomainEvent
    {
        /// <summary>
        /// Used internally
        /// </summary>
        public int CostShortBy
        {
            // This event is a plain data carrier with no validation. Each value stays null or zero
            // until the raiser sets it.
            get;
            set;
        }

        /// <summary>
        /// The type of event (DMS lobby, weekly challenge, etc)
        /// </summary>
        public string Context
        {
            get;
            set;
        }

        /// <summary>
        /// The key of the inventory item required for the tournament/event
        /// </summary>
        public string CostKey
        {
            get;
            set;
        }

        /// <summary>
        /// The amount of the inventory item required.
        /// </summary>
        public int CostQuantity
        {
            get;
            set;
        }
    }
}
