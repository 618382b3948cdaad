/*
 * Registers the simulation scene's services with VContainer according to the session mode. Plugins
 * go in first. Then comes a singleton SceneOrchestrator entry point, which receives its plugin
 * order from the scene list in Standalone mode and from the network list in Instructor mode;
 * ServicesLoaderPlugin receives its service order the same way. The remaining services are
 * singletons exposed through their interfaces, except VehicleFactory, which is registered by its
 * concrete type.
 */
using Dalvovo;
using Dalvovo.Orchestrator;
using Dalvovo.Orchestrator.Plugins;
using Dalvovo.Services;
using Dalvovo.Services.Vehicle;
using UnityEngine;
using VContainer;
using VContainer.Unity;

public class SimulationSceneInstaller : SimInstaller
{
    [SerializeField] private SceneVehicleDatabaseService vehicleDatabaseService;

    public override void Install(IContainerBuilder builder)
    {
        InstallPlugins(builder);
        
        // In any other mode, no SceneOrchestrator is registered.
        if (SessionManager.Mode == Mode.Standalone)
        {
            // WithParameter binds by constructor parameter name, so renaming that parameter
            // silently drops this value.
            builder.RegisterEntryPoint<SceneOrchestrator>(Lifetime.Singleton).WithParameter("initializationPluginOrder", PluginInitializationList.SceneInitializationOrder);
        }
        else if (SessionManager.Mode == Mode.Instructor)
        {
            builder.RegisterEntryPoint<SceneOrchestrator>(Lifetime.Singleton).WithParameter("initializationPluginOrder", PluginInitializationList.NetworkInitializationOrder);
        }
        
        // Resolving this instantiates a new copy of the serialized prefab instead of using the
        // referenced object itself.
        builder.RegisterComponentInNewPrefab(vehicleDatabaseService,Lifetime.Singleton).AsImplementedInterfaces();
        builder.Register<InstantiateService>(Lifetime.Singleton).AsImplementedInterfaces();
        builder.Register<ConnectionService>(Lifetime.Singleton).AsImplementedInterfaces();
        builder.Register<SpawnPointService>(Lifetime.Singleton).AsImplementedInterfaces();
        builder.Register<VehicleService>(Lifetime.Singleton).AsImplementedInterfaces();
        builder.Register<VehicleFactory>(Lifetime.Singleton);
    }

    private void InstallPlugins(IContainerBuilder builder)
    {
        builder.Register<SceneryLoaderPlugin>(Lifetime.Singleton).AsImplementedInterfaces();
        
        // As with the orchestrator, other modes register no ServicesLoaderPlugin.
        if (SessionManager.Mode == Mode.Standalone)
        {
            builder.Register<ServicesLoaderPlugin>(Lifetime.Singleton).AsImplementedInterfaces().WithParameter("initializationServicesOrder", ServicesInitializationList.SceneInitializationOrder);
        }
        else if (SessionManager.Mode == Mode.Instructor)
        {
            builder.Register<ServicesLoaderPlugin>(Lifetime.Singleton).AsImplementedInterfaces().WithParameter("initializationServicesOrder", ServicesInitializationList.NetworkInitializationOrder);
        }
    }
}
