/*
 * Lifecycle contract for a vehicle part: initialization, dependency injection from a configurable
 * vehicle, refresh, per-frame and physics updates, spawn notifications and shutdown.
 */
using UnityEngine;

namespace Dalvovo.Services.Vehicle
{
    public interface IVehicleComponent : IContainer
    {
        void Init();
        void Shutdown();
        void InjectDependencies(IConfigurableVehicle configurableVehicle);
        void InitWithDependencies();
        void RefreshDependencies();
        void OnUpdate();
        void OnFixedUpdate();
        void OnStartSpawn();
        void OnFinishSpawn();
    }
}
