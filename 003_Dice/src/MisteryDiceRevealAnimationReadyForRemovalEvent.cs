/*
 * Empty domain event; its type alone marks the point where the reveal animation can be removed.
 */
using TorneVik.Common;

public class MisteryDiceRevealAnimationReadyForRemovalEvent : IDomainEvent
{
	public MisteryDiceRevealAnimationReadyForRemovalEvent ()
	{
	}
}
