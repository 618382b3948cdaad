/*
 * Scene service that exposes a vehicle through its Vehicle property.
 */
namespace Dalvovo.Services.Vehicle
{
    public interface IVehicleService : ISceneService
    {
        IVehicle Vehicle {
            get;
        }
    }
}
