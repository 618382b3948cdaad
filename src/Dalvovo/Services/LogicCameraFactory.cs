/*
 * Builds logic cameras from the templates handed over at construction. Each Create instantiates a
 * new rig through the container, so its injected fields are filled, then calls the rig's Create
 * with the camera template and setting.
 */
using VContainer;
using VContainer.Unity;

namespace Dalvovo.Services
{
    public class LogicCameraFactory
    {
        private readonly LogicCamera logicCameraTemplate;
        private readonly CameraTemplateWrapper cameraTemplate;
        private readonly CameraSetting cameraSetting;
        private readonly IObjectResolver container;
        
        public LogicCameraFactory(
            LogicCamera logicCameraTemplate,
            CameraTemplateWrapper cameraTemplate,
            CameraSetting cameraSetting,
            IObjectResolver container)
        {
            this.logicCameraTemplate = logicCameraTemplate;
            this.cameraTemplate = cameraTemplate;
            this.cameraSetting = cameraSetting;
            this.container = container;
        }
        
        public ILogicCamera Create()
        {
            // The template must carry an ILogicCamera component, which is looked up on its root
            // object.
            var logicCamera = container.Instantiate(logicCameraTemplate).GetComponent<ILogicCamera>();
            logicCamera.Create(cameraTemplate, cameraSetting);
            return logicCamera;
        }
    }
}
