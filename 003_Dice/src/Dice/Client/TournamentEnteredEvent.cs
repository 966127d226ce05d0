/*
 * Domain event describing a tournament entry: the cost key and quantity, the start context, the
 * tournament id and type, and the new currency balance.
 */
using TorneVik.Common;

namespace Dice.Client
{
	public class TournamentEnteredEvent : IDomainEvent
	{
		public TournamentEnteredEvent ()
		{
		}

		public string CostKey { get; set; }
		public int CostQuantity { get; set; }
		public string StartContext { get; set; }
		public string TournamentId { get; set; }
		public string TournamentType { get; set; }
		public int NewCurrencyBalance { get; set; }
	}
}
