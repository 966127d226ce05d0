/*
 * Empty domain event; its type alone marks the end of the reveal animation.
 */
using TorneVik.Common;

public class MysteryDiceRevealAnimationCompleteEvent : IDomainEvent
{
	public MysteryDiceRevealAnimationCompleteEvent ()
	{
	}
}
