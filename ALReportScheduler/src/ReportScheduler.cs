/*
 * Runs scheduled report delivery for each tenant named in Welbeza.xml, one tenant at a time. For
 * each tenant it reads the database type and decrypted connection strings from the tenant XML,
 * then runs four steps. First, overdue PENDING instances are marked as errors, once per tenant.
 * Second, instances due exactly at the check time are rendered and an email notification is
 * stamped with the file attached. Third, instances in 'Sending Notification' move to Delivered or
 * Error based on recipient status. Fourth, the report service is asked to delete old instance
 * details. Analytical reports are rendered locally with Crystal Reports from a stored procedure's
 * dataset on SQL Server, PostgreSQL, Teradata or Oracle; adhoc reports are exported by the
 * ALReportWS service. Per-tenant values live in instance fields and are overwritten for every
 * tenant, so runs must stay sequential on one object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Reporting;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Teradata.Client.Provider;

namespace ALReportScheduler
{

    /// <summary>
    /// Each call to ProcessReportsForScheduling refills this object's fields for one tenant at a
    /// time, so two calls must not run at once on the same instance.
    /// DelayedSchedulProccesedTenantList is the only state that outlives a call. A new instance
    /// starts with that list empty, so on its first run it handles every tenant's overdue instances
    /// again.
    /// </summary>
    public class ReportScheduler
    {
        /// <summary>
        /// Tenant and instance failures are written through this logger.
        /// ProcessReportsForScheduling catches every exception at its outer level, so nothing
        /// raised inside this class reaches its caller.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("ReportScheduler");

        /// <summary>
        /// Accepts one or more letters, digits, underscores, dollar signs, hashes and dots, so
        /// SCHEMA.SOME_PROC_R passes while any name holding a space, quote, semicolon or
        /// parenthesis fails. EnsureSafeTableName checks this before a table name is joined into
        /// SELECT text.
        /// </summary>
        private static readonly Regex SafeTableName = new Regex(@"^[A-Za-z0-9_$#\.]+$");

        /// <summary>
        /// Set at the start of every ProcessReportsForScheduling call. The search builders, the
        /// date-range calculation and the exported file name all read it, so every tenant in one
        /// run is compared against the same instant, however long the run takes.
        /// </summary>
        DateTime _ReportScheduleTimeToCheck;


        /// <summary>
        /// Replaced with a new object for each tenant and connected with that tenant's name. Its
        /// curSessionID, curUserID and curLanguage are copied into every search, web service
        /// header, notification helper and report data object built while that tenant is processed.
        /// </summary>
        SystemConnectInfrastructure.SystemConnect sc;
        /// <summary>
        /// Refreshed on every run before any tenant is handled. CreateBaseReportDataObject joins it
        /// with "Binaries\" to find report data assemblies, so it must end with a path separator.
        /// </summary>
        private string InstalledPath;
        /// <summary>
        /// Upper-cased DATABASETYPE from the tenant XML, overwritten per tenant.
        /// ExecuteStoredProcedure switches on it. A value matching none of its cases leaves the
        /// returned dataset null, and the caller's Tables[0] access then throws, which marks that
        /// instance Error.
        /// </summary>
        private string m_DatabaseType;
        /// <summary>
        /// Decrypted CONNECTIONSTRING of the current tenant. Only the SQL Server and PostgreSQL
        /// branches of ExecuteStoredProcedure use it.
        /// </summary>
        private string m_ConnectionString;
        /// <summary>
        /// Decrypted CONNECTIONSTRINGFORSP of the current tenant. Only the Teradata and Oracle
        /// branches use it, since those run the procedure and then read a table on the same opened
        /// connection.
        /// </summary>
        private string m_ConnectionStringSP;
        /// <summary>
        /// Holds the Crystal report for the analytical instance being built. It is a field rather
        /// than a local so the finally block of the instance loop can dispose it on every exit
        /// path, including continue and exceptions, leaving it null before the next instance.
        /// </summary>
        private CrystalDecisions.CrystalReports.Engine.ReportDocument oRpt;
        /// <summary>
        /// This list contains tenants which has been processed for missed schedule instances for current date. It contains tenants and not tenant schedules because,
        /// processing of missed schedules instances for each tenant occurs only once per da
        /// </summary>
        List<string> DelayedSchedulProccesedTenantList;

        /// <summary>
        /// Constructor
        /// </summary>
        public ReportScheduler()
        {
           // Entries are added only by ProcessTenantReportsForSchedulesNotExecuted, and nothing in
           // this class removes them, so the list grows by one entry per distinct tenant for the
           // life of the object.
           DelayedSchedulProccesedTenantList= new List<string>();
        }

        /// <summary>
        /// Fetches all report schedules where  time to be send matches. 
        /// It will have a list of tenants for which this service runs. For each tenant, it will create report schedules to be processed 
        /// It will add entries in the notification table, which would be picked up and sent by a separate service.
        /// </summary>
        public void ProcessReportsForScheduling(DateTime ReportScheduleTimeToCheck)
        {
            // Read per run rather than in the constructor; CreateBaseReportDataObject depends on
            // it being set before any tenant is processed.
            InstalledPath = Welbeza.ALCommon.GetInstallationDir();
            // Stored before the tenant loop so every tenant, every search XML and every exported
            // file name in this run use the same check time.
            _ReportScheduleTimeToCheck = ReportScheduleTimeToCheck;

            // Only failures outside the per-tenant try reach this handler, in practice
            // getAllTenants throwing for a missing or unreadable Welbeza.xml.
            try
            {
                //Read the tenants for which this service should run.
                //For each tenant find out report schedules that needs to be sent at this instance. (ReportSchedulesToProcess)
                // Read ReportSchedulesToProcess for each tenant and kick of report generation and email sending.
                string[] ArrTenants = getAllTenants();
                // An empty tenant list only logs a warning. A missing Welbeza.xml throws from
                // getAllTenants and is caught by the outer handler, so no tenant is processed on
                // that run.
                if (ArrTenants.Length > 0)
                {
                    // Tenants are handled in the order getAllTenants returned them. Each has its
                    // own try, so one tenant's failure is logged and the loop goes on to the next.
                    foreach (string TenantName in ArrTenants)
                    {
                        // Any exception from the tenant XML, the connection or one of the four
                        // steps stops the rest of this tenant's steps but not the other tenants.
                        try
                        {
                            // The tenant XML supplies the database type and both connection
                            // strings for this tenant; later tenants overwrite these fields.
                            string TenantXMLpath = Welbeza.ALCommon.GetTenantXMLPath(TenantName);
                            log.Debug("TenantXML Path = " + TenantXMLpath);
                            XPathDocument xPathdoc = null;
                            XPathNavigator rootNav = null;

                            // If the file is missing or malformed, the constructor throws and the
                            // tenant is skipped by the catch below.
                            xPathdoc = new XPathDocument(TenantXMLpath);
                            rootNav = xPathdoc.CreateNavigator();
                            // If a DATABASETYPE node is absent, SelectSingleNode returns null and
                            // .Value throws, which skips the tenant. Upper-casing makes the switch
                            // in ExecuteStoredProcedure match values such as "SqlServer" or
                            // "oracle".
                            m_DatabaseType = rootNav.SelectSingleNode("CONFIGURATION/DATABASE/DATABASETYPE").Value.ToUpper();
                            // Both connection strings are stored encrypted in the tenant XML and
                            // are decrypted once per tenant here.
                            m_ConnectionString = Welbeza.ALCommon.Decrypt(rootNav.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRING").Value);
                            m_ConnectionStringSP = Welbeza.ALCommon.Decrypt(rootNav.SelectSingleNode("CONFIGURATION/DATABASE/CONNECTIONSTRINGFORSP").Value);
                            // A fresh object per tenant keeps one tenant's session, user and
                            // language values from leaking into another tenant's calls.
                            sc = new SystemConnectInfrastructure.SystemConnect();
                            // Must succeed before the four calls below, because each of them reads
                            // session, user and language from sc. The order matters. Overdue
                            // instances are marked Error first, so the due-now search does not
                            // also receive them. Instances stamped in this run reach 'Sending
                            // Notification' before UpdateInstanceStatusForNotification looks for
                            // that status.
                            sc.DoSystemConnectForTenant(TenantName);


                            //Before proccessing tenant Schedules, check if any schedule execution requests were missed in current day calender. This will happen when 
                            //services restarts after some bad shut down or services crashes or updates the schedule end date so that the Execution Interval(inclusive of end date) completes
                            //but the system couldn't record execution for last execution request.
                            ProcessTenantReportsForSchedulesNotExecuted(TenantName);

                            //Fetch the list of schedules, which the service should aware of, hence its last execution request has not yet been recorded and proccess these schedules
                            ProcessTenantReportsForScheduling(TenantName);

                            //There may be some report schedules which had been sent but user did not acknowledged it. Such Schedules are stamped with status 'Notsend'. 
                            //In order to notify users who have not renewed session, such schedule instances will be marked to 'Sendnotification' after 24 hours
                            UpdateInstanceStatusForNotification(TenantName);

                            //There may be some report schedules which are marked as 'Not Delivered' at the time of next run. These Records should be deleted after 1 month.
                            DeleteScehduleInstancesPermanently(TenantName);
                            // Reached only when every step above returned normally; after an
                            // exception sc keeps the failed tenant's object until the next
                            // iteration replaces it.
                            sc = null;
                        }
                        catch (Exception ex)
                        {
                            // The tenant name is format argument {3} although it appears first in
                            // the message text; message, stack trace and inner exception fill {0}
                            // to {2}.
                            log.ErrorFormat("An error occurred while processing tenant {3}. {0} {1} {2}", ex.Message, ex.StackTrace, ex.InnerException, TenantName);
                        }
                    }
                }
                else
                {
                    // An empty array here comes from a Welbeza.xml with no named Tenant elements,
                    // since getAllTenants drops empty names.
                    log.Warn("No tenants found");
                }
            }
            catch (Exception ex)
            {
                // Only reached when getAllTenants throws; in that case no tenant is processed in
                // this run.
                log.ErrorFormat("An error occurred while processing tenants. {0} {1} {2}", ex.Message, ex.StackTrace, ex.InnerException);
            }


        }

        /// <summary>
        /// Fetches all report schedules for a particular tenant where  time to be send matches. 
        /// For the particular tenant, it will create report schedules to be processed 
        /// It will add entries in the notification table, which would be picked up and sent by a separate service.
        /// </summary>
        /// <param name="TenantName"></param>
        private void ProcessTenantReportsForScheduling(string TenantName)
        {
            // Declared once for the whole tenant and passed by reference to CreateStoredProcParams
            // for each analytical instance, then parsed by ExecuteStoredProcedure into procedure
            // parameters.
            string StoredProcParams = null;
            try
            {
                // Holds the error XML or service reply of the latest step for the current
                // instance; it is overwritten per instance and not returned.
                string result = null;
                string ReportInstancesToSendNowXML = null;
                //Call appropriate tenant to check for report schedules to be sent now
                log.Info(string.Format("Fetching report instances to be sent at {1} for Tenant {0}", TenantName, _ReportScheduleTimeToCheck.ToString("s")));
                // FetchReportInstancesToBeSentNow returns null on every path that does not throw,
                // so result stays null. A search error is thrown instead, lands in the catch at
                // the end of this method, and skips every instance of this tenant for this run.
                result = FetchReportInstancesToBeSentNow(TenantName, ref ReportInstancesToSendNowXML);
                log.Info(string.Format("Fetched report instances for Tenant {0}", TenantName));
                //If records found, process records.
                if (!string.IsNullOrEmpty(ReportInstancesToSendNowXML))
                {
                    // Logs the whole search result, including recipient and filter data, at Debug
                    // level.
                    log.Debug("ReportInstances Found : " + ReportInstancesToSendNowXML);
                    XmlDocument xd = new XmlDocument();
                    // With no resolver, the parser does not fetch external DTDs or entities
                    // referenced by the returned text.
                    xd.XmlResolver = null;
                    xd.LoadXml(ReportInstancesToSendNowXML);
                    // Each SCHEDULEDREPORTDETAILS node is one schedule. The search kept only its
                    // instances that are PENDING, not marked deleted and due exactly at the check
                    // time.
                    XmlNodeList nl = xd.SelectNodes("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS");

                    // Each schedule has its own try/catch/finally, so one failed export marks only
                    // that instance Error and the loop goes on.
                    foreach (XmlNode xmlReportSchedulesNode in nl)
                    {
                        // Declared inside the loop and left null until read, so the catch below
                        // can tell whether there is an instance it is able to mark as Error.
                        string ScheduledReportID = null;
                        string ScheduledReportInstanceID = null;
                        try
                        {
                            // A missing SCHEDREPORTID node makes InnerText throw on null; with
                            // both IDs still null the catch only logs and no status is written.
                            XmlNode xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("SCHEDREPORTID");
                            ScheduledReportID = xMlSchedulesNode.InnerText;
                            // Takes the first nested instance. A schedule row without one throws
                            // here after ScheduledReportID is set but before
                            // ScheduledReportInstanceID is, so no status update follows.
                            ScheduledReportInstanceID = xmlReportSchedulesNode.SelectSingleNode("SCHEDULEDREPORT_INSTANCES/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID").InnerText;
                            xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("SCHEDREPORTINSTANCENAME");
                            // InnerXml, unlike InnerText, keeps entity escapes, so a name such as
                            // "A & B" stays "A &amp; B" and remains well formed when placed inside
                            // the subject XML fragments built below.
                            string ScheduledReportName = xMlSchedulesNode.InnerXml;
                            xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("EXPORTFORMAT");
                            // Kept as stored; the analytical branch compares it upper-cased, while
                            // the adhoc branch passes it to the export service unchanged.
                            string ScheduledReportExportFormat = xMlSchedulesNode.InnerText;
                            xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("REPORTDATETYPE");
                            // Upper-cased, like the schedule type and run cycle below, because
                            // GetFromAndToDates compares against upper-case literals such as
                            // "PASTPERIOD" and "RUN BETWEEN".
                            string ReportDateType = xMlSchedulesNode.InnerText.ToUpper();
                            xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("SCHEDTYPE");
                            string ScheduleType = xMlSchedulesNode.InnerText.ToUpper();
                            xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("RUNCYCLE");
                            string RunCycle = xMlSchedulesNode.InnerText.ToUpper();
                            string ScheduleReportType = null;

                            // These four are filled by whichever branch of the switch runs and are
                            // read after it by PushReportFileToServicesMachine and
                            // StampNotification.
                            string ReportFileName = null;
                            string TempFilePath = null;
                            string TempFileName = null;
                            string NotificationResultXML = null;
                            xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("SCHEDULEREPORTTYPE");
                            // Schedules without a SCHEDULEREPORTTYPE node are treated as
                            // analytical reports.
                            if (xMlSchedulesNode != null)
                            {
                                ScheduleReportType = xMlSchedulesNode.InnerText.ToUpper();
                            }
                            else
                            {
                                ScheduleReportType = "ANALYTICALREPORT";
                            }

                            // The two named cases produce a file; any other type reaches default
                            // with the file variables still null before the shared push and stamp
                            // steps run.
                            switch (ScheduleReportType)
                            {
                                case "ANALYTICALREPORT":
                                    {
                                        // Failures inside this try mark the instance Error and
                                        // continue. The exception never reaches the outer catch,
                                        // so the instance is not written twice.
                                        try
                                        {
                                            // Filled in two passes: GetReportParameters adds the
                                            // configured values, then
                                            // GetReportFileNameFromFilterValues may override
                                            // ReportFileName from the schedule's saved filters.
                                            Dictionary<string, string> ReportInfo = new Dictionary<string, string>();
                                            ExportFormatType ExportFormat;
                                            string ReportExportFormat = null;
                                            // The format is compared case-insensitively: "excel"
                                            // gives Excel 8.0 output with .xls, "pdf" gives PDF
                                            // with .pdf, and any other value throws into the catch
                                            // below, marking the instance Error.
                                            if (ScheduledReportExportFormat.ToUpper() == "EXCEL")
                                            {
                                                ExportFormat = ExportFormatType.crEFTExcel80;
                                                ReportExportFormat = ".xls";
                                            }
                                            else if (ScheduledReportExportFormat.ToUpper() == "PDF")
                                            {
                                                ExportFormat = ExportFormatType.crEFTPortableDocFormat;
                                                ReportExportFormat = ".pdf";
                                            }
                                            else
                                                throw new Exception("Export format not supported for ScheduledReport ID " + ScheduledReportID);
                                            // Requires the SCHRPT_ANALYTICALRPT/ANALYTICALREPORT
                                            // child. If it or any of its required fields is
                                            // missing, GetReportParameters throws "Report could
                                            // not be configured", which is written as the instance
                                            // error.
                                            GetReportParameters(TenantName, xmlReportSchedulesNode.SelectSingleNode("SCHRPT_ANALYTICALRPT/ANALYTICALREPORT"), ReportInfo);
                                            // A ReportFileName attribute on FILTERVALUES/REPORT
                                            // replaces the configured file name, so one report can
                                            // point at a different layout per schedule.
                                            GetReportFileNameFromFilterValues(xmlReportSchedulesNode.SelectSingleNode("FILTERVALUES/REPORT"), ReportInfo);
                                            AbstractReportData reportDataObj = null;
                                            // Loads the configured assembly from the
                                            // installation's Binaries folder and creates the named
                                            // class; null means no type of that name was found.
                                            reportDataObj = CreateBaseReportDataObject(ReportInfo, TenantName);
                                            if (reportDataObj == null)
                                                throw new Exception("Report Data object could not be loaded for " + ScheduledReportInstanceID);
                                            string FromDate = null;
                                            string ToDate = null;
                                            string DisplayDate = null;
                                            // The instance time is passed in sortable "s" form and
                                            // turned into MM/DD/YYYY bounds. For example, a WEEKLY
                                            // PASTPERIOD schedule running on day D yields a range
                                            // from D minus seven days to D.
                                            GetFromAndToDates(out FromDate, out ToDate, out DisplayDate, ScheduleType, RunCycle, ReportDateType, _ReportScheduleTimeToCheck.ToString("s"));
                                            // The procedure parameters are built from the saved
                                            // filter XML plus the computed bounds. IncludeDate was
                                            // stored as "True" or "False", which bool.Parse reads
                                            // back.
                                            reportDataObj.CreateStoredProcParams(xmlReportSchedulesNode.SelectSingleNode("FILTERVALUES").InnerXml, FromDate,
                                                                ToDate, bool.Parse(ReportInfo["IncludeDate"]), ref StoredProcParams);
                                            // Created per instance and kept in the field so the
                                            // finally block disposes it whichever way this
                                            // iteration ends.
                                            oRpt = new ReportDocument();
                                            // GetReportPath ends with a backslash, so this joins
                                            // to a path like
                                            // ...\Reports\<ReportName>\<ReportFileName>.
                                            string ReportLocation = ReportInfo["ReportPath"] + ReportInfo["ReportFileName"];
                                            oRpt.Load(ReportLocation);
                                            // The table name passed on is the procedure name plus
                                            // "_R", so a procedure named P gives P_R. Only the
                                            // Teradata and Oracle branches read that table; the
                                            // null WHERE clause adds no WHERE parameter.
                                            DataSet dsTable = ExecuteStoredProcedure(ReportInfo["StoredProcedureName"], null, ReportInfo["StoredProcedureName"] + "_R", StoredProcParams);
                                            // Only the first table of the result is bound to the
                                            // report; further result sets are ignored.
                                            oRpt.SetDataSource(dsTable.Tables[0]);
                                            // The report data object sets the Crystal parameters
                                            // that correspond to the saved filters; the document
                                            // is passed by reference.
                                            reportDataObj.AddReportParameters(xmlReportSchedulesNode.SelectSingleNode("FILTERVALUES").InnerXml, ref oRpt);
                                            // The report must define a TimePeriod parameter
                                            // whenever IncludeDate is true, or SetParameterValue
                                            // throws and the instance is marked Error.
                                            if (bool.Parse(ReportInfo["IncludeDate"]))
                                            {
                                                oRpt.SetParameterValue("TimePeriod", DisplayDate);
                                            }

                                            // The check time in "s" form (yyyy-MM-ddTHH:mm:ss)
                                            // loses its colons, so HH:mm:ss becomes HHmmss. The
                                            // name then holds no colon, which Windows file names
                                            // reject.
                                            ReportFileName = ReportInfo["ReportName"] + _ReportScheduleTimeToCheck.ToString("s").Replace(":", "") + ReportExportFormat;
                                            TempFilePath = Welbeza.ALCommon.GetTempPath() + ReportFileName;
                                            oRpt.ExportToDisk(ExportFormat, TempFilePath);

                                            // Holds the subject fragment later passed to
                                            // StampNotification as MailSubject. The name comes
                                            // from InnerXml and stays escaped; the tenant name and
                                            // display date are inserted as they are.
                                            TempFileName = string.Format("<ReportName>{0}</ReportName><TenantName>{1}</TenantName><DisplayDate>{2}</DisplayDate>", ScheduledReportName, TenantName, DisplayDate);
                                            // A fixed marker passed to StampNotification as the
                                            // message body; the adhoc branch falls back to the
                                            // same marker when a schedule has no message of its
                                            // own.
                                            NotificationResultXML = "MessageInXSLT";
                                        }
                                        catch (Exception ex)
                                        {
                                            // ex.Message is placed into the error XML without
                                            // escaping.
                                            result = "<ERRORCOLLECTION><ERROR><ERRORCODE>ERR_REPORTSCHEDULER_EXPORTFAILED</ERRORCODE><MESSAGE>"
                                                                        + ex.Message + "</MESSAGE></ERROR></ERRORCOLLECTION>";
                                            // Status "Error" with notification ID 0 records the
                                            // failed run for this instance; no notification is
                                            // stamped for analytical failures.
                                            UpdateReportScheduleInstanceForNextRun(ScheduledReportID, ScheduledReportInstanceID, "Error", result, TenantName, 0);
                                            log.Info("Error while generating report generated ");
                                            // Skips the push, stamp and final status update for
                                            // this instance. The finally block still runs and
                                            // releases oRpt.
                                            continue;
                                        }
                                        break;
                                    }
                                // Adhoc reports are not rendered here; ALReportWS exports them and
                                // returns the file location in XML.
                                case "ADHOCREPORT":
                                    {
                                        xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("ADHOCREPORT_SCHRPTDETAILS/ADHOCREPORT/REPORTSTATUS");
                                        if (xMlSchedulesNode != null)
                                        {
                                            // A report whose REPORTSTATUS is present and not
                                            // PUBLISH (compared upper-cased) is skipped with
                                            // continue. No file, notification or status update is
                                            // made for it. A missing REPORTSTATUS node lets the
                                            // export go ahead.
                                            if (xMlSchedulesNode.InnerText.ToUpper() != "PUBLISH")
                                                continue;
                                        }
                                        string TempDir = Welbeza.ALCommon.GetTempPath();
                                        string ExportOutPut = null;
                                        string AdhocReportID = null;
                                        xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("ADHOCREPORT_SCHRPTDETAILS/ADHOCREPORT/REPORTID");
                                        AdhocReportID = xMlSchedulesNode.InnerText;
                                        // ExportAdhocReport returns null on success and fills
                                        // ExportOutPut with FILECOLLECTION XML. A non-null result
                                        // is either the service's error text or an exception
                                        // message wrapped in ERROR tags.
                                        result = ExportAdhocReport(AdhocReportID, ScheduledReportInstanceID, ScheduledReportExportFormat, TenantName, out ExportOutPut);
                                        
                                        if (result != null)
                                        {
                                            // The update's reply replaces the export error in
                                            // result; the export error itself has already been
                                            // passed along as the instance's error XML.
                                            result = UpdateReportScheduleInstanceForNextRun(ScheduledReportID, ScheduledReportInstanceID, "Error", result, TenantName, 0);
                                            // Only the adhoc path emails a failure: the report
                                            // creator and the schedule owner are each added as a
                                            // TO recipient when their nodes exist. The instance
                                            // name and time nodes must be present, or the call
                                            // throws into the outer catch.
                                            StampNotificationErrorReportExecutionFalied(
                                                      xmlReportSchedulesNode.SelectSingleNode("ADHOCREPORT_SCHRPTDETAILS/ADHOCREPORT/ADHOCREPORT_CREATEDBY"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_OWNER"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHEDREPORTINSTANCENAME"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHEDULEDREPORT_INSTANCES/SCHEDULEDREPORTINSTANCES/INSTANCEDATETIME"), TenantName);

                                            log.Info("Error while generating report generated ");
                                            continue;
                                        }

                                        // The export output names the produced file; its first
                                        // FILE entry supplies the name and the path used for the
                                        // push below.
                                        XmlDocument xmlNode = new XmlDocument();
                                        xmlNode.XmlResolver = null;
                                        xmlNode.LoadXml(ExportOutPut);
                                        ReportFileName = xmlNode.SelectSingleNode("FILECOLLECTION/FILE/NAME").InnerText;
                                        TempFilePath = xmlNode.SelectSingleNode("FILECOLLECTION/FILE/PATH").InnerText;
                                        xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("SUBJECT");
                                        // A non-empty SUBJECT becomes a ReportSubject fragment
                                        // with XML special characters escaped. When the node is
                                        // missing or empty, the schedule's name is used as
                                        // ReportName instead.
                                        if (xMlSchedulesNode != null)
                                        {
                                            if (xMlSchedulesNode.InnerText != "")
                                            {
                                                // SecurityElement.Escape replaces <, >, &, " and '
                                                // with entities, so free text typed by a user cannot
                                                // break the notification XML.
                                                TempFileName = "<ReportSubject>" + System.Security.SecurityElement.Escape(xMlSchedulesNode.InnerText) + "</ReportSubject>";
                                            }
                                            else
                                            {
                                                TempFileName = "<ReportName>" + ScheduledReportName + "</ReportName>";
                                            }
                                        }
                                        else
                                        {
                                            TempFileName = "<ReportName>" + ScheduledReportName + "</ReportName>";
                                        }

                                        // Same rule as the subject: non-empty MESSAGE text is
                                        // escaped into a ReportMessage fragment, otherwise the
                                        // fixed marker is used.
                                        xMlSchedulesNode = xmlReportSchedulesNode.SelectSingleNode("MESSAGE");
                                        if (xMlSchedulesNode != null)
                                            if (xMlSchedulesNode.InnerText != "")
                                                NotificationResultXML = "<ReportMessage>" + System.Security.SecurityElement.Escape(xMlSchedulesNode.InnerText) + "</ReportMessage>";
                                            else 
                                                NotificationResultXML = "MessageInXSLT";
                                        else
                                            NotificationResultXML = "MessageInXSLT";
                                        
                                        break;
                                    }
                                // Unknown types fall through with the file variables still null,
                                // and the steps after the switch run with them.
                                default:
                                    {
                                        break;
                                    }
                            }


                            // Reached for every instance that did not continue; from here the
                            // analytical and adhoc paths share the same steps.
                            log.Info("Report generated successfully at: " + TempFilePath);
                            // Sends the file through the file transfer service. TempFilePath is
                            // passed by reference and comes back as the NEWPATH the service
                            // reports, which is what the notification attaches.
                            PushReportFileToServicesMachine(ref TempFilePath, ReportFileName, TenantName);
                            log.Info("Report transferred to: " + TempFilePath);


                            // The schedule owner is copied in only when NOTIFYME holds exactly
                            // "1"; a missing node or any other value leaves it false.
                            bool NotifyMe = false; //DEFAULT

                            if (xmlReportSchedulesNode.SelectSingleNode("NOTIFYME") != null)
                                if (xmlReportSchedulesNode.SelectSingleNode("NOTIFYME").InnerText.Equals("1"))
                                    NotifyMe = true;


                            // Filled with the ID that StampNotification generates and writes into
                            // the notification XML; it is passed on to the status update below.
                            ulong NotificationID = 0;

                            // The recipient nodes come from the SCHRPT_* relationships in the
                            // search XML. "6308" is passed as the notification type identifier for
                            // delivered reports, and the subject and message fragments built above
                            // go through unchanged.
                            NotificationID = StampNotification(
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_TOUSER"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_TOGROUP"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_TOEMAILRECIPIENT"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_CCUSER"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_CCGROUP"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_CCEMAILRECIPIENT"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_BCCUSER"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_BCCGROUP"),
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_BCCEMAILRECIPIENT "),
                                                      NotifyMe,
                                                      xmlReportSchedulesNode.SelectSingleNode("SCHRPT_OWNER"),
                                                      TempFilePath,
                                                      "6308",
                                                      TempFileName,
                                                      NotificationResultXML, TenantName);
                            // Reached only when StampNotification returned without throwing, which
                            // means every helper step and the stamp reported no error.
                            log.Info("Notification stamped successfully");

                            // 'Sending Notification' together with the notification ID is the
                            // status that UpdateInstanceStatusForNotification searches for
                            // afterwards to settle the instance as Delivered or Error.
                            result = UpdateReportScheduleInstanceForNextRun(ScheduledReportID, ScheduledReportInstanceID, "Sending Notification", null, TenantName, NotificationID);
                        }
                        catch (Exception ex)
                        {
                            // Catches failures from reading the schedule, the adhoc branch, the
                            // file push, the notification stamp and the final update.
                            log.ErrorFormat("ProcessTenantReportsForScheduling: {0} {1} {2} {3}", TenantName, ex.Message, ex.StackTrace, ex.InnerException);
                            // Both IDs are needed to address the instance; when either was never
                            // read, the failure is only logged.
                            if (ScheduledReportID != null && ScheduledReportInstanceID != null)
                            {
                                // Same error code as export failures, with the unescaped exception
                                // message as the text.
                                result = "<ERRORCOLLECTION><ERROR><ERRORCODE>ERR_REPORTSCHEDULER_EXPORTFAILED</ERRORCODE><MESSAGE>" + ex.Message + "</MESSAGE></ERROR></ERRORCOLLECTION>";
                                UpdateReportScheduleInstanceForNextRun(ScheduledReportID, ScheduledReportInstanceID, "Error", result, TenantName, 0);
                            }
                            log.Info("Error while generating report generated ");
                        }
                        finally
                        {
                            // Runs for every iteration, including continue and exceptions. Only
                            // analytical instances set oRpt, so adhoc iterations find it null
                            // unless an earlier document was left behind.
                            if (oRpt != null)
                            {
                                oRpt.Dispose();
                                oRpt.Close();
                                oRpt = null;
                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                // Catches failures of the search itself and of loading its result XML; individual
                // instance failures are handled inside the loop.
                log.Error(string.Format("ProcessTenantReportsForScheduling for Tenant {0}. Error: {1}.{2}.{3}", TenantName, ex.Message, ex.StackTrace, ex.InnerException));
            }

        }

        /// <summary>
        /// Fetches schedule instances to be runned for the tenant, which have not been execuetd for any reason and which time should have been expired
        /// Eg. While service was stopped or machine rebooted.
        /// Once the miised opportunities has been picked up and executed, schedules, Schedule with status 'Not Delivered' are picked up depending upon their end date
        /// and deleted and then process continues to proccess Sendnotification.
        /// </summary>
        /// <param name="TenantName"></param>
        private void ProcessTenantReportsForSchedulesNotExecuted(string TenantName)
        {
            try
            {
                // Returns at once for a tenant already handled by this object, so the overdue
                // check runs at most once per tenant for the life of this ReportScheduler.
                if (DelayedSchedulProccesedTenantList.Contains(TenantName))
                    return;

                // The search finds schedules that still hold PENDING, not deleted instances dated
                // before the check time, which the per-minute search with EQUALTO will never match
                // again.
                StringBuilder searchXml = new StringBuilder(2500);
                searchXml.Append("<SEARCH>");
                // Session values and the tenant name are written into the attributes without
                // escaping.
                searchXml.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", sc.curSessionID, sc.curUserID, TenantName, sc.curLanguage);
                searchXml.Append("<TARGETOBJECT>SCHEDULEDREPORTDETAILS</TARGETOBJECT>");
                searchXml.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                searchXml.Append("<TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>");
                searchXml.Append("    <SELECTLIST>");
                searchXml.Append("      <EXPRESSION>");
                searchXml.Append("        <ALIAS>SCHEDREPORTID</ALIAS>");
                searchXml.Append("        <FIELDNAME>SCHEDREPORTID</FIELDNAME>");
                searchXml.Append("      </EXPRESSION>");
                searchXml.Append("    </SELECTLIST>");
                // The three conditions at detail level name SCHEDULEDREPORT_INSTANCES as their
                // relationship; the same conditions are repeated inside the RELATIONSHIP block
                // below, which also lists the instance fields to return.
                searchXml.Append("    <FILTERLIST>");
                searchXml.Append("    <FILTER>");
                searchXml.Append("      <EXPRESSION>INSTANCEDATETIME</EXPRESSION>");
                searchXml.Append("      <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>");
                searchXml.Append("      <OPERATOR>LESSTHAN</OPERATOR>");
                searchXml.Append("      <EXPRESSIONVALUE>");
                searchXml.Append("        <VALUE>");
                // The check time is rendered as separate YEAR to SECOND elements, and LESSTHAN
                // compares instance times against it.
                searchXml.Append(GetDateInXML(_ReportScheduleTimeToCheck));
                searchXml.Append("        </VALUE>");
                searchXml.Append("      </EXPRESSIONVALUE>");
                searchXml.Append("      <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                searchXml.Append("    </FILTER>");
                searchXml.Append("    <FILTER>");
                searchXml.Append("      <EXPRESSION>STATUS</EXPRESSION>");
                searchXml.Append("      <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>");
                searchXml.Append("      <OPERATOR>EQUALTO</OPERATOR>");
                searchXml.Append("      <EXPRESSIONVALUE>PENDING</EXPRESSIONVALUE>");
                searchXml.Append("      <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                searchXml.Append("    </FILTER>");
                // The tabs and line breaks are whitespace between elements and do not change the
                // filter.
                searchXml.Append("    <FILTER>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <EXPRESSION>MARKEDASDELETED</EXPRESSION>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <OPERATOR>EQUALTO</OPERATOR>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <EXPRESSIONVALUE>0</EXPRESSIONVALUE>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n" +
                            "                                                        <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>\r\n" +
							"\t\t\t\t\t\t\t\t                    </FILTER>");
                searchXml.Append("    </FILTERLIST>");

                searchXml.Append("    <RELATIONSHIP NAME=\"SCHEDULEDREPORT_INSTANCES\">");
                searchXml.Append("      <FILTERLIST>");
                searchXml.Append("        <FILTER>");
                searchXml.Append("          <EXPRESSION>INSTANCEDATETIME</EXPRESSION>");
                searchXml.Append("          <OPERATOR>LESSTHAN</OPERATOR>");
                searchXml.Append("          <EXPRESSIONVALUE>");
                searchXml.Append("            <VALUE>");
                searchXml.Append(GetDateInXML(_ReportScheduleTimeToCheck));
                searchXml.Append("            </VALUE>");
                searchXml.Append("          </EXPRESSIONVALUE>");
                searchXml.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                searchXml.Append("        </FILTER>");
                searchXml.Append("        <FILTER>");
                searchXml.Append("         <EXPRESSION>STATUS</EXPRESSION>");
                searchXml.Append("         <OPERATOR>EQUALTO</OPERATOR>");
                searchXml.Append("         <EXPRESSIONVALUE>PENDING</EXPRESSIONVALUE>");//Getting schedule instances only
                searchXml.Append("         <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                searchXml.Append("        </FILTER>");
                searchXml.Append("       <FILTER>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <EXPRESSION>MARKEDASDELETED</EXPRESSION>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <OPERATOR>EQUALTO</OPERATOR>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <EXPRESSIONVALUE>0</EXPRESSIONVALUE>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n" +
							"\t\t\t\t\t\t\t\t                       </FILTER>");

                searchXml.Append("      </FILTERLIST>");
                searchXml.Append("      <SELECTLIST>");
                searchXml.Append("       <EXPRESSION>");
                searchXml.Append("        <ALIAS>SCHEDREPORTINSTANCEID</ALIAS>");
                searchXml.Append("        <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>");
                searchXml.Append("       </EXPRESSION>");
                searchXml.Append("       <EXPRESSION>");
                searchXml.Append("        <ALIAS>INSTANCEDATETIME</ALIAS>");
                searchXml.Append("        <FIELDNAME>INSTANCEDATETIME</FIELDNAME>");
                searchXml.Append("       </EXPRESSION>");
                searchXml.Append("      </SELECTLIST>");
                searchXml.Append("    </RELATIONSHIP>");
                searchXml.Append("</TARGETENTITY></SEARCH>");

                // The search runs through OMInterface in process, with the same session, user,
                // language and tenant as the other calls for this tenant.
                Welbeza.Framework.OMInterface welbezaOMInterface = new Welbeza.Framework.OMInterface();
                welbezaOMInterface.CurrentLanguage = sc.curLanguage;
                welbezaOMInterface.SessionID = sc.curSessionID;
                welbezaOMInterface.UserID = sc.curUserID;
                welbezaOMInterface.TenantName = TenantName;

                string ScheduledReportInstanceXML = null;
                // The return value of GetHierarchialData is not checked here; an empty result XML
                // means no overdue instances.
                welbezaOMInterface.GetHierarchialData(searchXml.ToString(), ref ScheduledReportInstanceXML);

                if (!string.IsNullOrEmpty(ScheduledReportInstanceXML))
                {
                    // Start and end markers are written at Error level, so they show up even when
                    // lower log levels are filtered out.
                    log.Error(string.Format("ProcessTenantReportsForSchedulesNotExecuted for Tenant {0}. Processing Delayed Instances Started.", TenantName));

                    string ScheduledReportID = null;
                    string ScheduledReportInstanceID = null;

                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.XmlResolver = null;
                    xmlDoc.LoadXml(ScheduledReportInstanceXML);
                    // Each schedule node contributes its first overdue instance; more than one
                    // overdue instance of the same schedule is not iterated here.
                    XmlNodeList nl = xmlDoc.SelectNodes("SCHEDULEDREPORTDETAILSCOLLECTION/SCHEDULEDREPORTDETAILS");
                    foreach (XmlNode xmlSchedulesNode in nl)
                    {
                        // Reset per node so that, if reading fails, the log line shows only the
                        // current node's IDs rather than the previous node's.
                        if (ScheduledReportID != null)
                            ScheduledReportID = null;
                        if (ScheduledReportInstanceID != null)
                            ScheduledReportInstanceID = null;
                        string result = null;
                        try
                        {
                            ScheduledReportID = xmlSchedulesNode.SelectSingleNode("SCHEDREPORTID").InnerText;
                            ScheduledReportInstanceID = xmlSchedulesNode.SelectSingleNode("SCHEDULEDREPORT_INSTANCES/SCHEDULEDREPORTINSTANCES/SCHEDREPORTINSTANCEID").InnerText;
                            // A fixed message is recorded, since the code cannot tell why the
                            // instance was not run when it was due.
                            result = "<ERRORCOLLECTION><ERROR><ERRORCODE>ERR_REPORTSCHEDULER_NOTEXECUTED</ERRORCODE><MESSAGE>Schedule was not processed due to unknown reason.</MESSAGE></ERROR></ERRORCOLLECTION>";
                            // Each overdue instance is marked Error with notification ID 0, so it
                            // no longer matches the PENDING filters of either search.
                            UpdateReportScheduleInstanceForNextRun(ScheduledReportID, ScheduledReportInstanceID, "Error", result, TenantName, 0);
                        }
                        catch (Exception ex)
                        {
                            log.Error(string.Format("ProcessTenantReportsForSchedulesNotExecuted for Tenant {0}. Error while Process Schedule {4} Schedule Instance {5} : {1}. {2}. {3}", TenantName, ex.Message, ex.StackTrace, ex.InnerException, ScheduledReportID, ScheduledReportInstanceID));                           
                        }
                    }
                    log.Error(string.Format("ProcessTenantReportsForSchedulesNotExecuted for Tenant {0}. Processing Delayed Instances Completed.", TenantName));

                }
                // Added even when nothing overdue was found. It is not added when the search
                // throws, because the catch below skips this line, so that tenant is checked again
                // on the next run.
                DelayedSchedulProccesedTenantList.Add(TenantName); //Once the processing is done, adding the tenant to tenant list to take care of not to process mised schedule instances for a tenant more tan once a day

            }
            catch (Exception ex)
            {
                // Any failure here is logged, and ProcessReportsForScheduling goes on to the
                // due-now search for the same tenant.
                log.Error(string.Format("ProcessTenantReportsForSchedulesNotExecuted for Tenant {0}. Error: {1}.{2}.{3}", TenantName, ex.Message, ex.StackTrace, ex.InnerException));            
            }
        }

        
        /// <summary>
        /// Writes one instance's outcome to ALReportWS. Outcomes used in this class are "Error"
        /// with error XML and ID 0, and 'Sending Notification' with no error XML and the stamped
        /// notification ID. The service's reply string is returned, and it stays null when the call
        /// throws.
        /// </summary>
        private string UpdateReportScheduleInstanceForNextRun(string ScheduleDetailsID, string LastExecutedScheduleInstanceID,
                                                         string ScheduleInstanceStatus, string ErrorXml, string TenantName, ulong NotificationID)
        {
            StringBuilder sb = new StringBuilder(100);

            string ReturnedResult = null;
            // The default is 3,600,000 ms, one hour; a non-empty WebServiceTimeout app setting is
            // parsed over it.
            int intTimeout = 3600000;
            string WebServiceTimeout = null;
            Welbeza.WebServices.ALReportWS.ALReportWS objALRPT = null;
            Welbeza.WebServices.ALReportWS.ALServiceHeader objALHeader = null;
            try
            {
                WebServiceTimeout = System.Configuration.
                ConfigurationManager.AppSettings["WebServiceTimeout"];
                if (!string.IsNullOrEmpty(WebServiceTimeout))
                {
                    int.TryParse(WebServiceTimeout, out intTimeout);
                }
                // Create Header
                objALHeader = new Welbeza.WebServices.ALReportWS.ALServiceHeader();
                // Create WebService Instance
                objALRPT = new Welbeza.WebServices.ALReportWS.ALReportWS();
                // Set URL
                objALRPT.Url = Welbeza.ALCommon.GetWebServiceURL("ALReportWS");
                // Set Timeout
                objALRPT.Timeout = intTimeout;

                // The header carries the current tenant's session, user and language, so sc must
                // already be connected for this tenant.
                objALHeader.SessionID = sc.curSessionID;
                objALHeader.UserID = sc.curUserID;
                objALHeader.TenantName = TenantName;
                objALHeader.Language = sc.curLanguage;

                objALRPT.ALServiceHeaderValue = objALHeader;

                // The instance is addressed by both schedule ID and instance ID, and the
                // notification ID links the instance to the stamped email.
                ReturnedResult = objALRPT.UpdateReportScheduleInstanceForNextRun(ScheduleDetailsID, LastExecutedScheduleInstanceID, ScheduleInstanceStatus, ErrorXml, NotificationID);

                if (!string.IsNullOrEmpty(ReturnedResult))
                {
                    log.Info("An error occured while executing function UpdateReportScheduleInstanceForNextRun. ErrorXml : " + ErrorXml);
                }
            }
            catch (Exception ex)
            {
                sb.Append("Error occured while executing function UpdateReportScheduleInstanceForNextRun. Exception:" + ex.Message);
            }

            return ReturnedResult;

        }

        /// <summary>
        /// Stamps notification for those report schedule instances, which has been marked as sent/notsent but user has not acknowledged it by renewing session.
        /// After 24 hrs, these schedules will be stamped for notification
        /// </summary>
        /// <param name="TenantName"></param>
        private void UpdateInstanceStatusForNotification(string TenantName)
        {
            // Searches instances in 'Sending Notification' and, for each one, decides from its
            // notification recipients whether the email went out. It writes Delivered or Error
            // through UpdateReportSchedule and emails the owner when there were delivery errors.
            StringBuilder sbError = null; //declare later
            string output = null;
            StringBuilder sb = null;
            XPathDocument xPathdoc = null;
            XPathNavigator rootNav = null;
            XPathNodeIterator InstanceIterator = null;
            string ReportScheduleInstanceXml = null;
            int intTimeout = 3600000;
            string WebServiceTimeout = null;
            XPathNodeIterator DiagnosticsIterator = null;
            string tempScheduledReportInstanceID = null;
            StringBuilder sbUpdateXML = null;
            StringBuilder sbUpdateErrorXML = null;
            bool HasError = false;
            Welbeza.WebServices.ALSearchWS.Search searchWS = null;
            Welbeza.WebServices.ALReportWS.ALReportWS objALRPT = null;
            Welbeza.WebServices.ALReportWS.ALServiceHeader objALHeader = null;
            try
            {
                WebServiceTimeout = System.Configuration.
                ConfigurationManager.AppSettings["WebServiceTimeout"];
                if (!string.IsNullOrEmpty(WebServiceTimeout))
                {
                    int.TryParse(WebServiceTimeout, out intTimeout);
                }

                // Unlike the report service calls, the search service address comes straight from
                // the ALSearchWS app setting.
                searchWS = new Welbeza.WebServices.ALSearchWS.Search();
                searchWS.Url = System.Configuration.ConfigurationManager.AppSettings["ALSearchWS"];
                searchWS.Timeout = intTimeout;

                sb = new StringBuilder(1024);
                sbError = new StringBuilder(100);
                // The search returns each 'Sending Notification' instance with its time and name,
                // its schedule owner when ACTIVE, and its notification. Only recipients whose
                // STATUS is not SENT are returned, each with its diagnostics. Recipients already
                // SENT are filtered out, which the checks below depend on.
                sb.AppendFormat(@"<SEARCH>
	                                                <TARGETOBJECT>SCHEDULEDREPORTINSTANCES</TARGETOBJECT>
	                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO UserID='{0}' TenantName='{1}' Language='{2}' SessionID='{3}'/> 
	                                                <TARGETENTITY>
                                                        <FILTERLIST>
	                                                        <FILTER>
		                                                        <EXPRESSION>STATUS</EXPRESSION>
		                                                        <OPERATOR>EQUALTO</OPERATOR>
		                                                        <EXPRESSIONVALUE>Sending Notification</EXPRESSIONVALUE>
		                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                        </FILTER>
                                                        </FILTERLIST>
                                                        <SELECTLIST>
			                                                <EXPRESSION>
				                                                <FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME>
			                                                </EXPRESSION>
			                                                <EXPRESSION>
				                                                <FIELDNAME>INSTANCEDATETIME</FIELDNAME>
			                                                </EXPRESSION>
		                                                </SELECTLIST>
                                                        <RELATIONSHIP NAME=""SCHEDULEDREPORT_INSTANCES"">
                                                          <SELECTLIST>
                                                            <EXPRESSION>
                                                              <FIELDNAME>SCHEDREPORTINSTANCENAME</FIELDNAME>
                                                            </EXPRESSION>
                                                          </SELECTLIST>
                                                            <RELATIONSHIP NAME=""SCHRPT_OWNER"">
                                                              <FILTERLIST>
                                                                <FILTER>
                                                                  <FILTERID>1</FILTERID>
                                                                  <EXPRESSION>STATUS</EXPRESSION>
                                                                  <OPERATOR>EQUALTO</OPERATOR>
                                                                  <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>
                                                                  <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                </FILTER>
                                                              </FILTERLIST>
                                                              <SELECTLIST>
                                                                <EXPRESSION>
                                                                  <ALIAS>USERID</ALIAS>
                                                                  <FIELDNAME>USERID</FIELDNAME>
                                                                </EXPRESSION>
                                                              </SELECTLIST>
                                                            </RELATIONSHIP>
                                                        </RELATIONSHIP>
                                                        <RELATIONSHIP NAME=""SCHRPTINSTANCE_NOTIFICATION"">
                                                            <SELECTLIST>
                                                                <EXPRESSION>
                                                                    <FIELDNAME>NOTIFICATIONID</FIELDNAME>
                                                                </EXPRESSION>   
                                                            </SELECTLIST>
                                                             <RELATIONSHIP NAME=""NOTIFICATION_NOTIFICATIONRECIPIENT"">
                                                                <FILTERLIST>
                                                                    <FILTER>
                                                                      <FILTERID>1</FILTERID>
                                                                      <EXPRESSION>STATUS</EXPRESSION>
                                                                      <OPERATOR>NOTEQUALTO</OPERATOR>
                                                                      <EXPRESSIONVALUE>SENT</EXPRESSIONVALUE>
                                                                      <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                    </FILTER>
                                                               </FILTERLIST>
                                                                <SELECTLIST>
                                                                    <EXPRESSION>
                                                                        <FIELDNAME>NOTIFICATIONRECIPIENTID</FIELDNAME>
                                                                    </EXPRESSION>   
                                                                    <EXPRESSION>
                                                                        <FIELDNAME>STATUS</FIELDNAME>
                                                                    </EXPRESSION>   
                                                                </SELECTLIST>
                                                                <RELATIONSHIP NAME=""NOTIFICATION_DIAGNOSTICS"">
                                                                    <SELECTLIST>
                                                                        <EXPRESSION>
                                                                            <FIELDNAME>NOTIFICATIONDIAGNOSTICS</FIELDNAME>
                                                                        </EXPRESSION>   
                                                                    </SELECTLIST>
                                                            </RELATIONSHIP>
                                                            </RELATIONSHIP>
                                                        </RELATIONSHIP>
                                                    </TARGETENTITY>
                                                </SEARCH>", sc.curUserID, TenantName, sc.curLanguage, sc.curSessionID);


                // The reply XML comes back by reference; the method's return value only sets a
                // message here.
                output = searchWS.GetHierarchialData(sb.ToString(), ref ReportScheduleInstanceXml);


                if (output != null)
                {
                    sbError.Remove(0, sbError.Length);
                    sbError.AppendFormat("Retrieving Schedule Instances for stampping notification for Email. Tenant: {0}", TenantName);
                }
                // A null reply makes the StringReader constructor throw, which ends the method
                // through the catch below.
                xPathdoc = new XPathDocument(new StringReader(ReportScheduleInstanceXml));
                rootNav = xPathdoc.CreateNavigator();

                // Returns before creating the report service client when no instance matched.
                if (rootNav.SelectSingleNode("SCHEDULEDREPORTINSTANCESCOLLECTION/SCHEDULEDREPORTINSTANCES") == null)
                {
                    return;
                }
                // The timeout is read again before the report service client is built; it is the
                // same setting used for the search client.
                WebServiceTimeout = System.Configuration.
                ConfigurationManager.AppSettings["WebServiceTimeout"];
                if (!string.IsNullOrEmpty(WebServiceTimeout))
                {
                    int.TryParse(WebServiceTimeout, out intTimeout);
                }
                // Create Header
                objALHeader = new Welbeza.WebServices.ALReportWS.ALServiceHeader();
                // Create WebService Instance
                objALRPT = new Welbeza.WebServices.ALReportWS.ALReportWS();
                // Set URL
                objALRPT.Url = Welbeza.ALCommon.GetWebServiceURL("ALReportWS");
                // Set Timeout
                objALRPT.Timeout = intTimeout;

                objALHeader.SessionID = sc.curSessionID;
                objALHeader.UserID = sc.curUserID;
                objALHeader.TenantName = TenantName;
                objALHeader.Language = sc.curLanguage;

                objALRPT.ALServiceHeaderValue = objALHeader;



                // The walk covers every instance the search returned, one update call per instance
                // that reaches the update.
                InstanceIterator = rootNav.Select("SCHEDULEDREPORTINSTANCESCOLLECTION/SCHEDULEDREPORTINSTANCES");
                sbUpdateXML = new StringBuilder(100);
                sbUpdateErrorXML = new StringBuilder(100);

                while (InstanceIterator.MoveNext())
                {
                    // Reset per instance so an owner email is sent only for instances that reached
                    // the Error branch in this iteration.
                    HasError = false;

                    // InnerXml of the ID node is put into the update XML without further escaping.
                    tempScheduledReportInstanceID = InstanceIterator.Current.SelectSingleNode("SCHEDREPORTINSTANCEID").InnerXml;


                    // Both builders are reused across iterations and cleared first, so no earlier
                    // instance's XML is carried over.
                    sbUpdateXML.Remove(0, sbUpdateXML.Length);
                    sbUpdateErrorXML.Remove(0, sbUpdateErrorXML.Length);

                    // No returned recipient status means every recipient was filtered out as SENT,
                    // or none exist, so the instance is marked Delivered.
                    if ((InstanceIterator.Current.Select("SCHRPTINSTANCE_NOTIFICATION/NOTIFICATION/NOTIFICATION_NOTIFICATIONRECIPIENT/NOTIFICATIONRECIPIENT/STATUS").Count == 0))
                    {
                        sbUpdateXML.Append("<SCHEDULEDREPORTINSTANCES>");
                        sbUpdateXML.AppendFormat("<SCHEDREPORTINSTANCEID>{0}</SCHEDREPORTINSTANCEID><STATUS>Delivered</STATUS>", tempScheduledReportInstanceID);
                        sbUpdateXML.Append("</SCHEDULEDREPORTINSTANCES>");
                    }
                    else if (InstanceIterator.Current.Select("SCHRPTINSTANCE_NOTIFICATION/NOTIFICATION/NOTIFICATION_NOTIFICATIONRECIPIENT/NOTIFICATIONRECIPIENT/STATUS[text()='NEW']").Count == 0)
                    {
                        DiagnosticsIterator = InstanceIterator.Current.Select("SCHRPTINSTANCE_NOTIFICATION/NOTIFICATION/NOTIFICATION_NOTIFICATIONRECIPIENT/NOTIFICATIONRECIPIENT[STATUS[text()='NOTSENT']]/NOTIFICATION_DIAGNOSTICS/NOTIFICATIONDIAGNOSTICS");
                        if (DiagnosticsIterator.Count > 0)
                        {
                            sbUpdateXML.Append("<SCHEDULEDREPORTINSTANCES>");
                            sbUpdateXML.AppendFormat("<SCHEDREPORTINSTANCEID>{0}</SCHEDREPORTINSTANCEID><STATUS>Error</STATUS>", tempScheduledReportInstanceID);
                            HasError = true;
                            if (DiagnosticsIterator.Count > 0)
                            {
                                sbUpdateErrorXML.Append("<ERRORCOLLECTION>");
                                foreach (XPathNavigator nav in DiagnosticsIterator)
                                {
                                    sbUpdateErrorXML.AppendFormat("<ERROR><MESSAGE>{0}</MESSAGE></ERROR>", nav.SelectSingleNode("NOTIFICATIONDIAGNOSTICS").InnerXml);
                                }
                                sbUpdateErrorXML.Append("</ERRORCOLLECTION>");
                                // The error collection is embedded as text inside
                                // ERRORCONFIGURATIONXML; the builder's contents are written with
                                // no escaping.
                                sbUpdateXML.AppendFormat("<ERRORCONFIGURATIONXML>{0}</ERRORCONFIGURATIONXML>", sbUpdateErrorXML);
                            }
                            sbUpdateXML.Append("</SCHEDULEDREPORTINSTANCES>");
                        }
                    }
                    else
                    {
                        // At least one recipient is still NEW, so the instance stays in 'Sending
                        // Notification' and is checked again on a later run.
                        continue;
                    }

                    //Update Report Schedule
                    output = objALRPT.UpdateReportSchedule(sbUpdateXML.ToString(), false);
                    // The update reply only replaces the message buffer; the loop goes on to the
                    // next instance either way.
                    if (output != null)
                    {
                        sbError.Remove(0, sbError.Length);
                        sbError.Append("Error occured while updating STATUS of Schedule instances.");
                    }

                    // Only instances marked Error here trigger an owner email; Delivered instances
                    // get none.
                    if (HasError)
                    {
                        // The owner, instance name and instance time nodes are read relative to
                        // the current instance. A missing name or time node makes the email
                        // builder throw, and that ends the whole loop through the catch below.
                        StampNotificationErrorReportNotSend(
                                      InstanceIterator.Current.SelectSingleNode("SCHEDULEDREPORT_INSTANCES/SCHEDULEDREPORTDETAILS/SCHRPT_OWNER"),
                                      InstanceIterator.Current.SelectSingleNode("SCHEDULEDREPORT_INSTANCES/SCHEDULEDREPORTDETAILS/SCHEDREPORTINSTANCENAME"),
                                      InstanceIterator.Current.SelectSingleNode("INSTANCEDATETIME"),
                                      TenantName);
                    }

                }
            }
            catch (Exception ex)
            {
                // One exception stops the processing of all remaining instances for this tenant;
                // none of it is rethrown.
                sbError.Remove(0, sbError.Length);
                sbError.Append("Error occured while deleting Schedule instances. Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Builds and stamps an email to the schedule owner saying an instance could not be
        /// delivered. It uses notification type "6309" with the same fragment as subject and
        /// message. A null owner node leaves the email with no recipient added, while null name or
        /// time nodes throw.
        /// </summary>
        private void StampNotificationErrorReportNotSend(XPathNavigator SchReportOwnerNode, XPathNavigator SchReportInstanceNode, XPathNavigator SchReportInstanceTimeNode, string TenantName)
        {
            Welbeza.Solutions.Facade.NotificationFacade.EmailChannel emailChannel = null;
            Welbeza.Solutions.Facade.NotificationFacade.NotificationHelper objALNH = null;
            string result = null;
            string EmailTo = null;
            Welbeza.Services.WindowsService.Notification NotificationWS = null;
            
            //Initialise notification channels
            emailChannel = new Welbeza.Solutions.Facade.NotificationFacade.EmailChannel(Welbeza.Solutions.Facade.NotificationFacade.PriorityType.Normal, false);

            // The owner's USERID is added as a user recipient (group flag false); the channel
            // resolves user IDs itself.
            if (SchReportOwnerNode != null) //Report has been scheduled by
            {
                EmailTo = SchReportOwnerNode.SelectSingleNode("USER/USERID").InnerXml;
                emailChannel.AddRecipient("TO", EmailTo, false);
            }
            //Create and populate notification
            objALNH = new Welbeza.Solutions.Facade.NotificationFacade.NotificationHelper(sc.curUserID, sc.curSessionID, sc.curLanguage, TenantName);

            //Initialise the notification     
            objALNH.Init("6309", sc.curUserID.ToString());

            // Subject and message get the same fragment; both values are inserted with InnerXml
            // and therefore keep their entity escapes.
            string subject = string.Format("<ReportName>{0}</ReportName><TenantName>{1}</TenantName><InstanceTime>{2}</InstanceTime>", SchReportInstanceNode.InnerXml,
                                                                                                TenantName, SchReportInstanceTimeNode.InnerXml);
            string message = string.Format("<ReportName>{0}</ReportName><TenantName>{1}</TenantName><InstanceTime>{2}</InstanceTime>", SchReportInstanceNode.InnerXml,
                                                                                                    TenantName, SchReportInstanceTimeNode.InnerXml);
            string NotificationXML = null;
            //Add Message and subject.
            objALNH.AddSubject(AddTag(subject, "SUBJECT"));
            objALNH.AddMessage(AddTag(message, "MESSAGE"));

            // Adds a link named SchedulerError that points at the URL built by GetErrorPageUrl for
            // this tenant.
            objALNH.AddLink("SchedulerError", GetErrorPageUrl(TenantName));

            //Add Channels
            objALNH.AddChannel(emailChannel);
            // The notification XML is taken from the helper only after channel, subject, message
            // and link have been added.
            objALNH.GetNotificationXML(out NotificationXML);

            NotificationWS = new Welbeza.Services.WindowsService.Notification(TenantName);
            // A non-empty reply is only logged; the caller is not told of the failure.
            result = NotificationWS.StampNotification(NotificationXML);

            if (!string.IsNullOrEmpty(result))
            {
                log.Info("An error occured while executing function StampNotificationErrorReportNotSend. ErrorXml : " + result);
            }
        }

        /// <summary>
        /// Same as StampNotificationErrorReportNotSend but for a failed adhoc export. It emails
        /// both the report creator and the schedule owner, each added as a TO user when its node
        /// exists, and uses the same "6309" type and fragment layout.
        /// </summary>
        private void StampNotificationErrorReportExecutionFalied(XmlNode SchReportOwnerNode, XmlNode SchReportSecheduleOwnerNode, XmlNode SchReportInstanceNameNode, XmlNode SchReportInstanceTimeNode, string TenantName)
        {
            Welbeza.Solutions.Facade.NotificationFacade.EmailChannel emailChannel = null;
            Welbeza.Solutions.Facade.NotificationFacade.NotificationHelper objALNH = null;
            string result = null;
            string EmailTo = null;
            Welbeza.Services.WindowsService.Notification NotificationWS = null;

            //Initialise notification channels
            emailChannel = new Welbeza.Solutions.Facade.NotificationFacade.EmailChannel(Welbeza.Solutions.Facade.NotificationFacade.PriorityType.Normal, false);
            if (SchReportOwnerNode != null) //Report has been created by
            {

                // Both recipients are read from USER/USERID under their nodes; a node without that
                // path throws before the notification is built.
                EmailTo = SchReportOwnerNode.SelectSingleNode("USER/USERID").InnerXml;
                emailChannel.AddRecipient("TO", EmailTo, false);
            }
            if (SchReportSecheduleOwnerNode != null)// Report has been shared with / scheduled by.
            {
                EmailTo = SchReportSecheduleOwnerNode.SelectSingleNode("USER/USERID").InnerXml;
                emailChannel.AddRecipient("TO", EmailTo, false);
            }
            //Create and populate notification
            objALNH = new Welbeza.Solutions.Facade.NotificationFacade.NotificationHelper(sc.curUserID, sc.curSessionID, sc.curLanguage, TenantName);

            //Initialise the notification     
            objALNH.Init("6309", sc.curUserID.ToString());

            // The instance name and time nodes must be non-null; both are read with InnerXml, as
            // in the delivery-error email.
            string subject = string.Format("<ReportName>{0}</ReportName><TenantName>{1}</TenantName><InstanceTime>{2}</InstanceTime>", SchReportInstanceNameNode.InnerXml,
                                                                                                TenantName, SchReportInstanceTimeNode.InnerXml);
            string message = string.Format("<ReportName>{0}</ReportName><TenantName>{1}</TenantName><InstanceTime>{2}</InstanceTime>", SchReportInstanceNameNode.InnerXml,
                                                                                                    TenantName, SchReportInstanceTimeNode.InnerXml);

            string NotificationXML = null;
            //Add Message and subject.
            objALNH.AddSubject(AddTag(subject, "SUBJECT"));
            objALNH.AddMessage(AddTag(message, "MESSAGE"));

            objALNH.AddLink("SchedulerError", GetErrorPageUrl(TenantName));

            //Add Channels
            objALNH.AddChannel(emailChannel);
            objALNH.GetNotificationXML(out NotificationXML);

            NotificationWS = new Welbeza.Services.WindowsService.Notification(TenantName);
            // A non-empty reply is logged at Info level and not returned to the caller.
            result = NotificationWS.StampNotification(NotificationXML);

            if (!string.IsNullOrEmpty(result))
            {
                log.Info("An error occured while executing function StampNotificationErrorReportExecutionFalied. ErrorXml : " + result);
            }
        }

        /// <summary>
        /// Builds the link used in scheduler error emails. It points at the tenant's default.aspx
        /// with Language, Mode=EMAIL, Imp=N, the report view page as SolutionPage, and an encrypted
        /// Param. Every &amp; in the finished string then becomes %26.
        /// </summary>
        private string GetErrorPageUrl(string TenantName)
        {
            StringBuilder sb = null;

            string Mode = "EMAIL";
            string sProtocol = null;
            string sInternetAddress = null;

            StringBuilder sbParam = new StringBuilder();
            StringBuilder sbSolutionPage = null;

            sProtocol = Welbeza.ALCommon.GetCommunicationProtocol();
            sInternetAddress = Welbeza.ALCommon.GetInternetAddress();

            sb = new StringBuilder();
            sbSolutionPage = new StringBuilder();

            // Protocol and internet address come from ALCommon and are joined as they are, so the
            // protocol value must include its scheme separator.
            sbSolutionPage.AppendFormat("{0}{1}/{2}/Reports/Aspx/Report_View.aspx", sProtocol, sInternetAddress, TenantName);

            // This text starts with & and is encrypted before the replacement at the end, so the
            // replacement only sees the encrypted form.
            sbParam.Append("&ReportCategory=ALL&ReportSection=Reports - All");

            sb.AppendFormat("{0}{1}/{2}/default.aspx?", sProtocol, sInternetAddress, TenantName);
            sb.AppendFormat("Language={0}", sc.curLanguage);
            sb.AppendFormat("&Mode={0}", Mode);
            sb.AppendFormat("&Imp=N");
            sb.AppendFormat("&SolutionPage={0}", sbSolutionPage.ToString());
            sb.AppendFormat("&Param={0}", Welbeza.ALCommon.Encrypt(sbParam.ToString()));
            // Runs over the whole URL, including the separators between query parameters. For
            // example, "default.aspx?Language=x&Mode=EMAIL" becomes
            // "default.aspx?Language=x%26Mode=EMAIL".
            sb = sb.Replace("&", "%26");
            return sb.ToString();
        }

        /// <summary>
        /// For performance reasons, we delete the scheduleinstances with status='Not Delivered' 
        /// once a day after delivery of reports
        /// </summary>
        /// <param name="TenantName"></param>
        private void DeleteScehduleInstancesPermanently(string TenantName)
        {
            string Result = null;
            StringBuilder sbError = null;
            int intTimeout = 3600000;
            string WebServiceTimeout = null;

            Welbeza.WebServices.ALReportWS.ALReportWS objALRPT = null;
            Welbeza.WebServices.ALReportWS.ALServiceHeader objALHeader = null;
            try
            {
                WebServiceTimeout = System.Configuration.
                ConfigurationManager.AppSettings["WebServiceTimeout"];
                if (!string.IsNullOrEmpty(WebServiceTimeout))
                {
                    int.TryParse(WebServiceTimeout, out intTimeout);
                }
                // Create Header
                objALHeader = new Welbeza.WebServices.ALReportWS.ALServiceHeader();
                // Create WebService Instance
                objALRPT = new Welbeza.WebServices.ALReportWS.ALReportWS();
                // Set URL
                objALRPT.Url = Welbeza.ALCommon.GetWebServiceURL("ALReportWS");
                // Set Timeout
                objALRPT.Timeout = intTimeout;

                objALHeader.SessionID = sc.curSessionID;
                objALHeader.UserID = sc.curUserID;
                objALHeader.TenantName = TenantName;
                objALHeader.Language = sc.curLanguage;


                objALRPT.ALServiceHeaderValue = objALHeader;

                StringBuilder sb = new StringBuilder(1024);
                sbError = new StringBuilder(100);

                // A non-null reply or an exception only sets a message here; neither is logged or
                // rethrown.
                Result = objALRPT.DeleteScheduleReportInstanceDetails();
                if (Result != null)
                {
                    sbError.Remove(0, sbError.Length);
                    sbError.Append("Error occured while deleting Schedule instances.");
                }
            }
            catch (Exception ex)
            {
                sbError.Remove(0, sbError.Length);
                sbError.Append("Error occured while deleting Schedule instances. Exception:" + ex.Message);
            }
        }

        /// <summary>
        /// Hands the rendered file to the FileTransfer facade as one FILECOLLECTION entry. SaveFile
        /// rewrites the XML by reference, and on return TempFilePath is replaced with the NEWPATH
        /// it reports. The path and name are inserted without XML escaping.
        /// </summary>
        private void PushReportFileToServicesMachine(ref string TempFilePath, string TempFileName, string TenantName)
        {
            StringBuilder sbInputXml = new StringBuilder(500);
            string InputXml = null;

            sbInputXml.Append("<FILECOLLECTION>");
            // The split string still yields <FILE>; the closing tag below is built the same way.
            sbInputXml.Append("<" + "FILE>");
            sbInputXml.Append("<PATH>");
            sbInputXml.Append(TempFilePath);
            sbInputXml.Append("</PATH>");
            sbInputXml.Append("<NAME>");
            sbInputXml.Append(TempFileName);
            sbInputXml.Append("</NAME>");
            sbInputXml.Append("<" + "/FILE>");
            sbInputXml.AppendFormat("</FILECOLLECTION>");

            InputXml = sbInputXml.ToString();

            // The facade gets the current tenant's session, user and language as strings, so sc
            // must be connected for this tenant.
            Welbeza.Solutions.Facade.CommonFacade.FileTransfer objFileTransferService = new Welbeza.Solutions.Facade.CommonFacade.FileTransfer(sc.curSessionID.ToString(), sc.curUserID.ToString(), TenantName, sc.curLanguage);
             
           
            try
            {
                // A missing ALMTOMWS app setting makes ToString throw on null, which reaches the
                // caller as an instance failure.
                objFileTransferService.ToUseServiceURL = System.Configuration.ConfigurationManager.AppSettings["ALMTOMWS"].ToString();
                // InputXml is passed by reference and comes back as the service's version of the
                // collection, which carries NEWPATH.
                string strReturn = objFileTransferService.SaveFile(ref InputXml);
                if (!string.IsNullOrEmpty(strReturn))
                {
                    // A non-empty reply is turned into an exception, so the caller marks the
                    // instance Error with the reply as its message.
                    throw new Exception(strReturn);
                }

                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.LoadXml(InputXml);
                XmlNode xNode = xdoc.SelectSingleNode("FILECOLLECTION/FILE/NEWPATH");
                // Because the path is passed by reference, the caller attaches the file's new
                // location rather than the local temp path. A reply with no NEWPATH makes
                // InnerText throw on null.
                TempFilePath = xNode.InnerText;

            }
            catch
            {
                // Rethrowing with a bare throw keeps the original stack trace for the caller's log
                // entry.
                throw;
            }
        }

        /// <summary>
        /// Throws when a non-empty name fails the SafeTableName pattern. A null or empty name is
        /// let through, which then leaves nothing after FROM in the SELECT text.
        /// </summary>
        private static void EnsureSafeTableName(string TableName)
        {
            if (!string.IsNullOrEmpty(TableName) && !SafeTableName.IsMatch(TableName))
            {
                throw new Exception("Invalid table name: " + TableName);
            }
        }

        /// <summary>
        /// Runs the report procedure for the tenant's database type and returns its rows as a
        /// DataSet. SQL Server and PostgreSQL return rows straight from the call. Teradata and
        /// Oracle run the procedure and then read GlobalTempTableName with a SELECT on the same
        /// open connection. An unmatched database type returns null.
        /// </summary>
        private DataSet ExecuteStoredProcedure(string spName, string WhereClause, string GlobalTempTableName, string StoredProcParams)
        {
            SqlConnection Connection = null;
            SqlCommand Command = null;
            SqlDataAdapter dataAdapter = null;

            TdConnection TeraConnection = null;
            TdCommand TeraCommand = null;
            TdDataAdapter TeraDataAdapter = null;
            TdCommand TeraCommand_GetGlobalTempTable = null;

            Oracle.DataAccess.Client.OracleConnection Oracon = null;
            Oracle.DataAccess.Client.OracleCommand Oracmd = null;
            Oracle.DataAccess.Client.OracleCommand Oracmd_GetGlobalTempTable = null;
            Oracle.DataAccess.Client.OracleDataAdapter dataadapter = null;

            DataSet dsReport = null;
            try
            {
                switch (m_DatabaseType)
                {
                    case "SQLSERVER":
                    // SQLSERVER and SQLEXPRESS share this branch and the non-SP connection string.
                    case "SQLEXPRESS":
                        {
                            Connection = new SqlConnection(m_ConnectionString);
                            Command = new SqlCommand();
                            dsReport = new DataSet();
                            Command.Connection = Connection;
                            Command.CommandType = CommandType.StoredProcedure;
                            Command.CommandText = spName;
                            // 300 seconds per command; the same limit is used in every branch.
                            Command.CommandTimeout = 300;
                            if (!string.IsNullOrEmpty(WhereClause))
                                Command.Parameters.AddWithValue("@WHERE", WhereClause);
                            AssignDynamicParamsforSQL(StoredProcParams, ref Command);
                            dataAdapter = new SqlDataAdapter(Command);
                            // The connection is never opened explicitly; SqlDataAdapter.Fill opens
                            // a closed connection itself and closes it again afterwards.
                            dataAdapter.Fill(dsReport);

                            Command.Dispose();
                            Connection.Close();
                            Connection.Dispose();
                            break;
                        }
                    case "POSTGRESQL":
                        {
                            // PostgreSQL stands in for SQL Server: the procedure is a function
                            // that returns the report rows, called with the same parameters.
                            Command = new SqlCommand();
                            // The SqlCommand is never connected or executed; it only collects the
                            // same parameter names and values as the SQL Server branch, which are
                            // then copied to the PostgreSQL command.
                            if (!string.IsNullOrEmpty(WhereClause))
                                Command.Parameters.AddWithValue("@WHERE", WhereClause);
                            AssignDynamicParamsforSQL(StoredProcParams, ref Command);
                            Npgsql.NpgsqlCommand PgCommand = new Npgsql.NpgsqlCommand(spName, new Npgsql.NpgsqlConnection(m_ConnectionString)) { CommandType = CommandType.StoredProcedure, CommandTimeout = 300 };
                            // Parameter names are copied exactly as given in PARAMLIST, including
                            // any @ prefix.
                            foreach (SqlParameter Parameter in Command.Parameters)
                                PgCommand.Parameters.AddWithValue(Parameter.ParameterName, Parameter.Value);
                            dsReport = new DataSet();
                            // The Npgsql adapter opens the connection for the fill; disposing the
                            // connection afterwards releases it.
                            new Npgsql.NpgsqlDataAdapter(PgCommand).Fill(dsReport);
                            PgCommand.Connection.Dispose();
                            break;
                        }
                    case "TERADATA":
                        {
                            // Teradata needs an explicitly opened connection because
                            // ExecuteNonQuery does not open one, and the follow-up SELECT reuses
                            // this same connection.
                            TeraConnection = new TdConnection(m_ConnectionStringSP);
                            TeraConnection.Open();
                            TeraCommand = new TdCommand();
                            dsReport = new DataSet();
                            TeraCommand.Connection = TeraConnection;
                            TeraCommand.CommandType = CommandType.StoredProcedure;
                            TeraCommand.CommandText = spName;
                            TeraCommand.CommandTimeout = 300;
                            if (!string.IsNullOrEmpty(WhereClause))
                            {
                                // The WHERE clause is sent as an upper-case parameter named WHERE,
                                // typed LongVarChar.
                                TdParameter WhereParameter = TeraCommand.CreateParameter();
                                string StrParam = "WHERE";
                                WhereParameter.ParameterName = StrParam.ToUpper();
                                WhereParameter.Value = WhereClause;
                                WhereParameter.TdType = TdType.LongVarChar;
                                WhereParameter.Direction = ParameterDirection.Input;
                                TeraCommand.Parameters.Add(WhereParameter);
                            }
                            // Dynamic parameters are added after WHERE, upper-cased and without @,
                            // as AssignDynamicParamsforTD builds them.
                            AssignDynamicParamsforTD(StoredProcParams, ref TeraCommand);
                            // The procedure is run for its side effect; its rows are read by the
                            // SELECT below.
                            TeraCommand.ExecuteNonQuery();
                            TeraCommand_GetGlobalTempTable = new TdCommand();
                            TeraCommand_GetGlobalTempTable.Connection = TeraConnection;
                            TeraCommand_GetGlobalTempTable.CommandType = CommandType.Text;
                            // Validated right before concatenation because a table name cannot be
                            // sent as a command parameter.
                            EnsureSafeTableName(GlobalTempTableName);
                            // The name goes into the statement text as it is, so it must match the
                            // table's name on the server.
                            TeraCommand_GetGlobalTempTable.CommandText = " SELECT * FROM " + GlobalTempTableName;
                            TeraCommand_GetGlobalTempTable.CommandTimeout = 300;
                            TeraDataAdapter = new TdDataAdapter(TeraCommand_GetGlobalTempTable);
                            TeraDataAdapter.Fill(dsReport);

                            TeraCommand.Dispose();
                            TeraCommand_GetGlobalTempTable.Dispose();
                            TeraConnection.Close();
                            TeraConnection.Dispose();

                            break;
                        }
                    case "ORACLE":
                    case "ORACLEEXPRESS":
                        {
                            // Oracle uses the SP connection string and is opened explicitly for
                            // the same reason as Teradata: the SELECT below runs on this
                            // connection.
                            Oracon = new Oracle.DataAccess.Client.OracleConnection(m_ConnectionStringSP);
                            Oracon.Open();
                            Oracmd = new Oracle.DataAccess.Client.OracleCommand();
                            dsReport = new DataSet();
                            Oracmd.Connection = Oracon;
                            Oracmd.CommandType = CommandType.StoredProcedure;
                            Oracmd.CommandText = spName;
                            Oracmd.CommandTimeout = 300;
                            if (!string.IsNullOrEmpty(WhereClause))
                            {
                                Oracle.DataAccess.Client.OracleParameter WhereParameter = Oracmd.CreateParameter();
                                string StrParam = "WHERE";
                                WhereParameter.ParameterName = StrParam.ToUpper();
                                // Undoes the quoting around an embedded to_timestamp call, so it
                                // stays a function call rather than a string. For example,
                                // 'to_timestamp('…','DD-MON-YY HH24.MI.SSXFF')' loses the quote
                                // before to_timestamp and the one after its closing parenthesis.
                                if (WhereClause.Contains("to_timestamp"))
                                {
                                    WhereClause = WhereClause.Replace("'to_timestamp", "to_timestamp");
                                    WhereClause = WhereClause.Replace("DD-MON-YY HH24.MI.SSXFF')'", "DD-MON-YY HH24.MI.SSXFF')");
                                }
                                WhereParameter.Value = WhereClause;
                                // Sent as NVarchar2; the procedure does any type conversion.
                                WhereParameter.OracleDbType = Oracle.DataAccess.Client.OracleDbType.NVarchar2;
                                WhereParameter.Direction = ParameterDirection.Input;
                                Oracmd.Parameters.Add(WhereParameter);
                            }
                            // Dynamic parameters get the same @ stripping, upper-casing and
                            // to_timestamp unquoting as the WHERE clause.
                            AssignDynamicParamsforOracle(StoredProcParams, ref Oracmd);
                            Oracmd.ExecuteNonQuery();
                            Oracmd_GetGlobalTempTable = new Oracle.DataAccess.Client.OracleCommand();
                            Oracmd_GetGlobalTempTable.Connection = Oracon;
                            Oracmd_GetGlobalTempTable.CommandType = CommandType.Text;
                            // Same check as the Teradata branch before the name is joined into the
                            // SELECT text.
                            EnsureSafeTableName(GlobalTempTableName);
                            Oracmd_GetGlobalTempTable.CommandText = " SELECT * FROM " + GlobalTempTableName;
                            Oracmd_GetGlobalTempTable.CommandTimeout = 300;
                            dataadapter = new Oracle.DataAccess.Client.OracleDataAdapter(Oracmd_GetGlobalTempTable);
                            dataadapter.Fill(dsReport);

                            Oracmd.Dispose();
                            Oracmd_GetGlobalTempTable.Dispose();
                            Oracon.Close();
                            Oracon.Dispose();

                            break;
                        }
                }
            }
            catch
            {
                throw;
            }
            return dsReport;
        }

        private void AssignDynamicParamsforTD(string SPDynamicParams, ref Teradata.Client.Provider.TdCommand TdCCommandObj)
        {
            XPathDocument xPathdoc = null;
            XPathNavigator rootNav = null;
            XPathNodeIterator nodeIterator = null;
            string ParamName = null;
            string ParamVal = null;
            try
            {
                if (!string.IsNullOrEmpty(SPDynamicParams))
                {
                    xPathdoc = new XPathDocument(new StringReader(SPDynamicParams));
                    rootNav = xPathdoc.CreateNavigator();
                    nodeIterator = rootNav.Select("PARAMLIST/PARAM");
                    while (nodeIterator.MoveNext())
                    {
                        // A PARAM without NAME or VALUE makes .Value throw on null, which reaches
                        // the caller and fails the instance.
                        ParamName = nodeIterator.Current.SelectSingleNode("NAME").Value;
                        ParamVal = nodeIterator.Current.SelectSingleNode("VALUE").Value;

                        // Entries with an empty NAME are skipped, while their VALUE was still read
                        // above.
                        if (!string.IsNullOrEmpty(ParamName))
                        {
                            TdParameter parameter = TdCCommandObj.CreateParameter();
                            if (ParamName.Contains("@"))
                            {
                                ParamName = ParamName.Replace("@", "");
                            }
                            parameter.ParameterName = ParamName.ToUpper();
                            parameter.Value = ParamVal;
                            parameter.TdType = TdType.LongVarChar;
                            parameter.Direction = ParameterDirection.Input;
                            TdCCommandObj.Parameters.Add(parameter);
                        }

                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Oracle counterpart of AssignDynamicParamsforTD. Names lose every @ and are upper-cased,
        /// values are sent as NVarchar2, and quoted to_timestamp calls in a value are unquoted in
        /// the same way as the WHERE clause.
        /// </summary>
        private void AssignDynamicParamsforOracle(string SPDynamicParams, ref Oracle.DataAccess.Client.OracleCommand OracleCmdObj)
        {
            XPathDocument xPathdoc = null;
            XPathNavigator rootNav = null;
            XPathNodeIterator nodeIterator = null;
            string ParamName = null;
            string ParamVal = null;
            try
            {
                if (!string.IsNullOrEmpty(SPDynamicParams))
                {
                    xPathdoc = new XPathDocument(new StringReader(SPDynamicParams));
                    rootNav = xPathdoc.CreateNavigator();
                    nodeIterator = rootNav.Select("PARAMLIST/PARAM");
                    while (nodeIterator.MoveNext())
                    {
                        ParamName = nodeIterator.Current.SelectSingleNode("NAME").Value;
                        ParamVal = nodeIterator.Current.SelectSingleNode("VALUE").Value;

                        if (!string.IsNullOrEmpty(ParamName))
                        {
                            Oracle.DataAccess.Client.OracleParameter parameter = OracleCmdObj.CreateParameter();
                            if (ParamName.Contains("@"))
                            {
                                ParamName = ParamName.Replace("@", "");
                            }
                            parameter.ParameterName = ParamName.ToUpper();
                            // Example: a VALUE of 'to_timestamp('…','DD-MON-YY HH24.MI.SSXFF')'
                            // loses its outer quotes so Oracle evaluates the call; values without
                            // to_timestamp pass unchanged.
                            if (ParamVal.Contains("to_timestamp"))
                            {
                                ParamVal = ParamVal.Replace("'to_timestamp", "to_timestamp");
                                ParamVal = ParamVal.Replace("DD-MON-YY HH24.MI.SSXFF')'", "DD-MON-YY HH24.MI.SSXFF')");
                            }
                            parameter.Value = ParamVal;
                            parameter.OracleDbType = Oracle.DataAccess.Client.OracleDbType.NVarchar2;
                            parameter.Direction = ParameterDirection.Input;
                            OracleCmdObj.Parameters.Add(parameter);
                        }

                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Adds each PARAMLIST/PARAM entry to the SqlCommand by name and value, keeping names as
        /// given, so they must already carry the @ prefix SQL Server expects. Unlike the Teradata
        /// and Oracle versions, entries with an empty name are not skipped.
        /// </summary>
        private void AssignDynamicParamsforSQL(string SPDynamicParams, ref SqlCommand SQLCmdObj)
        {
            XPathDocument xPathdoc = null;
            XPathNavigator rootNav = null;
            XPathNodeIterator nodeIterator = null;
            string ParamName = null;
            string ParamVal = null;
            try
            {

                if (!string.IsNullOrEmpty(SPDynamicParams))
                {
                    xPathdoc = new XPathDocument(new StringReader(SPDynamicParams));
                    rootNav = xPathdoc.CreateNavigator();
                    nodeIterator = rootNav.Select("PARAMLIST/PARAM");
                    while (nodeIterator.MoveNext())
                    {
                        ParamName = nodeIterator.Current.SelectSingleNode("NAME").Value;
                        ParamVal = nodeIterator.Current.SelectSingleNode("VALUE").Value;
                        // AddWithValue infers the type from the string value, so every parameter
                        // is sent as nvarchar.
                        SQLCmdObj.Parameters.AddWithValue(ParamName, ParamVal);

                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Fills ReportInfo with the keys the analytical branch reads: Tenant, ReportId,
        /// ReportName, ReportFileName, ReportPath, StoredProcedureName, ReportDataAssemblyName,
        /// ReportDataClassName and IncludeDate. A missing node or a null xmlNode becomes one
        /// exception whose message holds the original message, stack trace and inner exception.
        /// </summary>
        private void GetReportParameters(string TenantName, XmlNode xmlNode, Dictionary<string, string> ReportInfo)
        {
            bool IncludeDate = false;
            try
            {

                ReportInfo.Add("Tenant", TenantName);
                ReportInfo.Add("ReportId", xmlNode.SelectSingleNode("REPORTID").InnerText);
                ReportInfo.Add("ReportName", xmlNode.SelectSingleNode("REPORTNAME").InnerText);
                // This value may be replaced afterwards by the ReportFileName attribute of the
                // saved filters.
                ReportInfo.Add("ReportFileName", xmlNode.SelectSingleNode("REPORTFILENAME").InnerText);
                // ReportPath depends on ReportName, so the name must be added first.
                string ReportPath = GetReportPath(TenantName, ReportInfo["ReportName"]);
                ReportInfo.Add("ReportPath", ReportPath);
                ReportInfo.Add("StoredProcedureName", xmlNode.SelectSingleNode("STOREDPROCEDURENAME").InnerText);
                ReportInfo.Add("ReportDataAssemblyName", xmlNode.SelectSingleNode("REPORTDATAASSEMBLYNAME").InnerText);
                ReportInfo.Add("ReportDataClassName", xmlNode.SelectSingleNode("REPORTDATACLASSNAME").InnerText);
                // IncludeDate is true only when the node exists and holds exactly "1"; it is
                // stored as "True" or "False" for bool.Parse in the caller.
                if (xmlNode.SelectSingleNode("INCLUDEDATE") != null)
                    if (xmlNode.SelectSingleNode("INCLUDEDATE").InnerText == "1")
                        IncludeDate = true;
                ReportInfo.Add("IncludeDate", IncludeDate.ToString());
            }
            catch (Exception ex)
            {
                ReportInfo = null;
                throw new Exception("Report could not be configured " + ex.Message + ex.StackTrace + ex.InnerException);
            }
        }

        /// <summary>
        /// Builds a notification for a rendered report and stamps it. The email channel is filled
        /// from the recipient nodes, subject and message are wrapped, and the helper's XML gets a
        /// FILECOLLECTION with the output path plus a new unique NOTIFICATIONID before being sent
        /// to the notification service. Returns that ID; any step's error text makes it throw.
        /// </summary>
        private ulong StampNotification(
                                    XmlNode ReceivingToUsersNode,
                                    XmlNode ReceivingToGroupsNode,
                                    XmlNode EmailToRecipientsNode,
                                    XmlNode ReceivingCcUsersNode,
                                    XmlNode ReceivingCcGroupsNode,
                                    XmlNode EmailCcRecipientsNode,
                                    XmlNode ReceivingBccUsersNode,
                                    XmlNode ReceivingBccGroupsNode,
                                    XmlNode EmailBccRecipientsNode,
                                    bool NotifyMe,
                                    XmlNode SchReportOwnerNode,
                                    string ReportOutputFile,
                                    string NotificationTypeId,
                                    string MailSubject,
                                    string MailMessage,
                                    string TenantName)
        {
            Welbeza.Solutions.Facade.NotificationFacade.EmailChannel emailChannel = null;

            Welbeza.Solutions.Facade.NotificationFacade.NotificationHelper notificationHelper = null;

            string strNotificationXML = null;
            ulong notificationID = 0;
            string result_from_notification_func = null;

            StringBuilder sbError = new StringBuilder(500);

            try
            {
                // The channel is created inside CreateEmailChannel and handed back by reference;
                // the local starts as null.
                CreateEmailChannel(
                    ref emailChannel,
                    ReceivingToUsersNode,
                    ReceivingToGroupsNode,
                    EmailToRecipientsNode,
                    ReceivingCcUsersNode,
                    ReceivingCcGroupsNode,
                    EmailCcRecipientsNode,
                    ReceivingBccUsersNode,
                    ReceivingBccGroupsNode,
                    EmailBccRecipientsNode,
                    NotifyMe,
                    SchReportOwnerNode);

                notificationHelper = new Welbeza.Solutions.Facade.NotificationFacade.NotificationHelper(sc.curUserID, sc.curSessionID, sc.curLanguage, TenantName);

                //Initialise the notification     
                notificationHelper.Init(NotificationTypeId, sc.curUserID.ToString());

                //Add Message and subject.
                result_from_notification_func = notificationHelper.AddSubject(AddTag(MailSubject, "SUBJECT"));
                // Each helper step's error text is appended to sbError and logged at Debug level;
                // processing carries on so later steps still run.
                if (!string.IsNullOrEmpty(result_from_notification_func))
                {
                    sbError.Append(result_from_notification_func);
                    log.Debug(result_from_notification_func);
                }
                result_from_notification_func = notificationHelper.AddMessage(AddTag(MailMessage, "MESSAGE"));
                if (!string.IsNullOrEmpty(result_from_notification_func))
                {
                    sbError.Append(result_from_notification_func);
                    log.Debug(result_from_notification_func);
                }

                //Add Channels
                result_from_notification_func = notificationHelper.AddChannel(emailChannel);
                if (!string.IsNullOrEmpty(result_from_notification_func))
                {
                    sbError.Append(result_from_notification_func);
                    log.Debug(result_from_notification_func);
                }
                // GetNotificationXML must leave a non-null string, or the Length read below
                // throws.
                result_from_notification_func = notificationHelper.GetNotificationXML(out strNotificationXML);
                if (!string.IsNullOrEmpty(result_from_notification_func))
                {
                    sbError.Append(result_from_notification_func);
                    log.Debug(result_from_notification_func);
                }
              log.Debug(strNotificationXML);

                StringBuilder strNotificationXMLSB = new StringBuilder(strNotificationXML.Length + 200);
                strNotificationXMLSB.Append(strNotificationXML);
                // Every </NOTIFICATION> is removed, which assumes the helper emits it once as the
                // closing tag. The file list and ID are then appended and the tag is written back
                // at the end.
                strNotificationXMLSB = strNotificationXMLSB.Replace("</NOTIFICATION>", "");
                //Add Files to Attach..

                strNotificationXMLSB.Append("<FILECOLLECTION>");
                strNotificationXMLSB.Append("<" + "FILE>");
                // The FILE element holds the path as plain text, unescaped; here it is the NEWPATH
                // returned by the file transfer.
                strNotificationXMLSB.Append(ReportOutputFile);
                strNotificationXMLSB.Append("<" + "/FILE>");
                strNotificationXMLSB.Append("</FILECOLLECTION>");

                //stamp unique ID
                Welbeza.UniqueID.Read(ref notificationID);
                strNotificationXMLSB.AppendFormat("<NOTIFICATIONID>{0}</NOTIFICATIONID>", notificationID);
                strNotificationXMLSB.Append("</NOTIFICATION>");

                //Stamp Notification
                Welbeza.Services.WindowsService.Notification nWSClient = new Welbeza.Services.WindowsService.Notification(TenantName);
                strNotificationXML = strNotificationXMLSB.ToString();

                // The service constructor takes the tenant name, so the notification is stamped
                // for this tenant.
                result_from_notification_func = nWSClient.StampNotification(strNotificationXML);
                if (!string.IsNullOrEmpty(result_from_notification_func))
                {
                    sbError.Append(result_from_notification_func);
                    log.Debug(result_from_notification_func);
                   
                }
                // Errors from the helper steps and from stamping are raised together here, after
                // the stamp call. The caller's catch then marks the instance Error with the
                // combined text as its message.
                if (!string.IsNullOrEmpty(sbError.ToString()))
                {
                    throw new Exception(sbError.ToString());
                }

                log.Debug("Notification Details: " + strNotificationXML);
                strNotificationXML = null;
                strNotificationXMLSB.Remove(0, strNotificationXMLSB.Length);
                strNotificationXMLSB = null;
                
            }
            catch
            {
                throw;
            }
            return notificationID;
        }

        /// <summary>
        /// Creates a new email channel, assigned through ref, and adds recipients in this order: TO
        /// users, TO groups and TO addresses, then Cc users, groups and addresses, then the owner
        /// when NotifyMe, then Bcc users, groups and addresses. Users and groups go in as IDs with
        /// the group flag false or true; addresses use the two-argument overload.
        /// </summary>
        private void CreateEmailChannel(
                                        ref Welbeza.Solutions.Facade.NotificationFacade.EmailChannel obj_EmailChannel,
                                    XmlNode ReceivingToUsersNode,
                                    XmlNode ReceivingToGroupsNode,
                                    XmlNode EmailToRecipientsNode,
                                    XmlNode ReceivingCcUsersNode,
                                    XmlNode ReceivingCcGroupsNode,
                                    XmlNode EmailCcRecipientsNode,
                                    XmlNode ReceivingBccUsersNode,
                                    XmlNode ReceivingBccGroupsNode,
                                    XmlNode EmailBccRecipientsNode,
                                    bool NotifyMe,
                                    XmlNode SchReportOwnerNode)
        {
            string id = null;
            string EmailTo = null;
            XmlNodeList nodelist;
            obj_EmailChannel = new Welbeza.Solutions.Facade.NotificationFacade.EmailChannel(Welbeza.Solutions.Facade.NotificationFacade.PriorityType.Normal, false);
            if (ReceivingToUsersNode != null)
            {
                // Each child of a recipient node is one entry; a child without the expected
                // USERID, GROUPID or EMAILID element throws on null.
                nodelist = ReceivingToUsersNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    id = node.SelectSingleNode("USERID").InnerText;
                    obj_EmailChannel.AddRecipient("TO", id, false);
                }
            }

            if (ReceivingToGroupsNode != null)
            {
                nodelist = ReceivingToGroupsNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    id = node.SelectSingleNode("GROUPID").InnerText;
                    obj_EmailChannel.AddRecipient("TO", id, true);
                }
            }

            if (EmailToRecipientsNode != null)
            {
                nodelist = EmailToRecipientsNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    EmailTo = node.SelectSingleNode("EMAILID").InnerText;
                    obj_EmailChannel.AddRecipient("TO", EmailTo);
                }
            }
            

            if (ReceivingCcUsersNode != null)
            {
                nodelist = ReceivingCcUsersNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    id = node.SelectSingleNode("USERID").InnerText;
                    obj_EmailChannel.AddRecipient("Cc", id, false);
                }
            }

            if (ReceivingCcGroupsNode != null)
            {
                nodelist = ReceivingCcGroupsNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    id = node.SelectSingleNode("GROUPID").InnerText;
                    obj_EmailChannel.AddRecipient("Cc", id, true);
                }
            }

            if (EmailCcRecipientsNode != null)
            {
                nodelist = EmailCcRecipientsNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    EmailTo = node.SelectSingleNode("EMAILID").InnerText;
                    obj_EmailChannel.AddRecipient("Cc", EmailTo);
                }
            }

            // With NotifyMe the owner is copied in as a Cc user; the owner node must then be
            // present with USER/USERID, or this throws.
            if (NotifyMe)
            {
                id = SchReportOwnerNode.SelectSingleNode("USER/USERID").InnerText;
                obj_EmailChannel.AddRecipient("Cc", id, false);
            }

            if (ReceivingBccUsersNode != null)
            {
                nodelist = ReceivingBccUsersNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    id = node.SelectSingleNode("USERID").InnerText;
                    obj_EmailChannel.AddRecipient("Bcc", id, false);
                }
            }

            if (ReceivingBccGroupsNode != null)
            {
                nodelist = ReceivingBccGroupsNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    id = node.SelectSingleNode("GROUPID").InnerText;
                    obj_EmailChannel.AddRecipient("Bcc", id, true);
                }
            }

            if (EmailBccRecipientsNode != null)
            {
                nodelist = EmailBccRecipientsNode.ChildNodes;
                foreach (XmlNode node in nodelist)
                {
                    EmailTo = node.SelectSingleNode("EMAILID").InnerText;
                    obj_EmailChannel.AddRecipient("Bcc", EmailTo);
                }
            }


        }


        /// <summary>
        /// Runs the due-now search through OMInterface for the current tenant. A non-empty reply is
        /// thrown as an exception. A reply without any SCHEDULEDREPORTINSTANCES text is cleared to
        /// null, so the caller sees nothing to do. Found instances come back through the ref
        /// parameter.
        /// </summary>
        private string FetchReportInstancesToBeSentNow(string TenantName, ref string ReportInstancesToSendNowXML)
        {
            string strResults = null;

            //Create searchWebServiceClient for the Tenant
            string searchXml = CreateReportInstancesSearchXML(TenantName);

            Welbeza.Framework.OMInterface welbezaOMInterface = new Welbeza.Framework.OMInterface();
            welbezaOMInterface.CurrentLanguage = sc.curLanguage;
            welbezaOMInterface.SessionID = sc.curSessionID;
            welbezaOMInterface.UserID = sc.curUserID;
            welbezaOMInterface.TenantName = TenantName;
            strResults = welbezaOMInterface.GetHierarchialData(searchXml, ref ReportInstancesToSendNowXML);

            //Analyse Result
            if (!(string.IsNullOrEmpty(strResults)))
            {
                throw new Exception(string.Format("An error occurred while getting report instances for tenant {0}. Error {1}", TenantName, strResults));
            }
            else
            {
                // A plain substring test over the whole reply: schedules that came back without
                // any nested instance rows leave no such text and count as nothing due.
                if (!ReportInstancesToSendNowXML.Contains("SCHEDULEDREPORTINSTANCES"))
                    ReportInstancesToSendNowXML = null;
            }
            return null;
        }

        /// <summary>
        /// Builds the search for schedules with an instance that is PENDING, not marked deleted and
        /// due exactly at _ReportScheduleTimeToCheck. It lists the schedule fields read later and
        /// adds relationships for the owner, recipients, analytical report settings and adhoc
        /// report data. The element names used here are the paths ProcessTenantReportsForScheduling
        /// reads.
        /// </summary>
        private string CreateReportInstancesSearchXML(string TenantName)
        {
            StringBuilder sb = new StringBuilder(2500);
            string strXML = null;

            // The finally block only clears the builder; strXML already holds its own copy of the
            // text.
            try
            {
                sb.Append("<SEARCH>");
                sb.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", sc.curSessionID, sc.curUserID, TenantName, sc.curLanguage);
                sb.Append("<TARGETOBJECT>SCHEDULEDREPORTDETAILS</TARGETOBJECT>");
                sb.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                sb.Append("<TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>");
                sb.Append("    <SELECTLIST>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>SCHEDREPORTID</ALIAS>");
                sb.Append("        <FIELDNAME>SCHEDREPORTID</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>SCHEDREPORTINSTANCENAME</ALIAS>");
                sb.Append("        <FIELDNAME>SCHEDREPORTINSTANCENAME</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>FILTERVALUES</ALIAS>");
                sb.Append("        <FIELDNAME>FILTERVALUES</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>EXPORTFORMAT</ALIAS>");
                sb.Append("        <FIELDNAME>EXPORTFORMAT</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>REPORTDATETYPE</ALIAS>");
                sb.Append("        <FIELDNAME>REPORTDATETYPE</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>SCHEDTYPE</ALIAS>");
                sb.Append("        <FIELDNAME>SCHEDTYPE</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>RUNCYCLE</ALIAS>");
                sb.Append("        <FIELDNAME>RUNCYCLE</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>MESSAGE</ALIAS>");
                sb.Append("        <FIELDNAME>MESSAGE</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>SUBJECT</ALIAS>");
                sb.Append("        <FIELDNAME>SUBJECT</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>SCHEDULEREPORTTYPE</ALIAS>");
                sb.Append("        <FIELDNAME>SCHEDULEREPORTTYPE</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("      <EXPRESSION>");
                sb.Append("        <ALIAS>NOTIFYME</ALIAS>");
                sb.Append("        <FIELDNAME>NOTIFYME</FIELDNAME>");
                sb.Append("      </EXPRESSION>");
                sb.Append("    </SELECTLIST>");
                sb.Append("    <FILTERLIST>");
                // EQUALTO on the split date elements matches instances down to the second, unlike
                // the LESSTHAN used in the overdue search.
                sb.Append("    <FILTER>");
                sb.Append("      <EXPRESSION>INSTANCEDATETIME</EXPRESSION>");
                sb.Append("      <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>");
                sb.Append("      <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("      <EXPRESSIONVALUE>");
                sb.Append("        <VALUE>");
                sb.Append(GetDateInXML(_ReportScheduleTimeToCheck));
                sb.Append("        </VALUE>");
                sb.Append("      </EXPRESSIONVALUE>");
                sb.Append("      <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("    </FILTER>");
                sb.Append("    <FILTER>");
                sb.Append("      <EXPRESSION>STATUS</EXPRESSION>");
                sb.Append("      <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>");
                sb.Append("      <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("      <EXPRESSIONVALUE>PENDING</EXPRESSIONVALUE>");
                sb.Append("      <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("    </FILTER>");
                sb.Append("    <FILTER>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <EXPRESSION>MARKEDASDELETED</EXPRESSION>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <OPERATOR>EQUALTO</OPERATOR>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <EXPRESSIONVALUE>0</EXPRESSIONVALUE>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n" +
                            "                                                            <RELATIONSHIPNAME>SCHEDULEDREPORT_INSTANCES</RELATIONSHIPNAME>\r\n" +
							"\t\t\t\t\t\t\t\t\t                    </FILTER>");
                sb.Append("    </FILTERLIST>");
                //**************************** CHILD ******************************
                sb.Append("    <RELATIONSHIP NAME=\"SCHEDULEDREPORT_INSTANCES\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <EXPRESSION>INSTANCEDATETIME</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>");
                sb.Append("            <VALUE>");
                sb.Append(GetDateInXML(_ReportScheduleTimeToCheck));
                sb.Append("            </VALUE>");
                sb.Append("          </EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("        <FILTER>");
                sb.Append("         <EXPRESSION>STATUS</EXPRESSION>");
                sb.Append("         <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("         <EXPRESSIONVALUE>PENDING</EXPRESSIONVALUE>");
                sb.Append("         <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("       <FILTER>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <EXPRESSION>MARKEDASDELETED</EXPRESSION>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <OPERATOR>EQUALTO</OPERATOR>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <EXPRESSIONVALUE>0</EXPRESSIONVALUE>\r\n" +
							"\t\t\t\t\t\t\t\t\t\t                    <ISCASESENSITIVE>False</ISCASESENSITIVE>\r\n" +
							"\t\t\t\t\t\t\t\t\t                      </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("    </RELATIONSHIP>");

                //Sender details
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_OWNER\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>STATUS</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>USERID</ALIAS>");
                sb.Append("          <FIELDNAME>USERID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>EMAILID</ALIAS>");
                sb.Append("          <FIELDNAME>EMAILID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //TO USER
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_TOUSER\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>STATUS</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>USERID</ALIAS>");
                sb.Append("          <FIELDNAME>USERID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>EMAILID</ALIAS>");
                sb.Append("          <FIELDNAME>EMAILID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //CC USER
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_CCUSER\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>STATUS</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>USERID</ALIAS>");
                sb.Append("          <FIELDNAME>USERID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>EMAILID</ALIAS>");
                sb.Append("          <FIELDNAME>EMAILID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //BCC USER
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_BCCUSER\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>STATUS</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>USERID</ALIAS>");
                sb.Append("          <FIELDNAME>USERID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>EMAILID</ALIAS>");
                sb.Append("          <FIELDNAME>EMAILID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //TO GROUP
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_TOGROUP\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>ISDELETED</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>0</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>GROUPID</ALIAS>");
                sb.Append("          <FIELDNAME>GROUPID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //CC GROUP
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_CCGROUP\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>ISDELETED</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>0</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>GROUPID</ALIAS>");
                sb.Append("          <FIELDNAME>GROUPID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //BCC GROUP
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_BCCGROUP\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>ISDELETED</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>0</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>GROUPID</ALIAS>");
                sb.Append("          <FIELDNAME>GROUPID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //SCHRPT_ANALYTICALRPT
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_ANALYTICALRPT\">");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTID</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTNAME</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTNAME</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTNAME_DISPLAYTEXTID</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTNAME_DISPLAYTEXTID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTFILENAME</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTFILENAME</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>STOREDPROCEDURENAME</ALIAS>");
                sb.Append("          <FIELDNAME>STOREDPROCEDURENAME</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTDATAASSEMBLYNAME</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTDATAASSEMBLYNAME</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTDATACLASSNAME</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTDATACLASSNAME</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>INCLUDEDATE</ALIAS>");
                sb.Append("          <FIELDNAME>INCLUDEDATE</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("    </RELATIONSHIP>");
                //ADHOCREPORT_SCHRPTDETAILS
                sb.Append("    <RELATIONSHIP NAME=\"ADHOCREPORT_SCHRPTDETAILS\">");
                sb.Append("     <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTID</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>REPORTSTATUS</ALIAS>");
                sb.Append("          <FIELDNAME>REPORTSTATUS</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("     </SELECTLIST>");
                sb.Append("     <RELATIONSHIP NAME=\"ADHOCREPORT_CREATEDBY\">");
                sb.Append("      <FILTERLIST>");
                sb.Append("        <FILTER>");
                sb.Append("          <FILTERID>1</FILTERID>");
                sb.Append("          <EXPRESSION>STATUS</EXPRESSION>");
                sb.Append("          <OPERATOR>EQUALTO</OPERATOR>");
                sb.Append("          <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>");
                sb.Append("          <ISCASESENSITIVE>False</ISCASESENSITIVE>");
                sb.Append("        </FILTER>");
                sb.Append("      </FILTERLIST>");
                sb.Append("      <SELECTLIST>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>USERID</ALIAS>");
                sb.Append("          <FIELDNAME>USERID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("        <EXPRESSION>");
                sb.Append("          <ALIAS>EMAILID</ALIAS>");
                sb.Append("          <FIELDNAME>EMAILID</FIELDNAME>");
                sb.Append("        </EXPRESSION>");
                sb.Append("      </SELECTLIST>");
                sb.Append("     </RELATIONSHIP>");
                sb.Append("    </RELATIONSHIP>");
                //TO Email
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_TOEMAILRECIPIENT\">");
                sb.Append("    </RELATIONSHIP>");
                //CC Email
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_CCEMAILRECIPIENT\">");
                sb.Append("    </RELATIONSHIP>");
                //BCC Email
                sb.Append("    <RELATIONSHIP NAME=\"SCHRPT_BCCEMAILRECIPIENT\">");
                sb.Append("    </RELATIONSHIP>");
                sb.Append("</TARGETENTITY></SEARCH>");
                strXML = sb.ToString();
            }
            finally
            {
                sb.Remove(0, sb.Length);
                sb = null;
            }
            return strXML;
        }

        /// <summary>
        /// Turns the instance time and the schedule's period settings into MM/DD/YYYY From and To
        /// strings and a DisplayDate. The run cycle picks the unit (days, months or years), and the
        /// report date type picks the offsets. Unknown schedule types keep both offsets at 0, and
        /// an unknown report date type leaves DisplayDate empty.
        /// </summary>
        private void GetFromAndToDates(out string FromDate, out string ToDate, out string DisplayDate, string ScheduleType, string RunCycle, string ReportDateType, string InstanceDate)
        {
            int CalculateFromDate = 0;
            int CalculateToDate = 0;
            FromDate = "";
            ToDate = "";
            DisplayDate = "";

            /* 1. Check the ScheduleTYpe. 
             * If it is Run Once, Set the RunCycle to Daily & Check the ReportDateType
             * If Future Period - CalculateFromDate = 0 ; CalculateToDate = 1
             * If Past Period - CalculateFromDate = -1; CalculateToDate = 0
             * If Not Applicable - CalculateFromDate = 0; CalculateToDate = 0
              * 
            * If It is Run between, Check the Run Cycle
            * If RunCycle = 'Daily', Check ReportDateType
            * If Future Period - CalculateFromDate = 0 ; CalculateToDate = 1
            * If Past Period - CalculateFromDate = -1; CalculateToDate = 0
            * If Not Applicable - CalculateFromDate = 0; CalculateToDate = 0
             * 
            * If RunCycle = 'Weekly', Check ReportDateType
            * If Future Period - CalculateFromDate = 0 ; CalculateToDate = 7
            * If Past Period - CalculateFromDate = -7; CalculateToDate = 0
            * If Not Applicable - CalculateFromDate = 0; CalculateToDate = 0
            * 
            * If RunCycle = 'Fortnightly', Check ReportDateType
            * If Future Period - CalculateFromDate = 0 ; CalculateToDate = 14
            * If Past Period - CalculateFromDate = -14; CalculateToDate = 0
            * If Not Applicable - CalculateFromDate = 0; CalculateToDate = 0
             * 
            * If RunCycle = 'Monthly', Check ReportDateType
            * If Future Period - CalculateFromDate = 0 ; CalculateToDate = 1
            * If Past Period - CalculateFromDate = -1; CalculateToDate = 0
            * If Not Applicable - CalculateFromDate = 0; CalculateToDate = 0
             * 
             * If RunCycle = 'Quarterly', Check ReportDateType
            * If Future Period - CalculateFromDate = 0 ; CalculateToDate = 3
            * If Past Period - CalculateFromDate = -3; CalculateToDate = 0
            * If Not Applicable - CalculateFromDate = 0; CalculateToDate = 0
             * 
             * If RunCycle = 'Yearly', Check ReportDateType
            * If Future Period - CalculateFromDate = 0 ; CalculateToDate = 1
            * If Past Period - CalculateFromDate = -1; CalculateToDate = 0
            * If Not Applicable - CalculateFromDate = 0; CalculateToDate = 0
         */


            switch (ScheduleType)
            {
                case "RUN ONCE":
                    {
                        // RUN ONCE is reduced to DAILY here so the unit selection below uses days.
                        RunCycle = "DAILY";
                        if (ReportDateType == "FUTUREPERIOD")
                        {
                            CalculateFromDate = 0;
                            CalculateToDate = 1;
                        }
                        else if (ReportDateType == "PASTPERIOD")
                        {
                            CalculateFromDate = -1;
                            CalculateToDate = 0;
                        }
                        else if (ReportDateType == "NOTAPPLICABLE")
                        {
                            CalculateFromDate = 0;
                            CalculateToDate = 0;
                        }
                        break;
                    }
                case "RUN BETWEEN":
                    {
                        switch (RunCycle)
                        {
                            case "DAILY":
                                {
                                    if (ReportDateType == "FUTUREPERIOD")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 1;
                                    }
                                    else if (ReportDateType == "PASTPERIOD")
                                    {
                                        CalculateFromDate = -1;
                                        CalculateToDate = 0;
                                    }
                                    else if (ReportDateType == "NOTAPPLICABLE")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 0;
                                    }
                                    break;
                                }
                            case "WEEKLY":
                                {
                                    if (ReportDateType == "FUTUREPERIOD")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 7;
                                    }
                                    else if (ReportDateType == "PASTPERIOD")
                                    {
                                        CalculateFromDate = -7;
                                        CalculateToDate = 0;
                                    }
                                    else if (ReportDateType == "NOTAPPLICABLE")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 0;
                                    }
                                    break;
                                }
                            case "FORTNIGHTLY":
                                {
                                    if (ReportDateType == "FUTUREPERIOD")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 14;
                                    }
                                    else if (ReportDateType == "PASTPERIOD")
                                    {
                                        CalculateFromDate = -14;
                                        CalculateToDate = 0;
                                    }
                                    else if (ReportDateType == "NOTAPPLICABLE")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 0;
                                    }
                                    break;
                                }
                            case "MONTHLY":
                                {
                                    if (ReportDateType == "FUTUREPERIOD")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 1;
                                    }
                                    else if (ReportDateType == "PASTPERIOD")
                                    {
                                        CalculateFromDate = -1;
                                        CalculateToDate = 0;
                                    }
                                    else if (ReportDateType == "NOTAPPLICABLE")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 0;
                                    }
                                    break;
                                }
                            case "QUARTERLY":
                                {
                                    if (ReportDateType == "FUTUREPERIOD")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 3;
                                    }
                                    else if (ReportDateType == "PASTPERIOD")
                                    {
                                        CalculateFromDate = -3;
                                        CalculateToDate = 0;
                                    }
                                    else if (ReportDateType == "NOTAPPLICABLE")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 0;
                                    }
                                    break;
                                }
                            case "YEARLY":
                                {
                                    if (ReportDateType == "FUTUREPERIOD")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 1;
                                    }
                                    else if (ReportDateType == "PASTPERIOD")
                                    {
                                        CalculateFromDate = -1;
                                        CalculateToDate = 0;
                                    }
                                    else if (ReportDateType == "NOTAPPLICABLE")
                                    {
                                        CalculateFromDate = 0;
                                        CalculateToDate = 0;
                                    }
                                    break;
                                }
                            default:
                                {
                                    // Only RUN BETWEEN validates the run cycle; any other cycle
                                    // there throws, and the caller marks the instance Error.
                                    throw new Exception("Run type is incorrect: " + RunCycle);
                                }
                        }
                        break;
                    }
            }
            // Day-based cycles use AddDays. For example, FORTNIGHTLY FUTUREPERIOD at instance day
            // D gives From = D and To = D plus 14 days, both with the time dropped by
            // ConvertToMMDDYYYY.
            if (RunCycle == "DAILY" || RunCycle == "WEEKLY" || RunCycle == "FORTNIGHTLY")
            {
                FromDate = ConvertToMMDDYYYY(DateTime.Parse(InstanceDate).AddDays(CalculateFromDate).ToString("s"));
                ToDate = ConvertToMMDDYYYY(DateTime.Parse(InstanceDate).AddDays(CalculateToDate).ToString("s"));
            }
            else if (RunCycle == "MONTHLY" || RunCycle == "QUARTERLY")
            {
                // Month-based cycles use AddMonths, which clamps to the last valid day: an
                // instance on the 31st with PASTPERIOD MONTHLY gets a From date on the last day of
                // the previous month when that month is shorter.
                FromDate = ConvertToMMDDYYYY(DateTime.Parse(InstanceDate).AddMonths(CalculateFromDate).ToString("s"));
                ToDate = ConvertToMMDDYYYY(DateTime.Parse(InstanceDate).AddMonths(CalculateToDate).ToString("s"));
            }
            else if (RunCycle == "YEARLY")
            {
                // YEARLY shifts by whole years; from the 29th of February this lands on the 28th
                // in a non-leap year.
                FromDate = ConvertToMMDDYYYY(DateTime.Parse(InstanceDate).AddYears(CalculateFromDate).ToString("s"));
                ToDate = ConvertToMMDDYYYY(DateTime.Parse(InstanceDate).AddYears(CalculateToDate).ToString("s"));
            }

            // Period types show a range such as "From to To"; NOTAPPLICABLE shows only From, which
            // equals the instance date because both offsets are 0.
            if (ReportDateType == "FUTUREPERIOD" || ReportDateType == "PASTPERIOD")
            {
                DisplayDate = string.Format("{0} to {1}", FromDate, ToDate);
            }
            else if (ReportDateType == "NOTAPPLICABLE")
            {
                DisplayDate = string.Format("{0}", FromDate);
            }
        }
        /// <summary>
        /// Wraps str in an element named TagName without escaping, so markup inside str stays as
        /// child elements: a subject fragment becomes
        /// &lt;SUBJECT&gt;&lt;ReportName&gt;…&lt;/ReportName&gt;…&lt;/SUBJECT&gt;.
        /// </summary>
        private string AddTag(string str, string TagName)
        {
            return string.Format("<{0}>{1}</{0}>", TagName, str);
        }

        /// <summary>
        /// Expects the sortable "s" form yyyy-MM-ddTHH:mm:ss and reorders it by fixed positions
        /// into MM/DD/yyyy, dropping the time. Input shorter than ten characters throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private string ConvertToMMDDYYYY(string InstanceDate)
        {
            return string.Format("{0}/{1}/{2}", InstanceDate.Substring(5, 2), InstanceDate.Substring(8, 2), InstanceDate.Substring(0, 4));
        }


        /// <summary>
        /// Loads the report data assembly named in ReportInfo from the installation's Binaries
        /// folder and creates the class named there. It passes the current user, session, tenant
        /// and language, so the class needs a public constructor taking those four in that order,
        /// and it must derive from AbstractReportData or the cast throws.
        /// </summary>
        private AbstractReportData CreateBaseReportDataObject(Dictionary<string, string> ReportInfo, string TenantName)
        {
            string AssemblyPath = null;
            Type ReportDataObject = null;

            Assembly objAssembly = null;

            // InstalledPath is used as a prefix, so it must end with a separator for the path to
            // form correctly.
            AssemblyPath = string.Format("{0}Binaries\\{1}", InstalledPath, ReportInfo["ReportDataAssemblyName"]);
            log.InfoFormat("ReportDataAssemblyName AssemblyPath: {0}", AssemblyPath);

            objAssembly = Assembly.LoadFrom(AssemblyPath);
            ReportDataObject = GetAssemblyType(objAssembly, ReportInfo["ReportDataClassName"]);

            // Null tells the caller the class name matched no type, and the caller turns that into
            // an instance error.
            if (ReportDataObject == null)
                return null;
            else
                return (AbstractReportData)Activator.CreateInstance(ReportDataObject, sc.curUserID, sc.curSessionID, TenantName, sc.curLanguage);

        }

        /// <summary>
        /// Returns the first type whose simple Name equals the given name exactly and
        /// case-sensitively; namespaces are ignored, so two same-named types in different
        /// namespaces resolve to whichever GetTypes lists first.
        /// </summary>
        private Type GetAssemblyType(Assembly Assembly, string TextProcessorName)
        {
            foreach (Type type in Assembly.GetTypes())
            {
                if (type.Name == TextProcessorName)
                {
                    return type;
                }
            }
            return null;
        }

        private string GetDateInXML(DateTime dt)
        {
            // Components are written without zero padding, so a time like 08:05 gives
            // <HOUR>8</HOUR><MINUTE>5</MINUTE>; the seconds take part in the match too.
            return string.Format("<YEAR>{0}</YEAR><MONTH>{1}</MONTH><DAY>{2}</DAY><HOUR>{3}</HOUR><MINUTE>{4}</MINUTE><SECOND>{5}</SECOND>", dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        }
        /// <summary>
        /// Reads tenant names from the Name attribute of every Tenant element anywhere in
        /// Welbeza.xml. Names are joined with commas and split again with RemoveEmptyEntries, so a
        /// Tenant element without a Name is dropped and a name containing a comma would split in
        /// two. Duplicates are kept and processed twice. A missing file throws after logging.
        /// </summary>
        private string[] getAllTenants()
        {
            StringBuilder sbAllTenants = new StringBuilder(100);
            string filename;
            try
            {
                // The configuration path is used as a prefix, so it must end with a separator.
                filename = Welbeza.ALCommon.GetConfigurationXMLPath() + "Welbeza.xml";
                if (File.Exists(filename))
                {
                    log.Info("Opened " + filename);
                    XmlDocument Xd = new XmlDocument();
                    Xd.XmlResolver = null;
                    Xd.Load(filename);
                    XmlNodeList nodes;
                    // The // axis finds Tenant elements at any depth, not only directly under the
                    // root.
                    nodes = Xd.SelectNodes("//Tenant");
                    foreach (XmlNode node in nodes)
                    {
                        string strName = ((XmlElement)node).GetAttribute("Name");
                        sbAllTenants.Append(strName + "," );

                    }
                }

                else throw new Exception("File not found: " + filename);
                return sbAllTenants.ToString().Split(new char[1] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            }
            catch (Exception ex)
            {
                log.Error("Error occurred. getAlltenants() " + ex.Message + ex.StackTrace + ex.InnerException);
                throw;
            }
        }


        private string GetReportPath(string TenantName, string ReportName)
        {
            // The trailing backslash lets the caller append the report file name directly.
            return string.Format("{0}Reports\\{1}\\", Welbeza.ALCommon.GetTenantPath(TenantName), ReportName);
        }

        /// <summary>
        /// Lets the saved filter values override the configured report file name. A null node or an
        /// empty or missing ReportFileName attribute (no namespace) leaves ReportInfo as it is;
        /// otherwise the value replaces or adds the ReportFileName key.
        /// </summary>
        private void GetReportFileNameFromFilterValues(XmlNode xmlNodeFilterValues, Dictionary<string, string> ReportInfo)
        {
            string ReportFileName = null;
            if (xmlNodeFilterValues != null)
            {
                ReportFileName = ((XmlElement)xmlNodeFilterValues).GetAttribute("ReportFileName", "");
                if (!string.IsNullOrEmpty(ReportFileName))
                    if (ReportInfo.ContainsKey("ReportFileName"))
                        ReportInfo["ReportFileName"] = ReportFileName;
                    else
                        ReportInfo.Add("ReportFileName", ReportFileName);
            }

        }

        /// <summary>
        /// Asks ALReportWS to export an adhoc report for one instance in the given format. Returns
        /// the service's reply, with null meaning success and the file details in ExportOutPutXml.
        /// An exception becomes an ERROR fragment holding its message, and ExportOutPutXml stays
        /// null.
        /// </summary>
        private string ExportAdhocReport(string AdhocReportID, string ScheduledReportInstanceID, string ScheduledReportExportFormat, string TenantName, out string ExportOutPutXml)
        {
            int intTimeout = 3600000;
            string WebServiceTimeout = null;

            Welbeza.WebServices.ALReportWS.ALReportWS objALRPT = null;
            Welbeza.WebServices.ALReportWS.ALServiceHeader objALHeader = null;
            ExportOutPutXml = null;
            try
            {
                WebServiceTimeout = System.Configuration.
                ConfigurationManager.AppSettings["WebServiceTimeout"];
                if (!string.IsNullOrEmpty(WebServiceTimeout))
                {
                    int.TryParse(WebServiceTimeout, out intTimeout);
                }
                // Create Header
                objALHeader = new Welbeza.WebServices.ALReportWS.ALServiceHeader();
                // Create WebService Instance
                objALRPT = new Welbeza.WebServices.ALReportWS.ALReportWS();
                // Set URL
                objALRPT.Url = Welbeza.ALCommon.GetWebServiceURL("ALReportWS");
                // Set Timeout
                objALRPT.Timeout = intTimeout;

                objALHeader.SessionID = sc.curSessionID;
                objALHeader.UserID = sc.curUserID;
                objALHeader.TenantName = TenantName;
                objALHeader.Language = sc.curLanguage;

                objALRPT.ALServiceHeaderValue = objALHeader;

                // The instance ID goes with the request so the service can tie the export to this
                // scheduled instance.
                return objALRPT.ExportAdhocReport(AdhocReportID, ScheduledReportInstanceID, ScheduledReportExportFormat, out ExportOutPutXml);
            }
            catch (Exception ex)
            {
                // Turning the exception into a non-null string routes it through the caller's
                // error path: status Error and a failure email to the creator and owner.
                return "<ERROR><MESSAGE>" + ex.Message + "</MESSAGE></ERROR>";
            }
        }




    }

}
