using System.IO;
using System.Xml.Serialization;
using Dalvovo.Configuration;
using UnityEngine;

namespace Dalvovo
{
    /// <summary>
    /// Reads StreamingAssets/ConfigurationInfo.xml when created.
    /// </summary>
    public class ConfigurationManager
    {
        public ConfigurationInfo Info { get; }

        public ConfigurationManager()
        {
            using (var stream = File.OpenRead(Path.Combine(Application.streamingAssetsPath, "ConfigurationInfo.xml")))
            {
                Info = (ConfigurationInfo)new XmlSerializer(typeof(ConfigurationInfo)).Deserialize(stream);
            }
        }
    }
}
