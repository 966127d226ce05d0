/*
 * Stores serialized objects and raw byte arrays in files, one file per path, through a file stream
 * helper with Read and Write entry points. Writes and async reads run as jobs on a BackgroundWork
 * component that Initialize adds to a Unity host object, so Initialize must run before any async
 * call or IsWriting. Each job has a work step and a completion step; values found in the work step
 * reach the completion step through captured locals. File I/O failures are logged, not thrown, and
 * reads then give null or default. With persistence off, most calls do nothing except invoke their
 * callback.
 */
using System;
using System.IO;
using JetBrains.Annotations;
using TorneVik.Common;

namespace TorneVik.Client.Services
{
    public static class LocalStorage
    {
        private static readonly ILogger Logger = LogManager.Instance.GetLogger();
        /// <summary>
        /// Fetched once from CommonServiceFactory when the type is first used. Files are written
        /// and read with this same serializer, so its format decides what GetObject can read back.
        /// </summary>
        private static readonly ISerializer Serializer = CommonServiceFactory.GetService<ISerializer>();

        /// <summary>
        /// Null until Initialize runs. Every scheduling call and IsWriting use it.
        /// </summary>
        private static BackgroundWork _backgroundWork;

        /// <summary>
        /// Adds a BackgroundWork component to the host's GameObject. Calling it again adds another
        /// component, and only the newest one is kept here.
        /// </summary>
        internal static void Initialize(UnityEngine.MonoBehaviour host)
        {
            _backgroundWork = host.gameObject.AddComponent<BackgroundWork>();
        }

        /// <summary>
        /// Reports HasWorkRemaining of the one component that every job here is scheduled on,
        /// including reads and deletes.
        /// </summary>
        public static bool IsWriting
        {
            get { return _backgroundWork.HasWorkRemaining; }
        }

        /// <summary>
        /// Serializes on the calling thread, so the bytes reflect obj as it is at call time and
        /// serializer exceptions reach the caller. Only the file write is deferred. The callback
        /// runs in the completion step after the write job, because write errors are caught inside
        /// the job. With persistence off it runs at once.
        /// </summary>
        public static void SaveObjectAsync([NotNull] string filePath, [CanBeNull] object obj, [CanBeNull] Action callback = null)
        {
            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                var data = Serializer.Serialize(obj);
                _backgroundWork.ScheduleBackgroundWork(
                    () =>
                    {
                        try
                        {
                            // The using block closes the stream even when Write throws, before the
                            // catch logs the error.
                            using (var stream = ObfuscatedFileStream.Write(filePath))
                            {
                                stream.Write(data, 0, data.Length);
                            }
                        }
                        catch (Exception e)
                        {
                            // The message embeds the ToString of obj and of the serializer, which
                            // ProtobufSerializer overrides to show its TypeModel.
                            Logger.Error(String.Format("Error writing {0} to LocalStorage with Serializer {1} at {2}: ", obj,
                                                       Serializer, filePath) + e);
                        }
                    }, () =>
                           {
                               if (null != callback)
                                   callback();
                           }
                    );
            }
            else if (null != callback)
                callback();
        }

