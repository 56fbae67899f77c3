using System;

namespace Welbeza.FileAccessLayer
{
    /// <summary>
    /// Holds the call-back through which the object manager hands a stored file to its caller when
    /// the request asks for the file's content to be transferred asynchronously
    /// (FILE TransferMode="ASYNCRONOUS") rather than returned as a path.
    /// </summary>
    public class FileTransferDelegate
    {
        /// <summary>
        /// Called once per file to transfer: the stored file's full path and the SCHEMAID (or field
        /// name) of the field it belongs to.
        /// </summary>
        public delegate void OnFileTransfer(string FilePath, string SchemaID);
    }
}
