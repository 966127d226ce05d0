/*
 * Domain event naming, as a string, the storefront that was shown.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class StoreShownEvent : IDomainEvent
	{
		public StoreShownEvent ()
		{
		}

		public string Storefront { get; set; }
	}
}
