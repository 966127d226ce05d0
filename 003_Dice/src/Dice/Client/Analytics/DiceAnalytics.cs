/*
 * Unity singleton that registers itself as a service in Awake. In Start it subscribes handlers
 * that forward two domain event types to the platform's custom event tracking.
 */
using Cymetec;
using TorneVik.Client.Services;
using TorneVik.Common;
using UnityEngine;

namespace Dice.Client.Analytics
{
    /// <summary>
    /// Sends the game's analytics events to the platform's tracking once it has started.
    /// </summary>
    [RegisteredSingleton]
    public class DiceAnalytics : MonoBehaviour
    {
        public bool HasStarted { get; private set; }

        private void Awake()
        {
            CommonServiceFactory.Register(this);
        }

        private void Start()
        {
            // The arguments after the event name alternate between field name and value.
            DomainEvents.RegisterDomainEventHandler<UXV5AnalyticsEvent>(evt => CymetecPlatform.Instance.TrackCustomEvent("uxv5",
                "screen_type", evt.ScreenType, "module_name", evt.ModuleName, "card_type", evt.CardType, "card_subtype", evt.CardSubType,
                "card_position", evt.CardPosition, "action_button", evt.ActionButton, "action_type", evt.ActionType));
            DomainEvents.RegisterDomainEventHandler<RegistrationEvent>(evt => CymetecPlatform.Instance.TrackCustomEvent("registration",
                "type", evt.Type.ToString(), "error", evt.Error));
            // Set only after both handlers are registered, so true means both subscriptions exist.
            HasStarted = true;
        }
    }
}
