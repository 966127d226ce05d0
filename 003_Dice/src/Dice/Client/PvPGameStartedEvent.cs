/*
 * Domain event that carries a Game object, named for a PvP game start.
 */
using Dice.Client.Modules.Game;
using TorneVik.Common;

namespace Dice.Client
{
	public class PvPGameStartedEvent : IDomainEvent
	{
		public PvPGameStartedEvent()
		{
		}
		
		public Game Game { get; set; }
	}
}
