namespace Dice.Client
{
    /// <summary>
    /// Kind of ad; names match the ad-mute variable names parsed with Enum.Parse.
    /// </summary>
    public enum AdType
    {
        BANNER,
        INTERSTITIAL,
        INCENTIVIZED
    }
}
