using System;
using System.IO;
using System.Xml;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.DAMEngine
{
    /// <summary>
    /// Helpers shared by the DAM engine classes: reading the record back from an executed
    /// operation, the admin check, job error records, tenant settings and the media-server copy.
    /// Every instance method returns null on success or error XML.
    /// </summary>
    public class CommonFunctions : ALBaseEngine
    {
        public CommonFunctions(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// Returns the record held in the PARAM of the first operation with the given METHOD in
        /// the XML that OMInterface.Execute handed back, or null when there is none.
        /// </summary>
        public static string processReturnXML(string OperationXML, string MethodName)
        {
            XmlDocument OperationDoc = new XmlDocument();
            OperationDoc.LoadXml(OperationXML);
            foreach (XmlNode OperationNode in OperationDoc.SelectNodes("INPUTXML/OPERATION"))
            {
                XmlNode MethodNode = OperationNode.SelectSingleNode("METHOD");
                if (MethodNode != null && String.Compare(MethodNode.InnerText, MethodName, true) == 0)
                {
                    XmlNode ParamNode = OperationNode.SelectSingleNode("PARAM");
                    return ParamNode == null ? null : ParamNode.InnerXml;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets IsAdminOrAdministratorGroup when the user is ADMIN or a member of the
        /// 'Administrator' group.
        /// </summary>
        public string CheckWhetherUserIsAdminOrBelongsToAdministratorGroup(ref bool IsAdminOrAdministratorGroup)
        {
            string ErrorXML = null;
            string GroupXML = null;
            bool IsAdmin = false;
            SearchHelper SearchObj;
            XmlDocument GroupDoc;

            IsAdminOrAdministratorGroup = false;

            ErrorXML = new UserGroup(UserID, Language, TenantName).IsUserAdmin(UserID, ref IsAdmin);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }
            if (IsAdmin)
            {
                IsAdminOrAdministratorGroup = true;
                return null;
            }

            SearchObj = new SearchHelper(UserID, Language, TenantName);
            SearchObj.SearchAllFacets = false;
            SearchObj.AuthorizationRequired = false;
            SearchObj.Init("GROUP", "ENTITY");
            SearchObj.AddFilter("GROUPNAME", "EQUALTO", "Administrator", false, "GROUP");
            SearchObj.AddFilter("USERID", "EQUALTO", UserID.ToString(), false, "GROUP.GROUP_USER");
            SearchObj.AddFields("GROUPID", "GROUP");
            ErrorXML = SearchObj.DoSearch(ref GroupXML);
            if (ErrorXML != null)
            {
                return ErrorXML;
            }

            if (!String.IsNullOrEmpty(GroupXML))
            {
                GroupDoc = new XmlDocument();
                GroupDoc.LoadXml(GroupXML);
                IsAdminOrAdministratorGroup = GroupDoc.SelectSingleNode("//GROUPID") != null;
            }
            return null;
        }

        /// <summary>
        /// Reads one setting of the tenant's configuration (path below its settings node).
        /// </summary>
        public string GetTenantSetting(string TenantName, string SettingPath, ref string SettingValue)
        {
            return new Welbeza.ALCommon().GetTenantSetting(TenantName, SettingPath, ref SettingValue);
        }

        /// <summary>
        /// Saves a JOBERROR record (built by DAMJob.LogError or the Cataloger) through the object
        /// manager; ErrorXML comes back as stored, with its ERRORID.
        /// </summary>
        public string LogError(ref string ErrorXML)
        {
            OperationQueue QueueObj = new OperationQueue(false);
            Operation OperObj = new Operation("ENTITY", "CREATEDATA");
            OperObj.AddParameter("INPUTXML", ErrorXML);
            QueueObj.AddOperation(OperObj);

            string OperationXML = QueueObj.Xml;
            string ResultXML = new OMInterface(UserID, Language, TenantName).Execute(ref OperationXML);
            if (ResultXML == null)
            {
                ErrorXML = processReturnXML(OperationXML, "CREATEDATA");
            }
            return ResultXML;
        }

        /// <summary>
        /// When the tenant's media server is activated, copies the file named by the node's PATH
        /// into the media server folder (tenant setting MEDIASERVER/PATH) and points PATH at the
        /// copy; otherwise the node is left as it is.
        /// </summary>
        public string CopyFileToMediaServer(ref XmlNode FileSystemNode)
        {
            string MediaServerPath = null;
            XmlNode PathNode;
            string TargetPath;
            ALEngineError ErrorObj = new ALEngineError();

            try
            {
                if (FileSystemNode == null || !ALCommon.IsMediaServerActivated(TenantName))
                {
                    return null;
                }

                PathNode = FileSystemNode.SelectSingleNode("PATH");
                GetTenantSetting(TenantName, "MEDIASERVER/PATH", ref MediaServerPath);
                if (PathNode == null || String.IsNullOrEmpty(MediaServerPath))
                {
                    return null;
                }

                TargetPath = Path.Combine(MediaServerPath, Path.GetFileName(PathNode.InnerText));
                if (String.Compare(Path.GetFullPath(TargetPath), Path.GetFullPath(PathNode.InnerText), true) != 0)
                {
                    Directory.CreateDirectory(MediaServerPath);
                    File.Copy(PathNode.InnerText, TargetPath, true);
                    PathNode.InnerText = TargetPath;
                }
                return null;
            }
            catch (Exception ex)
            {
                ErrorObj.AppendError("DAMENGINE_COMMONFUNCTIONS_COPYFILETOMEDIASERVERFAILED", GetType().ToString(), "CopyFileToMediaServer", ex, null);
                return ErrorObj.ErrorCollectionXML;
            }
        }
    }
}
