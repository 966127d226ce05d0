/*
 * Builds string cache keys of the form name.version, plus an internal variant that puts an
 * application namespace in front so the service's own entries are kept apart from the public ones.
 * Equality and hashing both use only the composed Key text. Two keys built separately with the
 * same text therefore act as one key in a dictionary.
 */
namespace TorneVik.Client.Services
{
    public sealed class CacheKey
    {
        private const string AppNamespace = "TorneVik.Services";

        internal CacheKey(string appNamespace, string key, int version)
        {
            // Produces keys like "TorneVik.Services.User.0", which are distinct from the public
            // "User.1".
            Key = string.Format("{0}.{1}.{2}", appNamespace, key, version);
        }

        public CacheKey(string key, int version)
        {
            // For example, ("CommodityManifest", 2) gives "CommodityManifest.2". Raising the
            // version gives a new key, so anything stored under the older version is no longer
            // found.
            Key = string.Format("{0}.{1}", key, version);
        }

        public string Key { get; }

        public override int GetHashCode()
        {
            // Hashes the composed text, which matches Equals, so equal keys always land in the
            // same hash bucket.
            return Key.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var other = obj as CacheKey;
            // A null or a different type gives false. Otherwise only the composed Key strings are
            // compared.
            return other != null && Key == other.Key;
        }

        public override string ToString()
        {
            return Key;
        }

        internal static readonly CacheKey UserKey = new CacheKey(AppNamespace, "User", 0);
        internal static readonly CacheKey AppDataId = new CacheKey(AppNamespace, "AppDataId", 0);
    }

    public static class CacheKeys
    {
        public static readonly CacheKey UserKey = new CacheKey("User", 1);
        public static readonly CacheKey InventoryKey = new CacheKey("Inventory", 1);
        public static readonly CacheKey AchievementKey = new CacheKey("Achievement", 1);
        public static readonly CacheKey Store = new CacheKey("Store", 1);
        public static readonly CacheKey Messages = new CacheKey("Messages", 1);
        public static readonly CacheKey FacebookAccessToken = new CacheKey("FacebookAccessToken", 1);
        /// <summary>
        /// This entry is at version 2 while its neighbours are at 1, so its key text is
        /// "CommodityManifest.2".
        /// </summary>
        public static readonly CacheKey CommodityManifestKey = new CacheKey("CommodityManifest", 2);
        public static readonly CacheKey CommodityManifestVersionKey = new CacheKey("CommodityManifestVersion", 1);
        public static readonly CacheKey FeatureManifestResponseKey = new CacheKey("FeatureManifestResponse", 1);
    }
}
