/*
 * Declares spawn point categories and a scene service that looks up spawn points three ways: by
 * player id and spawn point index, by an id in the XML set, or by spawn zone together with vehicle
 * class. Registration takes either raw SpawnPointData or a ready SpawnPointDescriptor, while every
 * lookup returns a descriptor. All player spawn points can also be read at once as a nested
 * dictionary.
 */
using System.Collections.Generic;
using Dalvovo.Services.Vehicle;

namespace Dalvovo.Services
{
    public enum SpawnPointType
    {
        BASE,
        ARTICULATED,
        LONG,
        INSTRUCTOR
    }

    public interface ISpawnPointService : ISceneService
    {

        void RegisterPlayerSpawnPoint(SpawnPointData spawnPointData, int playerId, int spawnPointIndex);
        void RegisterPlayerSpawnPoint(SpawnPointDescriptor spawnPointDescriptor, int playerId, int spawnPointIndex);
        void RegisterXMLSpawnPoint(SpawnPointData spawnPointData, int spawnPointId);
        void RegisterXMLSpawnPoint(SpawnPointDescriptor spawnPointDescriptor, int spawnPointId);
        SpawnPointDescriptor GetSceneSpawnPoint(int spawnZoneId, VehicleClass vehicleClass);
        SpawnPointDescriptor GetPlayerSpawnPoint(int playerId, int spawnPointIndex);
        SpawnPointDescriptor GetXMLSpawnPoint(int spawnPointId);
        Dictionary<int, Dictionary<int, SpawnPointDescriptor>> GetPlayerSpawnPoints();
    }
}
