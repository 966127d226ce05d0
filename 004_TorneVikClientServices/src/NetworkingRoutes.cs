/*
 * Maps route names to the URL paths that are requested. The default table maps each constant to
 * itself. The public constructor starts from those defaults and then replaces or adds entries from
 * an override dictionary, so callers keep looking routes up by the constant name while the actual
 * path can change.
 */
using System.Collections.Generic;

namespace TorneVik.Client.Services
{
    public class NetworkingRoutes
    {
        private readonly Dictionary<string, string> _routes;

        public const string Batching = "$batch";
        public const string BatchingParallel = "$batchparallel";
        public const string AuthorizePusher = "pusher/authenticate";
        /// <summary>
        /// AutoLogin and Login have the same text, so they share one dictionary entry, and
        /// overriding either one changes both. UpdatePicture and RemovePicture share an entry in
        /// the same way.
        /// </summary>
        public const string AutoLogin = "me/sessions";
        public const string Login = "me/sessions";
        public const string CreateAccount = "users";
        public const string Open = "device/open";
        public const string Update = "me/profile";
        public const string UpdateGameCenter = "me/profile/gamecenter";
        public const string UpdateGooglePlay = "me/googleplaygames";
        public const string UpdatePicture = "me/picture";
        public const string RemovePicture = "me/picture";
        public const string Features = "config/features";
        public const string AdjustInventory = "inventory/adjust";
        public const string UpdateInventory = "inventory/me/inventory";
        public const string AllPossibleInventory = "inventory/all-possible-inventory";
        public const string CommodityManifest = "commodities/manifest";
        public const string TestServerEvent = "debug-menu/test-server-event";

        private NetworkingRoutes()
        {
            // The index-initializer form assigns through the indexer, so keys that repeat text
            // simply overwrite one another. The Add-style form would throw on those duplicates.
            _routes = new Dictionary<string, string>
            {
                [Batching] = Batching,
                [BatchingParallel] = BatchingParallel,
                [AuthorizePusher] = AuthorizePusher,
                [AutoLogin] = AutoLogin,
                [Login] = Login,
                [CreateAccount] = CreateAccount,
                [Open] = Open,
                [Update] = Update,
                [UpdateGameCenter] = UpdateGameCenter,
                [UpdateGooglePlay] = UpdateGooglePlay,
                [UpdatePicture] = UpdatePicture,
                [RemovePicture] = RemovePicture,
                [Features] = Features,
                [AdjustInventory] = AdjustInventory,
                [UpdateInventory] = UpdateInventory,
                [AllPossibleInventory] = AllPossibleInventory,
                [CommodityManifest] = CommodityManifest,
                [TestServerEvent] = TestServerEvent,
            };
        }

        public NetworkingRoutes(Dictionary<string, string> routeOverrides)
            : this()
        {
            // Overrides are applied after the defaults. A key that is not among the defaults
            // becomes a new route.
            foreach (var route in routeOverrides)
            {
                _routes[route.Key] = route.Value;
            }
        }

        public string this[string routeName]
        {
            // An unknown route name throws KeyNotFoundException from the dictionary indexer.
            get { return _routes[routeName]; }
        }

        /// <summary>
        /// The shared default table, built with the private constructor and no overrides.
        /// </summary>
        internal static readonly NetworkingRoutes DefaultRoutes = new NetworkingRoutes();
    }
}
