using System.Xml.XPath;
using System.IO;

namespace ALVisualWorkflow
{
    /// <summary>
    /// Builds the graph of a workflow diagram's XML (Diagram/SObjects/SObject with id,
    /// Diagram/SConnections/SConnection with id, From and To).
    /// </summary>
    public class Helper
    {
        public Graph CreateGraph(string DiagramXML)
        {
            Graph objGraph = new Graph();
            XPathNavigator objDiagram = new XPathDocument(new StringReader(DiagramXML)).CreateNavigator();
            XPathNodeIterator objObjects = objDiagram.Select("Diagram/SObjects/SObject");
            while (objObjects.MoveNext())
                objGraph.AddVertex(objObjects.Current.GetAttribute("id", ""));
            XPathNodeIterator objConnections = objDiagram.Select("Diagram/SConnections/SConnection");
            while (objConnections.MoveNext())
                objGraph.AddEdge(objConnections.Current.GetAttribute("id", ""), objConnections.Current.GetAttribute("From", ""), objConnections.Current.GetAttribute("To", ""));
            return objGraph;
        }
    }
}
