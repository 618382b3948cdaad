/*
 * Looks up one or all vehicle components of a given type.
 */
using UnityEngine;

namespace Dalvovo.Services.Vehicle
{
    public interface IContainer
    {
        T GetVehicleComponent<T>() where T : class;
        T[] GetVehicleComponents<T>() where T : class;
    }
}
