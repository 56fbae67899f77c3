/*
 * Builds an XML envelope whose INPUTXML root starts with a TRANSACTION element holding the flag as
 * "True" or "False", then appends a copy of each added operation's root in call order. The
 * constructor creates the document element that AddOperation appends to, and Xml returns the whole
 * serialized document.
 */
using System.Xml;
namespace Welbeza.Services.Engines
{
    public class OperationQueue
    {
        #region "Defines Class level Variables"
        private XmlDocument XMLDocument;
        #endregion

        #region "Function that defines all properties"
        public string Xml
        {
            get { return XMLDocument.OuterXml; }
        }
        #endregion

        #region "Constructor which creates Generic header elements in XML"
        public OperationQueue(bool TransactionFlag)
        {
            XmlElement InputXMLElement = null;
            XmlElement TransactionXMLElement = null;

            try
            {
                XMLDocument = new XmlDocument();
                InputXMLElement = XMLDocument.CreateElement("INPUTXML");

                TransactionXMLElement = XMLDocument.CreateElement("TRANSACTION");
                TransactionXMLElement.InnerText = TransactionFlag.ToString();
                InputXMLElement.AppendChild(TransactionXMLElement);

                XMLDocument.AppendChild(InputXMLElement);

            }
            catch (System.Exception)
            {
            }
        }
        #endregion

        #region "This function is used to add the operations to the operation queue"
        public void AddOperation(Operation OperationObj)
        {
            XmlElement InputXMLElement = null;

            try
            {
                InputXMLElement = XMLDocument.DocumentElement;
                // ImportNode with deep set to true copies the operation's root and all its
                // descendants into this document, because a node owned by another XmlDocument
                // cannot be appended directly.
                InputXMLElement.AppendChild(XMLDocument.ImportNode(OperationObj.XMLDocument.DocumentElement, true));

            }
            catch (System.Exception)
            {
            }
        }
        #endregion
    }
}
