/*
 * Domain event payload pairing an FtueLessonModel with a skipped flag and a step number.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class FtueLessonPresentedEvent : IDomainEvent
	{
		public FtueLessonModel Lesson { get; set; }
		public bool WasSkipped { get; set; }
		public int CurrentStep { get; set; }
	}
}
