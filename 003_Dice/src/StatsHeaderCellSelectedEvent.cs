/*
 * Domain event for a stats header cell selection, with user and optional page.
 */
using TorneVik.Common;
using TorneVik.Dice.Common;

public class StatsHeaderCellSelectedEvent : IDomainEvent
{
	public bool isPlayerStats;
	public bool isHeadToHeadStats;
	public PlayerDto user;
	public int? page;
}
