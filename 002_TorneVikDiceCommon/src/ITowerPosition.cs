namespace TorneVik.Dice.Common
{
    /// <summary>
    /// A place in a tower: the tier, and the master challenge within that tier.
    /// </summary>
    public interface ITowerPosition
    {
        int TierIndex { get; }
        int MasterChallengeIndex { get; }
    }
}
