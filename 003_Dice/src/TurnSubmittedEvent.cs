/*
 * Domain event carrying the game whose turn was just submitted.
 */
using Dice.Client.Modules.Game;
using TorneVik.Common;

public class TurnSubmittedEvent : IDomainEvent
{
    public Game Game { get; set; }
}
