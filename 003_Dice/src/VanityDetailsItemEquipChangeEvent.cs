/*
 * Domain event carrying the vanity item equipped and its domain string.
 */
using TorneVik.Common;

public class VanityDetailsItemEquipChangeEvent : IDomainEvent
{
	public VanityItem  itemEquipped;
	public string domain;
}
