/*
 * Domain event carrying the tower model that has expired.
 */
using TorneVik.Common;
using TorneVik.Dice.Common;

public class TowerExpiredEvent : IDomainEvent
{
    public TowerInfoModel Tower { get; set; }
}
