namespace Welbeza.Services.Engines
{
    /// <summary>
    /// Error codes an engine reports through ALError.
    /// </summary>
    public enum ErrorCodes
    {
        DBGenericError,
        SystemError,
        GeneralException,
        DataNotAvailableOrInvalid
    }

    /// <summary>
    /// Kind of object an ALError was raised for.
    /// </summary>
    public enum ErrorObjectType
    {
        ApplicationObject,
        EngineMethod,
        ProcessEngineMethod,
        Others
    }

    /// <summary>
    /// Severity of an ALError.
    /// </summary>
    public enum ErrorType
    {
        Error,
        Critical,
        WelbezaException
    }
}
