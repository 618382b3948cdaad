/*
 * Global service that reads the serialized vehicle database. GlobalInitialization only marks it
 * ready, and GetComponentsUserVehicleIds returns the components listed for one user vehicle.
 */
using System.Collections.Generic;
using Dalvovo.Services.Vehicle;
using UnityEngine;

namespace Dalvovo.Services
{
    public class VehicleDatabaseService : MonoBehaviour, IGlobalVehicleDatabaseService
    {
        [SerializeField]
        private VehicleDatabase _vehicleDatabase;

        public string ServiceName => GetType().ToString();

        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;

        public void GlobalInitialization()
        {
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public List<VehicleComponents> GetComponentsUserVehicleIds(UserVehicles userVehicles)
        {
            var components = new List<VehicleComponents>();
            // An unknown key leaves the list empty rather than returning null. Each call returns a
            // new list, so adding or removing items does not touch the database.
            if (_vehicleDatabase.Database.TryGetValue(userVehicles, out var userVehicle))
            {
                foreach (var component in userVehicle.ComponentUserVehicles)
                {
                    components.Add(component);
                }
            }

            return components;
        }
    }
}
