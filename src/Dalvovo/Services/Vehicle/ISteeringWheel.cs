/*
 * Steering input contract, configured with a dead zone, a bias and a scale flag.
 */
namespace Dalvovo.Services.Vehicle {
    public interface ISteeringWheel {
        void Init(float deadZone, float bias, bool scale);
        void SetInput(float steerWheel);
    }
}
