using TorneVik.Dice.Common;

/// <summary>
/// Holds one player offered for a wagered match. Only the constructor sets it.
/// </summary>
public class SelectBuddyCellPVPWageringModel
{
    public PvPWageringBuddy buddy { get; private set; }

    public SelectBuddyCellPVPWageringModel(PvPWageringBuddy buddy)
    {
        this.buddy = buddy;
    }
}
