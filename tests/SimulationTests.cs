/*
 * Runs end-to-end xUnit tests that open the simulation scene in Standalone or Instructor mode and
 * check what it logs, loads, spawns and resolves. xUnit builds a fresh instance for each test. The
 * constructor subscribes to the engine's log and scene-loaded events. Open creates the scene and
 * steps FramePump three times, and the assertions then read the recorded lists or resolve services
 * from the scene's containers. Dispose unsubscribes, exits the scene unless the test already did,
 * and destroys the global scope's game object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using Dalvovo;
using Dalvovo.Configuration;
using Dalvovo.Orchestrator.Plugins;
using Dalvovo.Services;
using Dalvovo.Services.Vehicle;
using Example;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in, the scene list and the in-process server are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SimulationTests : IDisposable
{
    /// <summary>
    /// Holds the text of every non-error message; the stack trace is dropped. Warnings and
    /// exceptions land here too, because Record only splits off LogType.Error.
    /// </summary>
    private readonly List<string> _logs = new List<string>();
    /// <summary>
    /// Holds error messages only. Several tests assert that it is empty or equal to an exact list,
    /// so any extra error fails them.
    /// </summary>
    private readonly List<string> _errors = new List<string>();
    /// <summary>
    /// Scene names in the order sceneLoaded fired, across the whole test.
    /// </summary>
    private readonly List<string> _scenesLoaded = new List<string>();
    private SimulationScene _scene;
    /// <summary>
    /// Set once a test has called Exit itself, so Dispose does not exit the scene a second time.
    /// </summary>
    private bool _exited;

    public SimulationTests()
    {
        Application.logMessageReceived += Record;
        SceneManager.sceneLoaded += RecordScene;
    }

    private void Record(string condition, string stackTrace, LogType type) => (type == LogType.Error ? _errors : _logs).Add(condition);

    private void RecordScene(Scene scene, LoadSceneMode mode) => _scenesLoaded.Add(scene.name);

    public void Dispose()
    {
        Application.logMessageReceived -= Record;
        SceneManager.sceneLoaded -= RecordScene;
        if (!_exited) _scene?.Exit();
        // The global scope's game object is destroyed even after Exit, so the next test's Open
        // starts from a new global scope.
        if (_scene != null) Object.Destroy(_scene.GlobalScope.gameObject);
    }

    private SimulationScene Open(Mode mode)
    {
        _scene = SimulationScene.Open(mode);
        // Steps FramePump three times before the scene is handed back. All assertions that follow
        // read the state after those steps.
        FramePump.Step(3);
        return _scene;
    }

    private static void AssertNear(Vector3 expected, Vector3 actual)
    {
        // Compares the formatted strings, so two vectors match when Vector3.ToString prints them
        // alike, not by a numeric tolerance.
        Assert.Equal(expected.ToString(), actual.ToString());
    }

    [Fact]
    public void ShippedDataReadsThroughTheManagers()
    {
        var sessionObject = new GameObject("Session");
        var session = sessionObject.AddComponent<SessionManager>();
        sessionObject.SetActive(true);
        // Index 1 is the second connection in the shipped session data; the first entry is not
        // checked here.
        var connection = session.SessionInfo.NetworkConnections[1];
        Assert.Equal("HOST", session.SessionInfo.NetworkConnectionType);
        Assert.Equal(("CLIENT", "Dragon8x8", "BASE", 1),
            (connection.NetworkConnectionType, connection.UserVehicleId, connection.SpawnPointType, connection.SpawnPointId));
        Assert.Equal("FreeDriving", new ConfigurationManager().Info.SimulationInfoType);
        var simulationInfo = new SimulationManager().SimulationInfo;
        Assert.Equal(("City", 0, "Dragon8x8"), (simulationInfo.Scenery, simulationInfo.SpawnPoint, simulationInfo.Vehicle));

        // The Value attribute is empty, yet the test expects "30": Param.Value must come from the
        // first <value> element.
        var param = (Param)new XmlSerializer(typeof(Param)).Deserialize(
            new StringReader("<Param Key=\"speed\" Value=\"\"><value>30</value><value>50</value></Param>"));
        Assert.Equal("30", param.Value);
    }

    [Theory]
    [InlineData(Mode.Instructor)]
    [InlineData(Mode.Standalone, "SceneVehicleDatabaseService", "SpawnPointService", "VehicleService", "CameraService", "ConnectionService")]
    public void StartLoadsTheSceneryThenStartsTheServicesInOrder(Mode mode, params string[] services)
    {
        var scene = Open(mode);

        Assert.Equal(new[] { "Simulation", "City_Downtown", "City_Harbour", "City_Lighting" }, _scenesLoaded);
        // Builds the expected "Name k/n" strings, for example "SceneVehicleDatabaseService 1/5".
        // Instructor passes no services, so it expects no initialization log at all.
        Assert.Equal(services.Select((service, i) => $"{service} {i + 1}/{services.Length}"),
            _logs.Select(log => Regex.Match(log, @"\.(\w+)\] initialization completed in Scene \((\d+/\d+)\)"))
                .Where(match => match.Success).Select(match => $"{match.Groups[1]} {match.Groups[2]}"));
        Assert.True(scene.Scope.Container.Resolve<IOrchestrator>().IsReady);
        Assert.Empty(_errors);
    }

    [Fact]
    public void SceneryWithoutScenesIsLoggedAndTheServicesStillStart()
    {
        var path = Path.Combine(Application.streamingAssetsPath, "SimulationInfo.xml");
        var shipped = File.ReadAllText(path);
        try
        {
            // Rewrites the shipped SimulationInfo.xml so that the scenery names no scenes. The
            // finally block restores the file even when an assert fails, and later tests read the
            // shipped text again.
            File.WriteAllText(path, shipped.Replace("<Scenery>City</Scenery>", "<Scenery>Nowhere</Scenery>"));
            var scene = Open(Mode.Standalone);
            Assert.Contains("No existen escenas para Nowhere", _errors);
            Assert.True(scene.Scope.Container.Resolve<IOrchestrator>().IsReady);
            Assert.NotNull(scene.Scope.Container.Resolve<IVehicleService>().Vehicle);
        }
        finally
        {
            File.WriteAllText(path, shipped);
        }
    }

    [Fact]
    public void SceneExitFinalizesTheServicesInReverseAndDisposesThePlugins()
    {
        var scene = Open(Mode.Standalone);
        var sceneryLoader = (SceneryLoaderPlugin)scene.Scope.Container.Resolve<ISceneryLoaderPlugin>();
        // Unloads one scenery scene through the plugin. The checks that follow show the other
        // scenery scenes stay loaded.
        sceneryLoader.UnloadScene(SceneManager.GetSceneByName("City_Harbour"));
        Assert.False(SceneManager.GetSceneByName("City_Harbour").isLoaded);
        Assert.True(SceneManager.GetSceneByName("City_Downtown").isLoaded);

        // Drops the start-up logs so the matches below see only what Exit writes.
        _logs.Clear();
        scene.Exit();
        _exited = true;

        // The expected order is the reverse of the start order asserted in
        // StartLoadsTheSceneryThenStartsTheServicesInOrder.
        Assert.Equal(new[] { "ConnectionService", "CameraService", "VehicleService", "SpawnPointService", "SceneVehicleDatabaseService" },
            _logs.Select(log => Regex.Match(log, @"Go to FinalizeInScene: .*\.(\w+)\(")).Where(match => match.Success)
                .Select(match => match.Groups[1].Value));
        // The scenery loader's disposal is logged before the services loader's.
        Assert.Equal(new[] { "SceneryLoaderPlugin", "ServicesLoaderPlugin" },
            _logs.Select(log => Regex.Match(log, @"Dispose plugin \[.*\.(\w+)\]")).Where(match => match.Success)
                .Select(match => match.Groups[1].Value));

        // The scene is gone: a client that connects now gets no vehicle from it.
        new GameObject("Client 1").AddComponent<NetworkManager>().StartClient();
        Assert.DoesNotContain(_logs, log => log.Contains("for client 1"));
    }

    [Fact]
    public void MainCameraFollowsThePivotOfTheSpawnedMainVehicle()
    {
        var container = Open(Mode.Standalone).Scope.Container;
        var camera = container.Resolve<ICameraService>().MainLogicCamera;
        var pivot = container.Resolve<IVehicleService>().Vehicle.MainVehicle.GetVehiclePiece(VehicleComponent.PieceType.CAMERA_PIVOT).Go;
        var vehicle = pivot.transform.parent;

        // The logic camera is parented to the vehicle's camera pivot, whose own parent is the
        // vehicle transform.
        Assert.Same(pivot.transform, ((LogicCamera)camera).transform.parent);
        Assert.True(vehicle.GetComponent<NetworkObject>().IsSpawned);
        Assert.Equal(75, camera.MainCamera.fieldOfView);
        AssertNear(new Vector3(12, 0, 30), vehicle.position);
        // With the vehicle at (12, 0, 30) and the camera at (5.5, 3.5, 30), the camera sits at
        // offset (-6.5, 3.5, 0).
        AssertNear(new Vector3(5.5f, 3.5f, 30), camera.MainCamera.transform.position);

        vehicle.position = new Vector3(0, 0, 0);
        // Moving the vehicle to the origin carries the camera along through the parenting, so it
        // keeps the same (-6.5, 3.5, 0) offset.
        AssertNear(new Vector3(-6.5f, 3.5f, 0), camera.MainCamera.transform.position);
    }

    [Fact]
    public void GlobalVehicleDatabaseListsTheComponentsOfAKnownVehicleOnly()
    {
        // This service is resolved from the global scope, not from the simulation scene's scope.
        var database = Open(Mode.Standalone).GlobalScope.Container.Resolve<IGlobalVehicleDatabaseService>();
        Assert.Equal(new[] { VehicleComponents.Visual, VehicleComponents.Dragon8x8 }, database.GetComponentsUserVehicleIds(UserVehicles.Dragon8x8));
        // 99 is cast to UserVehicles only to stand for an id with no entry; the test expects an
        // empty list, not an exception.
        Assert.Empty(database.GetComponentsUserVehicleIds((UserVehicles)99));
    }

    [Fact]
    public void ConnectingClientGetsItsVehicleAtItsSpawnPoint()
    {
        Open(Mode.Standalone);
        new GameObject("Client 1").AddComponent<NetworkManager>().StartClient();
        new GameObject("Client 2").AddComponent<NetworkManager>().StartClient();

        // Every network object owned by client 1, in the order FindObjectsOfType returns them: the
        // Visual clone first, then Dragon8x8.
        var first = Object.FindObjectsOfType<NetworkObject>().Where(n => n.OwnerClientId == 1).ToList();
        Assert.Equal(new[] { "Visual(Clone)", "Dragon8x8(Clone)" }, first.Select(n => n.name));
        // Both pieces stand at the same spawn-point position, (-8, 0, 45).
        Assert.All(first, n => AssertNear(new Vector3(-8, 0, 45), n.transform.position));
        Assert.All(first, n => Assert.True(n.IsSpawned));

        // An unknown UserVehicleId is logged and no vehicle is spawned.
        Assert.Equal(new[] { "No existe UserVehicle con la id Trailer" }, _errors);
        Assert.DoesNotContain(Object.FindObjectsOfType<NetworkObject>(), n => n.OwnerClientId == 2);
    }

    [Fact]
    public void PlainPrefabIsCreatedWithoutNetworkSpawnAndHandedOnAtOnce()
    {
        var instantiateService = Open(Mode.Standalone).Scope.Container.Resolve<IInstantiateService>();
        var prefab = new GameObject("Plain");
        GameObject created = null;

        // The test reads created straight after Create returns, so the callback must already have
        // run by then.
        instantiateService.Create(prefab, go => created = go, 1);

        Assert.NotNull(created);
        Assert.NotSame(prefab, created);
        Assert.True(created.activeSelf);
        // No "Spawned Plain" log must appear, since this prefab carries no NetworkObject.
        Assert.DoesNotContain(_logs, log => log.Contains("Spawned Plain"));
    }

    [Theory]
    [InlineData(Mode.Standalone, "SimulationType=FreeDriving")]
    [InlineData(Mode.Instructor)]
    public void StateMachineSendsTheSimulationTypeInStandaloneAndEndsTheStartTask(Mode mode, params string[] events)
    {
        var scene = Open(mode);
        // Formats each event the state machine received as name=value. Instructor expects none,
        // and Standalone expects only the simulation type.
        Assert.Equal(events, scene.Fsm.graph.receivedEvents.Select(e => $"{e.name}={e.value}"));
        // The task runs before the last scene has loaded, and ends once the orchestrator is ready.
        Assert.Equal(new[] { "StartSimulationTask OnExecute", "Dalvovo.Orchestrator.SceneOrchestrator Scene ready", "StartSimulationTask OrchestratorOnLoadComplete" },
            _logs.Where(log => log.StartsWith("StartSimulationTask") || log.EndsWith("Scene ready")));
    }
}
