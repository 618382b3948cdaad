namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// The component that carries the vehicle's visual model.
    /// </summary>
    public class VehicleGraphics : VehicleComponent
    {
    }
}
