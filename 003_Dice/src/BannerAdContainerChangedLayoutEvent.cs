/*
 * Empty domain event whose type alone signals a banner ad container layout change.
 */
using TorneVik.Common;

public class BannerAdContainerChangedLayoutEvent : IDomainEvent
{
	public BannerAdContainerChangedLayoutEvent ()
	{
	}
}
