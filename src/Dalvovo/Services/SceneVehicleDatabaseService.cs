/*
 * A scene service that turns a user vehicle into this scene's component prefabs: it asks the
 * injected global database for the vehicle's component ids and looks each up in the Inspector map.
 * InitializeInScene only marks it ready and FinalizeInScene does nothing. Resolve must run before
 * any lookup.
 */
using System.Collections.Generic;
using System.Linq;
using Dalvovo.Services.Vehicle;
using Dalvovo.Utils;
using UnityEngine;
using VContainer;

namespace Dalvovo.Services
{
    /// <summary>
    /// Maps the component ids that the global database gives for a user vehicle to this scene's
    /// component prefabs, assigned in the Inspector.
    /// </summary>
    public class SceneVehicleDatabaseService : MonoBehaviour, ISceneVehicleDatabaseService
    {
        [SerializeField]
        private SerializableDictionary<VehicleComponents, VehicleComponent> componentPrefabs =
            new SerializableDictionary<VehicleComponents, VehicleComponent>();

        public string ServiceName => GetType().ToString();
        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;

        private IGlobalVehicleDatabaseService _globalVehicleDatabaseService;

        [Inject]
        private void Resolve(IGlobalVehicleDatabaseService globalVehicleDatabaseService)
        {
            _globalVehicleDatabaseService = globalVehicleDatabaseService;
        }

        public void InitializeInScene()
        {
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public void FinalizeInScene()
        {
        }

        /// <summary>
        /// One prefab per id, in the order the global service returns the ids; a repeated id yields
        /// the same prefab twice.
        /// </summary>
        public List<VehicleComponent> GetComponentsUserVehicle(UserVehicles userVehicles) =>
            _globalVehicleDatabaseService.GetComponentsUserVehicleIds(userVehicles).Select(id => componentPrefabs[id]).ToList();
    }
}
