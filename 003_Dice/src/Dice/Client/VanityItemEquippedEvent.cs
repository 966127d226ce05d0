/*
 * Domain event describing an equipped vanity item: its commodity key, collection size, whether it
 * is standard, and its vanity domain.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class VanityItemEquippedEvent : IDomainEvent
	{
		public VanityItemEquippedEvent ()
		{
		}

		public string CommodityKey { get; set; }
		public int CollectionSize { get; set; }
		public bool IsStandard { get; set; }
		public string VanityDomain { get; set; }
	}
}
