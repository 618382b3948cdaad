using Unity.Netcode;
using UnityEngine.SceneManagement;

namespace Dalvovo.Services.Network
{
    /// <summary>
    /// Loads and unloads scenes for every connected client through Netcode's scene manager.
    /// </summary>
    public class SimNetworkSceneManager
    {
        private readonly NetworkSceneManager _networkSceneManager;

        public SimNetworkSceneManager(NetworkSceneManager networkSceneManager)
        {
            _networkSceneManager = networkSceneManager;
        }

        /// <summary>
        /// On the server it is raised once per client that finished loading.
        /// </summary>
        public event NetworkSceneManager.OnLoadCompleteDelegateHandler OnLoadComplete
        {
            add => _networkSceneManager.OnLoadComplete += value;
            remove => _networkSceneManager.OnLoadComplete -= value;
        }

        public void LoadScene(string sceneName, LoadSceneMode loadSceneMode)
        {
            _networkSceneManager.LoadScene(sceneName, loadSceneMode);
        }

        public void UnloadScene(Scene scene)
        {
            _networkSceneManager.UnloadScene(scene);
        }
    }
}
