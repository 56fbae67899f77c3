using System;
using System.Xml;
using Welbeza.Solutions.Facade.MktgWorkBenchFacade;
using Welbeza.Tests.Part019;
using Xunit;

namespace Welbeza.Tests.Part021
{
    [Collection(ServedApplication.Collection)]
    public class MktgWorkBenchFacadeTests : DatabaseTenant
    {
        [Fact]
        public void ReverseTimeLineWritesTheServedDurationsIntoTheDeliverable()
        {
            var facade = new MktgWorkBenchFacadeClass("0", "101", Tenant, "English");
            string deliverable = "<WORKFLOWPROCESS><WORKFLOWPROCESSID>7</WORKFLOWPROCESSID><PROCESS_ACTIVITY><ACTIVITY><SUBFLOWACTIVITY><WORKFLOWPROCESS>"
                + "<WORKFLOWPROCESSID>8</WORKFLOWPROCESSID><PROCESS_INFORMATION><WORKFLOWPROCESSINFO><DURATION>7200</DURATION></WORKFLOWPROCESSINFO></PROCESS_INFORMATION>"
                + "</WORKFLOWPROCESS></SUBFLOWACTIVITY></ACTIVITY></PROCESS_ACTIVITY></WORKFLOWPROCESS>";
            string screen = "<List><Data><Group GroupByValue='8'><Row><Column Name='ACTIVITYID'>0</Column><Column Name='DURATION'>5</Column></Row></Group></Data></List>";

            string status;
            using (new AppSetting("ALMarketingWorkBenchWS"))
            using (new AppSetting("ALProcessManagerWS"))
                status = facade.CalculateReverseTimeLine(ref deliverable, screen, "VIEW", new DateTime(2024, 3, 8),
                    out double duration, out DateTime start, out string updatedDates);

            Assert.Null(status);
            // The grid's 5 days went to the process manager service for minutes (8-hour days); its
            // answer stands in the deliverable the workbench service sent back.
            var result = new XmlDocument();
            result.LoadXml(deliverable);
            Assert.Equal("2400", result.SelectSingleNode("//SUBFLOWACTIVITY/WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerText);
        }

        [Fact]
        public void CalculateReverseTimeLine_BadScreenXml_ReturnsErrorCollection()
        {
            MktgWorkBenchFacadeClass facade = new MktgWorkBenchFacadeClass("501", "42", "Acme", "English");
            string deliverable = "<WORKFLOWPROCESS/>";

            string status = facade.CalculateReverseTimeLine(ref deliverable, "not xml", "EDIT",
                new DateTime(2024, 3, 8), out double duration, out DateTime start, out string updatedDates);

            XmlDocument error = new XmlDocument();
            error.LoadXml(status);
            Assert.Equal("MWBFACADE_DELIVERABLE_REVERSETIMELINE_FAILED", error.SelectSingleNode("ERRORCOLLECTION/ERROR/ERRORCODE").InnerText);
            Assert.Equal("EXCEPTION", error.SelectSingleNode("ERRORCOLLECTION/ERROR/ERRORTYPE").InnerText);
            Assert.Equal(new DateTime(1, 1, 1), start);
        }
    }
}
