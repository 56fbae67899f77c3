using System;
using System.Xml;
using Welbeza.Framework;

namespace Welbeza.Services.Engines.AuditsEngine
{
    /// <summary>
    /// Stamps an AUDITLOG record through the object manager.
    /// </summary>
    public class Audits : ALBaseEngine
    {
        public Audits(ulong UserID, ulong SessionID, string Language, string TenantName)
            : base(SessionID, UserID, Language, TenantName)
        {
        }

        /// <summary>
        /// Adds the solution and action names to the AUDITLOG XML and creates the record.
        /// AuditXML comes back as the record the object manager returned. Returns null on
        /// success or error XML.
        /// </summary>
        public string StampAudit(ref string AuditXML, bool TransactionRequired, string SolutionName, string ActionName)
        {
            ALEngineError ErrorObj = new ALEngineError();
            string ErrorXML = null;
            try
            {
                XmlDocument AuditDoc = new XmlDocument();
                AuditDoc.LoadXml(AuditXML);
                XmlElement Node = AuditDoc.CreateElement("SOLUTIONNAME");
                Node.InnerText = SolutionName;
                AuditDoc.DocumentElement.AppendChild(Node);
                Node = AuditDoc.CreateElement("ACTIONNAME");
                Node.InnerText = ActionName;
                AuditDoc.DocumentElement.AppendChild(Node);

                OperationQueue QueueObj = new OperationQueue(TransactionRequired);
                Operation OperObj = new Operation("ENTITY", "CREATEDATA");
                OperObj.AddParameter("INPUTXML", AuditDoc.DocumentElement.OuterXml);
                QueueObj.AddOperation(OperObj);
                string OperationXML = QueueObj.Xml;

                ErrorXML = new OMInterface(UserID, Language, TenantName).Execute(ref OperationXML);
                if (ErrorXML != null)
                {
                    ErrorObj.AppendError("AUDITSENGINE_AUDITS_STAMPAUDITFAILED", GetType().ToString(), "StampAudit", null, ErrorXML);
                    return ErrorObj.ErrorCollectionXML;
                }
                AuditXML = OperationXML;
                return null;
            }
            catch (Exception ex)
            {
                ErrorObj.AppendError("AUDITSENGINE_AUDITS_STAMPAUDITFAILED", GetType().ToString(), "StampAudit", ex, null);
                return ErrorObj.ErrorCollectionXML;
            }
        }
    }
}
