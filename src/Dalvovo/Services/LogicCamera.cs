/*
 * Rig object that owns the scene camera. Create instantiates the camera template as its child and
 * records it as MainCamera and as the only entry of Cameras. It then applies the setting's
 * position, rotation and field of view.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dalvovo.Services
{
    public class LogicCamera : MonoBehaviour, ILogicCamera
    {
        public List<Camera> Cameras { get; private set; }
        public Camera MainCamera { get; private set; }

        public void Create(CameraTemplateWrapper cameraTemplate, CameraSetting cameraSetting)
        {
            CreateCamera(cameraTemplate);
            ApplySetting(cameraSetting);
        }

        private void CreateCamera(CameraTemplateWrapper cameraTemplate)
        {
            MainCamera = Instantiate(cameraTemplate).GetComponent<Camera>();
            MainCamera.transform.SetParent(transform, false);
            Cameras = new List<Camera> { MainCamera };
        }

        private void ApplySetting(CameraSetting cameraSetting)
        {
            // These are world-space values applied after parenting, so they become an offset
            // relative to where this object is placed at that moment.
            MainCamera.transform.position = cameraSetting.Position;
            MainCamera.transform.rotation = Quaternion.Euler(cameraSetting.Rotation);
            MainCamera.fieldOfView = cameraSetting.FieldOfView;
        }
    }
}
