/// <summary>
/// Domain event carrying no data; only its type tells handlers anything.
/// </summary>
public class AwardsUpdatedEvent : TorneVik.Common.IDomainEvent
{
    public AwardsUpdatedEvent()
	{
	}
}
