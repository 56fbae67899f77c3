using System;
using System.Configuration;
using System.Linq;
using System.Xml;
using ALReportScheduler;
using Welbeza.Framework;
using Welbeza.Solutions.Facade.ReportFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.ALReportScheduler
{
    /// <summary>
    /// A pass of the report scheduler over the PostgreSQL tenant, with the served web application
    /// (sign-in, ALReportWS over the report engine, ALMTOMWS, notifications); the scheduler takes
    /// its service addresses from its own configuration file.
    /// </summary>
    [Collection(ServedApplication.Collection)]
    public class ReportSchedulerTests : DatabaseTenant, IDisposable
    {
        static readonly string[] Keys = { "ALMTOMWS", "ALSearchWS" };

        readonly AppSetting[] m_Settings;

        public ReportSchedulerTests()
        {
            KeyValueConfigurationCollection Own = ConfigurationManager.OpenExeConfiguration(typeof(ReportScheduler).Assembly.Location).AppSettings.Settings;
            m_Settings = Array.ConvertAll(Keys, Key => new AppSetting(Key, Own[Key].Value));
        }

        public new void Dispose()
        {
            foreach (AppSetting Setting in m_Settings)
                Setting.Dispose();
            base.Dispose();
        }

        static string Date(DateTime d) => "<DAY>" + d.Day + "</DAY><MONTH>" + d.Month + "</MONTH><YEAR>" + d.Year + "</YEAR><HOUR>" + d.Hour + "</HOUR><MINUTE>" + d.Minute + "</MINUTE><SECOND>" + d.Second + "</SECOND>";

        static void Create(string entityXml)
        {
            string input = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\">" + entityXml + "</PARAM></OPERATION></INPUTXML>";
            string error = new OMInterface(101, "English", Tenant).Execute(ref input);
            Assert.True(error == null, error);
        }

        /// <summary>A daily schedule of the owner with one PENDING run at the given time, its next run.</summary>
        static ulong Schedule(ulong owner, string type, string format, string report, DateTime run, out ulong instance, string otherRuns = "")
        {
            ulong schedule = NewID();
            instance = NewID();
            Create("<SCHEDULEDREPORTDETAILS><SCHEDREPORTID>" + schedule + "</SCHEDREPORTID><SCHEDREPORTINSTANCENAME>Report " + schedule + "</SCHEDREPORTINSTANCENAME>" +
                "<SCHEDTYPE>MORE THAN ONCE</SCHEDTYPE><STARTDATE>" + Date(run.Date) + "</STARTDATE><ENDDATE>" + Date(run.Date.AddDays(5)) + "</ENDDATE><SCHEDTIME>" + run.ToString("hhmmtt") +
                "</SCHEDTIME><RUNCYCLE>DAILY</RUNCYCLE><DAILYOPTION>ALLDAYS</DAILYOPTION><REPORTDATETYPE>PREVIOUS</REPORTDATETYPE><EXPORTFORMAT>" + format + "</EXPORTFORMAT><SCHEDULEREPORTTYPE>" + type +
                "</SCHEDULEREPORTTYPE>" + report + "<SCHRPT_OWNER TYPE='RELATION'>" + owner + "</SCHRPT_OWNER><SCHEDULEDREPORT_INSTANCES TYPE='RELATION'><SCHEDULEDREPORTINSTANCES><SCHEDREPORTINSTANCEID>" + instance +
                "</SCHEDREPORTINSTANCEID><INSTANCEDATETIME>" + Date(run) + "</INSTANCEDATETIME><STATUS>PENDING</STATUS></SCHEDULEDREPORTINSTANCES>" + otherRuns + "</SCHEDULEDREPORT_INSTANCES><SCHRPT_NEXTRUN TYPE='RELATION'>" + instance +
                "</SCHRPT_NEXTRUN></SCHEDULEDREPORTDETAILS>");
            return schedule;
        }

        static XmlDocument Search(string target, string field, string id, string select)
        {
            string output = null;
            Assert.Null(new OMInterface(101, "English", Tenant).GetHierarchialData("<SEARCH><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>" + target +
                "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME>" + select + "<FILTERLIST><FILTER><EXPRESSION>" +
                field + "</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + id + "</EXPRESSIONVALUE></FILTER></FILTERLIST></TARGETENTITY></SEARCH>", ref output));
            var doc = new XmlDocument();
            doc.LoadXml(output);
            return doc;
        }

        static XmlDocument Run(ulong instance) => Search("SCHEDULEDREPORTINSTANCES", "SCHEDREPORTINSTANCEID", instance.ToString(),
            "<SELECTLIST><EXPRESSION><FIELDNAME>STATUS</FIELDNAME></EXPRESSION><EXPRESSION><FIELDNAME>ERRORCONFIGURATIONXML</FIELDNAME></EXPRESSION></SELECTLIST>" +
            "<RELATIONSHIP NAME='SCHRPTINSTANCE_NOTIFICATION'><SELECTLIST><EXPRESSION><FIELDNAME>FILECOLLECTION</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP>");

        /// <summary>A published ad hoc report of the USER logins that the filter selects.</summary>
        static ulong Report(string filter)
        {
            ulong report = NewID();
            Create("<ADHOCREPORT><REPORTID>" + report + "</REPORTID><REPORTNAME>Users " + report + "</REPORTNAME><REPORTSTATUS>PUBLISH</REPORTSTATUS><REPORTCONFIGXML><CONFIGURATION>" +
                "<SearchTarget ObjectName='USER' ObjectPrimaryKey='USERID'/><SEARCHINPUT><INPUTXML><SEARCHCOLLECTION><SEARCH><TARGETOBJECT>USER</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>" +
                "<AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETENTITY><SELECTLIST><EXPRESSION><FIELDNAME>LOGINNAME</FIELDNAME></EXPRESSION></SELECTLIST><FILTERLIST>" + filter + "</FILTERLIST></TARGETENTITY></SEARCH></SEARCHCOLLECTION></INPUTXML></SEARCHINPUT>" +
                "<DisplayLayout><SeriesCollection><AdHocReportsDisplayColumns><CONFIGCOLUMNSCOLLECTION><CONFIGCOLUMNS><ROWID>1</ROWID><RELATIONSHIPNAME/><OBJECTNAME>USER</OBJECTNAME><FIELDNAME>LOGINNAME</FIELDNAME>" +
                "<FIELDTITLE>Login</FIELDTITLE><FIELDDATATYPE>STRING</FIELDDATATYPE><WIDTH>100</WIDTH><GROUPBYLEVEL>None</GROUPBYLEVEL><SORTORDER>None</SORTORDER><SORTORDERLEVEL>None</SORTORDERLEVEL></CONFIGCOLUMNS>" +
                "</CONFIGCOLUMNSCOLLECTION></AdHocReportsDisplayColumns></SeriesCollection></DisplayLayout></CONFIGURATION></REPORTCONFIGXML></ADHOCREPORT>");
            return report;
        }

        static string Filter(string field, string op, string value) => "<FILTER><EXPRESSION>" + field + "</EXPRESSION><OPERATOR>" + op + "</OPERATOR><EXPRESSIONVALUE>" + value + "</EXPRESSIONVALUE></FILTER>";

        /// <summary>The text of the workbook attached to the run's notification, once it is Delivered.</summary>
        static string Workbook(XmlDocument run)
        {
            Assert.Equal("Delivered", run.SelectSingleNode("//SCHEDULEDREPORTINSTANCES/STATUS").InnerText);
            string file = run.SelectSingleNode("//NOTIFICATION/FILECOLLECTION/FILE").InnerText;
            Assert.StartsWith(ALCommon.GetTenantPath(Tenant) + "FileTransfer", file);
            using (var workbook = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Open(file, false))
                return workbook.WorkbookPart.WorksheetParts.First().Worksheet.InnerText + workbook.WorkbookPart.SharedStringTablePart?.SharedStringTable.InnerText;
        }

        static DateTime CheckTime() => new DateTime(2031, 5, 6, 10, 30, 0).AddMinutes(NewID() % 100000);

        [Fact]
        public void ADueAdHocScheduleIsExportedSavedNotifiedDeliveredAndRunsAgainNextDay()
        {
            DateTime check = CheckTime();
            string login = "r" + Guid.NewGuid().ToString("N").Substring(0, 10);
            ulong owner = CreateUser(login, "");
            ulong report = Report(Filter("USERID", "EQUALTO", owner.ToString()));
            ulong due, dropped = NewID();
            ulong schedule = Schedule(owner, "ADHOCREPORT", "EXCEL", "<ADHOCREPORT_SCHRPTDETAILS TYPE='RELATION'>" + report + "</ADHOCREPORT_SCHRPTDETAILS>" +
                "<SUBJECT>Users &amp; logins</SUBJECT><MESSAGE>Logins &amp; names</MESSAGE>", check, out due,
                "<SCHEDULEDREPORTINSTANCES><SCHEDREPORTINSTANCEID>" + dropped + "</SCHEDREPORTINSTANCEID><INSTANCEDATETIME>" + Date(check.AddDays(-1)) + "</INSTANCEDATETIME><STATUS>PENDING</STATUS><MARKEDASDELETED>1</MARKEDASDELETED></SCHEDULEDREPORTINSTANCES>");

            new ReportScheduler().ProcessReportsForScheduling(check);

            // The export went through ALMTOMWS to the tenant's file store and is the notification's attachment.
            Assert.Contains(login, Workbook(Run(due)));
            // The next run is set up for the next day, the delivered one is the last run, and the run marked deleted is gone.
            XmlDocument next = Search("SCHEDULEDREPORTDETAILS", "SCHEDREPORTID", schedule.ToString(), "<SELECTLIST><EXPRESSION><FIELDNAME>SCHEDREPORTID</FIELDNAME></EXPRESSION></SELECTLIST>" +
                "<RELATIONSHIP NAME='SCHRPT_NEXTRUN'><SELECTLIST><EXPRESSION><FIELDNAME>INSTANCEDATETIME</FIELDNAME></EXPRESSION><EXPRESSION><FIELDNAME>STATUS</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP>" +
                "<RELATIONSHIP NAME='SCHRPT_LASTRUN'><SELECTLIST><EXPRESSION><FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP>");
            Assert.Equal(Date(check.AddDays(1)), next.SelectSingleNode("//SCHRPT_NEXTRUN//INSTANCEDATETIME").InnerXml);
            Assert.Equal("PENDING", next.SelectSingleNode("//SCHRPT_NEXTRUN//STATUS").InnerText);
            Assert.Equal(due.ToString(), next.SelectSingleNode("//SCHRPT_LASTRUN//SCHEDREPORTINSTANCEID").InnerText);
            Assert.Null(Run(dropped).SelectSingleNode("//SCHEDULEDREPORTINSTANCES"));
        }

        [Fact]
        public void AScheduleMadeThroughTheReportFacadeExportsTheRowsItsSearchAndFilterSelect()
        {
            DateTime check = CheckTime();
            string tag = Guid.NewGuid().ToString("N").Substring(0, 10), name = "Schedule &amp; " + tag;
            ulong owner = CreateUser("a" + tag + "x", "");
            CreateUser("b" + tag + "x", "");
            // The report finds both logins by their middle; the schedule's filter keeps the owner's.
            using (new AppSetting("ALReportWS"))
                Assert.Null(new ScheduleReport("7", owner.ToString(), Tenant, "English").CreateReportSchedule(Report(Filter("LOGINNAME", "CONTAINS", tag)).ToString(), "ADHOCREPORT", null,
                    "<SCHEDULEDREPORTDETAILS><SCHEDREPORTINSTANCENAME>" + name + "</SCHEDREPORTINSTANCENAME><SCHEDTYPE>MORE THAN ONCE</SCHEDTYPE><STARTDATE>" + Date(check.Date) + "</STARTDATE><ENDDATE>" +
                    Date(check.Date.AddDays(5)) + "</ENDDATE><SCHEDTIME>" + check.ToString("hhmmtt") + "</SCHEDTIME><RUNCYCLE>DAILY</RUNCYCLE><DAILYOPTION>ALLDAYS</DAILYOPTION><REPORTDATETYPE>PASTPERIOD</REPORTDATETYPE>" +
                    "<EXPORTFORMAT>EXCEL</EXPORTFORMAT><SCHEDULEREPORTFILTERXML><ADHOCREPORTFILTERS><FILTERLIST>" + Filter("USERID", "EQUALTO", owner.ToString()) + "</FILTERLIST></ADHOCREPORTFILTERS></SCHEDULEREPORTFILTERXML></SCHEDULEDREPORTDETAILS>"));

            new ReportScheduler().ProcessReportsForScheduling(check);

            string text = Workbook(Run(ulong.Parse(Search("SCHEDULEDREPORTDETAILS", "SCHEDREPORTINSTANCENAME", name, "<RELATIONSHIP NAME='SCHRPT_LASTRUN'><SELECTLIST><EXPRESSION><FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP>")
                .SelectSingleNode("//SCHRPT_LASTRUN//SCHEDREPORTINSTANCEID").InnerText)));
            Assert.Contains("a" + tag + "x", text);
            Assert.DoesNotContain("b" + tag + "x", text);
        }

        [Fact]
        public void MissedRefusedAndAnalyticalRunsEndInErrorAndAFailedRunIsResent()
        {
            DateTime check = CheckTime();
            ulong missed, refused, analytical;
            ulong missedSchedule = Schedule(101, "ADHOCREPORT", "EXCEL", "", check.AddHours(-1), out missed);
            Schedule(101, "ANALYTICALREPORT", "CSV", "", check, out refused);
            Schedule(101, "ANALYTICALREPORT", "EXCEL", "<SCHRPT_ANALYTICALRPT TYPE='RELATION'><ANALYTICALREPORT><REPORTID>" + NewID() + "</REPORTID><REPORTNAME>Sales</REPORTNAME>" +
                "<REPORTFILENAME>Sales.rpt</REPORTFILENAME><STOREDPROCEDURENAME>RPT_SALES</STOREDPROCEDURENAME><REPORTDATAASSEMBLYNAME>SalesReportData.dll</REPORTDATAASSEMBLYNAME>" +
                "<REPORTDATACLASSNAME>SalesReportData</REPORTDATACLASSNAME><INCLUDEDATE>False</INCLUDEDATE></ANALYTICALREPORT></SCHRPT_ANALYTICALRPT>", check, out analytical);

            new ReportScheduler().ProcessReportsForScheduling(check);

            string Error(ulong r)
            {
                XmlDocument run = Run(r);
                Assert.Equal("Error", run.SelectSingleNode("//SCHEDULEDREPORTINSTANCES/STATUS").InnerText);
                return run.SelectSingleNode("//ERRORCONFIGURATIONXML").InnerXml;
            }
            Assert.Contains("ERR_REPORTSCHEDULER_NOTEXECUTED", Error(missed));
            Assert.Contains("Export format not supported", Error(refused));
            // No report-data class is installed: the run reads its report and stops where the scheduler loads that class.
            string analyticalError = Error(analytical);
            Assert.Contains("ERR_REPORTSCHEDULER_EXPORTFAILED", analyticalError);
            Assert.DoesNotContain("could not be configured", analyticalError);

            // The report facade resends the run that failed.
            using (new AppSetting("ALReportWS"))
            {
                bool exists = false;
                Assert.Null(new ScheduleReport("7", "101", Tenant, "English").ResendErrorInstance(missedSchedule.ToString(), ref exists));
            }
            Assert.Equal("RESUBMITTED", Run(missed).SelectSingleNode("//SCHEDULEDREPORTINSTANCES/STATUS").InnerText);
        }
    }
}
