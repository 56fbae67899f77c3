using System;
using System.IO;

namespace Welbeza.Services.Engines.DirectoryEngine
{
    /// <summary>
    /// Folder and file actions of the DAM job processing. Methods that act return null on
    /// success or error XML; the media-server flag is kept for the caller's paths, which are
    /// already shares when the media server is activated.
    /// </summary>
    public class DirectoryOperations : ALBaseEngine
    {
        private bool IsMediaServerActivated;

        public DirectoryOperations(ulong UserID, string Language, string TenantName, bool IsMediaServerActivated)
            : base(UserID, Language, TenantName)
        {
            this.IsMediaServerActivated = IsMediaServerActivated;
        }

        public bool IsFolderExists(string FolderPath)
        {
            return Directory.Exists(FolderPath);
        }

        public bool IsFileExists(string FilePath)
        {
            return File.Exists(FilePath);
        }

        public string CreateFolder(string FolderPath)
        {
            try
            {
                Directory.CreateDirectory(FolderPath);
                return null;
            }
            catch (Exception ex)
            {
                return AppendError("DIRECTORYENGINE_CREATEFOLDERFAILED", "CreateFolder", ex);
            }
        }

        public string MoveFile(string SourceFilePath, string DestinationFilePath)
        {
            try
            {
                if (File.Exists(DestinationFilePath))
                {
                    File.Delete(DestinationFilePath);
                }
                File.Move(SourceFilePath, DestinationFilePath);
                return null;
            }
            catch (Exception ex)
            {
                return AppendError("DIRECTORYENGINE_MOVEFILEFAILED", "MoveFile", ex);
            }
        }

        private string AppendError(string ErrorCode, string MethodName, Exception ex)
        {
            ALEngineError ErrorObj = new ALEngineError();
            ErrorObj.AppendError(ErrorCode, GetType().ToString(), MethodName, ex, null);
            return ErrorObj.ErrorCollectionXML;
        }
    }
}
