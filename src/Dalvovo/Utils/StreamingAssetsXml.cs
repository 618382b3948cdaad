/*
 * Deserializes a file under Application.streamingAssetsPath into T with XmlSerializer; a given
 * root replaces T's root element. A missing file or bad XML throws to the caller.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace Dalvovo.Utils
{
    /// <summary>
    /// Reads the XML files shipped in StreamingAssets.
    /// </summary>
    public static class StreamingAssetsXml
    {
        public static T Read<T>(string fileName, XmlRootAttribute root = null)
        {
            using (var stream = File.OpenRead(Path.Combine(Application.streamingAssetsPath, fileName)))
            {
                return (T)new XmlSerializer(typeof(T), root).Deserialize(stream);
            }
        }
    }
}
