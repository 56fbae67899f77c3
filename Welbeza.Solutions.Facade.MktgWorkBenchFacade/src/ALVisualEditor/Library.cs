using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace ALVisualEditor.Stencils
{
    /// <summary>
    /// A stencil library: the shape definitions (SODefinition) a diagram may use.
    /// </summary>
    [XmlRoot("Library")]
    public class Library
    {
        [XmlAttribute("name")]
        public string name { get; set; }

        [XmlElement("SODefinition")]
        public List<SODefinition> SODefinitions { get; set; } = new List<SODefinition>();
    }
}
