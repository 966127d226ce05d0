/*
 * Domain event carrying a finished Game and an optional tower; IsDms2 is true only when a tower
 * exists and reports dynamic rewards.
 */
using TorneVik.Common;
using Dice.Client.DiceMasters;
using Dice.Client.Modules.Game;
using TorneVik.Dice.Common;

public class DMSGameOverEvent : IDomainEvent
{
    public DMSGameOverEvent()
    {
    }

    public Game Game { get; set; }

    public TowerInfoModel Tower { get; set; }

    public bool IsDms2 { get { return Tower != null && Tower.HasDynamicRewards(); } }
}
