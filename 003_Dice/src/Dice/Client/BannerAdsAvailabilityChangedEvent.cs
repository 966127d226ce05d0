using TorneVik.Common;

namespace Dice.Client
{
    /// <summary>
    /// Whether banner ads may show has changed, so the layout around the banner is redone.
    /// </summary>
    public class BannerAdsAvailabilityChangedEvent : IDomainEvent
    {
    }
}
