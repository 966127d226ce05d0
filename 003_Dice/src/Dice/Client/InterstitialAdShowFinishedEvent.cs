using TorneVik.Common;

namespace Dice.Client
{
    /// <summary>
    /// An interstitial ad has closed, or was not shown after all.
    /// </summary>
    public class InterstitialAdShowFinishedEvent : IDomainEvent
    {
    }
}
