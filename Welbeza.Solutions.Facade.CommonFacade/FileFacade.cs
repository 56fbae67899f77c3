using System;

namespace Welbeza.Solutions.Facade.CommonFacade
{
    /// <summary>
    /// File system (attached files) calls of the file system web service (key ALFileSystemWS).
    /// </summary>
    public class FileFacade : BaseFacade
    {
        public FileFacade(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        private Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFileSystemWS.ALFileSystemWS CreateService()
        {
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFileSystemWS.ALFileSystemWS objService = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFileSystemWS.ALFileSystemWS();
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFileSystemWS.ALServiceHeader objHeader = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALFileSystemWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALFileSystemWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        /// <summary>
        /// Reads the files of a FILESYSTEM XML (ObjectID and FILE elements); the service fills in
        /// each file's location, which comes back in FileSystemXML.
        /// </summary>
        public string GetFile(ref string FileSystemXML)
        {
            return CreateService().GetFile(ref FileSystemXML);
        }
    }
}
