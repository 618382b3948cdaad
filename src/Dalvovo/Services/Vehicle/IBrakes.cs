/*
 * Takes service brake and hand brake inputs as float values.
 */
namespace Dalvovo.Services.Vehicle
{
    public interface IBrakes
    {
        void SetBrakesInput(float v);
        void SetHandBrakeInput(float v);
    }
}
