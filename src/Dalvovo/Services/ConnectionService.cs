/*
 * Scene service that spawns a vehicle for each client that connects. InitializeInScene hooks the
 * network service's connect and disconnect events and reports ready at once, and FinalizeInScene
 * unhooks them. On connect, the client's entry in the session info supplies the vehicle type and
 * spawn point passed to VehicleFactory.
 */
using Dalvovo.Services.Network;
using Dalvovo.Services.Vehicle;
using Unity.Netcode;
using UnityEngine;
using VContainer;

namespace Dalvovo.Services
{
    public class ConnectionService : NetworkBehaviour, IConnectionService
    {
        public string ServiceName => GetType().ToString();
        public bool IsServiceReady { get; private set; }

        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;
        
        private ISessionManager _sessionManager;
        private INetworkService _networkService;
        private VehicleFactory _vehicleFactory;
        
        [Inject]
        private void Resolve(ISessionManager sessionManager, INetworkService networkService, VehicleFactory vehicleFactory)
        {
            _sessionManager = sessionManager;
            _networkService = networkService;
            _vehicleFactory = vehicleFactory;
        }

        public void InitializeInScene()
        {
            _networkService.OnClientConnected += HandleClientConnected;
            _networkService.OnClientDisconnected += HandleClientDisconnected;
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }
        
        public void FinalizeInScene()
        {
            _networkService.OnClientConnected -= HandleClientConnected;
            _networkService.OnClientDisconnected -= HandleClientDisconnected;
        }

        private void HandleClientConnected(ulong clientId)
        {
            // The connection index returned by the network service must be a valid position in
            // SessionInfo.NetworkConnections, or the array access throws.
            Session.NetworkConnection networkConnection = _sessionManager.SessionInfo.NetworkConnections[_networkService.GetConnection(clientId)];
            // Enum.TryParse accepts a member name or a numeric string. Any other value is logged,
            // and the client gets no vehicle.
            if (!System.Enum.TryParse(networkConnection.UserVehicleId, out UserVehicles userVehicle))
            {
                Debug.LogError("No existe UserVehicle con la id " + networkConnection.UserVehicleId);
                return;
            }
            // HandleOnVehicle is passed as the factory's callback for the created vehicle.
            _vehicleFactory.Create(
                clientId,
                userVehicle,
                networkConnection.SpawnPointType, 
                networkConnection.SpawnPointId, 
                HandleOnVehicle);
        }

        private void HandleOnVehicle(IVehicle vehicle)
        {

        }

        private void HandleClientDisconnected(ulong clientId)
        {

        }

        
    }
}
