/*
 * XML root element ConfigurationInfo that holds one string, the simulation info type, exposed
 * through SimulationInfoType.
 */
using System.Xml.Serialization;

namespace Dalvovo.Configuration
{
    [XmlRoot("ConfigurationInfo")]
    public class ConfigurationInfo
    {
        [XmlElement]
        private string simulationInfoType;
        public string SimulationInfoType
        {
            get => simulationInfoType;
            set => simulationInfoType = value;
        }
    }
}
