/*
 * Builds the simulation's main vehicle inside the scene. Resolve must run first, because
 * InitializeInScene reads both injected fields. InitializeInScene takes the vehicle name and spawn
 * point from the SimulationManager's info and asks the VehicleFactory to create the vehicle for
 * ServerClientId. The factory's callback, OnVehicle, stores the vehicle, marks the service ready
 * and raises OnServiceReady.
 */
using System;
using Unity.Netcode;
using VContainer;

namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// Creates the main vehicle named in SimulationInfo, for the host's own client, and is ready once
    /// it is spawned.
    /// </summary>
    public class VehicleService : IVehicleService
    {
        public string ServiceName => GetType().ToString();
        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;

        public IVehicle Vehicle { get; private set; }

        private SimulationManager _simulationManager;
        private VehicleFactory _vehicleFactory;

        [Inject]
        private void Resolve(SimulationManager simulationManager, VehicleFactory vehicleFactory)
        {
            _simulationManager = simulationManager;
            _vehicleFactory = vehicleFactory;
        }

        public void InitializeInScene()
        {
            var simulationInfo = _simulationManager.SimulationInfo;
            // Enum.Parse throws if the configured vehicle name is not a UserVehicles member,
            // matched case-sensitively. It throws before the factory is called, so the service
            // then stays not ready.
            _vehicleFactory.Create(
                NetworkManager.ServerClientId,
                Enum.Parse<UserVehicles>(simulationInfo.Vehicle),
                nameof(SpawnPointType.BASE),
                simulationInfo.SpawnPoint,
                OnVehicle);
        }

        private void OnVehicle(IVehicle vehicle)
        {
            Vehicle = vehicle;
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public void FinalizeInScene()
        {
        }
    }
}
