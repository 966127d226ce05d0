/*
 * Maps server event names to forwarders that deserialize a byte payload into a registered domain
 * event type and raise it through DomainEvents. Names are added by RegisterServerEvent, which
 * DomainEvents calls when a typed handler or a delegate is registered. Handle looks up the name
 * and forwards the data.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public static class ServerEvents
    {
        private static readonly ILogger Logger = LogManager.Instance.GetLogger();

        private static readonly Dictionary<string, IEventForwarder> Forwarders = new Dictionary<string, IEventForwarder>();

        public static void RegisterServerEvent<T>() where T : class, IDomainEvent
        {
            // Defaults to the type's short name; a ServerEventDataAttribute with a non-empty
            // EventName overrides it.
            var name = typeof(T).Name;

            var attrs = typeof(T).GetCustomAttributes(typeof(ServerEventDataAttribute), false);
            if (attrs != null && attrs.Length > 0)
            {
                var serverEventAttribute = (ServerEventDataAttribute) attrs[0];
                if (!string.IsNullOrEmpty(serverEventAttribute.EventName))
                {
                    name = serverEventAttribute.EventName;
                }
            }

            // The first type registered under a name keeps it; later types with the same name are
            // ignored.
            if (!Forwarders.ContainsKey(name))
            {
                Forwarders[name] = new EventForwarder<T>();
            }
        }

        public static void Handle(string eventName, byte[] data)
        {
            IEventForwarder forwarder;
            // Unknown names are dropped silently. Exceptions thrown while forwarding, such as from
            // deserializing, are logged rather than rethrown.
            if (Forwarders.TryGetValue(eventName, out forwarder))
            {
                try
                {
                    forwarder.Forward(data);
                }
                catch (Exception e)
                {
                    Logger.Error(string.Format("Exception forwarding server event for eventName {0}: {1}", eventName, e));
                }
            }
        }

        private class EventForwarder<T> : IEventForwarder where T : class, IDomainEvent
        {
            public void Forward(byte[] data)
            {
                var serializer = CommonServiceFactory.GetService<ISerializer>();
                var domainEvent = serializer.Deserialize<T>(data);
                // A null result raises nothing. Otherwise Raise dispatches on T, so only handlers
                // registered for this exact type are called.
                if (domainEvent != null)
                {
                    DomainEvents.Raise(domainEvent);
                }
            }
        }

        private interface IEventForwarder
        {
            void Forward(byte[] data);
        }
    }
}
