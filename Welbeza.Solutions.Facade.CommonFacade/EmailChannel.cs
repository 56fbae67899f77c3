using System.Collections.Generic;
using System.Security;
using System.Text;

namespace Welbeza.Solutions.Facade.NotificationFacade
{
    /// <summary>
    /// The e-mail channel of a notification: its priority, read-receipt flag and recipients
    /// (users or groups, as TO, CC or BCC), written as the EMAIL element of the notification XML.
    /// </summary>
    public class EmailChannel
    {
        private PriorityType Priority;
        private bool ReadReceipt;

        public EmailChannel(PriorityType Priority, bool ReadReceipt)
        {
            this.Priority = Priority;
            this.ReadReceipt = ReadReceipt;
            RecipientList = new List<string>();
        }

        /// <summary>
        /// The RECIPIENT elements added so far, one per recipient.
        /// </summary>
        public List<string> RecipientList { get; private set; }

        /// <summary>
        /// Adds a user (or, with IsGroup, a group) id as a recipient of the given type (TO, CC, BCC).
        /// </summary>
        public void AddRecipient(string RecipientType, string RecipientID, bool IsGroup)
        {
            RecipientList.Add(string.Format("<RECIPIENT TYPE=\"{0}\" ISGROUP=\"{1}\">{2}</RECIPIENT>",
                SecurityElement.Escape(RecipientType), IsGroup.ToString().ToUpper(), SecurityElement.Escape(RecipientID)));
        }

        /// <summary>
        /// Adds a plain e-mail address (not a user or group of the system) as a recipient of the
        /// given type (TO, CC, BCC).
        /// </summary>
        public void AddRecipient(string RecipientType, string EmailID)
        {
            RecipientList.Add(string.Format("<RECIPIENT TYPE=\"{0}\" ISEMAILID=\"TRUE\">{1}</RECIPIENT>",
                SecurityElement.Escape(RecipientType), SecurityElement.Escape(EmailID)));
        }

        public string Xml
        {
            get
            {
                string strPriority = Priority == PriorityType.High ? "HIGH" : (Priority == PriorityType.Low ? "LOW" : "NORMAL");
                StringBuilder sbXml = new StringBuilder();
                sbXml.AppendFormat("<EMAIL PRIORITY=\"{0}\" READRECEIPT=\"{1}\">", strPriority, ReadReceipt.ToString().ToUpper());
                foreach (string strRecipient in RecipientList)
                    sbXml.Append(strRecipient);
                sbXml.Append("</EMAIL>");
                return sbXml.ToString();
            }
        }
    }
}
