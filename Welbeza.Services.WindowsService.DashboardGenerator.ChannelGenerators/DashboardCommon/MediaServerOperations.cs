using System.Security;
using System.Xml;

namespace Welbeza.Services.WindowsService.DashboardGenerator
{
    /// <summary>
    /// Brings files that live on the media server to this machine, through the file transfer
    /// web service of the media server (ALMEDIASERVERMTOMWS), so channels can show them.
    /// </summary>
    public class MediaServerOperations
    {
        private uint UserID;
        private string Language;
        private string TenantName;

        public MediaServerOperations(uint UserID, string Language, string TenantName)
        {
            this.UserID = UserID;
            this.Language = Language;
            this.TenantName = TenantName;
        }

        /// <summary>
        /// Fetches the file of a FILE node (its PATH) to the same path here. Returns null on
        /// success, else the error XML of the transfer.
        /// </summary>
        public string PullFileFromMediaServer(ref XmlNode FileNode)
        {
            XmlNode PathNode = FileNode.SelectSingleNode("PATH");
            if (PathNode == null)
                return ALSolutionCommon.PrepareErrorXML("FILE node has no PATH");
            string FileCollectionXML = string.Format("<FILECOLLECTION><FILE><PATH>{0}</PATH><DESTINATIONPATH>{0}</DESTINATIONPATH></FILE></FILECOLLECTION>",
                SecurityElement.Escape(PathNode.InnerText));
            Welbeza.Solutions.Facade.CommonFacade.FileTransfer objFileTransfer = new Welbeza.Solutions.Facade.CommonFacade.FileTransfer("0", UserID.ToString(), TenantName, Language);
            objFileTransfer.UseMediaServer = true;
            return objFileTransfer.GetFile(ref FileCollectionXML);
        }
    }
}
