using System;
using System.Xml;




namespace Welbeza.Services.Engines
{
    public class Operation
    {
        /// <summary>
        /// Operation XML
        /// </summary>
        public XmlDocument XMLDocument;

        /// <summary>
        /// Operation Node
        /// </summary>
        XmlElement OperationNode;


        /// <summary>
        /// Parameter Constructor (without transaction)
        /// </summary>
        /// <param name="ObjectName">Name of Object like Entity, EntityType etc.</param>
        /// <param name="MethodName">Name of Method like Create, Update etc</param>
        public Operation(string ObjectName, string MethodName)
        {
            XmlElement ObjectNode = null;
            XmlElement MethodNameNode = null;

            try
            {
                XMLDocument = new XmlDocument();
                OperationNode = XMLDocument.CreateElement("OPERATION");
                ObjectNode = XMLDocument.CreateElement("OBJECTNAME");
                ObjectNode.InnerText = ObjectName;
                OperationNode.AppendChild(ObjectNode);
                MethodNameNode = XMLDocument.CreateElement("METHOD");
                MethodNameNode.InnerText = MethodName;
                OperationNode.AppendChild(MethodNameNode);
                XMLDocument.AppendChild(OperationNode);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// Parameter Constructor with transaction
        /// </summary>
        /// <param name="ObjectName">Name of Object like Entity, EntityType etc.</param>
        /// <param name="MethodName">Name of Method like Create, Update etc</param>
        /// <param name="Transaction">Transaction</param>
        public Operation(string ObjectName, string MethodName, bool Transaction)
        {
            XmlElement ObjectNode = null;
            XmlElement MethodNameNode = null;
            try
            {
                XMLDocument = new XmlDocument();
                OperationNode = XMLDocument.CreateElement("OPERATION");
                OperationNode.SetAttribute("TRANSACTION", Transaction.ToString().ToUpper());
                ObjectNode = XMLDocument.CreateElement("OBJECTNAME");
                ObjectNode.InnerText = ObjectName;
                OperationNode.AppendChild(ObjectNode);
                MethodNameNode = XMLDocument.CreateElement("METHOD");
                MethodNameNode.InnerText = MethodName;
                OperationNode.AppendChild(MethodNameNode);
                XMLDocument.AppendChild(OperationNode);
          }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// This method will add parameters in Operation
        /// </summary>
        /// <param name="ParameterName">Name of parameter</param>
        /// <param name="ParameterValue">Value of parameter (It accept XML string also)</param>
        public void AddParameter(string ParameterName, string ParameterValue)
        {
            XmlElement ParameterNode = null;
            try
            {
                ParameterNode = XMLDocument.CreateElement("PARAM");
                ParameterNode.SetAttribute("Name", ParameterName);
                try
                {
                    ParameterNode.InnerXml = ParameterValue;
                }
                catch (XmlException)
                {
                    ParameterNode.InnerText = ParameterValue;
                }
                OperationNode.AppendChild(ParameterNode);
            }
            catch (Exception)
            {
            }
        }


        /// <summary>
        /// This method will add attributes in Operation
        /// </summary>
        /// <param name="strAttributeName">Name of attribute</param>
        /// <param name="strAttributeValue">Value of attribute (It accept XML string also)</param>
        public void AddAttribute(string strAttributeName, string strAttributeValue)
        {
            XmlElement objNode = null;
            try
            {
                if (!string.IsNullOrEmpty(strAttributeName))
                {
                    objNode = XMLDocument.CreateElement(strAttributeName);
                    if (!string.IsNullOrEmpty(strAttributeValue))
                    {
                        try
                        {
                            objNode.InnerXml = strAttributeValue;
                        }
                        catch (XmlException)
                        {
                            objNode.InnerText = strAttributeValue;
                        }
                    }

                    OperationNode.AppendChild(objNode);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
