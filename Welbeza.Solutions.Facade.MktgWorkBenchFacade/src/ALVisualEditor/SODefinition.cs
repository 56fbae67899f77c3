using System.Xml;
using System.Xml.Serialization;

namespace ALVisualEditor.Stencils
{
    /// <summary>
    /// A shape definition of a stencil library: its id, localized display value and the rest of
    /// its attributes and content as the library file holds them.
    /// </summary>
    public class SODefinition
    {
        [XmlAttribute("id")]
        public string id { get; set; }

        [XmlAttribute("displayvalue")]
        public string displayvalue { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] OtherAttributes { get; set; }

        [XmlAnyElement]
        public XmlElement[] Content { get; set; }
    }
}
