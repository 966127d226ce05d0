using System;
using System.Collections.Generic;

namespace TorneVik.Common
{
    /// <summary>
    /// Holds the application's services, one instance per type. A service is looked up by the
    /// type it was registered under.
    /// </summary>
    public static class CommonServiceFactory
    {
        private static readonly Dictionary<Type, object> Services = new Dictionary<Type, object>();

        /// <summary>
        /// Registers the service under T, replacing any service registered under T before.
        /// </summary>
        public static void Register<T>(T service) where T : class
        {
            Services[typeof(T)] = service;
        }

        public static void Unregister<T>() where T : class
        {
            Services.Remove(typeof(T));
        }

        public static bool ServiceExists<T>() where T : class
        {
            return Services.ContainsKey(typeof(T));
        }

        /// <summary>
        /// The service registered under T. When none is and T is a class with a public
        /// parameterless constructor, one is created and registered; otherwise null.
        /// </summary>
        public static T GetService<T>() where T : class
        {
            object service;
            if (Services.TryGetValue(typeof(T), out service))
                return (T)service;
            var type = typeof(T);
            if (type.IsAbstract || type.IsInterface || type.GetConstructor(Type.EmptyTypes) == null)
                return null;
            var created = (T)Activator.CreateInstance(type);
            Register(created);
            return created;
        }
    }
}
