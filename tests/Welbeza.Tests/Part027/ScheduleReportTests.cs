using Welbeza.Solutions.Facade.ReportFacade;
using Welbeza.Tests.Part030;
using Xunit;

namespace Welbeza.Tests.Part027
{
    [Collection("FacadeSettings")]
    public class ScheduleReportTests
    {
        [Fact]
        public void DeleteScheduleReport_SendsIdsWithSessionHeader()
        {
            using (SoapEndpoint ws = new SoapEndpoint("DeleteScheduleReport", "<DeleteScheduleReportResult>OK</DeleteScheduleReportResult>"))
            {
                SoapEndpoint.SetAppSetting("ALReportWS", ws.Url);

                string result = new ScheduleReport("77", "5", "Acme", "English").DeleteScheduleReport("11,12");

                Assert.Equal("OK", result);
                Assert.Contains("<SCHRPT_IDList>11,12</SCHRPT_IDList>", ws.RequestBody);
                Assert.Contains("<SessionID>77</SessionID>", ws.RequestBody);
            }
        }

        [Fact]
        public void DeleteScheduleReport_UnreachableService_ReturnsErrorText()
        {
            SoapEndpoint.SetAppSetting("ALReportWS", "http://127.0.0.1:1/ws/");
            string result = new ScheduleReport("77", "5", "Acme", "English").DeleteScheduleReport("11");
            Assert.False(string.IsNullOrEmpty(result));
        }
    }
}
