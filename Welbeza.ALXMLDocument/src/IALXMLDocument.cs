/*
 * Declares the writer-style members for building an XML document element by element, then reading
 * its finished text.
 */
using System;

namespace Welbeza
{
  interface IALXMLDocument
  {
    String Outerxml { get; }
    String InnerText { set; }
    void CreateNode(String nodeName);
    void AppendChildNode(String parentNodeName, String nodeName);
    void SetAttribute(String attributeName, String attributeValue);
    void Close();
  }
}
