/*
 * Domain event carrying the page index the stats header scrolled to.
 */
using TorneVik.Common;

public class StatsHeaderScrollChangeEvent : IDomainEvent 
{
	public int pageScrolledTo;
}
