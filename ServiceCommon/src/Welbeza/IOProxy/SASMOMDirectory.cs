using System;
using System.Diagnostics;
using System.IO;

namespace Welbeza.IOProxy
{
    /// <summary>
    /// Folder operations done on behalf of a Context.
    /// </summary>
    public class SASMOMDirectory
    {
        /// <summary>
        /// Deletes the folder (with its contents when Recursive is true). Returns true when the
        /// folder is gone afterwards, false when the delete failed; the failure is traced with the
        /// context's tenant and ADDITIONALINFO.
        /// </summary>
        public static bool DeleteFolder(string FolderPath, bool Recursive, Context objContext)
        {
            try
            {
                if (Directory.Exists(FolderPath))
                {
                    Directory.Delete(FolderPath, Recursive);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(string.Format("DeleteFolder failed for {0} (tenant {1}): {2} {3}",
                    FolderPath, objContext.TenantName, ex.Message, objContext.AdditionalInfo));
                return false;
            }
        }
    }
}
