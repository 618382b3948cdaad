/*
 * Initializes scene services one after another in a fixed interface order and reports readiness
 * once the last one has finished. Initialize first maps each interface in the order list to a
 * service that implements it, then starts the chain. Each service's ready event detaches the
 * handlers and starts the next service, while a failure event is forwarded through Failed and ends
 * the chain. FinalizeInScene walks the same order backwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvovo.Services;
using UnityEngine;
using VContainer;

namespace Dalvovo.Orchestrator.Plugins
{
    public class ServicesLoaderPlugin : BaseOrchestratorPlugin, IServicesLoaderPlugin
    {
        private Dictionary<Type, ISceneService> servicesMap = new Dictionary<Type, ISceneService>();
        private IReadOnlyList<ISceneService> _sceneServices;
        private IReadOnlyList<Type> _initializationServicesOrder;
        /// <summary>
        /// Position of the service being initialized in the order list. A value of -1 means none
        /// has started, and the index is pre-incremented before each lookup.
        /// </summary>
        private int _serviceIndex = -1;

        [Inject]
        private void Resolve(IReadOnlyList<ISceneService> sceneServices,
            IReadOnlyList<Type> initializationServicesOrder)
        {
            _sceneServices = sceneServices;
            _initializationServicesOrder = initializationServicesOrder;
        }

        public override void Initialize()
        {
            base.Initialize();
            LoadServicesMap();
            ContinueInitialization();
        }

        private void LoadServicesMap()
        {
            foreach (var sceneService in _sceneServices)
            {
                var serviceType = sceneService.GetType();
                var interfaces = serviceType.GetInterfaces();

                foreach (var serviceInterface in interfaces)
                {
                    // The first service found that implements an interface wins, and later
                    // services with the same interface are not mapped. Interfaces absent from the
                    // order list are ignored.
                    if (_initializationServicesOrder.Contains(serviceInterface) &&
                        !servicesMap.ContainsKey(serviceInterface))
                    {
                        Debug.Log($"{LogTag} Map [{serviceInterface}] -> [{sceneService}]");
                        servicesMap.Add(serviceInterface, sceneService);
                    }
                }
            }
        }

        private void InitNextService()
        {
            // If the next interface has no mapped service, an error is logged and the chain stops
            // without raising either ready or failed.
            if (servicesMap.TryGetValue(_initializationServicesOrder[++_serviceIndex], out var sceneService) &&
                sceneService != null)
            {
                sceneService.OnServiceReady += OnServiceReady;
                sceneService.OnServiceFailed += OnServiceFailed;
                sceneService.InitializeInScene();
            }
            else
            {
                if (sceneService == null) Debug.LogError($"Service {_serviceIndex} is null");
                else Debug.LogError($"Service [{_initializationServicesOrder[_serviceIndex]}] not found");
            }
        }

        private void OnServiceReady(IService service)
        {
            Debug.Log(
                $"{LogTag} Service:[{service.GetType()}] initialization completed in Scene ({_serviceIndex + 1}/{servicesMap.Count})");
            service.OnServiceReady -= OnServiceReady;
            service.OnServiceFailed -= OnServiceFailed;
            ContinueInitialization();
        }

        private void ContinueInitialization()
        {
            if (Finished())
            {
                Initialized();
            }
            else
            {
                InitNextService();
            }
        }

        private void OnServiceFailed(IService service, int groupcode, int errorcode, string reason)
        {
            service.OnServiceReady -= OnServiceReady;
            service.OnServiceFailed -= OnServiceFailed;
            Failed(groupcode, errorcode, reason);
        }

        private bool Finished()
        {
            // Example: with five types, after the fifth service reports ready the index is 4, and
            // 4 + 1 >= 5 ends the chain. An empty order list finishes at once on Initialize.
            return (_serviceIndex + 1) >= _initializationServicesOrder.Count;
        }

        public override void Dispose()
        {
            servicesMap.Clear();
            // The map is set to null here, so FinalizeInScene must run before Dispose.
            servicesMap = null;
            _sceneServices = null;
            Disposed();
        }

        public void FinalizeInScene()
        {
            // Runs in reverse order, so services started later are finalized first.
            for (int i = _initializationServicesOrder.Count - 1; i >= 0; i--)
            {
                if (servicesMap.TryGetValue(_initializationServicesOrder[i], out var service))
                {
                    Debug.Log($"{LogTag} Go to FinalizeInScene: {service.ServiceName}( {i} )");
                    service.FinalizeInScene();
                }
            }
        }
    }
}
