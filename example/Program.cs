// Does the host's part of a run: opens the simulation scene in the mode given, pumps frames, lets
// two clients connect, prints what happens and leaves the scene.
using System;
using System.Linq;
using Dalvovo;
using Dalvovo.Services;
using Dalvovo.Services.Vehicle;
using Example;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;

// Takes the mode name from the first argument, or Standalone when there is none; Enum.Parse throws
// on a name that is not a Mode member.
var mode = Enum.Parse<Mode>(args.Length > 0 ? args[0] : nameof(Mode.Standalone));
Console.WriteLine($"[Host] Starting in {mode} mode");
SceneManager.sceneLoaded += (scene, loadMode) => Console.WriteLine($"[Host] Scene loaded: {scene.path} ({loadMode})");

var simulation = SimulationScene.Open(mode);
// The host appends each received FSM event to this list, so counting it before a step and skipping
// that count afterwards prints only the events raised during that step.
var events = simulation.Fsm.graph.receivedEvents;
for (var frame = 1; frame <= 3; frame++)
{
    Console.WriteLine($"[Host] Frame {frame}");
    var seen = events.Count;
    FramePump.Step();
    foreach (var (name, value) in events.Skip(seen))
    {
        Console.WriteLine($"[Host] FSM event {name}: {value}");
    }
}

var container = simulation.Scope.Container;
Console.WriteLine($"[Host] Orchestrator ready: {container.Resolve<IOrchestrator>().IsReady}, FSM events: {events.Count}");

void PrintVehicles(ulong owner)
{
    // Lists the active network objects owned by the given client id, with their names and world
    // positions.
    foreach (var networkObject in UnityEngine.Object.FindObjectsOfType<NetworkObject>().Where(n => n.OwnerClientId == owner))
    {
        Console.WriteLine($"[Host]   {networkObject.name} owner {networkObject.OwnerClientId} at {networkObject.transform.position}");
    }
}

if (mode == Mode.Standalone)
{
    Console.WriteLine("[Host] Main vehicle:");
    // The host's own vehicle is owned by the server client id, not by a connection number.
    PrintVehicles(NetworkManager.ServerClientId);
    var camera = container.Resolve<ICameraService>().MainLogicCamera;
    var pivot = container.Resolve<IVehicleService>().Vehicle.MainVehicle.GetVehiclePiece(VehicleComponent.PieceType.CAMERA_PIVOT).Go;
    // The logic camera is cast to Component to reach its transform; the print needs a parent and a
    // grandparent above it, or it fails with a null reference.
    var logicCamera = ((Component)camera).transform;
    Console.WriteLine($"[Host] Main camera: field of view {camera.MainCamera.fieldOfView}, logic camera under " +
                      $"{logicCamera.parent.name} of {logicCamera.parent.parent.name} at {pivot.transform.position}, " +
                      $"camera at {camera.MainCamera.transform.position}");
}

for (var client = 1; client <= 2; client++)
{
    Console.WriteLine($"[Host] Client {client} connects");
    // Each client gets its own NetworkManager on a new GameObject; the vehicles are then looked up
    // under client ids 1 and 2, matching the loop counter.
    new GameObject($"Client {client}").AddComponent<NetworkManager>().StartClient();
    PrintVehicles((ulong)client);
}

Console.WriteLine("[Host] Leaving the simulation scene");
// Destroying the scope's root removes the scene objects and ends the scope.
simulation.Exit();
