using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Dalvovo
{
    /// <summary>
    /// Reads StreamingAssets/SimulationInfo.xml (scenery, spawn point and vehicle) when created.
    /// </summary>
    public class SimulationManager
    {
        public SimulationInfo SimulationInfo { get; }

        public SimulationManager()
        {
            using (var stream = File.OpenRead(Path.Combine(Application.streamingAssetsPath, "SimulationInfo.xml")))
            {
                SimulationInfo = (SimulationInfo)new XmlSerializer(typeof(SimulationInfo)).Deserialize(stream);
            }
        }
    }
}
