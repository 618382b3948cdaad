/*
 * Loads every build scene whose path contains the simulation's scenery name, one at a time and
 * additively through the network scene manager, then raises the plugin-ready event. Initialize
 * builds a queue of scene paths. LoadScene dequeues one, strips it to a bare scene name and
 * requests the load. The load-complete handler detaches itself and calls LoadScene again, so loads
 * run strictly in sequence. When the queue is empty, memory is released and Initialized signals
 * readiness.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalvovo.Services.Network;
using UnityEngine;
using UnityEngine.SceneManagement;
using VContainer;

namespace Dalvovo.Orchestrator.Plugins
{
    public class SceneryLoaderPlugin : BaseOrchestratorPlugin, ISceneryLoaderPlugin
    {
        public string ServiceName => GetType().ToString();

        private SimulationManager _simulationManager;
        private INetworkService _networkService;

        private Queue<string> scenesToLoad;
        private const string LightingSufix = "_lighting";

        public event SceneryLoaded OnSceneryLoaded;

        [Inject]
        private void Resolve(SimulationManager simulationManager, INetworkService networkService)
        {
            _simulationManager = simulationManager;
            _networkService = networkService;
        }

        public override void Initialize()
        {
            base.Initialize();
            EnqueueScenes();
            LoadScene();
        }

        /// <summary>
        /// Orders the queue so that scenes whose lower-cased path contains "_lighting" come last,
        /// and only the first such scene is kept. Example: Port.unity, Port_Lighting.unity and
        /// Port_Props.unity queue as Port, Port_Props, Port_Lighting.
        /// </summary>
        private void EnqueueScenes()
        {
            var sceneryName = _simulationManager.SimulationInfo.Scenery;
            scenesToLoad = new Queue<string>();
            var scenes = GetScenes(sceneryName);
            
            // An empty result is only logged. The queue stays empty, no scene is loaded and the
            // load finishes at once.
            if (scenes.Count == 0)
            {
                Debug.LogError("No existen escenas para " + sceneryName);
            }

            foreach (string scn in scenes)
            {
                if (!scn.ToLowerInvariant().Contains(LightingSufix))
                {
                    scenesToLoad.Enqueue(scn);
                }
            }

            if (scenes.Any(scn => scn.ToLowerInvariant().Contains(LightingSufix)))
            {
                scenesToLoad.Enqueue(scenes.First(scn => scn.ToLowerInvariant().Contains(LightingSufix)));
            }
        }

        private List<string> GetScenes(string sceneryName)
        {
            var namesList = new List<string>();
            // Scans the build settings by index, so only scenes listed there can be found. The
            // match is a plain substring test on the full path.
            for (int i = 0; i < SceneManager.sceneCountInBuildSettings; i++)
            {
                string scenePath = SceneUtility.GetScenePathByBuildIndex(i);
                if (scenePath.Contains(sceneryName) && !namesList.Contains(sceneryName))
                {
                    namesList.Add(scenePath);
                }
            }

            return namesList;
        }

        private void LoadScene()
        {
            if (scenesToLoad.Count > 0)
            {
                var sceneToLoad = scenesToLoad.Dequeue();
                LoadScene(sceneToLoad, LoadSceneMode.Additive);
            }
            else
            {
                FinishLoad();
            }
        }

        private void LoadScene(string sceneName, LoadSceneMode loadSceneMode)
        {
            if (string.IsNullOrEmpty(sceneName))
            {
                Debug.LogError(ServiceName + " Scene name is empty or null loading scene");
                // An empty entry still advances the chain: the completion handler is called
                // directly, so the next queued scene loads.
                OnSceneLoadComplete(0, String.Empty, loadSceneMode);
                return;
            }

            // Turns a build path into a scene name. Example: "Assets/Scenes/Port.unity" becomes
            // "Assets/Scenes/Port", then the first 14 characters, up to and including the last
            // slash, are removed, leaving "Port". A path without a slash loses nothing.
            sceneName = sceneName.Replace(".unity", "").Remove(0, (sceneName.LastIndexOf("/") + 1));
            LoadNetworkScene(sceneName, loadSceneMode);
        }
        
        private void LoadNetworkScene(string sceneName, LoadSceneMode loadSceneMode)
        {
            // Subscribes before the load request so the handler is attached when completion
            // arrives. The handler removes itself, so only one subscription exists between loads.
            _networkService.NetworkSceneManager.OnLoadComplete += OnSceneLoadComplete;
            _networkService.NetworkSceneManager.LoadScene(sceneName, loadSceneMode);
        }

        private void OnSceneLoadComplete(ulong clientId, string sceneName, LoadSceneMode loadSceneMode)
        {
            _networkService.NetworkSceneManager.OnLoadComplete -= OnSceneLoadComplete;
            LoadScene();
        }

        public void UnloadScene(Scene scene)
        {
            _networkService.NetworkSceneManager.UnloadScene(scene);
        }

        private void FinishLoad()
        {
            // Runs after the last additive load and frees memory before Initialized announces
            // readiness.
            GC.Collect();
            Resources.UnloadUnusedAssets();
            Initialized();
        }

        public override void Dispose()
        {
            if (_networkService.NetworkSceneManager != null)
            {
                _networkService.NetworkSceneManager.OnLoadComplete -= OnSceneLoadComplete;
            }
        }
    }
}
