/*
 * XML data record with a SimulationInfo root holding a scenery name, an integer spawn point and a
 * vehicle name.
 */
using System.Xml.Serialization;

[XmlRoot("SimulationInfo")]
public class SimulationInfo
{
    [XmlElement]
    private string scenery;
    [XmlElement]
    private int spawnPoint;
    [XmlElement]
    private string vehicle;

    /// <summary>
    /// XmlSerializer reads only public members, so these properties supply the serialized elements.
    /// </summary>
    public string Scenery { get => scenery; set => scenery = value; }
    public int SpawnPoint { get => spawnPoint; set => spawnPoint = value; }
    public string Vehicle { get => vehicle; set => vehicle = value; }
}
