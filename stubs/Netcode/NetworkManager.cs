// Stand-in for Netcode for GameObjects: only the members this project calls. The transport is
// in-process: a NetworkManager's StartClient() connects to the server running in this process.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Unity.Netcode
{
    public class NetworkManager : MonoBehaviour
    {
        public const ulong ServerClientId = 0;

        private static NetworkManager s_Server;
        private readonly List<ulong> _connectedClientsIds = new List<ulong>();
        private ulong _nextClientId = ServerClientId + 1;

        public event Action OnServerStarted;
        public event Action<ulong> OnClientConnectedCallback;
        public event Action<ulong> OnClientDisconnectCallback;

        public bool IsServer { get; private set; }
        public bool IsClient { get; private set; }
        public ulong LocalClientId { get; private set; }
        public IReadOnlyList<ulong> ConnectedClientsIds => _connectedClientsIds;
        public NetworkSceneManager SceneManager { get; private set; }

        public bool StartServer()
        {
            if (s_Server != null)
            {
                Debug.LogError("A server is already running");
                return false;
            }

            s_Server = this;
            IsServer = true;
            SceneManager = new NetworkSceneManager(this);
            OnServerStarted?.Invoke();
            return true;
        }

        /// <summary>
        /// A server whose own client connects first, as ServerClientId.
        /// </summary>
        public bool StartHost()
        {
            if (!StartServer())
            {
                return false;
            }

            IsClient = true;
            LocalClientId = ServerClientId;
            Connect(this, ServerClientId);
            return true;
        }

        public bool StartClient()
        {
            if (s_Server == null)
            {
                Debug.LogError("No server to connect to");
                return false;
            }

            IsClient = true;
            LocalClientId = s_Server._nextClientId++;
            SceneManager = new NetworkSceneManager(this);
            // The client joins at once here; in Netcode, StartClient only begins connecting, and
            // the connected callbacks come in a later frame after the handshake.
            Connect(s_Server, LocalClientId);
            OnClientConnectedCallback?.Invoke(LocalClientId);
            return true;
        }

        private static void Connect(NetworkManager server, ulong clientId)
        {
            server._connectedClientsIds.Add(clientId);
            server.OnClientConnectedCallback?.Invoke(clientId);
        }

        /// <summary>
        /// A client leaves its server; a server stops listening.
        /// </summary>
        public void Shutdown()
        {
            if (IsServer)
            {
                s_Server = null;
            }
            else if (IsClient && s_Server != null && s_Server._connectedClientsIds.Remove(LocalClientId))
            {
                s_Server.OnClientDisconnectCallback?.Invoke(LocalClientId);
            }

            IsServer = IsClient = false;
            _connectedClientsIds.Clear();
        }

        private void Update() => SceneManager?.Update();

        private void OnDestroy() => Shutdown();
    }

    public class NetworkSceneManager
    {
        public delegate void OnLoadCompleteDelegateHandler(ulong clientId, string sceneName, LoadSceneMode loadSceneMode);

        private readonly NetworkManager _networkManager;
        private readonly Queue<(string sceneName, LoadSceneMode loadSceneMode)> _loading = new Queue<(string, LoadSceneMode)>();

        internal NetworkSceneManager(NetworkManager networkManager)
        {
            _networkManager = networkManager;
        }

        public event OnLoadCompleteDelegateHandler OnLoadComplete;

        /// <summary>
        /// Starts loading the scene. As in Netcode, the load ends in a later frame: on the
        /// NetworkManager's next Update.
        /// </summary>
        public void LoadScene(string sceneName, LoadSceneMode loadSceneMode) => _loading.Enqueue((sceneName, loadSceneMode));

        /// <summary>
        /// Ends the loads started before this frame, each reported loaded for each connected client.
        /// </summary>
        internal void Update()
        {
            for (var started = _loading.Count; started > 0; started--)
            {
                var (sceneName, loadSceneMode) = _loading.Dequeue();
                UnityEngine.SceneManagement.SceneManager.LoadScene(sceneName, loadSceneMode);
                foreach (var clientId in _networkManager.ConnectedClientsIds.ToList())
                {
                    OnLoadComplete?.Invoke(clientId, sceneName, loadSceneMode);
                }
            }
        }

        /// <summary>
        /// Unloads at once and raises no scene event, unlike Netcode, whose UnloadScene unloads
        /// asynchronously on the server and its clients.
        /// </summary>
        public void UnloadScene(Scene scene) => UnityEngine.SceneManagement.SceneManager.UnloadScene(scene);
    }

    public class NetworkObject : MonoBehaviour
    {
        public ulong OwnerClientId { get; private set; }
        public bool IsSpawned { get; private set; }

        /// <summary>
        /// Only records the owner here; in Netcode this call must run on a listening server, which
        /// replicates the object to clients, and it throws otherwise.
        /// </summary>
        public void SpawnWithOwnership(ulong clientId)
        {
            OwnerClientId = clientId;
            IsSpawned = true;
        }
    }

    public abstract class NetworkBehaviour : MonoBehaviour
    {
    }
}
