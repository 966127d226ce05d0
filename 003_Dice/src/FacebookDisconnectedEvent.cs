/*
 * A domain event with no data; handlers tell it apart by its type.
 */
using TorneVik.Common;

public class FacebookDisconnectedEvent : IDomainEvent
{
    
}
