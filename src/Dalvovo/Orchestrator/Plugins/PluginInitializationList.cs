using System;
using System.Collections.Generic;

namespace Dalvovo.Orchestrator.Plugins
{
    /// <summary>
    /// Plugin types in start order for each start-up phase. The scenery loads before the services
    /// that live in it.
    /// </summary>
    public static class PluginInitializationList
    {
        public static readonly List<Type> SceneInitializationOrder = new List<Type>
        {
            typeof(ISceneryLoaderPlugin),
            typeof(IServicesLoaderPlugin)
        };

        public static readonly List<Type> NetworkInitializationOrder = new List<Type>
        {
            typeof(ISceneryLoaderPlugin),
            typeof(IServicesLoaderPlugin)
        };
    }
}
