/*
 * Exposes the parsed configuration as a read-only property; registered as a singleton in the
 * global container, it is read once per container.
 */
using Dalvovo.Configuration;
using Dalvovo.Utils;

namespace Dalvovo
{
    /// <summary>
    /// Reads StreamingAssets/ConfigurationInfo.xml when created.
    /// </summary>
    public class ConfigurationManager
    {
        public ConfigurationInfo Info { get; } = StreamingAssetsXml.Read<ConfigurationInfo>("ConfigurationInfo.xml");
    }
}
