/*
 * Ordered lists of service interface types for each start phase, where position in a list is the
 * start order. The network and replay lists are empty.
 */
using System;
using System.Collections.Generic;
using Dalvovo.Services.Vehicle;

namespace Dalvovo.Services
{
    /// <summary>
    /// tipo de servicio y prioridad de creación por fase de inicio
    /// </summary>
    public static class ServicesInitializationList
    {
        /// <summary>
        /// IVehicleService comes before ICameraService because CameraService reads the main vehicle
        /// when it initializes.
        /// </summary>
        public static readonly List<Type> SceneInitializationOrder = new List<Type>
        {
            typeof(ISceneVehicleDatabaseService),
            typeof(ISpawnPointService),
            typeof(IVehicleService),
            typeof(ICameraService),
            typeof(IConnectionService)
        };

        public static readonly List<Type> NetworkInitializationOrder = new List<Type>
        {
        };

        public static readonly List<Type> ReplayInitializationOrder = new List<Type>
        {
        };
    }
}
