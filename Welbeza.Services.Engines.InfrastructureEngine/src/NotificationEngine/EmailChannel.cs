using System.Text;

namespace Welbeza.Services.Engines.NotificationEngine
{
    /// <summary>
    /// The e-mail channel of a notification: its priority, read-receipt flag and recipients,
    /// written as the EMAIL element of the notification XML.
    /// </summary>
    public class EmailChannel
    {
        private PriorityType Priority;
        private bool ReadReceipt;
        private StringBuilder Recipients = new StringBuilder();

        public EmailChannel(PriorityType Priority, bool ReadReceipt)
        {
            this.Priority = Priority;
            this.ReadReceipt = ReadReceipt;
        }

        /// <summary>
        /// Adds a user (or, with IsGroup, a group) id as a TO, CC or BCC recipient.
        /// </summary>
        public void AddRecipient(string RecipientType, string RecipientID, bool IsGroup)
        {
            Recipients.AppendFormat("<RECIPIENT TYPE=\"{0}\" ISGROUP=\"{1}\">{2}</RECIPIENT>",
                System.Security.SecurityElement.Escape(RecipientType), IsGroup.ToString().ToUpper(), System.Security.SecurityElement.Escape(RecipientID));
        }

        public string Xml
        {
            get
            {
                return string.Format("<EMAIL PRIORITY=\"{0}\" READRECEIPT=\"{1}\">{2}</EMAIL>",
                    Priority.ToString().ToUpper(), ReadReceipt.ToString().ToUpper(), Recipients);
            }
        }
    }
}
