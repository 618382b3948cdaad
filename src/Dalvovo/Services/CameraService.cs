/*
 * Scene service that builds the main logic camera through LogicCameraFactory, attaches it to the
 * main vehicle's camera pivot and then reports ready. Finalizing does nothing.
 */
using Dalvovo.Services.Vehicle;
using UnityEngine;
using VContainer;

namespace Dalvovo.Services
{
    public class CameraService : MonoBehaviour, ICameraService
    {
        public string ServiceName => GetType().ToString();
        public bool IsServiceReady { get; private set; }
        
        public event ServiceReady OnServiceReady;
        public event ServiceInitializationFailed OnServiceFailed;
        
        private LogicCamera mainCamera;
        private LogicCameraFactory logicCameraFactory;
        private IVehicleService vehicleService;
        
        public ILogicCamera MainLogicCamera => mainCamera;

        [Inject]
        private void Resolve(LogicCameraFactory logicCameraFactory, IVehicleService vehicleService)
        {
            this.logicCameraFactory = logicCameraFactory;
            this.vehicleService = vehicleService;
        }
        
        public void InitializeInScene()
        {
            // Needs the vehicle service to already have a main vehicle with a CAMERA_PIVOT piece
            // that carries a Pivot. The scene order starts IVehicleService before ICameraService
            // for this reason.
            mainCamera = (LogicCamera) logicCameraFactory.Create();
            Pivot pivot =
                vehicleService.Vehicle.MainVehicle.GetVehiclePiece(VehicleComponent.PieceType.CAMERA_PIVOT).Go.GetComponent<Pivot>();
            // Passing false for worldPositionStays keeps the camera's local offset, so the camera
            // sits at the pivot.
            mainCamera.transform.SetParent(pivot.transform, false);
            IsServiceReady = true;
            OnServiceReady?.Invoke(this);
        }

        public void FinalizeInScene()
        {
            
        }
    }
}
