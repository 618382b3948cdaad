using Dalvovo.Session;
using Dalvovo.Utils;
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
            SessionInfo = StreamingAssetsXml.Read<SessionInfo>("SessionInfo.xml");
        }
    }
}
