/*
 * Domain event carrying the page the stats menu opened on.
 */
using TorneVik.Common;

public class StatsMenuOpenedEvent : IDomainEvent 
{
	public int openingPage;
}
