/*
 * Domain event with one flag telling handlers whether this is the first five-of-a-kind.
 */
using TorneVik.Common;

public class FiveOfAKindEvent : IDomainEvent
{
	public FiveOfAKindEvent ()
	{
	}

	public bool IsFirstFiveOfAKind { get; set; }
}