        /// <summary>
        /// A null byte array schedules a delete of the file instead of a write, matching how null
        /// means removal in the caches. The callback runs in the completion step in both cases.
        /// </summary>
        public static void SaveDataAsync([NotNull] string filePath, [CanBeNull] byte[] bytes, [CanBeNull] Action callback)
        {
            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                // Checked only when persistence is on. With it off, even an empty path just
                // triggers the callback.
                if (String.IsNullOrEmpty(filePath))
                    throw new ArgumentNullException("filePath");

                if (null == bytes)
                    _backgroundWork.ScheduleBackgroundWork(() => DeleteObject(filePath),
                                                           () =>
                                                           {
                                                               if (null != callback)
                                                                   callback();
                                                           }
                        );
                else
                {
                    // The copy is taken here, before the work is scheduled, so changes the caller
                    // makes to bytes afterwards are not written.
                    var data = new byte[bytes.Length];
                    Buffer.BlockCopy(bytes, 0, data, 0, bytes.Length);
                    _backgroundWork.ScheduleBackgroundWork(
                        () =>
                        {
                            try
                            {
                                using (var stream = ObfuscatedFileStream.Write(filePath))
                                {
                                    stream.Write(data, 0, data.Length);
                                }
                            }
                            catch (Exception e)
                            {
                                Logger.Error(String.Format("Error writing bytes to LocalStorage at {0}: ", filePath) + e);
                            }
                        }, () =>
                               {
                                   if (null != callback)
                                       callback();
                               }
                        );
                }
            }
            else if (null != callback)
                callback();
        }

        /// <summary>
        /// Runs GetObject in the work step and passes its result to the callback in the completion
        /// step through the captured obj. The job is queued even when persistence is off; GetObject
        /// then returns default(T).
        /// </summary>
        public static void GetObjectAsync<T>([NotNull] string filePath, [CanBeNull] Action<T> callback) where T : new()
        {
            T obj = default(T);
            _backgroundWork.ScheduleBackgroundWork(
                () =>
                {
                    obj = GetObject<T>(filePath);
                }, () =>
                       {
                           if (null != callback)
                               callback(obj);
                       }
                );
        }

        /// <summary>
        /// Reads the whole file into one array sized from the stream's Length. The callback gets
        /// null when the file is missing, the read fails, or persistence is off.
        /// </summary>
        public static void GetDataAsync([NotNull] string filePath, [NotNull] Action<byte[]> callback)
        {
            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                if (String.IsNullOrEmpty(filePath))
                    throw new ArgumentNullException("filePath");

                byte[] data = null;

                _backgroundWork.ScheduleBackgroundWork(() =>
                                                       {
                                                           try
                                                           {
                                                               if (File.Exists(filePath))
                                                               {
                                                                   using (var stream = ObfuscatedFileStream.Read(filePath))
                                                                   {
                                                                       data = new byte[stream.Length];
                                                                       stream.Read(data, 0, data.Length);
                                                                   }
                                                               }
                                                           }
                                                           catch (Exception e)
                                                           {
                                                               Logger.ErrorException("Failed to get object for filePath " + filePath, e);
                                                           }
                                                       }, () => callback(data)
                    );
            }
            else
                callback(null);
        }

        /// <summary>
        /// Synchronous read, used by DiskBasedCache.Get on the calling thread. A missing file, a
        /// deserialization error and persistence being off all return default(T), so a caller
        /// cannot tell them apart. Only a null or empty path throws.
        /// </summary>
        public static T GetObject<T>([NotNull] string filePath) where T : new()
        {
            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                if (String.IsNullOrEmpty(filePath))
                    throw new ArgumentNullException("filePath");

                try
                {
                    if (File.Exists(filePath))
                    {
                        using (var stream = ObfuscatedFileStream.Read(filePath))
                        {
                            return Serializer.Deserialize<T>(stream);
                        }
                    }
                    return default(T);
                }
                catch (Exception e)
                {
                    Logger.ErrorException("Failed to get object for filePath " + filePath, e);
                    return default(T);
                }
            }
            return default(T);
        }

        /// <summary>
        /// Deletes synchronously. A missing file is not an error and I/O failures are logged, so
        /// only a null or empty path throws.
        /// </summary>
        public static void DeleteObject([NotNull] string filePath)
        {
            if (TorneVikServices.IsFilePersistenceEnabled)
            {
                if (String.IsNullOrEmpty(filePath))
                    throw new ArgumentNullException("filePath");

                try
                {
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }
                catch (Exception e)
                {
                    Logger.ErrorException("Failed to delete object at filePath " + filePath, e);
                }
            }
        }
    }
}
