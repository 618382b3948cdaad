/*
 * Registers the camera parts with the VContainer builder. The camera service is created from its
 * prefab as a singleton exposed through its interfaces, and the factory is a singleton. The three
 * serialized references are registered as instances, and they are what LogicCameraFactory's
 * constructor receives.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace Dalvovo.Services
{
    public class CameraInstaller : SimInstaller
    {
        [SerializeField]
        private CameraService cameraServicePrefab;
        
        [SerializeField]
        private LogicCamera logicCameraTemplate;
        
        [SerializeField]
        private CameraTemplateWrapper cameraTemplate;
        
        [SerializeField]
        private CameraSetting cameraSetting;
        
        public override void Install(IContainerBuilder builder)
        {
            builder.RegisterComponentInNewPrefab(cameraServicePrefab, Lifetime.Singleton).AsImplementedInterfaces();
            builder.Register<LogicCameraFactory>(Lifetime.Singleton);
            builder.RegisterComponent(logicCameraTemplate);
            builder.RegisterComponent(cameraTemplate);
            builder.RegisterComponent(cameraSetting);
        }
    }
}
