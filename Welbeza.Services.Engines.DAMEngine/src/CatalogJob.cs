using System;
using System.IO;
using System.Text;
using System.Xml;
using Welbeza.Diagnostic;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.DAMEngine
{
    /// <summary>
    /// What the Cataloger reads and writes through the DAM web service: the file watchers and file
    /// formats of every tenant of the installation's tenant list, the tenants' XMP facet
    /// configuration, and the tenant's catalog jobs. Every method returns null on success or error
    /// XML.
    /// </summary>
    public class CatalogJob : ALBaseEngine
    {
        private ALEngineError ALEngineErrorObj = new ALEngineError();

        public CatalogJob(ulong SessionID, ulong UserID, String Language, String TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// The FILEWATCHER records of every tenant, each with its TENANTNAME, under
        /// FILEWATCHERCOLLECTION.
        /// </summary>
        public string GetAllFileWatcherMountPoints(out string MountPointsXML)
        {
            return SearchAllTenants("FILEWATCHER", "APPLICATION,MOUNTPOINT,SECONDARYCATALOGERMOUNTPOINT,ENABLEVERSONING,XMPSUPPORTREQUIRED,THREADTIMEOUT,CATALOGINGPREFERENCES,NETWORKFOLDERPATH", true, "GetAllFileWatcherMountPoints", out MountPointsXML);
        }

        /// <summary>
        /// The FILEFORMAT records of every tenant, under FILEFORMATCOLLECTION.
        /// </summary>
        public string GetAllFileFormats(out string FileFormatsXML)
        {
            return SearchAllTenants("FILEFORMAT", "FILEFORMATID,FILEEXTENSION,FILEFORMAT,APPLICATIONTYPE,METADATAPROCESSOR,PREVIEWGENERATOR,THUMBNAILGENERATOR,GENERATORTYPE", false, "GetAllFileFormats", out FileFormatsXML);
        }

        /// <summary>
        /// The XMP facet configuration of each tenant that has one (the COLLECTION/RECORD/FIELD
        /// elements of its DAM configuration file XMPFacetConfiguration.xml, each FIELD naming its
        /// XMP property), under an element named after the tenant in upper case.
        /// </summary>
        public string GetTenantwiseXMPFacetConfigXML(out string XMPFacetConfigXML)
        {
            StringBuilder ConfigXML = new StringBuilder("<XMPFACETCONFIGURATION>");
            XMPFacetConfigXML = null;
            try
            {
                foreach (string Tenant in GetTenantNames())
                {
                    string ConfigPath = ALCommon.GetSolutionConfigurationXMLPath(Tenant, "DAM", "XMPFacetConfiguration");
                    if (File.Exists(ConfigPath))
                    {
                        XmlDocument ConfigDoc = new XmlDocument();
                        ConfigDoc.XmlResolver = null;
                        ConfigDoc.Load(ConfigPath);
                        ConfigXML.AppendFormat("<{0}>{1}</{0}>", Tenant.ToUpper(), ConfigDoc.DocumentElement.InnerXml);
                    }
                }
                XMPFacetConfigXML = ConfigXML.Append("</XMPFACETCONFIGURATION>").ToString();
                return null;
            }
            catch (Exception ex)
            {
                return Failed("DAMENGINE_CATALOGJOB_GETXMPFACETCONFIGFAILED", "GetTenantwiseXMPFacetConfigXML", ex, null);
            }
        }

        /// <summary>
        /// The tenant's catalog jobs that are not finished (Completed, Cancelled or Error), each
        /// with its creator's USERID and LOGINNAME, under CATALOGJOBCOLLECTION; empty when there
        /// are none.
        /// </summary>
        public string GetUnProcessedJobs(out string CatalogJobsXML)
        {
            StringBuilder SearchXML = new StringBuilder();
            SearchXML.Append("<FILTERLIST><FILTERCOMBINATION>1 AND 2 AND 3</FILTERCOMBINATION>");
            string[] FinishedStatus = { "Completed", "Cancelled", "Error" };
            for (int Index = 0; Index < FinishedStatus.Length; Index++)
            {
                SearchXML.AppendFormat("<FILTER><FILTERID>{0}</FILTERID><EXPRESSION>STATUS</EXPRESSION><OPERATOR>NOTEQUALTO</OPERATOR><EXPRESSIONVALUE>{1}</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE></FILTER>", Index + 1, FinishedStatus[Index]);
            }
            SearchXML.Append("</FILTERLIST>");
            SearchXML.Append(SelectList("CATALOGJOBID,JOBNAME,STATUS,RETRYCOUNT,JOBPATH,SECTIONID,SECTIONPATH,SENDMAILSETTINGS,SENDMAILTO,NOOFPROCESSEDASSETS"));
            SearchXML.AppendFormat("<RELATIONSHIP NAME='CATALOGJOB_CREATOR'>{0}</RELATIONSHIP>", SelectList("USERID,LOGINNAME"));

            CatalogJobsXML = null;
            string ErrorXML = Search(TenantName, "CATALOGJOB", SearchXML.ToString(), ref CatalogJobsXML);
            return ErrorXML == null ? null : Failed("DAMENGINE_CATALOGJOB_GETUNPROCESSEDJOBSFAILED", "GetUnProcessedJobs", null, ErrorXML);
        }

        /// <summary>
        /// Saves the job (status, retry count, processed count, last processed asset) as the
        /// Cataloger sends it.
        /// </summary>
        public string UpdateCatalogJob(string CatalogJobXML)
        {
            OperationQueue QueueObj = new OperationQueue(true);
            Operation OperObj = new Operation("ENTITY", "UPDATEDATA");
            OperObj.AddParameter("INPUTXML", CatalogJobXML);
            QueueObj.AddOperation(OperObj);

            string OperationXML = QueueObj.Xml;
            string ErrorXML = new OMInterface(UserID, Language, TenantName).Execute(ref OperationXML);
            return ErrorXML == null ? null : Failed("DAMENGINE_CATALOGJOB_UPDATECATALOGJOBFAILED", "UpdateCatalogJob", null, ErrorXML);
        }

        /// <summary>
        /// Searches TypeName in every tenant of the tenant list for the given fields, and gathers
        /// the records under one collection element; with AddTenantName each record is given the
        /// tenant's TENANTNAME.
        /// </summary>
        private string SearchAllTenants(string TypeName, string FieldNames, bool AddTenantName, string MethodName, out string OutputXML)
        {
            XmlDocument CollectionDoc = new XmlDocument();
            CollectionDoc.AppendChild(CollectionDoc.CreateElement(TypeName + "COLLECTION"));
            OutputXML = null;
            try
            {
                foreach (string Tenant in GetTenantNames())
                {
                    string TenantXML = null;
                    string ErrorXML = Search(Tenant, TypeName, SelectList(FieldNames), ref TenantXML);
                    if (ErrorXML != null)
                    {
                        return Failed("DAMENGINE_CATALOGJOB_" + MethodName.ToUpper() + "FAILED", MethodName, null, ErrorXML);
                    }
                    if (String.IsNullOrEmpty(TenantXML))
                    {
                        continue;
                    }
                    XmlDocument TenantDoc = new XmlDocument();
                    TenantDoc.LoadXml(TenantXML);
                    foreach (XmlNode Record in TenantDoc.DocumentElement.SelectNodes(TypeName))
                    {
                        if (AddTenantName)
                        {
                            Record.AppendChild(TenantDoc.CreateElement("TENANTNAME")).InnerText = Tenant;
                        }
                        CollectionDoc.DocumentElement.AppendChild(CollectionDoc.ImportNode(Record, true));
                    }
                }
                OutputXML = CollectionDoc.OuterXml;
                return null;
            }
            catch (Exception ex)
            {
                return Failed("DAMENGINE_CATALOGJOB_" + MethodName.ToUpper() + "FAILED", MethodName, ex, null);
            }
        }

        private string Search(string Tenant, string TypeName, string TargetEntityXML, ref string OutputXML)
        {
            string SearchXML = String.Format("<SEARCH><TARGETOBJECT>{0}</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>"
                + "<SESSIONINFO UserID='{1}' TenantName='{2}' Language='{3}'/><TARGETENTITY>{4}</TARGETENTITY></SEARCH>", TypeName, UserID, Tenant, Language, TargetEntityXML);
            return new OMInterface(UserID, Language, Tenant).GetHierarchialData(SearchXML, ref OutputXML);
        }

        private static string SelectList(string FieldNames)
        {
            StringBuilder SelectXML = new StringBuilder("<SELECTLIST>");
            foreach (string Field in FieldNames.Split(','))
            {
                SelectXML.AppendFormat("<EXPRESSION><FIELDNAME>{0}</FIELDNAME><ALIAS>{0}</ALIAS></EXPRESSION>", Field);
            }
            return SelectXML.Append("</SELECTLIST>").ToString();
        }

        /// <summary>
        /// The tenants of the installation's tenant list (Configuration\XML\Welbeza.xml).
        /// </summary>
        private static string[] GetTenantNames()
        {
            XmlDocument TenantListDoc = new XmlDocument();
            TenantListDoc.XmlResolver = null;
            TenantListDoc.Load(ALCommon.GetConfigurationXMLPath() + "Welbeza.xml");
            XmlNodeList TenantNodes = TenantListDoc.SelectNodes("//Tenant/@Name");
            string[] TenantNames = new string[TenantNodes.Count];
            for (int Index = 0; Index < TenantNodes.Count; Index++)
            {
                TenantNames[Index] = TenantNodes[Index].Value;
            }
            return TenantNames;
        }

        private string Failed(string ErrorCode, string MethodName, Exception ex, string InnerErrorXML)
        {
            if (ex != null)
            {
                ExceptionTracing.LogError(TenantName, ALEngineError.PrepareExceptionXML(ex));
            }
            ALEngineErrorObj.AppendError(ErrorCode, GetType().ToString(), MethodName, ex, InnerErrorXML);
            return ALEngineErrorObj.ErrorCollectionXML;
        }
    }
}
