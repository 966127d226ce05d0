/*
 * Domain event with one settable flag, IsClimbing, that describes the lobby scroll.
 */
using TorneVik.Common;

public class LobbyScrollingEvent : IDomainEvent
{
	public bool IsClimbing
	{
		get;
		set;
	}
}
