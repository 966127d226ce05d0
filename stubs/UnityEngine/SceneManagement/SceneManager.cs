// Stands in for the Unity engine: UnityEngine.SceneManagement.SceneManager. This player has no scene files, so a load finishes at once and adds nothing.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            return new AsyncOperation { isDone = true };
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
