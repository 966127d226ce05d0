/*
 * Analytics domain event describing one UI interaction: screen, module, card type and position,
 * and the action taken.
 */
using TorneVik.Common;

namespace Dice.Client.Analytics
{
    public class UXV5AnalyticsEvent : IDomainEvent
    {
        public string ScreenType { get; set; }
        public string ModuleName { get; set; }
        public string CardType { get; set; }
        public string CardSubType { get; set; }
        public int CardPosition { get; set; }
        public string ActionButton { get; set; }
        public string ActionType { get; set; }
    }
}
