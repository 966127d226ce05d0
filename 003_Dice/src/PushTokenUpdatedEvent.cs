using TorneVik.Common;

/// <summary>
/// Domain event that carries a push token; PushToken is null until set.
/// </summary>
public class PushTokenUpdatedEvent : IDomainEvent  {

	public string PushToken { get; set; }
	public PushTokenUpdatedEvent()
	{
	}
}
