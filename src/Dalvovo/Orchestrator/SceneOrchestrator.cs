using System;
using System.Collections.Generic;
using System.Linq;
using Dalvovo.Orchestrator.Plugins;
using UnityEngine;
using VContainer.Unity;

namespace Dalvovo.Orchestrator
{
    /// <summary>
    /// Scene entry point. Starts the registered plugins one at a time in the given order, each after
    /// the previous one reports ready, and is ready after the last. On scene exit it finalizes the
    /// scene services, then disposes every plugin.
    /// </summary>
    public class SceneOrchestrator : IOrchestrator, IStartable, IDisposable
    {
        private readonly List<IOrchestratorPlugin> _plugins;
        private int _pluginIndex = -1;

        public bool IsReady { get; private set; }
        public event Action OnLoadComplete;

        public SceneOrchestrator(IReadOnlyList<IOrchestratorPlugin> plugins, IReadOnlyList<Type> initializationPluginOrder)
        {
            _plugins = initializationPluginOrder.Select(type => plugins.First(type.IsInstanceOfType)).ToList();
        }

        public void Start()
        {
            InitNextPlugin();
        }

        private void InitNextPlugin()
        {
            if (++_pluginIndex < _plugins.Count)
            {
                var plugin = _plugins[_pluginIndex];
                Debug.Log($"{GetType()} Initialize plugin [{plugin.GetType()}] ({_pluginIndex + 1}/{_plugins.Count})");
                plugin.OnPluginReady += OnPluginReady;
                plugin.OnPluginFailed += OnPluginFailed;
                plugin.Initialize();
            }
            else
            {
                IsReady = true;
                Debug.Log($"{GetType()} Scene ready");
                OnLoadComplete?.Invoke();
            }
        }

        private void OnPluginReady(IOrchestratorPlugin plugin)
        {
            plugin.OnPluginReady -= OnPluginReady;
            plugin.OnPluginFailed -= OnPluginFailed;
            InitNextPlugin();
        }

        /// <summary>
        /// A failed plugin is not followed by the next one, so the scene does not become ready.
        /// </summary>
        private void OnPluginFailed(int groupCode, int errorCode, string reason)
        {
            Debug.LogError($"{GetType()} Plugin [{_plugins[_pluginIndex].GetType()}] failed ({groupCode}/{errorCode}): {reason}");
        }

        public void Dispose()
        {
            foreach (var servicesLoader in _plugins.OfType<IServicesLoaderPlugin>())
            {
                servicesLoader.FinalizeInScene();
            }

            foreach (var plugin in _plugins)
            {
                Debug.Log($"{GetType()} Dispose plugin [{plugin.GetType()}]");
                plugin.Dispose();
            }
        }
    }
}
