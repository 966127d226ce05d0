/*
 * Domain event with a single flag telling whether rivalry stats are open.
 */
using TorneVik.Common;

namespace Dice.Client
{
    public class RivalryStatsOpenedEvent : IDomainEvent
    {
		public RivalryStatsOpenedEvent ()
		{
		}

		public bool IsOpen { get; set; }
    }
}
