/*
 * Domain event payload carrying three game counts: PvP their-turn, PvP your-turn and tournament
 * your-turn.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class GamesListUpdatedEvent : IDomainEvent
	{
		public int NumPvPTheirTurnGames { get; set; }
		public int NumPvPYourTurnGames { get; set; }
		public int NumTournamentYourTurnGames { get; set; }
	}

}
