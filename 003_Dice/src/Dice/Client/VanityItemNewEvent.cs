/*
 * Domain event pairing a vanity commodity key with a flag saying whether it is new.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class VanityItemNewEvent : IDomainEvent
	{
		public VanityItemNewEvent ()
		{
		}

		public string CommodityKey { get; set; }
		public bool IsNew { get; set; }
	}
}
