/*
 * A domain event with no data, raised by FeatureService's SetVersion and SetFeature.
 */
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class VersionUpdatedEvent : IDomainEvent
    {
        public VersionUpdatedEvent()
        {
        }
    }
}
