using System;
using System.Text;
using System.Xml;

namespace Welbeza.Services.Engines.NotificationEngine
{
    /// <summary>
    /// Builds the NOTIFICATION XML that NotificationEngine.StampNotification stores: type,
    /// sender, channels, subject, message and links. Methods return null or error XML.
    /// </summary>
    public class NotificationHelper : ALBaseEngine
    {
        private string NotificationTypeID;
        private string SenderID;
        private StringBuilder Channels = new StringBuilder();
        private StringBuilder Links = new StringBuilder();
        private string Message;
        private string Subject;

        public NotificationHelper(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// Starts a notification of the given type; without a sender the current user sends it.
        /// </summary>
        public string Init(string NotificationTypeID, string SenderID)
        {
            this.NotificationTypeID = NotificationTypeID;
            this.SenderID = String.IsNullOrEmpty(SenderID) ? UserID.ToString() : SenderID;
            return null;
        }

        public string AddChannel(object Channel)
        {
            EmailChannel Email = Channel as EmailChannel;
            if (Email == null)
            {
                return ALEngineError.PrepareErrorXML("Unknown notification channel");
            }
            Channels.Append(Email.Xml);
            return null;
        }

        /// <summary>Message and subject are XML fragments (MESSAGE / SUBJECT elements).</summary>
        public string AddMessage(string Message)
        {
            this.Message = Message;
            return null;
        }

        public string AddSubject(string Subject)
        {
            this.Subject = Subject;
            return null;
        }

        public string AddLink(string LinkName, string LinkUrl)
        {
            Links.AppendFormat("<LINK NAME=\"{0}\">{1}</LINK>", System.Security.SecurityElement.Escape(LinkName), System.Security.SecurityElement.Escape(LinkUrl));
            return null;
        }

        public string GetNotificationXML(ref string NotificationXML)
        {
            if (String.IsNullOrEmpty(NotificationTypeID))
            {
                return ALEngineError.PrepareErrorXML("Notification type is not set");
            }
            try
            {
                StringBuilder Xml = new StringBuilder();
                Xml.Append("<NOTIFICATION>");
                Xml.AppendFormat("<NOTIFICATIONTYPEID>{0}</NOTIFICATIONTYPEID>", System.Security.SecurityElement.Escape(NotificationTypeID));
                Xml.AppendFormat("<SENDERID>{0}</SENDERID>", System.Security.SecurityElement.Escape(SenderID));
                Xml.AppendFormat("<CHANNELS>{0}</CHANNELS>", Channels);
                Xml.AppendFormat("<SUBJECTXML>{0}</SUBJECTXML>", Subject);
                Xml.AppendFormat("<MESSAGEXML>{0}</MESSAGEXML>", Message);
                Xml.AppendFormat("<LINKS>{0}</LINKS>", Links);
                Xml.Append("</NOTIFICATION>");

                // The fragments must be well formed.
                new XmlDocument().LoadXml(Xml.ToString());
                NotificationXML = Xml.ToString();
                return null;
            }
            catch (Exception ex)
            {
                return ALEngineError.PrepareExceptionXML(ex);
            }
        }
    }
}
