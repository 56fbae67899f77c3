using System.Xml;
using System.Xml.Serialization;

namespace ALVisualEditor.Diagram
{
    /// <summary>
    /// A shape of a diagram: its id, the stencil definition it is drawn from (defid), its
    /// position and any further attributes or content the client keeps on it.
    /// </summary>
    public class SObjectVO
    {
        [XmlAttribute("id")]
        public string id { get; set; }

        [XmlAttribute("defid")]
        public string defid { get; set; }

        [XmlAttribute("x")]
        public double x { get; set; }

        [XmlAttribute("y")]
        public double y { get; set; }

        [XmlAnyAttribute]
        public XmlAttribute[] OtherAttributes { get; set; }

        [XmlAnyElement]
        public XmlElement[] Content { get; set; }
    }
}
