/*
 * Works out the base storage paths once, when the type loads, and maps URLs to stable per-URL
 * directories under them. Each URL is hashed with a keyed HMAC-MD5 into a lowercase hex name, so
 * any URL text becomes a directory name of fixed length. Extension helpers wrap existence checks
 * and recursive deletion.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace TorneVik.Client.Services
{
    public static class IOUtility
    {
        /// <summary>
        /// Because the key is fixed, the same URL always maps to the same directory name from one
        /// run to the next.
        /// </summary>
        private static readonly HMACMD5 HashEncoder = new HMACMD5(Encoding.UTF8.GetBytes("HASH_KEY_PLACEHOLDER"));

        public static readonly string TemporaryCachePath;
        public static readonly string PersistentDataPath;

        static IOUtility()
        {
            TemporaryCachePath = Application.temporaryCachePath;

            // On an Android device (not in the editor), and unless ForceUnityPersistentDataPath is
            // set, the path comes from the current activity's getFilesDir canonical path rather
            // than from Unity's persistentDataPath.
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor && !TorneVikServices.ForceUnityPersistentDataPath)
            {
                using (var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                {
                    using (var activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
                    {
                        PersistentDataPath = activity.Call<AndroidJavaObject>("getFilesDir").Call<string>("getCanonicalPath");
                    }
                }
            }
            else
            {
                PersistentDataPath = Application.persistentDataPath;
            }
        }

        public static string FileUrlForPath(this string path)
        {
            return "file:///" + path;
        }

        public static string DirectoryPathForUrl(this string url, bool useTemporaryStorage = false, string subdirectory = null)
        {
            // For example, base "/data/files", subdirectory "img" and a URL give
            // "/data/files/img/" followed by 32 hex characters. A null or empty subdirectory or
            // URL leaves out that segment, so an empty URL returns the parent directory.
            var basePath = (useTemporaryStorage ? TemporaryCachePath : PersistentDataPath);

            var directoryPathBuilder = new StringBuilder();
            directoryPathBuilder.Append(basePath);
            if (!string.IsNullOrEmpty(subdirectory))
            {
                directoryPathBuilder.Append(Path.DirectorySeparatorChar);
                directoryPathBuilder.Append(subdirectory);
            }
            if (!string.IsNullOrEmpty(url))
            {
                directoryPathBuilder.Append(Path.DirectorySeparatorChar);
                directoryPathBuilder.Append(GetDirectoryNameForUrl(url));
            }
            return directoryPathBuilder.ToString();
        }

        public static string GetDirectoryNameForUrl(string path)
        {
            // MD5 gives 16 bytes, and BitConverter renders them as "AB-CD-...". Removing the
            // dashes and lowering the case leaves 32 hex characters.
            return BitConverter.ToString(HashEncoder.ComputeHash(Encoding.UTF8.GetBytes(path)))
                .Replace("-", string.Empty).ToLower();
        }

        public static bool DirectoryExistsAtPath(this string path)
        {
            return Directory.Exists(path);
        }

        public static bool FileExistsAtPath(this string path)
        {
            return File.Exists(path);
        }

        public static void DeleteDirectory(string path)
        {
            // A missing directory is a no-op. The true argument deletes all of its contents
            // recursively.
            if (DirectoryExistsAtPath(path))
            {
                Directory.Delete(path, true);
            }
        }
    }
}
