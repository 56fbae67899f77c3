using System;
using System.Xml;
using Welbeza.Framework;
using Welbeza.Solutions.Facade.ReportFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.ReportFacade
{
    /// <summary>
    /// The report facade's schedules, through the served ALReportWS and the report engine.
    /// </summary>
    [Collection(ServedApplication.Collection)]
    public class ScheduleReportTests : DatabaseTenant
    {
        static string Date(DateTime d) => "<DAY>" + d.Day + "</DAY><MONTH>" + d.Month + "</MONTH><YEAR>" + d.Year + "</YEAR>";

        static string Schedule(string name, DateTime start, string time) =>
            "<SCHEDULEDREPORTDETAILS><SCHEDREPORTINSTANCENAME>" + name + "</SCHEDREPORTINSTANCENAME><SCHEDTYPE>MORE THAN ONCE</SCHEDTYPE><STARTDATE>" + Date(start) +
            "</STARTDATE><ENDDATE>" + Date(start.AddDays(5)) + "</ENDDATE><SCHEDTIME>" + time + "</SCHEDTIME><RUNCYCLE>DAILY</RUNCYCLE><DAILYOPTION>ALLDAYS</DAILYOPTION>" +
            "<EXPORTFORMAT>EXCEL</EXPORTFORMAT></SCHEDULEDREPORTDETAILS>";

        static XmlNode Find(string type, string filter, string relationships = "")
        {
            string output = null;
            Assert.Null(new OMInterface(101, "English", Tenant).GetHierarchialData("<SEARCH><AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED><TARGETOBJECT>" + type +
                "</TARGETOBJECT><TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE><TARGETENTITY><PRIVILEGENAME>READ</PRIVILEGENAME><FILTERLIST>" + filter + "</FILTERLIST>" + relationships + "</TARGETENTITY></SEARCH>", ref output));
            var doc = new XmlDocument();
            doc.LoadXml(output);
            return doc.DocumentElement.FirstChild;
        }

        static string Filter(string field, string value) => "<FILTER><EXPRESSION>" + field + "</EXPRESSION><OPERATOR>EQUALTO</OPERATOR><EXPRESSIONVALUE>" + value + "</EXPRESSIONVALUE></FILTER>";

        static XmlNode Read(string name) => Find("SCHEDULEDREPORTDETAILS", Filter("SCHEDREPORTINSTANCENAME", name),
            "<RELATIONSHIP NAME='SCHRPT_NEXTRUN'><SELECTLIST><EXPRESSION><FIELDNAME>SCHEDREPORTINSTANCEID</FIELDNAME></EXPRESSION><EXPRESSION><FIELDNAME>INSTANCEDATETIME</FIELDNAME></EXPRESSION>" +
            "<EXPRESSION><FIELDNAME>STATUS</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP><RELATIONSHIP NAME='SCHRPT_OWNER'><SELECTLIST><EXPRESSION><FIELDNAME>USERID</FIELDNAME></EXPRESSION></SELECTLIST></RELATIONSHIP>");

        [Fact]
        public void AScheduleIsCreatedWithItsFirstRunUpdatedAndDeletedWithoutItsOwnerOrReport()
        {
            ulong owner = CreateUser("s" + Guid.NewGuid().ToString("N").Substring(0, 10), "");
            ulong report = 0;
            ALCommon.GenerateUniqueID(ref report);
            report %= 1000000000000UL;
            string input = "<INPUTXML><OPERATION><OBJECTNAME>ENTITY</OBJECTNAME><METHOD>CREATEDATA</METHOD><PARAM Name=\"INPUTXML\"><ADHOCREPORT><REPORTID>" + report +
                "</REPORTID><REPORTNAME>Assets</REPORTNAME></ADHOCREPORT></PARAM></OPERATION></INPUTXML>";
            Assert.Null(new OMInterface(101, "English", Tenant).Execute(ref input));
            string name = "Schedule " + Guid.NewGuid().ToString("N").Substring(0, 8);
            DateTime start = DateTime.Today.AddDays(2);
            var facade = new ScheduleReport("7", owner.ToString(), Tenant, "English");
            using var setting = new AppSetting("ALReportWS");

            Assert.Null(facade.CreateReportSchedule(report.ToString(), "ADHOCREPORT", null, Schedule(name, start, "0930AM")));
            XmlNode created = Read(name);
            string id = created.SelectSingleNode("SCHEDREPORTID").InnerText;
            Assert.Equal(owner.ToString(), created.SelectSingleNode("SCHRPT_OWNER/USER/USERID").InnerText);
            Assert.Equal(Date(start) + "<HOUR>9</HOUR><MINUTE>30</MINUTE><SECOND>0</SECOND>", created.SelectSingleNode("SCHRPT_NEXTRUN//INSTANCEDATETIME").InnerXml);
            Assert.Equal("PENDING", created.SelectSingleNode("SCHRPT_NEXTRUN//STATUS").InnerText);

            // A new time replaces the pending run: the old one is marked deleted.
            Assert.Null(facade.UpdateReportSchedule(id, null, "<SCHEDULEDREPORTDETAILSCOLLECTION>" + Schedule(name, start, "0930AM") + "</SCHEDULEDREPORTDETAILSCOLLECTION>",
                Schedule(name, start, "1045AM").Replace("<SCHEDULEDREPORTDETAILS>", "<SCHEDULEDREPORTDETAILS><SCHEDREPORTID>" + id + "</SCHEDREPORTID>")));
            Assert.Equal(Date(start) + "<HOUR>10</HOUR><MINUTE>45</MINUTE><SECOND>0</SECOND>", Read(name).SelectSingleNode("SCHRPT_NEXTRUN//INSTANCEDATETIME").InnerXml);
            string firstRun = created.SelectSingleNode("SCHRPT_NEXTRUN//SCHEDREPORTINSTANCEID").InnerText;
            Assert.Equal("1", Find("SCHEDULEDREPORTINSTANCES", Filter("SCHEDREPORTINSTANCEID", firstRun)).SelectSingleNode("MARKEDASDELETED").InnerText);

            Assert.Null(facade.DeleteScheduleReport(id));
            Assert.Null(Read(name));
            Assert.NotNull(Find("USER", Filter("USERID", owner.ToString())));
            Assert.NotNull(Find("ADHOCREPORT", Filter("REPORTID", report.ToString())));
        }
    }
}
