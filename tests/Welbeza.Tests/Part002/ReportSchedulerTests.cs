using System;
using System.Reflection;
using System.Xml;
using ALReportScheduler;
using Xunit;

namespace Welbeza.Tests.Part002
{
    public class ReportSchedulerTests
    {
        private static ReportScheduler SchedulerAt(DateTime CheckTime)
        {
            ReportScheduler Scheduler = new ReportScheduler();
            SystemConnectInfrastructure.SystemConnect Session = new SystemConnectInfrastructure.SystemConnect { curSessionID = 7, curUserID = 42 };
            typeof(ReportScheduler).GetField("sc", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Scheduler, Session);
            typeof(ReportScheduler).GetField("_ReportScheduleTimeToCheck", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Scheduler, CheckTime);
            return Scheduler;
        }

        [Fact]
        public void DueScheduleSearch_PicksPendingInstancesAtTheCheckTime()
        {
            ReportScheduler Scheduler = SchedulerAt(new DateTime(2026, 3, 4, 10, 30, 0));
            string SearchXML = (string)typeof(ReportScheduler).GetMethod("CreateReportInstancesSearchXML", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Scheduler, new object[] { "TenantA" });

            XmlDocument Search = new XmlDocument();
            Search.LoadXml(SearchXML);
            Assert.Equal("TenantA", Search.SelectSingleNode("SEARCH/SESSIONINFO/@TenantName").Value);
            Assert.Equal("42", Search.SelectSingleNode("SEARCH/SESSIONINFO/@UserID").Value);
            XmlNode TimeFilter = Search.SelectSingleNode("//RELATIONSHIP[@NAME='SCHEDULEDREPORT_INSTANCES']/FILTERLIST/FILTER[EXPRESSION='INSTANCEDATETIME']");
            Assert.Equal("EQUALTO", TimeFilter.SelectSingleNode("OPERATOR").InnerText);
            Assert.Equal("4", TimeFilter.SelectSingleNode("EXPRESSIONVALUE/VALUE/DAY").InnerText);
            Assert.Equal("30", TimeFilter.SelectSingleNode("EXPRESSIONVALUE/VALUE/MINUTE").InnerText);
            Assert.NotNull(Search.SelectSingleNode("//RELATIONSHIP/FILTERLIST/FILTER[EXPRESSION='STATUS' and EXPRESSIONVALUE='PENDING']"));
        }

        [Fact]
        public void MissedInstances_AreLookedForOncePerTenant()
        {
            // A tenant already in the list is not searched again: with no session set, a search
            // would fail, so returning quietly shows the list is honoured.
            ReportScheduler Scheduler = new ReportScheduler();
            var Processed = (System.Collections.Generic.List<string>)typeof(ReportScheduler).GetField("DelayedSchedulProccesedTenantList", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Scheduler);
            Processed.Add("TenantA");
            typeof(ReportScheduler).GetMethod("ProcessTenantReportsForSchedulesNotExecuted", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Scheduler, new object[] { "TenantA" });
            Assert.Single(Processed);
        }
    }
}
