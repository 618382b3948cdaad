// The host's part, in place of Unity's scene files: the build settings, the global object, the
// simulation scene and the prefabs and assets they name, built in code with their serialized fields.
using System.Collections.Generic;
using System.Reflection;
using Dalvovo;
using Dalvovo.PackageWrappers;
using Dalvovo.Services;
using Dalvovo.Services.Vehicle;
using Dalvovo.Utils;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;
using VContainer.Unity;

namespace Example
{
    /// <summary>
    /// Holds the three objects the host reads after opening: the global scope, the simulation scope
    /// that is its child, and the FSM owner whose received events Program prints.
    /// </summary>
    public class SimulationScene
    {
        /// <summary>
        /// Scene paths in build order; the simulation scene comes first and is the one Open loads
        /// by name.
        /// </summary>
        public static readonly string[] BuildSettings =
        {
            "Assets/Scenes/Simulation.unity",
            "Assets/Scenes/City/City_Downtown.unity",
            "Assets/Scenes/City/City_Lighting.unity",
            "Assets/Scenes/City/City_Harbour.unity",
            "Assets/Scenes/Desert/Desert_Dunes.unity"
        };

        public LifetimeScope GlobalScope { get; private set; }
        public SimulationLifetimeScope Scope { get; private set; }
        public FSMOwner Fsm { get; private set; }

        /// <summary>
        /// Builds and activates the global object, then opens the simulation scene.
        /// </summary>
        public static SimulationScene Open(Mode mode)
        {
            // Clearing first keeps a second Open from listing the scenes twice.
            SceneManager.buildSettingsScenes.Clear();
            SceneManager.buildSettingsScenes.AddRange(BuildSettings);
            SceneManager.LoadScene("Simulation", LoadSceneMode.Single);
            // The global scope must exist before CreateSimulation, which makes it the parent of
            // the simulation scope.
            var scene = new SimulationScene { GlobalScope = CreateGlobal(mode) };
            scene.CreateSimulation();
            return scene;
        }

        /// <summary>
        /// Leaves the simulation scene: its objects are destroyed.
        /// </summary>
        public void Exit() => Object.Destroy(Scope.gameObject);

        private static LifetimeScope CreateGlobal(Mode mode)
        {
            var vehicleDatabase = ScriptableObject.CreateInstance<VehicleDatabase>();
            // The list order is the order of the component ids for that vehicle: Visual alone, or
            // Visual then Dragon8x8.
            vehicleDatabase.Database[UserVehicles.Visual] = new UserVehicle { ComponentUserVehicles = { VehicleComponents.Visual } };
            vehicleDatabase.Database[UserVehicles.Dragon8x8] = new UserVehicle
            {
                ComponentUserVehicles = { VehicleComponents.Visual, VehicleComponents.Dragon8x8 }
            };

            var global = new GameObject("Global");
            var installer = global.AddComponent<GlobalInstaller>();
            // Set returns its target, so the SessionManager gets its mode and is then handed to
            // the installer in one expression.
            Set(installer, "sessionManager", Set(global.AddComponent<SessionManager>(), "mode", mode));
            Set(installer, "networkManager", global.AddComponent<NetworkManager>());
            Set(installer, "vehicleDatabaseService",
                Set(global.AddComponent<VehicleDatabaseService>(), "_vehicleDatabase", vehicleDatabase));
            // The scope runs this one installer; every field is assigned before the object is
            // activated, so the scope finds them set when it configures.
            var scope = Set(global.AddComponent<LifetimeScopeWithInstaller>(), "installers", new List<SimInstaller> { installer });
            global.SetActive(true);
            return scope;
        }

