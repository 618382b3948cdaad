/*
 * Asset that holds a camera's pose and lens values. LogicCamera reads Position, Rotation and
 * FieldOfView from it when it builds its camera.
 */
using UnityEngine;

namespace Dalvovo.Services
{
    [CreateAssetMenu(fileName = "CameraSetting", menuName = "ScriptableObjects/CameraSetting", order = 1)]
    public class CameraSetting : ScriptableObject
    {
        [SerializeField]
        private Vector3  position = Vector3.zero;
        
        /// <summary>
        /// Euler angles in degrees, which LogicCamera converts with Quaternion.Euler.
        /// </summary>
        [SerializeField]
        private Vector3  rotation = Vector3.zero;
        
        [SerializeField]
        private CameraType type;
        
        /// <summary>
        /// -1 has every bit set, so by default every layer is in the mask.
        /// </summary>
        [SerializeField]
        private int cullingMask = -1;
        
        [SerializeField]
        private int antialiasing = 0;
        
        [SerializeField]
        private float fieldOfView = 60;

        public Vector3 Position => position;

        public Vector3 Rotation => rotation;

        public CameraType Type => type;

        public int CullingMask => cullingMask;

        public int Antialiasing => antialiasing;

        public float FieldOfView => fieldOfView;
    }
}
