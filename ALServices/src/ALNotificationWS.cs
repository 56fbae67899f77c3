using System.Web.Services;
using System.Web.Services.Protocols;
using Welbeza.Services.Engines;
using Welbeza.Services.Engines.NotificationEngine;

namespace ALServices
{
    /// <summary>
    /// ALNotificationWS.asmx: notifications, handed on to the notification engine as the
    /// ALServiceHeader's user, language and tenant.
    /// </summary>
    [WebService(Namespace = "Welbeza.WebServices")]
    public class ALNotificationWS : WebService
    {
        public ALServiceHeader ALServiceHeaderValue;

        private NotificationEngine Engine()
        {
            return new NotificationEngine(ALServiceHeaderValue.UserID, ALServiceHeaderValue.Language, ALServiceHeaderValue.TenantName);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string StampNotification(string NotificationXML)
        {
            return Engine().StampNotification(NotificationXML);
        }

        [WebMethod]
        [SoapHeader("ALServiceHeaderValue")]
        public string SendNotification(string EntityXML, string SubjectXML, string MessageXML, string NotificationEvent)
        {
            return Engine().SendNotification(EntityXML, SubjectXML, MessageXML, NotificationEvent);
        }
    }
}
