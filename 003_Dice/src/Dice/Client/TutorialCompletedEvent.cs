/*
 * Domain event whose only data tells whether the tutorial was skipped.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class TutorialCompletedEvent : IDomainEvent
	{
		public TutorialCompletedEvent ()
		{
		}

		public bool Skipped { get; set; }
	}
}
