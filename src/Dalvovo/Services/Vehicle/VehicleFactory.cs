/*
 * Builds a user vehicle for a client. It looks up the XML spawn point and the component prefabs,
 * creates a ConfigurableVehicle on an empty shared list, then asks the instantiate service to
 * create each prefab for that client. Each creation callback places the new object, adds its
 * component and, once the count matches the prefab count, finishes the spawn and hands the vehicle
 * on. Components enter the list in callback order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using VContainer;

namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// Builds a user vehicle for a network client: creates each of its component prefabs, places
    /// them at the XML spawn point and hands the assembled vehicle on once the last one is spawned.
    /// </summary>
    public class VehicleFactory
    {
        private ISceneVehicleDatabaseService _vehicleDatabaseService;
        private IInstantiateService _instantiateService;
        private ISpawnPointService _spawnPointService;

        [Inject]
        private void Resolve(ISceneVehicleDatabaseService vehicleDatabaseService, IInstantiateService instantiateService,
            ISpawnPointService spawnPointService)
        {
            _vehicleDatabaseService = vehicleDatabaseService;
            _instantiateService = instantiateService;
            _spawnPointService = spawnPointService;
        }

        public void Create(ulong clientId, UserVehicles userVehicle, string spawnPointType, int spawnPointId,
            Action<IVehicle> onVehicle)
        {
            // Null for an unregistered id; the first creation callback then fails on
            // spawnPoint.Position.
            var spawnPoint = _spawnPointService.GetXMLSpawnPoint(spawnPointId);
            var prefabs = _vehicleDatabaseService.GetComponentsUserVehicle(userVehicle);
            var components = new List<VehicleComponent>();
            var vehicle = new ConfigurableVehicle(components);
            Debug.Log($"{GetType()} Create {userVehicle} for client {clientId} at spawn point {spawnPointId}");
            vehicle.OnStartSpawn();
            foreach (var prefab in prefabs)
            {
                _instantiateService.Create(prefab.gameObject, go =>
                {
                    go.transform.position = spawnPoint.Position;
                    // Rotation holds Euler angles in degrees; (0, 90, 0) turns the object to face
                    // +X.
                    go.transform.rotation = Quaternion.Euler(spawnPoint.Rotation);
                    components.Add(go.GetComponent<VehicleComponent>());
                    // For Dragon8x8, two prefabs, the vehicle completes on the second callback;
                    // with no prefabs no callback runs, so onVehicle is never called.
                    if (components.Count == prefabs.Count)
                    {
                        vehicle.OnFinishSpawn();
                        onVehicle?.Invoke(vehicle);
                    }
                }, clientId);
            }
        }
    }
}
