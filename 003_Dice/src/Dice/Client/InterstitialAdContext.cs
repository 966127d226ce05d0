namespace Dice.Client
{
    /// <summary>
    /// Game mode whose turns may show an interstitial ad.
    /// </summary>
    public enum InterstitialAdContext
    {
        Pvp,
        Dms,
        Tournament,
        FastPlay,
        LuckyDice,
        RankedPlay
    }
}
