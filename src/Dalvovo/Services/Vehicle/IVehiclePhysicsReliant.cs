/*
 * Marks objects that receive a vehicle physics reference through a setter.
 */
namespace Dalvovo.Services.Vehicle
{
    public interface IVehiclePhysicsReliant
    {
        void SetVehiclePhysics(IVehiclePhysics vehiclePhysics);
    }
}
