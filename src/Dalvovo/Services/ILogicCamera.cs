/*
 * Groups a list of Unity cameras with a main one, built from a camera template and a camera
 * setting.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Dalvovo.Services
{
    public interface ILogicCamera
    {
        List<Camera> Cameras { get; }
        Camera MainCamera { get; }
        void Create(CameraTemplateWrapper cameraTemplate, CameraSetting cameraSetting);
    }
}
