/*
 * A two-level cache for objects under a CacheKey. LocalCache is the in-memory layer. When
 * TorneVikServices.IsFilePersistenceEnabled is true, it is backed by one serialized file per key
 * in a folder under IOUtility.PersistentDataPath. Reads check memory first; on a miss they load
 * the file through LocalStorage and put a found object back into memory. Writes update memory at
 * once and schedule the disk save as LocalStorage background work. A null value means removal in
 * both layers, and with persistence off every call works on memory alone.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JetBrains.Annotations;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public static class DiskBasedCache
    {
        /// <summary>
        /// Folder name under IOUtility.PersistentDataPath. The constructor, Flush and FilePath all
        /// use it, so changing it moves every cached file.
        /// </summary>
        private const string CacheDirectory = "DiskBasedCacheDirectory";
        private static readonly ILogger Logger = LogManager.Instance.GetLogger();
        /// <summary>
        /// Holds the full file path for each key so the string is built once per key. Entries are
        /// only ever added, never removed, not even by Remove or Flush.
        /// </summary>
        private static Dictionary<CacheKey, string> _filePaths = new Dictionary<CacheKey, string>();

        /// <summary>
        /// Runs once before the class is first used and makes sure the cache folder exists so later
        /// saves have somewhere to go. A failure is logged, not thrown, so the memory layer still
        /// works.
        /// </summary>
        static DiskBasedCache()
        {
            // Handle content upgrades
            CacheVersionSuffix = String.Empty;

            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                try
                {
                    var path = Path.Combine(IOUtility.PersistentDataPath, CacheDirectory);
                    if (!Directory.Exists(path))
                    {
                        Directory.CreateDirectory(path);
                    }
                }
                catch (Exception e)
                {
                    Logger.ErrorException("Failed to initialize storage location for DiskBasedCache", e);
                }
            }
        }

        /// <summary>
        /// Added after key.Key in each file name. For example, key "profile" with suffix "_v2"
        /// gives "profile_v2.dat". FilePath stores paths per key, so a new value only affects keys
        /// whose path has not been built yet.
        /// </summary>
        public static string CacheVersionSuffix { get; set; }

        /// <summary>
        /// Gets the value from memory or disk. On a memory miss with persistence on, it reads the
        /// file synchronously on the calling thread. A found object is copied into memory, so the
        /// next call skips the disk. Returns default(T) when neither layer has the key.
        /// </summary>
        public static T Get<T>([NotNull] CacheKey key) where T : new()
        {
            if (null == key)
                throw new ArgumentNullException("key");

            var obj = LocalCache.Get<T>(key);
            if (null == obj && TorneVikServices.IsFilePersistenceEnabled)
            {
                obj = LocalStorage.GetObject<T>(FilePath(key));
                if (null != obj)
                {
                    // Only a found object is stored. A miss leaves memory as it was, so later
                    // calls try the file again.
                    LocalCache.Set(key, obj);
                }
            }
            return obj;
        }

        /// <summary>
        /// The callback runs synchronously when memory has the value or persistence is off.
        /// Otherwise it runs from LocalStorage's completion step after the background read, and
        /// gets default(T) when the file is missing or cannot be read.
        /// </summary>
        public static void GetAsync<T>([NotNull] CacheKey key, [NotNull] Action<T> callback) where T : new()
        {
            if (null == key)
                throw new ArgumentNullException("key");
            if (null == callback)
                throw new ArgumentNullException("callback");

            var obj = LocalCache.Get<T>(key);
            if (null == obj)
            {
                if (TorneVikServices.IsFilePersistenceEnabled)
                    LocalStorage.GetObjectAsync<T>(FilePath(key), delegate(T data)
                                                                  {
                                                                      if (null != data)
                                                                      {
                                                                          LocalCache.Set(key, data);
                                                                      }
                                                                      callback(data);
                                                                  });
                else
                {
                    callback(default(T));
                }
            }
            else
            {
                callback(obj);
            }
        }

        /// <summary>
        /// Calls creator only when both layers miss, then stores the result through Set, which also
        /// schedules a disk save. If creator returns null, Set removes the key instead, so the next
        /// call runs creator again.
        /// </summary>
        public static T GetOrCreate<T>([NotNull] CacheKey key, [NotNull] Func<T> creator) where T : new()
        {
            if (null == key)
                throw new ArgumentNullException("key");
            if (null == creator)
                throw new ArgumentNullException("creator");

            var obj = Get<T>(key);
            if (null == obj)
            {
                obj = creator();
                Set(key, obj);
            }
            return obj;
        }

        /// <summary>
        /// Works like GetOrCreate, but the lookup goes through GetAsync. Creator and Set therefore
        /// run inside its callback, which comes after the background read when memory misses.
        /// </summary>
        public static void GetOrCreateAsync<T>([NotNull] CacheKey key, [NotNull] Func<T> creator, [NotNull] Action<T> callback) where T : new()
        {
            if (null == key)
                throw new ArgumentNullException("key");
            if (null == creator)
                throw new ArgumentNullException("creator");
            if (null == callback)
                throw new ArgumentNullException("callback");

            GetAsync<T>(key, delegate(T obj)
                             {
                                 if (null == obj)
                                 {
                                     obj = creator();
                                     Set(key, obj);
                                 }
                                 callback(obj);
                             }
                );
        }

        /// <summary>
        /// Variant whose creator returns an IAsyncResult. The created value is that result's
        /// AsyncState cast to T, so a non-T value there makes the cast throw.
        /// </summary>
        public static void GetOrCreateAsync<T>([NotNull] CacheKey key, [NotNull] Func<IAsyncResult> creator, [NotNull] Action<T> callback) where T : new()
        {
            if (null == key)
                throw new ArgumentNullException("key");
            if (null == creator)
                throw new ArgumentNullException("creator");
            if (null == callback)
                throw new ArgumentNullException("callback");

            GetAsync<T>(key, delegate(T obj)
                             {
                                 if (null == obj)
                                 {
                                     // BeginInvoke runs creator on a thread-pool thread. The value
                                     // comes from the AsyncState of the IAsyncResult that creator
                                     // returns, and Set and callback then run on that thread.
                                     creator.BeginInvoke(
                                         delegate(IAsyncResult asyncResult)
                                         {
                                             var created = creator.EndInvoke(asyncResult);
                                             obj = (T)(created.AsyncState);
                                             // A null AsyncState reaches Set as null and removes
                                             // the key, and the callback then gets null.
                                             Set(key, obj);
                                             callback(obj);
                                         }, null
                                     );
                                 }
                                 else
                                 {
                                     callback(obj);
                                 }
                             }
                );
        }

        /// <summary>
        /// Memory is updated synchronously, but the file write is only scheduled. A Get right after
        /// Set is served from memory even before the file exists.
        /// </summary>
        public static void Set([NotNull] CacheKey key, [CanBeNull] object obj)
        {
            if (null == key)
                throw new ArgumentNullException("key");

            if (null == obj)
                // Same as saying specified key should no longer be valid
                Remove(key);
            else
            {
                LocalCache.Set(key, obj);
                if (TorneVikServices.IsFilePersistenceEnabled)
                    LocalStorage.SaveObjectAsync(FilePath(key), obj, null);
            }
        }

        /// <summary>
        /// Clears both layers. The file delete runs synchronously on the calling thread.
        /// </summary>
        public static void Remove([NotNull] CacheKey key)
        {
            if (null == key)
                throw new ArgumentNullException("key");
            LocalCache.Remove(key);
            if (TorneVikServices.IsFilePersistenceEnabled)
                LocalStorage.DeleteObject(FilePath(key));
        }

        /// <summary>
        /// Empties memory and replaces the cache folder with an empty one. Paths already stored in
        /// _filePaths still point into the same folder name.
        /// </summary>
        public static void Flush()
        {
            LocalCache.Flush();

            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                // Wipe out the disk-based cache
                var path = Path.Combine(IOUtility.PersistentDataPath, CacheDirectory);
                IOUtility.DeleteDirectory(path);
                // The folder is recreated at once so it exists again for later saves, just as the
                // static constructor set it up at startup.
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Drops only the memory layer. Files are kept, so the next Get reloads entries from disk.
        /// </summary>
        public static void OnDidReceiveMemoryWarning()
        {
            LocalCache.Flush();
        }

        /// <summary>
        /// Returns true when either layer has the key. The file check reads nothing, so it can
        /// return true while Get returns default for a file that fails to deserialize.
        /// </summary>
        public static bool Exists([NotNull] CacheKey key)
        {
            if (null == key)
                throw new ArgumentNullException("key");
            if (LocalCache.Exists(key))
                return true;
            return TorneVikServices.IsFilePersistenceEnabled && IOUtility.FileExistsAtPath(FilePath(key));
        }

        /// <summary>
        /// Builds PersistentDataPath, separator, CacheDirectory, separator, key.Key,
        /// CacheVersionSuffix and ".dat". For example, key "a" with an empty suffix ends in
        /// "DiskBasedCacheDirectory/a.dat" on a '/' platform. Every caller checks the persistence
        /// flag before using the path, so the empty string returned when persistence is off goes
        /// unused.
        /// </summary>
        private static string FilePath(CacheKey key)
        {
            string path = null;
            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                if (!_filePaths.TryGetValue(key, out path))
                {
                    var fileName = String.Format("{0}{1}{2}{3}{4}{5}.dat", IOUtility.PersistentDataPath, Path.DirectorySeparatorChar, CacheDirectory, Path.DirectorySeparatorChar, key.Key, CacheVersionSuffix);
                    _filePaths[key] = fileName;
                    path = fileName;
                }
            }
            else
            {
                path = string.Empty;
            }
            return path;
        }
    }
}
