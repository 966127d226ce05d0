/*
 * Empty domain event; its type alone marks the explosion moment of the reveal animation.
 */
using TorneVik.Common;

public class MisteryDiceRevealAnimationExplosionEvent : IDomainEvent
{
	public MisteryDiceRevealAnimationExplosionEvent ()
	{
	}
}
