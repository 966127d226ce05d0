/*
 * Payload-free domain event; its type alone signals completed startup.
 */
using TorneVik.Common;

public class StartupCompleteEvent : IDomainEvent
{
}
