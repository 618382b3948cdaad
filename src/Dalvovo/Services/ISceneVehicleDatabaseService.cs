/*
 * Scene service that returns the vehicle components making up a chosen user vehicle.
 */
using System.Collections.Generic;
using Dalvovo.Services.Vehicle;

namespace Dalvovo.Services
{
    public interface ISceneVehicleDatabaseService : ISceneService
    {
        List<VehicleComponent> GetComponentsUserVehicle(UserVehicles userVehicles);
    }
}
