using System;
using System.Collections.Generic;
using ProtoBuf.Meta;
using TorneVik.Common;
using UnityEngine;

namespace TorneVik.Client.Services
{
    /// <summary>
    /// Entry point of the client services: wires serializers, storage, device info and the
    /// network service, then restores the cached user.
    /// </summary>
    public static class TorneVikServices
    {
        static TorneVikServices()
        {
            IsFilePersistenceEnabled = true;
        }

        public static bool IsFilePersistenceEnabled { get; set; }

        public static bool ForceUnityPersistentDataPath { get; set; }

        public static bool IsPusherEnabled { get; set; }

        /// <summary>
        /// Set once the cached user has been restored, just before TorneVikServicesInitializedEvent
        /// is raised.
        /// </summary>
        public static bool IsInitialized { get; private set; }

        /// <summary>
        /// host runs the coroutines and carries the BackgroundWork component; routeOverrides may be
        /// null for the default routes; initialUser, when given, replaces the cached user.
        /// </summary>
        public static void Initialize(Func<DeviceInfo> deviceInfoFactory, string baseUrl, TypeModel typeModel, MonoBehaviour host,
            Dictionary<string, string> routeOverrides, float timeout, DeviceUserDto initialUser, int maxNumberOfConcurrentApiRequests)
        {
            // Registered first: the services below read the serializer when their types initialise.
            CommonServiceFactory.Register<ISerializer>(new ProtobufSerializer(typeModel));
            CommonServiceFactory.Register<IJsonSerializer>(new MiniJsonSerializer());

            LocalStorage.Initialize(host);

            var deviceInfo = deviceInfoFactory();
            DeviceInfo.Initialize(deviceInfo);

            var routes = routeOverrides == null ? NetworkingRoutes.DefaultRoutes : new NetworkingRoutes(routeOverrides);
            NetworkService.Initialize(baseUrl, deviceInfo.Platform, host, routes, timeout, maxNumberOfConcurrentApiRequests);

            if (IsPusherEnabled)
            {
                CommonServiceFactory.Register(new PusherService(host));
            }

            Singleton<UserService>.Instance.Initialize(initialUser, () =>
            {
                IsInitialized = true;
                DomainEvents.Raise(new TorneVikServicesInitializedEvent());
            });
        }

        /// <summary>
        /// The push token goes out with every later request's query string.
        /// </summary>
        public static void SetTitanToken(string token)
        {
            DeviceInfo.Instance.TitanToken = token;
            NetworkService.UpdateDefaultQueryString();
        }
    }
}
