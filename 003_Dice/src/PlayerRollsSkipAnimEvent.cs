/*
 * Domain event with held dice and whether to skip the roll animation.
 */
using TorneVik.Common;

public class PlayerRollsSkipAnimEvent : IDomainEvent
{
	public bool SkipRollAnimation { set; get; }
	public int[] HeldDice { set; get; }
}
