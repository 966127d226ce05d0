/*
 * Domain event describing a root view stack change: the new top view, the resulting stack depth
 * and the transition kind.
 */
using RentaFen;
using TorneVik.Common;

namespace Dice.Client.Modules.UI
{
	public class RootViewChangedEvent : IDomainEvent
	{
		public enum TransitionType
		{
			Pop,
			Push,
			Remove
		}

		public int NewDepth { get; set; }
		public ViewModel NewView { get; set; }
		public TransitionType Transition { get; set; }
	}
}
