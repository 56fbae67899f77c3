using System.Collections.Generic;
using System.Xml.Serialization;

namespace ALVisualEditor.Diagram
{
    /// <summary>
    /// A visual editor diagram as the Flex client sends it: its id, the stencil library it uses,
    /// its shapes (SObjects/SObject) and connections (SConnections/SConnection).
    /// </summary>
    [XmlRoot("Diagram")]
    public class DiagramVO
    {
        [XmlAttribute("id")]
        public string id { get; set; }

        [XmlAttribute("library")]
        public string library { get; set; }

        [XmlArray("SObjects")]
        [XmlArrayItem("SObject")]
        public List<SObjectVO> SObjects { get; set; } = new List<SObjectVO>();

        [XmlArray("SConnections")]
        [XmlArrayItem("SConnection")]
        public List<SConnectionVO> SConnections { get; set; } = new List<SConnectionVO>();
    }
}
