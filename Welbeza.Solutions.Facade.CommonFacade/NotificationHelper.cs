using System;
using System.Security;
using System.Text;
using System.Xml;

namespace Welbeza.Solutions.Facade.NotificationFacade
{
    /// <summary>
    /// Builds the NOTIFICATION XML a facade hands to NotificationFacadeClass.StampNotification:
    /// type (template id), sender, channels, subject, message and links. Each method returns null
    /// on success, else error XML.
    /// </summary>
    public class NotificationHelper
    {
        private ulong UserID;
        private ulong SessionID;
        private string Language;
        private string TenantName;
        private string NotificationTypeID;
        private string SenderID;
        private string ProcessDefinitionID;
        private StringBuilder Channels = new StringBuilder();
        private StringBuilder Links = new StringBuilder();
        private string Message;
        private string Subject;

        public NotificationHelper(ulong UserID, ulong SessionID, string Language, string TenantName)
        {
            this.UserID = UserID;
            this.SessionID = SessionID;
            this.Language = Language;
            this.TenantName = TenantName;
        }

        /// <summary>
        /// Starts a notification of the given type; a null sender marks it as sent by the system.
        /// </summary>
        public string Init(string NotificationTypeID, string SenderID)
        {
            this.NotificationTypeID = NotificationTypeID;
            this.SenderID = SenderID;
            return null;
        }

        /// <summary>
        /// Starts a notification of the given type about a process definition; the definition is
        /// carried in the NOTIFICATION XML (PROCESSDEFINITIONID).
        /// </summary>
        public string Init(string NotificationTypeID, string SenderID, string ProcessDefinitionID)
        {
            this.ProcessDefinitionID = ProcessDefinitionID;
            return Init(NotificationTypeID, SenderID);
        }

        public string AddChannel(EmailChannel Channel)
        {
            if (Channel == null)
                return ALSolutionCommon.PrepareErrorXML("Notification channel is not set");
            Channels.Append(Channel.Xml);
            return null;
        }

        /// <summary>Subject and message are XML fragments (SUBJECT / MESSAGE elements).</summary>
        public string AddSubject(string Subject)
        {
            this.Subject = Subject;
            return null;
        }

        public string AddMessage(string Message)
        {
            this.Message = Message;
            return null;
        }

        public string AddLink(string LinkName, string LinkUrl)
        {
            Links.AppendFormat("<LINK NAME=\"{0}\">{1}</LINK>", SecurityElement.Escape(LinkName), SecurityElement.Escape(LinkUrl));
            return null;
        }

        public string GetNotificationXML(out string NotificationXML)
        {
            NotificationXML = null;
            if (String.IsNullOrEmpty(NotificationTypeID))
                return ALSolutionCommon.PrepareErrorXML("Notification type is not set");
            try
            {
                StringBuilder sbXml = new StringBuilder();
                sbXml.AppendFormat("<NOTIFICATION TENANTNAME=\"{0}\" LANGUAGE=\"{1}\" USERID=\"{2}\" SESSIONID=\"{3}\">",
                    SecurityElement.Escape(TenantName), SecurityElement.Escape(Language), UserID, SessionID);
                sbXml.AppendFormat("<NOTIFICATIONTYPEID>{0}</NOTIFICATIONTYPEID>", SecurityElement.Escape(NotificationTypeID));
                sbXml.AppendFormat("<SENDERID>{0}</SENDERID>", SecurityElement.Escape(SenderID ?? string.Empty));
                if (!String.IsNullOrEmpty(ProcessDefinitionID))
                    sbXml.AppendFormat("<PROCESSDEFINITIONID>{0}</PROCESSDEFINITIONID>", SecurityElement.Escape(ProcessDefinitionID));
                sbXml.AppendFormat("<CHANNELS>{0}</CHANNELS>", Channels);
                sbXml.AppendFormat("<SUBJECTXML>{0}</SUBJECTXML>", Subject);
                sbXml.AppendFormat("<MESSAGEXML>{0}</MESSAGEXML>", Message);
                sbXml.AppendFormat("<LINKS>{0}</LINKS>", Links);
                sbXml.Append("</NOTIFICATION>");
                // The subject and message fragments must be well formed.
                new XmlDocument().LoadXml(sbXml.ToString());
                NotificationXML = sbXml.ToString();
                return null;
            }
            catch (Exception ex)
            {
                return ALSolutionCommon.PrepareErrorXML(ex.Message);
            }
        }
    }
}
