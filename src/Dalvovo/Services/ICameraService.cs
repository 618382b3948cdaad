/*
 * Scene service that exposes the main logic camera, which holds the Unity cameras.
 */
using UnityEngine;

namespace Dalvovo.Services
{
    public interface ICameraService : ISceneService
    {
        ILogicCamera MainLogicCamera {get;}
    }
}
