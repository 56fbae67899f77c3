namespace ALVisualWorkflow
{
    /// <summary>
    /// A connection of a workflow diagram as a directed graph edge.
    /// </summary>
    public class Edge
    {
        public Edge(string EdgeID, Vertex FromVertex, Vertex ToVertex)
        {
            this.EdgeID = EdgeID;
            this.FromVertex = FromVertex;
            this.ToVertex = ToVertex;
        }

        public string EdgeID { get; private set; }

        public Vertex FromVertex { get; private set; }

        public Vertex ToVertex { get; private set; }
    }
}
