/*
 * Scene service that instantiates prefabs through the DI container, so injected dependencies of
 * their components are filled, and hands each result to a caller's callback. Create picks the
 * path. Prefabs with a NetworkObject on the root are instantiated and then handed, with the
 * callback, to the network service for spawning. Other prefabs get the callback at once.
 * Initialization only marks the service ready.
 */
using System;
using Dalvovo.Configuration;
using Dalvovo.Orchestrator.Plugins;
using Dalvovo.Services.Network;
using Dalvovo.Services.Vehicle;
using Unity.Netcode;
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Dalvovo.Services
{
    public class InstantiateService : IInstantiateService
    {
        public string ServiceName => GetType().ToString();
        public bool IsServiceReady { get; private set; }
        
        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;
        
        private IObjectResolver _container;
        
        private ConfigurationManager _configurationManager;
        private INetworkService _networkService;
        private IAssetsService _assetsService;
        
       
        /// <summary>
        /// The callback of the Create running now; a network spawn is handed its own copy, so a
        /// later Create does not replace it.
        /// </summary>
        private Action<GameObject> _onSpawn;
        
        
        [Inject]
        private void Resolve(IObjectResolver container, ConfigurationManager configurationManager, INetworkService networkService, IAssetsService assetService)
        {
            _container = container;
            _configurationManager = configurationManager;
            _networkService = networkService;
            _assetsService = assetService;
        }

        public void InitializeInScene()
        {
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public void FinalizeInScene()
        {
        }

        public void Create(GameObject prefab, Action<GameObject> onSpawn, ulong networkClientId = 0)
        {
            // Stored before branching because both spawn helpers read the callback from this field
            // rather than from a parameter.
            _onSpawn = onSpawn;
            // GetComponent checks only the prefab's root object, so a NetworkObject on a child
            // does not select the network path.
            if (prefab.GetComponent<NetworkObject>() != null)
            {
                NetSpawn(networkClientId, prefab);
            }
            else
            {
                SpawnPrefab(prefab);
            }
        }
        
        private void NetSpawn(ulong networkClientId, GameObject prefab)
        {
            GameObject go = _container.Instantiate(prefab);
            // networkClientId is 0 when Create is called without it.
            _networkService.Spawn(networkClientId, go, _onSpawn);
        }

        private void SpawnPrefab(GameObject prefab)
        {
            GameObject go = _container.Instantiate(prefab);
            _onSpawn?.Invoke(go);
        }
    }
}
