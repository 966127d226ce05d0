/*
 * Empty domain event; its type alone signals that player entries changed.
 */
using TorneVik.Common;
using Dice.Client.Modules.Game;

public class PlayerEntriesChangedEvent : IDomainEvent
{
  public PlayerEntriesChangedEvent() 
	{
	}
}
