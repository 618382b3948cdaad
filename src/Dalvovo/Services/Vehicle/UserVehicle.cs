using System;
using System.Collections.Generic;

namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// The components a user vehicle is built from.
    /// </summary>
    [Serializable]
    public class UserVehicle
    {
        public List<VehicleComponents> ComponentUserVehicles = new List<VehicleComponents>();
    }
}
