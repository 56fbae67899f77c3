namespace ALVisualWorkflow
{
    /// <summary>
    /// Depth-first search marks of a vertex: not reached, on the current path, finished.
    /// </summary>
    public enum COLOR
    {
        WHITE,
        GRAY,
        BLACK
    }
}
