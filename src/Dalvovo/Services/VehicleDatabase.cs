/*
 * Asset that maps each UserVehicles key to its UserVehicle entry. VehicleDatabaseService looks up
 * a vehicle's components here, and a missing key yields none.
 */
using System.Xml.Serialization;
using Dalvovo.Services.Vehicle;
using Dalvovo.Utils;
using UnityEngine;

namespace Dalvovo.Services
{
    [CreateAssetMenu(fileName = "VehicleDatabase", menuName = "ScriptableObjects/VehicleDatabase", order = 1)]
    public class VehicleDatabase : ScriptableObject
    {
        [SerializeField]
        private SerializableDictionary<UserVehicles, UserVehicle> database = new SerializableDictionary<UserVehicles, UserVehicle>();

        public SerializableDictionary<UserVehicles, UserVehicle> Database => database;
    }
}
