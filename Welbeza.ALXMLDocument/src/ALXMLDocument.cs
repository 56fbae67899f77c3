using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Welbeza
{
  /// <summary>
  /// Builds one XML document in memory through a single writer; the element stack mirrors which
  /// elements are still open, with the root always at the bottom until the document is finished.
  /// </summary>
  public class ALXMLDocument : IALXMLDocument
  {
    private const Char QUOTE_CHAR = '\"';
    private const int INDENTATION_LEVEL = 2;

    StringWriter xmlContent;
    XmlTextWriter xmlWriter;
    Stack<String> elementStack;
    String xmlData;

    public ALXMLDocument(String rootName)
    {
      xmlContent = new StringWriter();
      xmlWriter = new XmlTextWriter(xmlContent);
      // Attribute values are written between double quotes.
      xmlWriter.QuoteChar = QUOTE_CHAR;
      xmlWriter.Formatting = Formatting.Indented;
      xmlWriter.Indentation = INDENTATION_LEVEL;
      xmlWriter.WriteStartDocument();
      xmlWriter.WriteStartElement(rootName);
      elementStack = new Stack<string>();
      // The root stays on the stack so CreateNode and AppendChildNode never close it.
      elementStack.Push(rootName);
    }

    /// <summary>
    /// returns all the data in the xml table.
    /// </summary>
    public String Outerxml
    {
      get
      {
        // The first read closes every open element and captures the text; later reads reuse that
        // text.
        if (String.IsNullOrEmpty(xmlData))
          emptyStack();

        // Strips the declaration that WriteStartDocument produced, which names utf-16 because the
        // writer targets a string.
        xmlData = xmlData.Replace("<?xml version=\"1.0\" encoding=\"utf-16\"?>", "");
        return xmlData;
      }
    }

    public String InnerText
    {
      set
      {
        xmlWriter.WriteString(value);
      }
    }

    public String InnerXML
    {
      set
      {
        xmlWriter.WriteRaw(value);
      }
    }


    /// <summary>
    /// For ALX Apps only, Creates a new xml node  of a given name and makes it the current
    /// element for any new writting.
    /// 
    /// </summary>
    /// <param name="nodeName"> Name of the element node.</param>
    /// 
    public void CreateNode(String nodeName)
    {
      // root element is already created
      if (elementStack.Count > 1)
      {
        // close all the open unclosed nodes
        while(elementStack.Count != 1)
        {
          xmlWriter.WriteEndElement();
          elementStack.Pop();
        }
      }

      xmlWriter.WriteStartElement(nodeName);
      elementStack.Push(nodeName);
    }

    /// <summary>
    /// For ALX Apps only,
    /// Append a node to the  parent node and only Appends to a node if it exists, else creates a new node as a child
    /// of the document table element.
    /// 
    /// Append the new node to the given node if it exists, if the node does not exist, creates a new node and appends it 
    /// as a child node to the root table node.
    /// 
    /// </summary>
    /// <param name="parentNodeName">name of the xmlTable node to append the child element node.</param>
    /// <param name="nodeName"> Name of the element node to be added.</param>
    /// 
    /// 
    public void AppendChildNode(String parentNodeName, String nodeName)
    {
      // Elements are closed up to the named parent; if no open element has that name, unwinding
      // stops at the root and the new node goes there.
      String name = elementStack.Peek();

      if (name != parentNodeName)
      {
        // close all the open unclosed nodes
        while (name != parentNodeName && elementStack.Count > 1)
        {
          elementStack.Pop();
          name = elementStack.Peek();
          xmlWriter.WriteEndElement();
        }
      }

      xmlWriter.WriteStartElement(nodeName);
      elementStack.Push(nodeName);
    }

    /// <summary>
    /// For ALX Apps only,
    /// You can add attributesx to the current node. Make sure you are on the right
    /// current node.
    /// </summary>
    /// <param name="attributeName"> name of the attribute</param>
    /// <param name="attributeValue"> attribute's value</param>
    public void SetAttribute(String attributeName, String attributeValue)
    {
      xmlWriter.WriteAttributeString(attributeName, attributeValue);
    }

    public void Close()
    {
      emptyStack();
      xmlWriter.Close();
    }

    /// <summary>
    /// Empty the xml stack and close all elements in the xml.
    /// </summary>
    private void emptyStack()
    {
      // Closes the root as well, after which no further nodes can be written.
      while (elementStack.Count > 0)
      {
        xmlWriter.WriteEndElement();
        elementStack.Pop();
      }

      // Guards against finishing the document twice when Close follows a read of Outerxml.
      if (String.IsNullOrEmpty(xmlData))
      {
        xmlWriter.WriteEndDocument();
        xmlData = xmlContent.ToString();
      }
    }

    
  }
}
