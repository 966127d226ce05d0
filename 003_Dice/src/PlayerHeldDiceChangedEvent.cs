/*
 * Domain event carrying one held flag per die, plus a tutorial flag.
 */
using TorneVik.Common;

public class PlayerHeldDiceChangedEvent : IDomainEvent
{
  public bool[] DiceHeld { get; set; }

  public bool isTutorial{ get; set; }

  public PlayerHeldDiceChangedEvent () {}
}
