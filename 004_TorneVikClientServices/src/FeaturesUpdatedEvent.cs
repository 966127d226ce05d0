/*
 * A domain event with no data, raised by FeatureService when the rollout set changes.
 */
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public class FeaturesUpdatedEvent : IDomainEvent
    {
        public FeaturesUpdatedEvent()
        {
        }
    }
}
