/*
 * Read-only pair of a spawn position and a rotation vector, set only through the constructor. The
 * default value holds two zero vectors.
 */
using UnityEngine;

namespace Dalvovo.Services
{
    public struct SpawnPointData
    {
        private Vector3 position;
        private Vector3 rotation;

        public Vector3 Position => position;

        public Vector3 Rotation => rotation;

        public SpawnPointData(Vector3 position, Vector3 rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }
    }
}
