/*
 * Defines user vehicle choices, the matching component set kinds, and a vehicle that exposes its
 * main configurable part.
 */
using UnityEngine;

namespace Dalvovo.Services.Vehicle
{
    public enum UserVehicles {
        Visual,
        Dragon8x8
    }

    public enum VehicleComponents {
        Visual,
        Dragon8x8,
    }

    public interface IVehicle
    {
        IConfigurableVehicle MainVehicle { get; }
    }
}
