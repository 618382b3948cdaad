/*
 * XML shape of the session file read with XmlSerializer. Top-level values are child elements of
 * SessionInfo. Each entry of NetworkConnections is a Connection element whose fields are
 * attributes, for example a Connection element with NetworkConnectionId="1" and SpawnPointId="0".
 */
using System.Xml.Serialization;

namespace Dalvovo.Session
{
    [XmlRoot("SessionInfo")]
    public class SessionInfo 
    {
        [XmlElement]
        public string NetworkConnectionType;
        
        [XmlElement]
        public int NetworkConnectionId;
        
        [XmlElement] 
        public string WindowName;
        
        [XmlElement]
        public string Ip;
        
        [XmlElement]
        public string Port;
        
        [XmlArray("NetworkConnections"), XmlArrayItem("Connection")]
        public NetworkConnection[] NetworkConnections;
    }
    
    public class NetworkConnection
    {
        [XmlAttribute]
        public int NetworkConnectionId;

        [XmlAttribute]
        public string   NetworkConnectionType;
        
        /// <summary>
        /// ConnectionService parses this as a UserVehicles member.
        /// </summary>
        [XmlAttribute]
        public string UserVehicleId;

        [XmlAttribute]
        public string SpawnPointType;
        
        [XmlAttribute]
        public int SpawnPointId;
    }

}
