using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.MktgWorkBenchFacade;
using Welbeza.Tests.InfrastructureEngine;
using Xunit;

namespace Welbeza.Tests.MktgWorkBenchFacade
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

        [Fact]
        public void DueDateInASixDayWeekCountsTheMondayAfterSunday()
        {
            string tenant = "Wd" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string path = ALCommon.GetTenantXMLPath(tenant);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, "<CONFIGURATION><DATECALCULATION><WORKINGDAYS>6</WORKINGDAYS><WORKINGHOURS>8</WORKINGHOURS></DATECALCULATION></CONFIGURATION>");
            try
            {
                // Four 8-hour days from Friday 8 March 2024: Friday, Saturday, Monday, Tuesday.
                new MktgWorkBenchFacadeClass("0", "101", tenant, "English").GetDueDate(new DateTime(2024, 3, 8), "1920", out DateTime due);
                Assert.Equal(new DateTime(2024, 3, 12), due);
            }
            finally
            {
                Directory.Delete(ALCommon.GetTenantPath(tenant), true);
            }
        }

        [Fact]
        public void ExpandingASubProcessWithARowAlreadyListedInsertsTheOthers()
        {
            var facade = new MktgWorkBenchFacadeClass("0", "101", Tenant, "English");
            string current = "<List NumberOfRows='2'><Data><Group EndRow='2'>"
                + "<Row Order='1'><Column Name='ACTIVITYID'>10</Column><Column Name='ACTIVITYNAME'>&lt;div/&gt;</Column></Row>"
                + "<Row Order='2'><Column Name='ACTIVITYID'>21</Column></Row></Group></Data></List>";
            string subProcess = "<List><Data><Group>"
                + "<Row Order='1'><Column Name='ACTIVITYID'>20</Column></Row>"
                + "<Row Order='2'><Column Name='ACTIVITYID'>21</Column></Row>"
                + "<Row Order='3'><Column Name='ACTIVITYID'>22</Column></Row></Group></Data></List>";

            facade.MergeCurrentAndSubProcessActivitiesXML("10", current, subProcess, "btn", out string merged);

            var result = new XmlDocument();
            result.LoadXml(merged);
            XmlNodeList ids = result.SelectNodes("List/Data/Group/Row/Column[@Name='ACTIVITYID']");
            Assert.Equal(new[] { "10", "20", "22", "21" }, new[] { ids[0].InnerText, ids[1].InnerText, ids[2].InnerText, ids[3].InnerText });
            Assert.Equal("4", result.SelectSingleNode("List/@NumberOfRows").Value);
        }

        [Fact]
        public void ASequentialRouteWithoutATransitionIntoItsEndChainsTheNewStepFromTheStart()
        {
            var facade = new MktgWorkBenchFacadeClass("0", "101", Tenant, "English");
            var process = new XmlDocument();
            process.LoadXml("<P><PROCESS_ACTIVITY>"
                + "<ACTIVITY><ACTIVITYID>11</ACTIVITYID><STARTACTIVITY>True</STARTACTIVITY><ENDACTIVITY>False</ENDACTIVITY><SEQUENCENUMBER>1</SEQUENCENUMBER></ACTIVITY>"
                + "<ACTIVITY><ACTIVITYID>13</ACTIVITYID><STARTACTIVITY>False</STARTACTIVITY><ENDACTIVITY>True</ENDACTIVITY><SEQUENCENUMBER>3</SEQUENCENUMBER></ACTIVITY>"
                + "<ACTIVITY New='True'><ACTIVITYID>12</ACTIVITYID><STARTACTIVITY>False</STARTACTIVITY><ENDACTIVITY>False</ENDACTIVITY><SEQUENCENUMBER>2</SEQUENCENUMBER></ACTIVITY>"
                + "</PROCESS_ACTIVITY><PROCESS_TRANSITION/></P>");

            string transitions = facade.PrepareTransitionsInputXML("ROUTE", "Sequential",
                process.SelectSingleNode("P/PROCESS_ACTIVITY").CreateNavigator(), process.SelectSingleNode("P/PROCESS_TRANSITION").CreateNavigator());

            var result = new XmlDocument();
            result.LoadXml("<R>" + transitions + "</R>");
            XmlNodeList links = result.SelectNodes("R/PROCESS_TRANSITION/TRANSITION");
            Assert.Equal(new[] { "11>12", "12>13" }, new[] { links[0]["FROMACTIVITY"].InnerText.Trim() + ">" + links[0]["TOACTIVITY"].InnerText.Trim(),
                links[1]["FROMACTIVITY"].InnerText.Trim() + ">" + links[1]["TOACTIVITY"].InnerText.Trim() });
        }

        [Fact]
        public void AContributorAddedToASequentialRouteWithoutATransitionIntoItsEndIsChainedFromTheStart()
        {
            var facade = new MktgWorkBenchFacadeClass("0", "101", Tenant, "English");
            var task = new XmlDocument();
            task.LoadXml("<WORKFLOWPROCESSCOLLECTION><WORKFLOWPROCESS><WORKFLOWPROCESSID>7</WORKFLOWPROCESSID><STATUS>New</STATUS>"
                + "<STARTDATE><DAY>8</DAY><MONTH>3</MONTH><YEAR>2024</YEAR><HOUR>9</HOUR><MINUTE>0</MINUTE><SECOND>0</SECOND></STARTDATE>"
                + "<PROCESS_INFORMATION><WORKFLOWPROCESSINFO><PACKAGEDEFINITIONID>1</PACKAGEDEFINITIONID><PROCESSDEFINITIONID>2</PROCESSDEFINITIONID></WORKFLOWPROCESSINFO></PROCESS_INFORMATION>"
                + "<WORKFLOWPROCESS_WORKFLOWINFORMATION><WORKFLOWINFORMATION><ROUTEMETHOD>Sequential</ROUTEMETHOD><WORKFLOWSUBCATEGORY>Email</WORKFLOWSUBCATEGORY></WORKFLOWINFORMATION></WORKFLOWPROCESS_WORKFLOWINFORMATION>"
                + "<PROCESS_ACTIVITY><ACTIVITY><ACTIVITYID>11</ACTIVITYID><STARTACTIVITY>True</STARTACTIVITY><ENDACTIVITY>False</ENDACTIVITY><SEQUENCENUMBER>1</SEQUENCENUMBER></ACTIVITY>"
                + "<ACTIVITY><ACTIVITYID>13</ACTIVITYID><STARTACTIVITY>False</STARTACTIVITY><ENDACTIVITY>True</ENDACTIVITY><SEQUENCENUMBER>2</SEQUENCENUMBER></ACTIVITY></PROCESS_ACTIVITY>"
                + "</WORKFLOWPROCESS></WORKFLOWPROCESSCOLLECTION>");
            var state = new XPathDocument(new StringReader("<ACTIVITYCOLLECTION><ACTIVITY><ACTIVITYID>12</ACTIVITYID><USERID>101</USERID><USERNAME>Ann</USERNAME></ACTIVITY></ACTIVITYCOLLECTION>"));

            string update;
            using (new AppSetting("ALMarketingWorkBenchWS"))
                update = facade.GetUpdateXMLForContributors(state, task, "ROUTE", "Sequential", null, null, out string contributors, out bool timeline);

            // The update sent to the workbench service links start, new step and end in turn.
            var sent = new XmlDocument();
            sent.LoadXml(update);
            XmlNodeList links = sent.SelectNodes("WORKFLOWPROCESS/PROCESS_TRANSITION/TRANSITION");
            Assert.Equal(new[] { "11>12", "12>13" }, new[] { links[0]["FROMACTIVITY"].InnerText + ">" + links[0]["TOACTIVITY"].InnerText,
                links[1]["FROMACTIVITY"].InnerText + ">" + links[1]["TOACTIVITY"].InnerText });
        }

        [Fact]
        public void DiagramInputXmlOutsideTheSessionTempFolderIsRefused()
        {
            Type workflow = typeof(MktgWorkBenchFacadeClass).Assembly.GetType("Welbeza.Solutions.Facade.MktgWorkBenchFacade.MWB_VisualWorkflow");
            // The tenant's configuration file sits outside the session's temp folder.
            object[] args = { "7", Tenant, "MarketingWorkbench", "501", "101", "English", "InputXMLPath=" + ALCommon.GetTenantXMLPath(Tenant) };

            var error = Assert.Throws<TargetInvocationException>(() => workflow.GetMethod("GetDiagram").Invoke(Activator.CreateInstance(workflow), args));
            Assert.IsType<ArgumentException>(error.InnerException);
        }
    }
}
