using System.Collections;
using System.Collections.Generic;

namespace ALVisualWorkflow
{
    /// <summary>
    /// The directed graph of a workflow diagram: AdjancencyMap maps each vertex id to the list of
    /// edges leaving it.
    /// </summary>
    public class Graph
    {
        private readonly Dictionary<string, Vertex> dictVertices = new Dictionary<string, Vertex>();

        public Hashtable AdjancencyMap { get; } = new Hashtable();

        public Vertex AddVertex(string VertexID)
        {
            Vertex objVertex;
            if (!dictVertices.TryGetValue(VertexID, out objVertex))
            {
                objVertex = new Vertex(VertexID);
                dictVertices.Add(VertexID, objVertex);
                AdjancencyMap[VertexID] = new List<Edge>();
            }
            return objVertex;
        }

        public void AddEdge(string EdgeID, string FromVertexID, string ToVertexID)
        {
            Vertex objFrom = AddVertex(FromVertexID);
            Vertex objTo = AddVertex(ToVertexID);
            ((List<Edge>)AdjancencyMap[FromVertexID]).Add(new Edge(EdgeID, objFrom, objTo));
        }

        /// <summary>
        /// Whether the graph has a cycle, by a depth-first search that colours vertices; the search
        /// stops at the first edge back to a vertex on the current path, so the vertices it had
        /// not reached stay WHITE.
        /// </summary>
        public bool ContainsCycle(Graph GraphObj)
        {
            foreach (Vertex objVertex in GraphObj.dictVertices.Values)
                objVertex.VertexColor = COLOR.WHITE;
            foreach (Vertex objVertex in GraphObj.dictVertices.Values)
            {
                if (objVertex.VertexColor == COLOR.WHITE && GraphObj.Visit(objVertex))
                    return true;
            }
            return false;
        }

        private bool Visit(Vertex VertexObj)
        {
            VertexObj.VertexColor = COLOR.GRAY;
            foreach (Edge objEdge in (List<Edge>)AdjancencyMap[VertexObj.VertexID])
            {
                if (objEdge.ToVertex.VertexColor == COLOR.GRAY)
                    return true;
                if (objEdge.ToVertex.VertexColor == COLOR.WHITE && Visit(objEdge.ToVertex))
                    return true;
            }
            VertexObj.VertexColor = COLOR.BLACK;
            return false;
        }
    }
}
