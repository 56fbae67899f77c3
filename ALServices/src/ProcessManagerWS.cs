using System;
using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.ProcessManager;
using Welbeza.Services.Engines;

namespace ALServices
{
    /// <summary>
    /// ProcessManagerWS.asmx (the proxy's page) and ALProcessManagerWS.asmx (the page of the
    /// facades' setting key): the registered WSDLs of the process manager and its durations
    /// in the tenant's working days and minutes, as the ALServiceHeader's session, user, language
    /// and tenant. Its other operations have no engine in the commit; the stand-in
    /// (stubs/ServiceStandIn) answers them.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ProcessManagerWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        private ProcessManagerClass Engine()
        {
            return new ProcessManagerClass(ALServiceHeaderValue.SessionID, ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string CreateWSDL(ref string InputXML)
        {
            return Engine().CreateWSDL(ref InputXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string UpdateWSDL(ref string InputXML)
        {
            return Engine().UpdateWSDL(ref InputXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string DeleteWSDL(string WSDLID)
        {
            return Engine().DeleteWSDL(Convert.ToUInt64(WSDLID));
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public long ConvertDaysToMinutes(long Days)
        {
            return Engine().ConvertDaysToMinutes(Days);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public long ConvertMinutesToDays(long Mins, out long RemainingMins)
        {
            return Engine().ConvertMinutesToDays(Mins, out RemainingMins);
        }
    }
}
