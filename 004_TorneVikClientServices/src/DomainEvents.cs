/*
 * Provides a process-wide, in-memory publish/subscribe hub. Handlers are stored per event type in
 * a static dictionary, and Raise calls every handler registered under the exact static type of the
 * event, in registration order. Handlers come in three ways: by reflection over assemblies (auto
 * handlers), as handler objects, or as delegates wrapped in GenericHandler. The typed-handler and
 * delegate paths also register the event with ServerEvents. An optional EventObserver is told
 * before dispatch and before each handler. Exceptions from the observer or a handler are logged
 * and do not stop dispatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public static class DomainEvents
    {
        static readonly ILogger Logger = LogManager.Instance.GetLogger("DomainEvents");
        static readonly Dictionary<Type, List<IDomainEventHandler>> Handlers = new Dictionary<Type, List<IDomainEventHandler>>();
        /// <summary>
        /// Optional hook; while it is null, Raise makes no observer calls.
        /// </summary>
        public static IDomainEventObserver EventObserver;

        /// <summary>
        /// Each concrete, non-generic type that implements IDomainEventAutoHandler&lt;&gt; is
        /// created with Activator.CreateInstance, so it needs a parameterless constructor. It is
        /// filed under every IDomainEventHandler&lt;&gt; its type implements and is not registered
        /// with ServerEvents. Scanning one assembly twice adds a second instance of each handler.
        /// </summary>
        public static void RegisterDomainEventHandlers(params Assembly[] assemblies)
        {
            foreach (var assembly in assemblies)
            {
                var handlerTypes = assembly.GetTypes().Where(IsHandler);
                var handlers = handlerTypes.Select(Activator.CreateInstance).Cast<IDomainEventHandler>();
                foreach (var handler in handlers)
                {
                    RegisterDomainEventHandler(handler, GetIDomainEventTypes(handler));
                }
            }
        }

        public static void RemoveAllHandlers()
        {
            // Clears only the handler table; the ServerEvents forwarders and EventObserver stay as
            // they are.
            Handlers.Clear();
        }

        public static void RegisterDomainEventHandler<T>(IDomainEventHandler<T> handler) where T : class, IDomainEvent
        {
            // Auto handlers for this event type are refused here; the non-generic overload refuses
            // them for any event type.
            if(handler is IDomainEventAutoHandler<T>)
            {
                throw new ArgumentException("Handler should not be of type IDomainEventAutoHandler", "handler");
            }
            RegisterDomainEventHandler(handler, new[] { typeof(T) });
            ServerEvents.RegisterServerEvent<T>();
        }

        /// <summary>
        /// Returns the wrapper so the caller can later pass it to UnregisterDomainEventHandler; the
        /// delegate itself is not what is stored.
        /// </summary>
        public static IDomainEventHandler<T> RegisterDomainEventHandler<T>(Action<T> action) where T : class, IDomainEvent
        {
            var handler = new GenericHandler<T>(action);
            RegisterDomainEventHandler(handler, new[] { typeof(T) });
            ServerEvents.RegisterServerEvent<T>();
            return handler;
        }

        public static void RegisterDomainEventHandler(IDomainEventHandler handler)
        {
            // Checks every interface, so a handler implementing IDomainEventAutoHandler<> for any
            // event type is refused. This overload does not register anything with ServerEvents.
            if(handler.GetType().GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDomainEventAutoHandler<>)))
            {
                throw new ArgumentException("Handler should not be of type IDomainEventAutoHandler", "handler");
            }
            var types = GetIDomainEventTypes(handler);
            RegisterDomainEventHandler(handler, types);
        }

        /// <summary>
        /// Appends without checking for duplicates. Registering the same handler twice makes Raise
        /// call it twice, and one unregister removes only the first of the two entries.
        /// </summary>
        private static void RegisterDomainEventHandler(IDomainEventHandler handler, IEnumerable<Type> types)
        {
            foreach (var type in types)
            {
                if (!Handlers.ContainsKey(type))
                {
                    Handlers[type] = new List<IDomainEventHandler>();
                }
                Handlers[type].Add(handler);
            }
        }

        public static void UnregisterDomainEventHandler<T>(IDomainEventHandler<T> handler) where T : IDomainEvent
        {
            UnregisterDomainEventHandler(handler, new[] { typeof(T) });
        }

        public static void UnregisterDomainEventHandler(IDomainEventHandler handler)
        {
            UnregisterDomainEventHandler(handler, GetIDomainEventTypes(handler));
        }

        private static void UnregisterDomainEventHandler(IDomainEventHandler handler, IEnumerable<Type> types)
        {
            // Types that were never registered are skipped; a list emptied by removal stays in the
            // table.
            foreach (var type in types.Where(type => Handlers.ContainsKey(type)))
            {
                Handlers[type].Remove(handler);
            }
        }

        /// <summary>
        /// Dispatch keys on typeof(T), the compile-time type. For example, raising an event held in
        /// a variable of base type B calls the handlers for B, not those for the object's own type.
        /// </summary>
        public static void Raise<T>(T args) where T : class, IDomainEvent
        {
            try
            {
                if (EventObserver != null)
                {
                    EventObserver.OnRaise(args);
                }
            }
            catch (Exception observerError)
            {
                Logger.ErrorException("Error OnRaise", observerError);
            }

            var eventType = typeof(T);

            if (Handlers.ContainsKey(eventType))
            {
                // ToList takes a copy, so a handler that registers or unregisters during dispatch
                // does not disturb this loop. Each handler under this key must implement
                // IDomainEventHandler<T> for the cast.
                var handlers = Handlers[eventType].Cast<IDomainEventHandler<T>>().ToList();
                foreach (var handler in handlers)
                {
                    try
                    {
                        if (EventObserver != null)
                        {
                            EventObserver.OnHandle(handler, args);
                        }
                    }
                    catch (Exception observerError)
                    {
                        Logger.ErrorException("Error EventObserver OnHandle", observerError);
                    }

                    try
                    {
                        // Each handler runs in its own try block, so one failure is logged and the
                        // remaining handlers still run.
                        handler.Handle(args);
                    }
                    catch (Exception handlerError)
                    {
                        Logger.ErrorException("Error handler Handle", handlerError);
                    }
                }
            }
        }

        public static void Raise<T>() where T : class, IDomainEvent, new()
        {
            Raise(new T());
        }

        /// <summary>
        /// Yields the event type argument of each IDomainEventHandler&lt;&gt; the handler's runtime
        /// type implements, so a handler for two event types is filed under both.
        /// </summary>
        static IEnumerable<Type> GetIDomainEventTypes(IDomainEventHandler handler)
        {
            return handler.GetType().GetInterfaces()
                    .Where(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDomainEventHandler<>))
                    .Select(i => i.GetGenericArguments()[0]);
        }

        private static bool IsHandler(Type t)
        {
            // Interfaces, abstract types and generic types are never created by the assembly scan.
            if (t.IsInterface || t.IsAbstract || t.IsGenericType)
                return false;

            var interfaces = t.GetInterfaces();
            return interfaces.Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IDomainEventAutoHandler<>));
        }

        static bool IsServerEvent(Type t)
        {
            var attrs = t.GetCustomAttributes(typeof (ServerEventDataAttribute), false);
            return attrs != null && attrs.Any();
        }
    }

    /// <summary>
    /// Adapts a delegate to both handler interfaces, so it can sit in the handler table and pass
    /// the cast in Raise.
    /// </summary>
    class GenericHandler<T> : IDomainEventHandler<T>, IDomainEventHandler where T : IDomainEvent
    {
        internal Action<T> Callback;

        internal GenericHandler(Action<T> callback)
        {
            Callback = callback;
        }

        public void Handle(T evt)
        {
            Callback(evt);
        }
    }
}
