// Stands in for the Unity engine: UnityEngine.Resources. This player is built without a Resources folder, so nothing is found.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return null;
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
