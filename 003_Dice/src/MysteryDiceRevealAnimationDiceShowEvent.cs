/*
 * Empty domain event; its type alone marks the moment the reveal animation shows the dice.
 */
using TorneVik.Common;

public class MysteryDiceRevealAnimationDiceShowEvent : IDomainEvent
{
	public MysteryDiceRevealAnimationDiceShowEvent ()
	{
	}
}
