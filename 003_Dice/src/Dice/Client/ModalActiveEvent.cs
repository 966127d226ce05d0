/*
 * Domain event telling handlers whether a modal is active, through IsActive.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class ModalActiveEvent : IDomainEvent
	{
		public ModalActiveEvent () {}

		public bool IsActive { get; set; }
	}
}
