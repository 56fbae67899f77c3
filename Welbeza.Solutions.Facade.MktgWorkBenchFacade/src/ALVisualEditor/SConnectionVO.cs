using System.Xml;
using System.Xml.Serialization;

namespace ALVisualEditor.Diagram
{
    /// <summary>
    /// A connection of a diagram, from one shape to another.
    /// </summary>
    public class SConnectionVO
    {
        [XmlAttribute("id")]
        public string id { get; set; }

        [XmlAttribute("From")]
        public string From { get; set; }

        [XmlAttribute("To")]
        public string To { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] OtherAttributes { get; set; }

        [XmlAnyElement]
        public XmlElement[] Content { get; set; }
    }
}
