namespace Welbeza.Services.Engines.DAMEngine
{
    /// <summary>
    /// Kind of a job error recorded by DAMJob.LogError: ERROR or EXCEPTION.
    /// </summary>
    public enum ErrorType
    {
        Error,
        Exception
    }
}
