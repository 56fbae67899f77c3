using System;
using System.Xml;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.NotificationEngine
{
    /// <summary>
    /// Stores a notification built by NotificationHelper as a NOTIFICATION record, from which
    /// the notification service sends it.
    /// </summary>
    public class NotificationEngine : ALBaseEngine
    {
        public NotificationEngine(ulong UserID, string Language, string TenantName)
            : base(UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// Stamps the notification of an event: the event names the notification type and the
        /// current user sends it, with the given subject and message (each holding the entity).
        /// </summary>
        public string SendNotification(string EntityXML, string SubjectXML, string MessageXML, string NotificationEvent)
        {
            NotificationHelper Helper = new NotificationHelper(UserID, Language, TenantName);
            string NotificationXML = null;
            string ErrorXML = Helper.Init(NotificationEvent, null) ?? Helper.AddSubject(SubjectXML) ?? Helper.AddMessage(MessageXML)
                ?? Helper.GetNotificationXML(ref NotificationXML);
            return ErrorXML ?? StampNotification(NotificationXML);
        }

        public string StampNotification(string NotificationXML)
        {
            ALEngineError ErrorObj = new ALEngineError();
            try
            {
                XmlDocument NotificationDoc = new XmlDocument();
                NotificationDoc.LoadXml(NotificationXML);
                XmlElement Node = NotificationDoc.CreateElement("STAMPEDON");
                Node.InnerText = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
                NotificationDoc.DocumentElement.AppendChild(Node);

                OperationQueue QueueObj = new OperationQueue(false);
                Operation OperObj = new Operation("ENTITY", "CREATEDATA");
                OperObj.AddParameter("INPUTXML", NotificationDoc.DocumentElement.OuterXml);
                QueueObj.AddOperation(OperObj);
                string OperationXML = QueueObj.Xml;

                string ErrorXML = new OMInterface(UserID, Language, TenantName).Execute(ref OperationXML);
                if (ErrorXML != null)
                {
                    ErrorObj.AppendError("NOTIFICATIONENGINE_STAMPNOTIFICATIONFAILED", GetType().ToString(), "StampNotification", null, ErrorXML);
                    return ErrorObj.ErrorCollectionXML;
                }
                return null;
            }
            catch (Exception ex)
            {
                ErrorObj.AppendError("NOTIFICATIONENGINE_STAMPNOTIFICATIONFAILED", GetType().ToString(), "StampNotification", ex, null);
                return ErrorObj.ErrorCollectionXML;
            }
        }
    }
}
