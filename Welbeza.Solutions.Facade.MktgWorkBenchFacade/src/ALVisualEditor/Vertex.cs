namespace ALVisualWorkflow
{
    /// <summary>
    /// A shape of a workflow diagram as a graph vertex.
    /// </summary>
    public class Vertex
    {
        public Vertex(string VertexID)
        {
            this.VertexID = VertexID;
            VertexColor = COLOR.WHITE;
        }

        public string VertexID { get; private set; }

        public COLOR VertexColor { get; set; }
    }
}
