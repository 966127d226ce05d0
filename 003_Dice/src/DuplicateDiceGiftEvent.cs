/*
 * Domain event carrying a quantity and an item key; Context always returns the fixed label
 * DuplicateDiceGift.
 */
using TorneVik.Common;

public class DuplicateDiceGiftEvent : IDomainEvent
{
	public DuplicateDiceGiftEvent ()
	{
	}


	public int Quantity
	{
		get;
		set;
	}

	public string Context
	{
		get
		{
			return "DuplicateDiceGift";
		}
	}

	public string DuplicateDiceItem
	{
		get;
		set;
	}
}
