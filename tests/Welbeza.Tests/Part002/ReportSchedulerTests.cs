using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Reflection;
using ALReportScheduler;
using Microsoft.Win32;
using Welbeza.Tests.Part008;
using Xunit;

namespace Welbeza.Tests.Part002
{
    /// <summary>
    /// The scheduler's pass over the tenants against the PostgreSQL tenant of setup-tenant.sh
    /// (WELBEZA_TEST_TENANT in WELBEZA_HOME, as in Part015): the test writes the tenant's schedules
    /// through the object manager, and the infrastructure and report web services are
    /// FakeCatalogServices, which records the instance updates the scheduler sends.
    /// </summary>
    [Collection(Part011.TestInstallation.Collection)]
    public class ReportSchedulerTests : IDisposable
    {
        static readonly string Tenant = Environment.GetEnvironmentVariable("WELBEZA_TEST_TENANT") ?? "WelbezaTest";
        readonly object m_OldInstalledPath;
        readonly FakeCatalogServices Services = new FakeCatalogServices();

        public ReportSchedulerTests()
        {
            string home = Environment.GetEnvironmentVariable("WELBEZA_HOME") ?? "/opt/welbeza/";
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                m_OldInstalledPath = key.GetValue("Installed Path");
                key.SetValue("Installed Path", home.EndsWith("/") ? home : home + "/");
            }
            // Under Mono the first proxy replaces the configuration appSettings comes from.
            new Welbeza.WebServices.ALReportWS.ALReportWS().Dispose();
            NameValueCollection Settings = ConfigurationManager.AppSettings;
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Settings, false, null);
            Settings["ALInfrastructureWS"] = Services.BaseUrl + "ALInfrastructureWS.asmx";
            Settings["ALReportWS"] = Services.BaseUrl + "ALReportWS.asmx";
            Settings["ALSearchWS"] = Services.BaseUrl + "ALSearchWS.asmx";
            Services.Replies["ImpersonateUser"] = Call => new Dictionary<string, string> { { "SessionID", "77" }, { "UserXML", "<USER><USERID>101</USERID></USER>" } };
        }

        public void Dispose()
        {
            Services.Dispose();
            foreach (string Key in new[] { "ALInfrastructureWS", "ALReportWS", "ALSearchWS" })
                ConfigurationManager.AppSettings.Remove(Key);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\WELBEZA"))
            {
                if (m_OldInstalledPath == null) key.DeleteValue("Installed Path", false);
                else key.SetValue("Installed Path", m_OldInstalledPath);
            }
        }

        static ulong NewID()
        {
            ulong id = 0;
            ALCommon.GenerateUniqueID(ref id);
            return id % 1000000000000UL;
        }

        static string Operation(string objectName, string inputXml) =>
            "<OPERATION><OBJECTNAME>" + objectName + "</OBJECTNAME><METHOD>" + (objectName == "RELATION" ? "ASSOCIATEENTITYFACET" : "CREATE") + "</METHOD><PARAM Name=\"INPUTXML\">" + inputXml + "</PARAM></OPERATION>";

        /// <summary>An instance (facet type 203) of the schedule (entity type 201), related by SCHEDULEDREPORT_INSTANCES (211).</summary>
        static string Instance(ulong schedule, ulong instance, DateTime at) =>
            Operation("FACET", "<SCHEDULEDREPORTINSTANCES><SCHEDREPORTINSTANCEID>" + instance + "</SCHEDREPORTINSTANCEID><INSTANCEDATETIME>" + at.ToString("s") +
                "</INSTANCEDATETIME><STATUS>PENDING</STATUS><MARKEDASDELETED>0</MARKEDASDELETED></SCHEDULEDREPORTINSTANCES>") +
            Operation("RELATION", "<ENTITYFACETASSOCIATION><ASSOCIATIONID>" + NewID() + "</ASSOCIATIONID><ENTITYID>" + schedule + "</ENTITYID><ENTITYTYPEID>201</ENTITYTYPEID><FACETID>" + instance +
                "</FACETID><FACETTYPEID>203</FACETTYPEID><RELATIONSHIPTYPEID>211</RELATIONSHIPTYPEID></ENTITYFACETASSOCIATION>");

        [Fact]
        public void DueScheduleIsPickedAndMissedInstanceIsFound()
        {
            DateTime checkTime = new DateTime(2031, 5, 6, 10, 30, 0).AddMinutes(NewID() % 100000);
            ulong schedule = NewID(), due = NewID(), missed = NewID(), later = NewID();
            string input = "<INPUTXML>" + Operation("ENTITY", "<SCHEDULEDREPORTDETAILS><SCHEDREPORTID>" + schedule + "</SCHEDREPORTID><SCHEDREPORTINSTANCENAME>Weekly sales</SCHEDREPORTINSTANCENAME>" +
                "<EXPORTFORMAT>CSV</EXPORTFORMAT><REPORTDATETYPE>PREVIOUS</REPORTDATETYPE><SCHEDTYPE>DAILY</SCHEDTYPE><RUNCYCLE>1</RUNCYCLE><SCHEDULEREPORTTYPE>AnalyticalReport</SCHEDULEREPORTTYPE></SCHEDULEDREPORTDETAILS>") +
                Instance(schedule, due, checkTime) + Instance(schedule, missed, checkTime.AddHours(-1)) + Instance(schedule, later, checkTime.AddHours(1)) + "</INPUTXML>";
            Assert.Equal("", new Welbeza.ObjectManagerClass(101, "English", Tenant, false).Execute(ref input) ?? "");

            ReportScheduler Scheduler = new ReportScheduler();
            Scheduler.ProcessReportsForScheduling(checkTime);
            // A second pass picks the due instance again (the fake service records, not stores)
            // but looks for missed instances only once per tenant.
            Scheduler.ProcessReportsForScheduling(checkTime);

            List<string> Updates = Services.CallsOf("UpdateReportScheduleInstanceForNextRun").Select(Call => Call["LastExecutedScheduleInstanceID", "Welbeza.WebServices"].InnerText + " " +
                Call["ScheduleInstanceStatus", "Welbeza.WebServices"].InnerText + " " + Call["ErrorXml", "Welbeza.WebServices"].InnerText).ToList();
            // The due schedule is run: its CSV export format is refused, so the instance is marked Error.
            Assert.Equal(2, Updates.Count(u => u.StartsWith(due + " Error ") && u.Contains("Export format not supported for ScheduledReport ID " + schedule)));
            Assert.Single(Updates, u => u.StartsWith(missed + " Error ") && u.Contains("ERR_REPORTSCHEDULER_NOTEXECUTED"));
            Assert.DoesNotContain(Updates, u => u.StartsWith(later + " "));
            Assert.Equal(2, Services.CallsOf("ImpersonateUser").Count(Call => Call["TenantName", "Welbeza.WebServices"].InnerText == Tenant));
        }
    }
}
