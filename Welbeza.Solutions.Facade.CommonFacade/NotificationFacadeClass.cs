using System;

namespace Welbeza.Solutions.Facade.NotificationFacade
{
    /// <summary>
    /// Sends notifications through the notification web service (key ALNotificationWS); returns the recipients or error XML.
    /// </summary>
    public class NotificationFacadeClass : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        public NotificationFacadeClass(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        public NotificationFacadeClass(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName)
        {
        }

        private Welbeza.WebServices.ALNotificationWS.ALNotificationWS CreateService()
        {
            Welbeza.WebServices.ALNotificationWS.ALNotificationWS objService = new Welbeza.WebServices.ALNotificationWS.ALNotificationWS();
            Welbeza.WebServices.ALNotificationWS.ALServiceHeader objHeader = new Welbeza.WebServices.ALNotificationWS.ALServiceHeader();
            objHeader.SessionID = Convert.ToUInt64(SessionID);
            objHeader.UserID = Convert.ToUInt64(UserID);
            objHeader.TenantName = TenantName;
            objHeader.Language = CurrentLanguage;
            objHeader.SolutionName = SolutionName;
            objService.ALServiceHeaderValue = objHeader;
            string strURL = GetWebServiceURL("ALNotificationWS");
            if (strURL != null)
            {
                objService.Url = strURL;
            }
            return objService;
        }

        public string SendNotification(string EntityXML, string SubjectXML, string MessageXML, string NotificationEvent)
        {
            return CreateService().SendNotification(EntityXML, SubjectXML, MessageXML, NotificationEvent);
        }

        /// <summary>
        /// Stamps (stores for sending) a NOTIFICATION XML built by NotificationHelper.
        /// </summary>
        public string StampNotification(string NotificationXML)
        {
            return CreateService().StampNotification(NotificationXML);
        }
    }
}
