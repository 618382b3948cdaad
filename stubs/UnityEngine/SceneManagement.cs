// Stand-in for Unity's UnityEngine.SceneManagement and UnityEngine.Events: the build-settings scene
// list (filled by the host, as the player's build would hold it) and loading scenes by name.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name;
        public string path;

        public bool isLoaded => SceneManager.loaded.Contains(this);
    }

    public static class SceneManager
    {
        public static readonly List<string> buildSettingsScenes = new List<string>();
        internal static readonly List<Scene> loaded = new List<Scene>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static int sceneCountInBuildSettings => buildSettingsScenes.Count;

        public static Scene GetSceneByName(string name) => loaded.FirstOrDefault(scene => scene.name == name);

        /// <summary>
        /// Single closes every loaded scene first; Additive adds the scene to them.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            var path = buildSettingsScenes.FirstOrDefault(p => Path.GetFileNameWithoutExtension(p) == sceneName);
            if (path == null)
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
                return;
            }

            if (mode == LoadSceneMode.Single)
            {
                loaded.Clear();
            }

            var scene = new Scene { name = sceneName, path = path };
            loaded.Add(scene);
            sceneLoaded?.Invoke(scene, mode);
        }

        public static bool UnloadScene(Scene scene) => loaded.Remove(scene);
    }

    public static class SceneUtility
    {
        public static string GetScenePathByBuildIndex(int buildIndex) => SceneManager.buildSettingsScenes[buildIndex];
    }
}