        private void CreateSimulation()
        {
            var visual = Prefab<VehicleGraphics>("Visual");
            // Spawn looks for a NetworkObject on the prefab, so each component prefab carries one.
            visual.gameObject.AddComponent<NetworkObject>();
            var pivot = new GameObject("CameraPivot");
            pivot.AddComponent<Pivot>();
            // The pivot sits 1.5 above and 0.5 behind the vehicle root; recorded as the
            // CAMERA_PIVOT piece, it is what GetVehiclePiece returns and Program prints.
            pivot.transform.SetParent(visual.transform, false);
            pivot.transform.localPosition = new Vector3(0, 1.5f, -0.5f);
            pivot.SetActive(true);
            visual.Pieces.Add(new VehiclePiece { Type = VehicleComponent.PieceType.CAMERA_PIVOT, Go = pivot });
            var dragon = Prefab<VehiclePhysics>("Dragon8x8");
            dragon.gameObject.AddComponent<NetworkObject>();
            // Maps each component id the database can name to its prefab here; a vehicle listing
            // an id missing from this map cannot be resolved.
            var vehicleDatabaseService = Set(Prefab<SceneVehicleDatabaseService>("SceneVehicleDatabaseService"), "componentPrefabs",
                new SerializableDictionary<VehicleComponents, VehicleComponent>
                {
                    [VehicleComponents.Visual] = visual,
                    [VehicleComponents.Dragon8x8] = dragon
                });

            var cameraTemplate = Prefab<CameraTemplateWrapper>("MainCamera");
            cameraTemplate.gameObject.AddComponent<Camera>();
            var cameraSetting = ScriptableObject.CreateInstance<CameraSetting>();
            // Camera offset of 2 up and 6 back, with a 75 degree field of view.
            Set(cameraSetting, "position", new Vector3(0, 2, -6));
            Set(cameraSetting, "fieldOfView", 75f);

            var root = new GameObject("Simulation");
            var sceneInstaller = Set(root.AddComponent<SimulationSceneInstaller>(), "vehicleDatabaseService", vehicleDatabaseService);
            var cameraInstaller = root.AddComponent<CameraInstaller>();
            Set(cameraInstaller, "cameraServicePrefab", Prefab<CameraService>("CameraService"));
            Set(cameraInstaller, "logicCameraTemplate", Prefab<LogicCamera>("LogicCamera"));
            Set(cameraInstaller, "cameraTemplate", cameraTemplate);
            Set(cameraInstaller, "cameraSetting", cameraSetting);

            var fsmObject = new GameObject("FSM");
            fsmObject.transform.SetParent(root.transform, false);
            Fsm = fsmObject.AddComponent<FSMOwner>();
            fsmObject.AddComponent<FSMDependencyInjector>();
            // The first state's task reads the parameter named SimulationType; the second state
            // runs the start task.
            var simulationType = new SimulationTypeTask { simulationEvent = new BBParameter<string> { name = "SimulationType" } };
            Fsm.graph.allNodes.Add(new ActionState { action = simulationType });
            Fsm.graph.allNodes.Add(new ActionState { action = new ActionList { actions = { new StartSimulationTask() } } });
            fsmObject.SetActive(true);

            // Installer order: the scene installer registers before the camera installer.
            Scope = Set(root.AddComponent<SimulationLifetimeScope>(), "installers",
                new List<SimInstaller> { sceneInstaller, cameraInstaller });
            // With the global scope as parent, each installer is injected from the global
            // container and the scene registrations can resolve global services.
            Scope.Parent = GlobalScope;
            // Listing the FSM object makes the scope inject its components, such as the dependency
            // injector, when it builds.
            Scope.autoInjectGameObjects.Add(fsmObject);
            // Activated last, once installers, parent and auto-inject list are all in place.
            root.SetActive(true);
        }

        /// <summary>
        /// A prefab asset: never activated itself, only cloned.
        /// </summary>
        private static T Prefab<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

        /// <summary>
        /// Assigns a serialized field, as the scene file does.
        /// </summary>
        private static T Set<T>(T target, string field, object value)
        {
            var type = target.GetType();
            // GetField does not return private fields declared on a base class, so the loop climbs
            // base types until one declares the name; a name no type declares ends in a
            // NullReferenceException when BaseType runs out.
            while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null)
            {
                type = type.BaseType;
            }

            type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
            // Returns the target so calls can be nested or chained.
            return target;
        }
    }
}
