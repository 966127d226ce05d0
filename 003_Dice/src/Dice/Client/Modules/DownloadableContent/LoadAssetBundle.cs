using System;
using System.Collections;
using UnityEngine;

namespace Dice.Client.Modules.DownloadableContent
{
    /// <summary>
    /// Fetches AssetBundles through Unity's cache, keyed by url and version, so a new version
    /// number forces a fresh download.
    /// </summary>
    public class LoadAssetBundle : MonoBehaviour
    {
        public void GetAssetBundle(string url, int version, Action<AssetBundle> callback)
        {
            StartCoroutine(DownloadAndCache(url, version, callback));
        }

        private IEnumerator DownloadAndCache(string url, int version, Action<AssetBundle> callback)
        {
            // Wait for the Caching system to be ready
            while (!Caching.ready)
                yield return null;

            // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
            using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
            {
                yield return www;
                if (www.error != null)
                    throw new Exception("WWW download had an error:" + www.error);
                AssetBundle bundle = www.assetBundle;

                // The bundle is unloaded right after the callback returns. Unload(false) keeps
                // assets already loaded, so the callback must load what it needs before returning.
                callback(bundle);

                // Unload the AssetBundles compressed contents to conserve memory
                bundle.Unload(false);
            } // memory is freed from the web stream (www.Dispose() gets called implicitly)
        }
    }
}
