/*
 * Domain event carrying only a context string for a tournament lobby being shown.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class TournamentLobbyShownEvent : IDomainEvent
	{
		public TournamentLobbyShownEvent ()
		{
		}

		public string Context { get; set; }
	}
}
