/*
 * The constructors create a per-instance error collector, and the one given a report type of
 * "CRYSTAL REPORT" also loads the tenant's database type and decrypted connection strings from the
 * tenant configuration XML. CreateReport, UpdateReport and DeleteReport each queue one entity
 * operation and run it through OMInterface as the current user and tenant. Each returns null on
 * success, or the collector's error XML on failure or exception. The operation, queue and
 * error-string fields are scratch state reused by every call in this class, so concurrent calls on
 * one instance would overwrite each other's values.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using Welbeza.Framework;
using Welbeza.Services.Engines.InfrastructureEngine;


namespace Welbeza.Services.Engines.ReportEngine
{
    public partial class Report_Engine : ALBaseEngine
    {
        /// <summary>
        /// Built once per instance by every constructor and not cleared in this code. Every method
        /// appends its failures here and returns ErrorCollectionXML.
        /// </summary>
        private ALEngineError ALEngineErrorObj;
        /// <summary>
        /// Execute takes this by ref, so after a call it holds the executed result, which
        /// CreateReport reads the new REPORTID from.
        /// </summary>
        private string OperationXML;
        private string ErrorXML;
        private string ReturnErrorXML;
        private OperationQueue QMQueueObj;
        private Operation OperObj;
        private OMInterface OMIObj;

        /// <summary>
        /// Set only by the constructor that is given a crystal report type. Otherwise these remain
        /// null.
        /// </summary>
        private string m_DatabaseType;
        private string m_ConnectionString;
        private string m_ConnectionStringSP;
        private string strOrderByClause;

        private string LogRptPath;

        public Report_Engine()
        {
            ALEngineErrorObj = new ALEngineError();
        }

        public Report_Engine(UInt64 UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
        }

        public Report_Engine(UInt64 SessionID, UInt64 UserID, string Language, string TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
        }

        public Report_Engine(UInt64 SessionID, UInt64 UserID, string Language, string TenantName, string ReportType)
            : base(SessionID, UserID, Language, TenantName)
        {
            ALEngineErrorObj = new ALEngineError();
            // The upper-casing makes the match case-insensitive. Any other report type skips the
            // configuration read, and a null ReportType throws here.
            if (ReportType.ToUpper() == "CRYSTAL REPORT")
            {
                XPathDocument XPDoc;
                XPathNavigator XPNav;
                System.Text.StringBuilder XMLPath;

                ALEngineErrorObj = new ALEngineError();

                XMLPath = new System.Text.StringBuilder();
                XMLPath.Append(ALCommon.GetTenantXMLPath(TenantName));

                XPDoc = new XPathDocument(XMLPath.ToString());
                XPNav = XPDoc.CreateNavigator();
                // All three nodes must exist in the tenant file. A missing node makes
                // SelectSingleNode return null, and the Value access then throws out of the
                // constructor.
                m_DatabaseType = XPNav.SelectSingleNode("CONFIGURATION/DATABASE/DATABASETYPE").Value.ToUpper();
                // Both connection strings are stored encrypted and are decrypted once, at
                // construction.
                m_ConnectionString = ALCommon.Decrypt(XPNav.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRING").Value);
                m_ConnectionStringSP = ALCommon.Decrypt(XPNav.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRINGFORSP").Value);
            }
        }

        public string CreateReport(string InputXML)
        {
            try
            {
                QMQueueObj = new OperationQueue(false);
                OperObj = new Operation("ENTITY", "CREATEDATA");
                OperObj.AddParameter("INPUTXML", InputXML);

                QMQueueObj.AddOperation(OperObj);
                OperationXML = QMQueueObj.Xml;
                OMIObj = new OMInterface(UserID, Language, TenantName);
                ErrorXML = OMIObj.Execute(ref OperationXML);
                // Only a null result means success here. An empty string is treated as a failure,
                // unlike the ad hoc methods, which use IsNullOrEmpty.
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_CREATEREPORT_REPORTCREATIONFAILED", this.GetType().ToString(), "CreateReport", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }
                string AuthorizationXML;
                string ReportID;
                // Takes the new report's ID from the response XML. If the ID is empty or absent,
                // the authorization step is skipped.
                ReportID = ALCommon.GetInnerValue(ref OperationXML, "<REPORTID>", "</REPORTID>");
                if (ReportID != "" && ReportID != null)
                {
                    // Grants the DELETE privilege to the fixed group in this XML on the new
                    // report, registered under the ANALYTICALREPORT entity type.
                    AuthorizationXML = "<AUTHORIZATION><GROUPPRIVILEGES><GROUP><GROUPID>104</GROUPID><PRIVILEGENAME>DELETE</PRIVILEGENAME></GROUP></GROUPPRIVILEGES></AUTHORIZATION>";
                    AuthorizationHelperClass oAuthorizationHelperClassObj;
                    oAuthorizationHelperClassObj = new AuthorizationHelperClass(SessionID, UserID, Language, TenantName);
                    ErrorXML = oAuthorizationHelperClassObj.AddAuthorizationEntries(AuthorizationXML, ReportID, "ENTITY", "ANALYTICALREPORT");
                }

                // If no ID was found, ErrorXML still holds the create call's null. In that case
                // this branch only fires when adding the authorization entries fails.
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_CREATEREPORT_AUTHORIZATIONCREATIONFAILED", this.GetType().ToString(), "CreateReport", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }
            }
            catch (Exception Ex)
            {
                // The exception detail is logged under the tenant first. ReturnErrorXML is then
                // replaced by the collector's XML, which includes the appended entry.
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_CREATEREPORT_REPORTCREATIONFAILED", this.GetType().ToString(), "CreateReport", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }
            // Null tells the caller both the creation and the authorization succeeded.
            return null;
        }

        public string DeleteReport(string ReportID)
        {
            try
            {
                // Builds a one-operation queue that deletes a single ANALYTICALREPORT entity by
                // its ID.
                QMQueueObj = new OperationQueue(false);
                OperObj = new Operation("ENTITY", "DELETE");
                OperObj.AddParameter("ENTITYID", ReportID);
                OMIObj = new OMInterface(UserID, Language, TenantName);
                OperObj.AddParameter("ENTITYTYPENAME", "ANALYTICALREPORT");

                QMQueueObj.AddOperation(OperObj);
                OperationXML = QMQueueObj.Xml;
                ErrorXML = OMIObj.Execute(ref OperationXML);
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_DELETEREPORT_REPORTDELETIONFAILED", this.GetType().ToString(), "DeleteReport", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }

            }
            catch (Exception Ex)
            {
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_DELETEREPORT_REPORTDELETIONFAILED", this.GetType().ToString(), "DeleteReport", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }
            return null;
        }

        public string UpdateReport(string InputXML)
        {
            try
            {
                // The input XML is forwarded unchanged. Unlike UpdateAdHocReport, no update
                // timestamp or modified-by relation is added.
                QMQueueObj = new OperationQueue(false);
                OperObj = new Operation("ENTITY", "UPDATEDATA");
                OperObj.AddParameter("INPUTXML", InputXML);
                QMQueueObj.AddOperation(OperObj);
                OperationXML = QMQueueObj.Xml;
                OMIObj = new OMInterface(UserID, Language, TenantName);
                ErrorXML = OMIObj.Execute(ref OperationXML);
                if (ErrorXML != null)
                {
                    ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORT_REPORTUPDATIONFAILED", this.GetType().ToString(), "UpdateReport", null, ErrorXML);
                    ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                    return ReturnErrorXML;
                }
            }
            catch (Exception Ex)
            {
                ReturnErrorXML = ALEngineError.PrepareExceptionXML(Ex);
                Diagnostic.ExceptionTracing.LogError(TenantName, ReturnErrorXML);
                ALEngineErrorObj.AppendError("REPORTENGINE_UPDATEREPORT_REPORTUPDATIONFAILED", this.GetType().ToString(), "UpdateReport", Ex, null);
                ReturnErrorXML = ALEngineErrorObj.ErrorCollectionXML;
                return ReturnErrorXML;
            }
            // Reached only when Execute returned null.
            return null;
        }
    }
}
