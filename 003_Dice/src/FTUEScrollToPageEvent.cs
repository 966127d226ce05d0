/*
 * Domain event with one public field holding the page scrolled to.
 */
using TorneVik.Common;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.Networking;

public class FTUEScrollToPageEvent : IDomainEvent
{
  public int pageScrolledTo;	
}
