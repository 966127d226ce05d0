/*
 * Registers domain event handlers and services with the global DomainEvents and
 * CommonServiceFactory as soon as asked, and remembers how to reverse each registration. Dispose
 * can then undo them all together. Open is only a shorthand for the constructor.
 */
using System;
using System.Collections.Generic;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public sealed class IsolatedScope : IDisposable
    {
        private readonly IList<IDomainEventHandler> _domainEventHandlers;
        private readonly IList<Action> _unregisterSingletons;

        public IsolatedScope()
        {
            _domainEventHandlers = new List<IDomainEventHandler>();
            _unregisterSingletons = new List<Action>();
        }

        public static IsolatedScope Open()
        {
            return new IsolatedScope();
        }

        public void RegisterDomainEventHandler<T>(IDomainEventHandler<T> handler) where T : class, IDomainEvent
        {
            _domainEventHandlers.Add(handler);
            DomainEvents.RegisterDomainEventHandler(handler);
        }

        public void RegisterSingleton<T>(T service) where T : class
        {
            CommonServiceFactory.Register(service);
            // Keeps the type-specific Unregister<T> as a delegate, so Dispose can call it later
            // without knowing T. It unregisters by type, not by the instance that was passed in.
            _unregisterSingletons.Add(CommonServiceFactory.Unregister<T>);
        }

        public void RegisterSingleton<T>() where T : class, new()
        {
            // Creates the instance with the parameterless constructor that the new() constraint
            // requires, then goes through the normal path so it is tracked the same way.
            var instance = new T();
            RegisterSingleton<T>(instance);
        }

        public void Dispose()
        {
            // Handlers are undone first and then services, each in the order they were registered.
            // Both lists are cleared, so a second Dispose does nothing.
            foreach (var handler in _domainEventHandlers)
            {
                DomainEvents.UnregisterDomainEventHandler(handler);
            }
            _domainEventHandlers.Clear();

            foreach (var unregisterService in _unregisterSingletons)
            {
                unregisterService();
            }
            _unregisterSingletons.Clear();
        }
    }
}
