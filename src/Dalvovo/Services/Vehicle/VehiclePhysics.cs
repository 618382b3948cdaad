namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// The component that carries the vehicle's physics.
    /// </summary>
    public class VehiclePhysics : VehicleComponent, IVehiclePhysics
    {
    }
}
