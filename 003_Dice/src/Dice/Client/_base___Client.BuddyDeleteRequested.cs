/*
 * Domain event carrying the buddy-list entry that a delete was requested for.
 */
using TorneVik.Common;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.Localization;
using TorneVik.Client.Services;

namespace Dice.Client
{
    public class BuddyDeleteRequested:IDomainEvent
    {
        public BuddyListItem BuddyInfo { get; set; }
}
}
