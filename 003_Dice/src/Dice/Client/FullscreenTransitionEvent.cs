/*
 * Domain event carrying a FullscreenTransitionState; the parameterless constructor starts at Idle,
 * and the other constructor takes the state directly.
 */
using TorneVik.Common;
using TorneVik.Client.Services;

namespace Dice.Client {
	public class FullscreenTransitionEvent : IDomainEvent
	{
		public FullscreenTransitionEvent()
		{
			State = FullscreenTransitionState.Idle;
		}

		public FullscreenTransitionEvent(FullscreenTransitionState state)
		{
			State = state;
		}

        	public FullscreenTransitionState State { get; set; }
	}
}
