using Dalvovo.Utils;

namespace Dalvovo
{
    /// <summary>
    /// Reads StreamingAssets/SimulationInfo.xml (scenery, spawn point and vehicle) when created.
    /// </summary>
    public class SimulationManager
    {
        public SimulationInfo SimulationInfo { get; } = StreamingAssetsXml.Read<SimulationInfo>("SimulationInfo.xml");
    }
}
