/*
 * Domain event carrying the Name of an object, set by whoever raises it.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class ObjectDisabledEvent : IDomainEvent
	{
		public ObjectDisabledEvent ()
		{
		}

		public string Name { get; set; }
	}
}
