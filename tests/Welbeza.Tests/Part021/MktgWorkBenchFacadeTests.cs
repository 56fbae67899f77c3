using System;
using System.Security;
using System.Xml;
using Welbeza.Solutions.Facade.MktgWorkBenchFacade;
using Welbeza.Tests.Part030;
using Xunit;

namespace Welbeza.Tests.Part021
{
    [Collection("FacadeSettings")]
    public class MktgWorkBenchFacadeTests
    {
        public MktgWorkBenchFacadeTests()
        {
            // The first web-service client made in the process reloads the configuration; make
            // one before a test sets the endpoint's URL.
            new MktgWorkBenchFacadeClass("1", "2", "Acme", "English");
        }

        [Fact]
        public void CreateProject_SendsProjectXmlWithSessionHeader_ReturnsCreatedProject()
        {
            using (SoapEndpoint ws = new SoapEndpoint("CreateProject",
                "<InputXML>&lt;WORKFLOWPROCESS&gt;&lt;WORKFLOWPROCESSID&gt;77&lt;/WORKFLOWPROCESSID&gt;&lt;/WORKFLOWPROCESS&gt;</InputXML>"))
            {
                SoapEndpoint.SetAppSetting("ALMarketingWorkBenchWS", ws.Url);
                MktgWorkBenchFacadeClass facade = new MktgWorkBenchFacadeClass("501", "42", "Acme", "English");
                string projectXml = "<WORKFLOWPROCESS><NAME>Spring launch</NAME></WORKFLOWPROCESS>";

                string status = facade.CreateProject("3", "4", true, ref projectXml);

                Assert.Null(status);
                Assert.Equal("<WORKFLOWPROCESS><WORKFLOWPROCESSID>77</WORKFLOWPROCESSID></WORKFLOWPROCESS>", projectXml);
                Assert.Contains("&lt;NAME&gt;Spring launch&lt;/NAME&gt;", ws.RequestBody);
                Assert.Contains("<PackageDefinitionID>3</PackageDefinitionID>", ws.RequestBody);
                Assert.Contains("<ChildInstantiation>true</ChildInstantiation>", ws.RequestBody);
                Assert.Contains("<SessionID>501</SessionID>", ws.RequestBody);
                Assert.Contains("<UserID>42</UserID>", ws.RequestBody);
            }
        }

        [Fact]
        public void CalculateReverseTimeLine_EditMode_MergesServiceDatesIntoDeliverable()
        {
            string dates = "<STARTDATE><DAY>4</DAY><MONTH>3</MONTH><YEAR>2024</YEAR></STARTDATE><DUEDATE><DAY>8</DAY><MONTH>3</MONTH><YEAR>2024</YEAR></DUEDATE>";
            string updated = "<WORKFLOWPROCESS><WORKFLOWPROCESSID>7</WORKFLOWPROCESSID>" + dates
                + "<PROCESS_INFORMATION><WORKFLOWPROCESSINFO><DURATION>7200</DURATION></WORKFLOWPROCESSINFO></PROCESS_INFORMATION>"
                + "<PROCESS_ACTIVITY><ACTIVITY><ACTIVITYID>11</ACTIVITYID>" + dates + "</ACTIVITY></PROCESS_ACTIVITY></WORKFLOWPROCESS>";
            using (SoapEndpoint ws = new SoapEndpoint("CalculateReverseTimeLine",
                "<ProcessDuration>5</ProcessDuration><ProcessStartdate>2024-03-04T00:00:00</ProcessStartdate><UpdatedDateXML>"
                + SecurityElement.Escape(updated) + "</UpdatedDateXML>"))
            {
                SoapEndpoint.SetAppSetting("ALMarketingWorkBenchWS", ws.Url);
                MktgWorkBenchFacadeClass facade = new MktgWorkBenchFacadeClass("501", "42", "Acme", "English");
                string deliverable = "<WORKFLOWPROCESS><WORKFLOWPROCESSID>7</WORKFLOWPROCESSID><STARTDATE/><DUEDATE/>"
                    + "<PROCESS_INFORMATION><WORKFLOWPROCESSINFO><DURATION>0</DURATION></WORKFLOWPROCESSINFO></PROCESS_INFORMATION>"
                    + "<PROCESS_ACTIVITY><ACTIVITY><ACTIVITYID>11</ACTIVITYID><STARTDATE/><DUEDATE/></ACTIVITY></PROCESS_ACTIVITY></WORKFLOWPROCESS>";

                string status = facade.CalculateReverseTimeLine(ref deliverable, "<List><Data><Group/></Data></List>", "EDIT",
                    new DateTime(2024, 3, 8), out double duration, out DateTime start, out string updatedDates);

                Assert.Null(status);
                Assert.Equal(5, duration);
                Assert.Equal(new DateTime(2024, 3, 4), start);
                Assert.Contains("<ProcessDueDate>2024-03-08T00:00:00</ProcessDueDate>", ws.RequestBody);
                XmlDocument result = new XmlDocument();
                result.LoadXml(deliverable);
                Assert.Equal("4", result.SelectSingleNode("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/STARTDATE/DAY").InnerText);
                Assert.Equal("8", result.SelectSingleNode("WORKFLOWPROCESS/DUEDATE/DAY").InnerText);
                Assert.Equal("7200", result.SelectSingleNode("WORKFLOWPROCESS/PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerText);
            }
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
