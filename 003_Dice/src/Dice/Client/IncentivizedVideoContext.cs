namespace Dice.Client
{
    /// <summary>
    /// Where a rewarded video is offered; each context has its own daily cap.
    /// </summary>
    public enum IncentivizedVideoContext
    {
        BonusRoll,
        DmsResurrection,
        TournamentEntry,
        Scratcher
    }
}
