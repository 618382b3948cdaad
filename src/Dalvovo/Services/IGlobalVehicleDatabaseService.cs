/*
 * Global service that maps a user vehicle choice to the list of its vehicle component kinds.
 */
using System.Collections.Generic;
using Dalvovo.Services.Vehicle;

namespace Dalvovo.Services
{
    public interface IGlobalVehicleDatabaseService : IGlobalService
    {
        List<VehicleComponents> GetComponentsUserVehicleIds(UserVehicles userVehicles);
    }
}
