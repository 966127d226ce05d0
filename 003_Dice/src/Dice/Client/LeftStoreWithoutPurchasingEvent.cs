/*
 * Domain event payload naming a storefront in one settable string.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class LeftStoreWithoutPurchasingEvent : IDomainEvent
	{
		public string StorefrontName {get;set;}
	}
}
