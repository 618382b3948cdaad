/*
 * Vehicle built from pieces, with physics and graphics parts; callers can check readiness, fetch
 * interior components by type, directly or through a try pattern, and get start and end of spawn
 * notifications.
 */
namespace Dalvovo.Services.Vehicle
{
    public interface IConfigurableVehicle
    {
        VehiclePhysics Physics {get;}
        VehicleGraphics Graphics {get;}
        VehiclePiece GetVehiclePiece(VehicleComponent.PieceType pieceType);
        
        bool IsReady();

        T GetInteriorComponent<T>() where T : class;

        bool HasInteriorComponent<T>() where T : class;

        bool TryGetInteriorComponent<T>(out T component) where T : class;
        
        void OnStartSpawn();
        
        void OnFinishSpawn();
    }
}
