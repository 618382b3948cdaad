/*
 * Global service over Unity Netcode that reports this instance's network role, raises server-start
 * and client connect or disconnect events by client id, and spawns prefabs for a client through a
 * callback.
 */
using System;
using UnityEngine;
using Unity.Netcode;

namespace Dalvovo.Services.Network
{
    public enum NETWORK_MODE
    {
        NONE,
        HOST,
        CLIENT,
        SERVER
    }
    public interface INetworkService : IGlobalService
    {
        NETWORK_MODE NetworkMode { get; }
        SimNetworkSceneManager NetworkSceneManager { get; }
        event Action OnServerStarted;
        event Action<ulong> OnClientConnected;
        event Action<ulong> OnClientDisconnected;
        int GetConnection(ulong clientId);
        void Spawn(ulong networkClientId, GameObject prefab, Action<GameObject> onSpawn);
    }
}
