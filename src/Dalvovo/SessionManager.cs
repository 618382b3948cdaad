using System.IO;
using System.Xml.Serialization;
using Dalvovo.Session;
using UnityEngine;

namespace Dalvovo
{
    /// <summary>
    /// Reads StreamingAssets/SessionInfo.xml on Awake; the mode is set in the Inspector.
    /// </summary>
    public class SessionManager : MonoBehaviour, ISessionManager
    {
        [SerializeField]
        private Mode mode;

        public SessionInfo SessionInfo { get; private set; }

        public Mode Mode => mode;

        private void Awake()
        {
            using (var stream = File.OpenRead(Path.Combine(Application.streamingAssetsPath, "SessionInfo.xml")))
            {
                SessionInfo = (SessionInfo)new XmlSerializer(typeof(SessionInfo)).Deserialize(stream);
            }
        }
    }
}
