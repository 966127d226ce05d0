/*
 * Domain event carrying the page index the vanity details overlay opened.
 */
using TorneVik.Common;

public class VanityDetailsOverlayOpenedEvent : IDomainEvent 
{
	public int pageOpened;		
}
