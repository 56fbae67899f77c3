namespace Welbeza.Solutions.Facade.PMFacade
{
    /// <summary>
    /// Names of the session's error/warning collection file (written while an XPDL package is
    /// validated and imported) and of its elements.
    /// </summary>
    internal static class XMLs
    {
        /// <summary>The file, in the session's temporary folder.</summary>
        public const string ERRORWARNINGCOLLECTION = "ErrorWarningCollection.xml";

        /// <summary>The root element.</summary>
        public const string ERRORWARNINGCOLLECTIONNODE = "ERRORWARNINGCOLLECTION";

        /// <summary>One error or warning.</summary>
        public const string COLLECTION = "COLLECTION";

        public const string PROCESSNAME = "PROCESSNAME";

        public const string PROBLEM = "PROBLEM";

        public const string SOLUTION = "SOLUTION";

        public const string TYPE = "TYPE";
    }
}
