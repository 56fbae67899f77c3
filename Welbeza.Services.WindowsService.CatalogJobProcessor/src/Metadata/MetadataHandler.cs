using System;
using System.IO;
using System.Text;
using System.Xml;

namespace Welbeza.Metadata
{
    /// <summary>
    /// Reads the XMP packet embedded in a file and maps it onto a tenant's facets.
    /// </summary>
    public class MetadataHandler
    {
        /// <summary>
        /// FacetConfigXML (the tenant's part of the XMP facet configuration) lists facet
        /// collections as COLLECTION/RECORD/FIELD elements, each FIELD naming its XMP property in
        /// the XMPProperty attribute, for example &lt;TITLE XMPProperty="dc:title"/&gt;. The result
        /// has the same shape under a Root element, with each field holding the value found in
        /// the packet; fields without a value are left out. A file without an XMP packet gives an
        /// empty ExtractedText. Returns null on success, else the error message.
        /// </summary>
        public static string ExtractXMPFromFile(string MetadataProcessor, string FilePath, string FacetConfigXML, ref string ExtractedText)
        {
            try
            {
                ExtractedText = null;
                string FileText = Encoding.UTF8.GetString(File.ReadAllBytes(FilePath));
                int Start = FileText.IndexOf("<x:xmpmeta", StringComparison.Ordinal);
                int End = FileText.IndexOf("</x:xmpmeta>", StringComparison.Ordinal);
                if (Start < 0 || End < Start)
                    return null;

                XmlDocument PacketDoc = new XmlDocument();
                PacketDoc.XmlResolver = null;
                PacketDoc.LoadXml(FileText.Substring(Start, End - Start + "</x:xmpmeta>".Length));
                XmlNamespaceManager NamespaceManager = new XmlNamespaceManager(PacketDoc.NameTable);
                foreach (XmlAttribute Declaration in PacketDoc.SelectNodes("//namespace::*"))
                {
                    if (Declaration.LocalName != "xml" && Declaration.LocalName != "xmlns")
                        NamespaceManager.AddNamespace(Declaration.LocalName, Declaration.Value);
                }

                XmlDocument ConfigDoc = new XmlDocument();
                ConfigDoc.LoadXml("<Root>" + FacetConfigXML + "</Root>");
                foreach (XmlElement Field in ConfigDoc.SelectNodes("/Root/*/*/*[@XMPProperty]"))
                {
                    string Property = Field.GetAttribute("XMPProperty");
                    XmlNode Value = null;
                    if (Property.IndexOf(':') < 0 || NamespaceManager.HasNamespace(Property.Substring(0, Property.IndexOf(':'))))
                    {
                        Value = PacketDoc.SelectSingleNode("//rdf:Description/@" + Property, NamespaceManager)
                             ?? PacketDoc.SelectSingleNode("//rdf:Description/" + Property, NamespaceManager);
                    }
                    Field.RemoveAttribute("XMPProperty");
                    if (Value == null || string.IsNullOrEmpty(Value.InnerText.Trim()))
                        Field.ParentNode.RemoveChild(Field);
                    else
                        Field.InnerText = Value.InnerText.Trim();
                }
                ExtractedText = ConfigDoc.OuterXml;
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
