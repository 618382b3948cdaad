/*
 * A scene service with three spawn point tables: player points keyed by player, then index; XML
 * points by id; scene points by zone, then vehicle class. InitializeInScene fills the XML table
 * from SpawnPoints.xml before it reports ready, so XML lookups made after readiness see the file's
 * points. Every getter returns null for a key that is not registered.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Dalvovo.Services.Vehicle;
using Dalvovo.Utils;

namespace Dalvovo.Services
{
    /// <summary>
    /// Keeps the player, XML and scene spawn points. On scene start it registers the points of
    /// StreamingAssets/SpawnPoints.xml as XML points. A point that is not registered is null.
    /// </summary>
    public class SpawnPointService : ISpawnPointService
    {
        public string ServiceName => GetType().ToString();
        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;

        private readonly Dictionary<int, Dictionary<int, SpawnPointDescriptor>> _playerSpawnPoints =
            new Dictionary<int, Dictionary<int, SpawnPointDescriptor>>();
        private readonly Dictionary<int, SpawnPointDescriptor> _xmlSpawnPoints = new Dictionary<int, SpawnPointDescriptor>();
        private readonly Dictionary<int, Dictionary<VehicleClass, SpawnPointDescriptor>> _sceneSpawnPoints =
            new Dictionary<int, Dictionary<VehicleClass, SpawnPointDescriptor>>();

        public void InitializeInScene()
        {
            // Each point is filed under its own Id attribute; when two points share an Id, the
            // later one replaces the earlier.
            foreach (var spawnPoint in StreamingAssetsXml.Read<SpawnPointDescriptor[]>("SpawnPoints.xml", new XmlRootAttribute("SpawnPoints")))
            {
                RegisterXMLSpawnPoint(spawnPoint, spawnPoint.Id);
            }

            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public void FinalizeInScene()
        {
        }

        public void RegisterPlayerSpawnPoint(SpawnPointData spawnPointData, int playerId, int spawnPointIndex)
        {
            // The descriptor built from SpawnPointData copies only position and rotation, so its
            // Id and type keep their defaults.
            RegisterPlayerSpawnPoint(new SpawnPointDescriptor(spawnPointData), playerId, spawnPointIndex);
        }

        public void RegisterPlayerSpawnPoint(SpawnPointDescriptor spawnPointDescriptor, int playerId, int spawnPointIndex)
        {
            // The inner table for a player is created on that player's first point.
            if (!_playerSpawnPoints.TryGetValue(playerId, out var playerPoints))
            {
                _playerSpawnPoints[playerId] = playerPoints = new Dictionary<int, SpawnPointDescriptor>();
            }

            // Registering the same index again replaces the point.
            playerPoints[spawnPointIndex] = spawnPointDescriptor;
        }

        public void RegisterXMLSpawnPoint(SpawnPointData spawnPointData, int spawnPointId)
        {
            RegisterXMLSpawnPoint(new SpawnPointDescriptor(spawnPointData), spawnPointId);
        }

        public void RegisterXMLSpawnPoint(SpawnPointDescriptor spawnPointDescriptor, int spawnPointId)
        {
            _xmlSpawnPoints[spawnPointId] = spawnPointDescriptor;
        }

        /// <summary>
        /// Null when either the zone or the vehicle class has no entry.
        /// </summary>
        public SpawnPointDescriptor GetSceneSpawnPoint(int spawnZoneId, VehicleClass vehicleClass) =>
            _sceneSpawnPoints.TryGetValue(spawnZoneId, out var zone) ? zone.GetValueOrDefault(vehicleClass) : null;

        public SpawnPointDescriptor GetPlayerSpawnPoint(int playerId, int spawnPointIndex) =>
            _playerSpawnPoints.TryGetValue(playerId, out var playerPoints) ? playerPoints.GetValueOrDefault(spawnPointIndex) : null;

        public SpawnPointDescriptor GetXMLSpawnPoint(int spawnPointId) => _xmlSpawnPoints.GetValueOrDefault(spawnPointId);

        /// <summary>
        /// Returns the live table, not a copy, so changes made by the caller change the service's
        /// state.
        /// </summary>
        public Dictionary<int, Dictionary<int, SpawnPointDescriptor>> GetPlayerSpawnPoints() => _playerSpawnPoints;
    }
}
