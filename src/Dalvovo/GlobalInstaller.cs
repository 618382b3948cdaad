/*
 * Fills the global container from three components assigned in the Inspector and four plain
 * classes, all as singletons. Once the container is built, it resolves every IGlobalService and
 * calls GlobalInitialization on each in turn, logging the name first. Resolving the list creates
 * each service with its injected dependencies, so those are set before its initialization runs.
 */
using System.Collections.Generic;
using Dalvovo.Services;
using Dalvovo.Services.Network;
using Unity.Netcode;
using UnityEngine;
using VContainer;

namespace Dalvovo
{
    /// <summary>
    /// Registers the services that outlive the scenes, and starts every global service once the
    /// container is built.
    /// </summary>
    public class GlobalInstaller : SimInstaller
    {
        [SerializeField]
        private SessionManager sessionManager;

        [SerializeField]
        private VehicleDatabaseService vehicleDatabaseService;

        [SerializeField]
        private NetworkManager networkManager;

        public override void Install(IContainerBuilder builder)
        {
            // Registered by its interfaces, so NetworkService can ask for ISessionManager.
            builder.RegisterComponent(sessionManager).AsImplementedInterfaces();
            builder.Register<ConfigurationManager>(Lifetime.Singleton);
            builder.Register<SimulationManager>(Lifetime.Singleton);
            builder.Register<NetworkService>(Lifetime.Singleton).AsImplementedInterfaces();
            builder.Register<AssetsService>(Lifetime.Singleton).AsImplementedInterfaces();
            builder.RegisterComponent(vehicleDatabaseService).AsImplementedInterfaces();
            // Registered as the concrete NetworkManager type, which is what NetworkService's
            // Resolve asks for.
            builder.RegisterComponent(networkManager);
            builder.RegisterBuildCallback(container =>
            {
                foreach (var service in container.Resolve<IReadOnlyList<IGlobalService>>())
                {
                    Debug.Log($"{GetType()} GlobalInitialization: {service.ServiceName}");
                    service.GlobalInitialization();
                }
            });
        }
    }
}
