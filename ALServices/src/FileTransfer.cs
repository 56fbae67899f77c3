using System;
using System.IO;
using System.Xml;
using Welbeza;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// The file transfer behind ALMTOMWS and ALFileTransferWS, for the FILECOLLECTION XML of FILE
    /// elements their callers send. The callers share this machine's file system, so a file is
    /// taken from the path they name. SaveFile stores each FILE's PATH (or SOURCEPATH) at its
    /// DESTINATIONPATH, or, without one, under the tenant's FileTransfer folder, and points PATH at
    /// the stored copy; GetFile fetches SOURCEPATH (or PATH) to DESTINATIONPATH, or into the
    /// session's download folder. Either way NEWPATH names the copy. Returns null on success, else
    /// the error collection XML.
    /// </summary>
    public class FileTransfer
    {
        private readonly ALServiceHeader m_Header;

        public FileTransfer(ALServiceHeader Header)
        {
            m_Header = Header;
        }

        public string SaveFile(ref string FileCollectionXML)
        {
            return Transfer(ref FileCollectionXML, true);
        }

        public string GetFile(ref string FileCollectionXML)
        {
            return Transfer(ref FileCollectionXML, false);
        }

        private string Transfer(ref string FileCollectionXML, bool Saving)
        {
            try
            {
                XmlDocument Doc = new XmlDocument();
                Doc.XmlResolver = null;
                Doc.LoadXml(FileCollectionXML);
                foreach (XmlElement FileNode in Doc.SelectNodes("//FILE"))
                {
                    string Source = Text(FileNode, Saving ? "PATH" : "SOURCEPATH") ?? Text(FileNode, Saving ? "SOURCEPATH" : "PATH");
                    string Target = Text(FileNode, "DESTINATIONPATH");
                    if (Target == null)
                    {
                        ulong FolderID = 0;
                        ALCommon.GenerateUniqueID(ref FolderID);
                        string Folder = Saving ? Path.Combine(ALCommon.GetTenantPath(m_Header.TenantName), "FileTransfer")
                            : ALCommon.GetDownloadFilePath(m_Header.TenantName, m_Header.SessionID.ToString());
                        Target = Path.Combine(Folder, FolderID.ToString(), Text(FileNode, "NAME") ?? Source.Substring(Source.LastIndexOfAny(new[] { '/', '\\' }) + 1));
                    }
                    if (Path.GetFullPath(Source) != Path.GetFullPath(Target))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(Target)));
                        File.Copy(Source, Target, true);
                    }
                    SetText(FileNode, "NEWPATH", Target);
                    if (Saving)
                    {
                        SetText(FileNode, "PATH", Target);
                    }
                }
                FileCollectionXML = Doc.OuterXml;
                return null;
            }
            catch (Exception Ex)
            {
                ALEngineError ErrorObj = new ALEngineError();
                ErrorObj.AppendError(Saving ? "ERR_FILETRANSFER_SAVEFILEFAILED" : "ERR_FILETRANSFER_GETFILEFAILED", GetType().ToString(), Saving ? "SaveFile" : "GetFile", Ex, null);
                return ErrorObj.ErrorCollectionXML;
            }
        }

        private static string Text(XmlNode FileNode, string Name)
        {
            XmlNode Node = FileNode.SelectSingleNode(Name);
            return Node == null || Node.InnerText.Trim() == "" ? null : Node.InnerText.Trim();
        }

        private static void SetText(XmlNode FileNode, string Name, string Value)
        {
            XmlNode Node = FileNode.SelectSingleNode(Name) ?? FileNode.AppendChild(FileNode.OwnerDocument.CreateElement(Name));
            Node.InnerText = Value;
        }
    }
}
