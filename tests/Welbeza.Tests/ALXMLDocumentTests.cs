using System.Xml;
using Xunit;

namespace Welbeza.Tests
{
    public class ALXMLDocumentTests
    {
        [Fact]
        public void BuildsNodesAndAttributesIntoOuterxml()
        {
            var doc = new ALXMLDocument("Root");
            doc.CreateNode("Item");
            doc.SetAttribute("Name", "A");
            doc.AppendChildNode("Item", "Child");
            doc.InnerText = "text";

            var xml = new XmlDocument();
            xml.LoadXml(doc.Outerxml);

            Assert.Equal("Root", xml.DocumentElement.Name);
            Assert.Equal("A", xml.SelectSingleNode("/Root/Item/@Name").Value);
            Assert.Equal("text", xml.SelectSingleNode("/Root/Item/Child").InnerText);
        }
    }
}
