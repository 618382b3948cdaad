/*
 * A global service that starts Netcode in the mode the session info names, relays the server-start
 * and connection callbacks as its own events and numbers connected clients. Resolve must have
 * supplied the session manager and NetworkManager before GlobalInitialization, which parses the
 * mode, subscribes, starts Netcode, wraps its scene manager and then reports ready. Spawn hands a
 * prefab's NetworkObject to a client.
 */
using System;
using System.Collections.Generic;
using Unity.Netcode;
using UnityEngine;
using VContainer;

namespace Dalvovo.Services.Network
{
    /// <summary>
    /// Starts Netcode as the session's NetworkConnectionType says and forwards its callbacks.
    /// Connections are numbered in the order clients connect, the host's own client first.
    /// </summary>
    public class NetworkService : INetworkService
    {
        public string ServiceName => GetType().ToString();
        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;
        public event Action OnServerStarted;
        public event Action<ulong> OnClientConnected;
        public event Action<ulong> OnClientDisconnected;

        public NETWORK_MODE NetworkMode { get; private set; }
        public SimNetworkSceneManager NetworkSceneManager { get; private set; }

        /// <summary>
        /// Client id to connection number, in the order the connect callbacks arrive; entries are
        /// never removed.
        /// </summary>
        private readonly Dictionary<ulong, int> _connections = new Dictionary<ulong, int>();
        private ISessionManager _sessionManager;
        private NetworkManager _networkManager;

        [Inject]
        private void Resolve(ISessionManager sessionManager, NetworkManager networkManager)
        {
            _sessionManager = sessionManager;
            _networkManager = networkManager;
        }

        public void GlobalInitialization()
        {
            // Enum.Parse throws if the session's connection type is not a NETWORK_MODE name; a
            // parsed value outside the three cases below starts nothing, yet the service still
            // reports ready.
            NetworkMode = Enum.Parse<NETWORK_MODE>(_sessionManager.SessionInfo.NetworkConnectionType);
            // Subscribing before starting lets callbacks raised during the start, such as the
            // host's own client connecting, reach the handlers.
            _networkManager.OnServerStarted += () => OnServerStarted?.Invoke();
            _networkManager.OnClientConnectedCallback += HandleClientConnected;
            _networkManager.OnClientDisconnectCallback += clientId => OnClientDisconnected?.Invoke(clientId);
            switch (NetworkMode)
            {
                case NETWORK_MODE.HOST:
                    _networkManager.StartHost();
                    break;
                case NETWORK_MODE.SERVER:
                    _networkManager.StartServer();
                    break;
                case NETWORK_MODE.CLIENT:
                    _networkManager.StartClient();
                    break;
            }

            // The wrapper exists only when Netcode has a scene manager after starting; otherwise
            // NetworkSceneManager stays null.
            if (_networkManager.SceneManager != null)
            {
                NetworkSceneManager = new SimNetworkSceneManager(_networkManager.SceneManager);
            }

            Debug.Log($"{ServiceName} Started as {NetworkMode}");
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        private void HandleClientConnected(ulong clientId)
        {
            // The number is the count before insertion: the host's client gets 0, the next clients
            // 1 and 2. A client id seen again is overwritten with the current count, so it gets 3
            // when three entries exist.
            _connections[clientId] = _connections.Count;
            Debug.Log($"{ServiceName} Client {clientId} connected as connection {_connections[clientId]}");
            OnClientConnected?.Invoke(clientId);
        }

        /// <summary>
        /// Throws KeyNotFoundException for a client id that never connected.
        /// </summary>
        public int GetConnection(ulong clientId) => _connections[clientId];

        public void Spawn(ulong networkClientId, GameObject prefab, Action<GameObject> onSpawn)
        {
            // Spawns the object passed in, not a copy, and needs a NetworkObject on it; onSpawn
            // then gets that same object and must not be null.
            prefab.GetComponent<NetworkObject>().SpawnWithOwnership(networkClientId);
            Debug.Log($"{ServiceName} Spawned {prefab.name} for client {networkClientId}");
            onSpawn(prefab);
        }
    }
}
