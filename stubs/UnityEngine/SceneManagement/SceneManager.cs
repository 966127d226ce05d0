// Stands in for the Unity engine: UnityEngine.SceneManagement.SceneManager. The player's scenes are
// SceneManager.Scenes, each a name and what builds its objects; loading a scene builds them, at once, or at the start
// of the next frame for an asynchronous load. A scene that the player doesn't hold adds nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Action build;
            if (Scenes.TryGetValue(sceneName, out build))
            {
                build();
            }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            Engine.NextFrame(() =>
            {
                LoadScene(sceneName, mode);
                operation.isDone = true;
            });
            return operation;
        }
    }

    public enum LoadSceneMode
    {
        Single,
        Additive
    }
}
