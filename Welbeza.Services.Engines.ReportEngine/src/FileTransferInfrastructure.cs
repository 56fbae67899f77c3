using System;
using Welbeza.Solutions.Facade.CommonFacade.WSReferences.ALMTOMWS;

namespace Welbeza
{
    /// <summary>
    /// Engine-side file transfer: sends or fetches the files of a FILECOLLECTION XML through the
    /// file transfer (MTOM) web service whose URL the caller puts in ToUseServiceURL
    /// (ALSOLUTIONMTOMWS, ALMEDIASERVERMTOMWS). Returns null on success, else the error XML.
    /// </summary>
    public class FileTransferInfrastructure
    {
        private string m_SessionID;
        private string m_UserID;
        private string m_TenantName;
        private string m_Language;

        public FileTransferInfrastructure(string SessionID, string UserID, string TenantName, string Language)
        {
            m_SessionID = SessionID;
            m_UserID = UserID;
            m_TenantName = TenantName;
            m_Language = Language;
        }

        public string ToUseServiceURL { get; set; }

        private ALMTOMWS CreateService()
        {
            ALMTOMWS objService = new ALMTOMWS();
            ALServiceHeader objHeader = new ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(m_SessionID);
            objHeader.UserID = Convert.ToUInt64(m_UserID);
            objHeader.TenantName = m_TenantName;
            objHeader.Language = m_Language;
            objService.ALServiceHeaderValue = objHeader;
            if (!string.IsNullOrEmpty(ToUseServiceURL))
            {
                objService.Url = ToUseServiceURL;
            }
            return objService;
        }

        public string SaveFile(ref string FileCollectionXML)
        {
            return CreateService().SaveFile(ref FileCollectionXML);
        }

        public string GetFile(ref string FileCollectionXML)
        {
            return CreateService().GetFile(ref FileCollectionXML);
        }
    }
}
