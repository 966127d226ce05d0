/*
 * Empty domain event; its type alone is the signal for gameplay help.
 */
using TorneVik.Common;

public class GameplayHelpEvent : IDomainEvent
{
    public GameplayHelpEvent()
    {
    }
}
