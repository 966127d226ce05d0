/*
 * Domain event with the current vanity page and scroll direction.
 */
using TorneVik.Common;

public class VanityDetailsPageChangeEvent : IDomainEvent 
{
	public bool scrolledPrevious;
	public int currentPage;
}
