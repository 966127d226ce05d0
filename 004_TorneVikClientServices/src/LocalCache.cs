/*
 * A process-wide in-memory store of objects keyed by CacheKey. Every dictionary access takes one
 * shared lock, so calls from several threads don't interleave inside the dictionary. An entry may
 * carry an expiry time fixed when it is stored. Expiry is checked only when Get reads the entry,
 * which then removes it. Storing null removes the key, so null is never kept as a value.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace TorneVik.Client.Services
{
    public static class LocalCache
    {
        /// <summary>
        /// Guards Cache. Each CacheResult is read after the lock is released, which works because
        /// its properties are set only in its constructor.
        /// </summary>
        private static readonly object Lock = new object();
        private static readonly Dictionary<CacheKey, CacheResult> Cache = new Dictionary<CacheKey, CacheResult>();

        /// <summary>
        /// Copies the entry out under the lock and tests expiry after releasing it. For example, an
        /// entry stored with a 5-minute validFor and read 6 minutes later is removed and reported
        /// as null.
        /// </summary>
        public static object Get([NotNull] CacheKey key)
        {
            if (null == key)
                throw new ArgumentNullException("key");

            CacheResult result = null;
            lock (Lock)
            {
                if (Cache.ContainsKey(key))
                    result = Cache[key];
            }
            if (null == result)
                return null;

            if (result.ValidUntil.HasValue)
            {
                // The comparison is strict, so an entry read at exactly ValidUntil is still
                // returned.
                if (DateTime.UtcNow > result.ValidUntil.Value)
                {
                    // Too old, so flush it
                    Remove(key);
                    return null;
                }
            }

            return result.Object;
        }

        /// <summary>
        /// A miss gives default(T). A stored object of another type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static T Get<T>([NotNull] CacheKey key)
        {
            if (null == key)
                throw new ArgumentNullException("key");

            var result = Get(key);
            return null == result ? default(T) : (T) result;
        }

        /// <summary>
        /// validFor applies only when creator runs. A found entry keeps the expiry it was stored
        /// with.
        /// </summary>
        public static T GetOrCreate<T>([NotNull] CacheKey key, [NotNull] Func<T> creator, [CanBeNull] TimeSpan? validFor = null)
        {
            if (null == key)
                throw new ArgumentNullException("key");
            if (null == creator)
                throw new ArgumentNullException("creator");

            var cached = Get(key);
            // The untyped lookup is checked for null, so creator is called for value types too and
            // the result is stored.
            T obj;
            if (null == cached)
            {
                obj = creator();
                Set(key, obj, validFor);
            }
            else
                obj = (T) cached;
            return obj;
        }

        /// <summary>
        /// Each store replaces the whole entry and starts its expiry again from now. A null
        /// validFor means the entry never expires.
        /// </summary>
        public static void Set([NotNull] CacheKey key, [CanBeNull] object obj, [CanBeNull] TimeSpan? validFor = null)
        {
            if (null == key)
                throw new ArgumentNullException("key");

            if (null == obj)
                // Same as saying specified key should no longer be valid
                Remove(key);
            else
            {
                var result = new CacheResult(obj, validFor);
                lock (Lock)
                {
                    Cache[key] = result;
                }
            }
        }

        public static void Remove([NotNull] CacheKey key)
        {
            if (null == key)
                throw new ArgumentNullException("key");
            lock (Lock)
            {
                Cache.Remove(key);
            }
        }

        public static void OnDidReceiveMemoryWarning()
        {
            Flush();
        }

        public static void Flush()
        {
            lock (Lock)
            {
                Cache.Clear();
            }
        }

        /// <summary>
        /// Ignores ValidUntil, so an expired entry that Get has not yet read still reports true.
        /// </summary>
        public static bool Exists([NotNull] CacheKey key)
        {
            if (null == key)
                throw new ArgumentNullException("key");
            lock (Lock)
            {
                return Cache.ContainsKey(key);
            }
        }

        #region Internal types

        /// <summary>
        /// An immutable pair: the stored object and an optional UTC expiry, computed from validFor
        /// when the entry is built.
        /// </summary>
        private class CacheResult
        {
            public CacheResult(object obj, TimeSpan? validFor)
            {
                Object = obj;
                if (validFor.HasValue)
                    ValidUntil = DateTime.UtcNow.Add(validFor.Value);
            }

            public object Object { get; private set; }

            public DateTime? ValidUntil { get; private set; }
        }

        #endregion
    }
}
