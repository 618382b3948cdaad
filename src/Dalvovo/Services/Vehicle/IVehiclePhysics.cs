namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// The physics of a vehicle, handed to the components that rely on it.
    /// </summary>
    public interface IVehiclePhysics
    {
    }
}
