using System;

namespace Welbeza.Solutions.Facade.CommonFacade
{
    /// <summary>
    /// Moves files between this machine and the server through the file transfer web service
    /// (key ALMTOMWS; ALMEDIASERVERMTOMWS when the file is on the media server). The input is a
    /// FILECOLLECTION XML of FILE elements (PATH, DESTINATIONPATH, ...); the service's reply comes
    /// back in the same argument, and the status (null on success, else error XML) is returned.
    /// </summary>
    public class FileTransfer : BaseFacade
    {
        public FileTransfer(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        /// <summary>
        /// A service URL to use instead of the configured one (e.g. a campaign engine's own).
        /// </summary>
        public string ToUseServiceURL { get; set; }

        /// <summary>
        /// Whether the files are on the media server.
        /// </summary>
        public bool UseMediaServer { get; set; }

        private Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALMTOMWS.ALMTOMWS CreateService()
        {
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALMTOMWS.ALMTOMWS objService = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALMTOMWS.ALMTOMWS();
            Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALMTOMWS.ALServiceHeader objHeader = new Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALMTOMWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = !string.IsNullOrEmpty(ToUseServiceURL) ? ToUseServiceURL
                : GetWebServiceURL(UseMediaServer ? "ALMEDIASERVERMTOMWS" : "ALMTOMWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        /// <summary>
        /// Sends each FILE's PATH to its DESTINATIONPATH on the server.
        /// </summary>
        public string SaveFile(ref string FileCollectionXML)
        {
            return CreateService().SaveFile(ref FileCollectionXML);
        }

        /// <summary>
        /// Fetches each FILE's PATH from the server to its DESTINATIONPATH here.
        /// </summary>
        public string GetFile(ref string FileCollectionXML)
        {
            return CreateService().GetFile(ref FileCollectionXML);
        }

        /// <summary>
        /// The local folder the caller wants fetched files in (e.g. the tenant's download folder).
        /// </summary>
        public string GetFilePath { get; set; }
    }
}
