using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;
using Welbeza.Services.Engines.ReportEngine;

namespace ALServices
{
    /// <summary>
    /// ALReportWS.asmx: report schedules, their runs and ad hoc exports, handed on to the report
    /// engine as the ALServiceHeader's session, user, language and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALReportWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        private Report_Engine Engine()
        {
            return new Report_Engine(ALServiceHeaderValue.SessionID, ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string CreateReportSchedule(string FilterXML, string InputDataXML)
        {
            return Engine().CreateReportSchedule(FilterXML, InputDataXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string UpdateReportSchedule(string ScheduleReportID, string FilterXML, string InputDataXML)
        {
            return Engine().UpdateReportSchedule(ScheduleReportID, FilterXML, InputDataXML);
        }

        [WebMethod(MessageName = "UpdateReportSchedule1")]
        [SoapHeader("ALServiceHeaderValue")]
        public string UpdateReportSchedule(string InputDataXML, bool IsTimeTriggerUpdate)
        {
            return Engine().UpdateReportSchedule(InputDataXML, IsTimeTriggerUpdate);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string DeleteScheduleReport(string SCHRPT_IDList)
        {
            return Engine().DeleteScheduleReport(SCHRPT_IDList);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string ResendErrorInstance(string ScheduleReportID, ref bool IsAlreadyExist)
        {
            return Engine().ResendErrorInstance(ScheduleReportID, ref IsAlreadyExist);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string UpdateReportScheduleInstanceForNextRun(string ScheduleDetailsID, string LastExecutedScheduleInstanceID, string ScheduleInstanceStatus, string ErrorXml, ulong NotificationID)
        {
            return Engine().UpdateReportScheduleInstanceForNextRun(ScheduleDetailsID, LastExecutedScheduleInstanceID, ScheduleInstanceStatus, ErrorXml, NotificationID);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string DeleteScheduleReportInstanceDetails()
        {
            return Engine().DeleteScheduleReportInstanceDetails();
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string ExportAdhocReport(string AdhocReportID, string ScheduledReportInstanceID, string ScheduledReportExportFormat, out string ExportOutPutXml)
        {
            return Engine().ExportAdhocReport(AdhocReportID, ScheduledReportInstanceID, ScheduledReportExportFormat, out ExportOutPutXml);
        }
    }
}
