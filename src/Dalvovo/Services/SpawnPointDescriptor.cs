using System.Xml.Serialization;
using UnityEngine;

namespace Dalvovo.Services
{
    /// <summary>
    /// A spawn point as StreamingAssets/SpawnPoints.xml lists it: id, type, position and rotation
    /// (Euler angles in degrees).
    /// </summary>
    [XmlType("SpawnPoint")]
    public class SpawnPointDescriptor
    {
        [XmlAttribute]
        public int Id;

        [XmlAttribute]
        public SpawnPointType SpawnPointType;

        public Vector3 Position;

        public Vector3 Rotation;

        public SpawnPointDescriptor()
        {
        }

        public SpawnPointDescriptor(SpawnPointData spawnPointData)
        {
            Position = spawnPointData.Position;
            Rotation = spawnPointData.Rotation;
        }
    }
}
