// Stands in for the Unity engine: UnityEngine.Resources. The player's Resources folder is Resources.Assets, which the
// player fills with the assets that the game loads by path; a path that it doesn't hold gives null.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            return Assets.TryGetValue(path, out asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }

    public class AssetBundle : Object
    {
        public void Unload(bool unloadAllLoadedObjects)
        {
        }
    }

    public partial class WWW
    {
        // A download gives an empty bundle: nothing in it can be loaded.
        public AssetBundle assetBundle
        {
            get { return new AssetBundle(); }
        }
    }
}
