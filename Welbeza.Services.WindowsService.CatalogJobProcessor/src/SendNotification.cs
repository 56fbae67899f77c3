using System;
using System.Text;

namespace Welbeza.Services.WindowsService.CatalogJobProcessor
{
    /// <summary>
    /// E-mails the job creator about a finished cataloging job, through the notification service
    /// of the tenant (Welbeza.Services.WindowsService.Notification).
    /// </summary>
    public class SendNotification
    {
        public string SenderName;
        public string SenderEmail;
        public string TenantName;

        /// <summary>
        /// Builds the NOTIFICATION XML (sender, subject, message and e-mail channel, under the
        /// SUBJECTXML, MESSAGEXML and CHANNELS the notification store keeps) and stamps it.
        /// Returns null on success, else the error the service returned.
        /// </summary>
        public string StampNotification(string SenderID, string MessageSource, string Message, string SendMailTo, string JobName, bool IsFailed)
        {
            StringBuilder NotificationXML = new StringBuilder(500);
            NotificationXML.Append("<NOTIFICATION>");
            NotificationXML.AppendFormat("<SENDERID>{0}</SENDERID>", ALCommon.TrimAndReplaceSpecialChars(SenderID));
            NotificationXML.AppendFormat("<SENDERNAME>{0}</SENDERNAME>", ALCommon.TrimAndReplaceSpecialChars(SenderName));
            NotificationXML.AppendFormat("<SENDEREMAIL>{0}</SENDEREMAIL>", ALCommon.TrimAndReplaceSpecialChars(SenderEmail));
            NotificationXML.AppendFormat("<SUBJECTXML><SUBJECT>Cataloging job {0} {1}</SUBJECT></SUBJECTXML>", ALCommon.TrimAndReplaceSpecialChars(JobName), IsFailed ? "failed" : "completed");
            NotificationXML.AppendFormat("<MESSAGEXML><MESSAGESOURCE>{0}</MESSAGESOURCE>", ALCommon.TrimAndReplaceSpecialChars(MessageSource));
            NotificationXML.AppendFormat("<MESSAGE>{0}</MESSAGE></MESSAGEXML>", ALCommon.TrimAndReplaceSpecialChars(Message));
            NotificationXML.Append("<CHANNELS><EMAIL>");
            NotificationXML.AppendFormat("<TO>{0}</TO>", ALCommon.TrimAndReplaceSpecialChars(SendMailTo));
            NotificationXML.Append("</EMAIL></CHANNELS>");
            NotificationXML.Append("</NOTIFICATION>");

            Notification NotificationObj = new Notification(TenantName);
            return NotificationObj.StampNotification(NotificationXML.ToString());
        }
    }
}
