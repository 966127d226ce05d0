/*
 * Base game-over domain event carrying the finished Game; LuckyDiceGameOverEvent extends it.
 */
using TorneVik.Common;
using Dice.Client.Modules.Game;

public class GameOverEvent : IDomainEvent
{
  public GameOverEvent()
  {
  }

  public Game Game { get; set; }
}
