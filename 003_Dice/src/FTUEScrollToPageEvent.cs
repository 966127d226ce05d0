using TorneVik.Common;
using Dice.Client.Modules.Game;
using Dice.Client.Modules.UI.Games;
using Dice.Client.Modules.Networking;
using Dice.Client.Modules.Singleplayer;

public class FTUEScrollToPageEvent : IDomainEvent
{
  /// <summary>
  /// A public field rather than a property; it stays 0 until assigned.
  /// </summary>
  public int pageScrolledTo;	
}
