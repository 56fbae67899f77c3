using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using ALVisualEditor.Diagram;
using ALVisualEditor.Stencils;

namespace ALVisualEditor
{
    /// <summary>
    /// Turns diagrams and stencil libraries from and to their XML.
    /// </summary>
    public static class VisualEditorHelper
    {
        public static DiagramVO DeserializeDiagram(string DiagramXML)
        {
            return (DiagramVO)new XmlSerializer(typeof(DiagramVO)).Deserialize(new StringReader(DiagramXML));
        }

        public static Library DeserializeLibrary(string LibraryXML)
        {
            return (Library)new XmlSerializer(typeof(Library)).Deserialize(new StringReader(LibraryXML));
        }

        /// <summary>
        /// The diagram's XML, without declaration or namespace declarations (root element Diagram).
        /// </summary>
        public static string SerializeDiagram(DiagramVO Diagram)
        {
            StringBuilder sbXML = new StringBuilder();
            XmlSerializerNamespaces objNamespaces = new XmlSerializerNamespaces();
            objNamespaces.Add(string.Empty, string.Empty);
            using (XmlWriter objWriter = XmlWriter.Create(sbXML, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                new XmlSerializer(typeof(DiagramVO)).Serialize(objWriter, Diagram, objNamespaces);
            }
            return sbXML.ToString();
        }
    }
}
