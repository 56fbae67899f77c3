using System;
using System.Text;
using System.Xml;

namespace Welbeza
{
    /// <summary>
    /// Collects errors of a facade or engine method into one ERRORCOLLECTION XML, in the same form
    /// as ALEngineError: an ERRORDATETIME block written with the first error, then one ERROR per
    /// AppendError call (ERRORCODE, FUNCTIONNAME, ERRORTYPE, INNERERROR, EXCEPTION).
    /// </summary>
    public class ALErrorCommon
    {
        XmlDocument m_ErrorCollectionDoc;
        XmlNode m_ErrorCollectionNode;
        bool m_ErrorNodePresent;

        public ALErrorCommon()
        {
            m_ErrorCollectionDoc = new XmlDocument();
            m_ErrorCollectionNode = m_ErrorCollectionDoc.CreateElement("ERRORCOLLECTION");
            m_ErrorCollectionDoc.AppendChild(m_ErrorCollectionNode);
        }

        /// <summary>
        /// The collected errors, or null while no error has been appended.
        /// </summary>
        public string ErrorCollectionXML
        {
            get
            {
                if (m_ErrorNodePresent)
                {
                    return m_ErrorCollectionDoc.InnerXml;
                }
                return null;
            }
        }

        /// <summary>
        /// Adds one ERROR element; returns false rather than throwing when it cannot be built
        /// (e.g. InnerXML is not well-formed).
        /// </summary>
        public bool AppendError(string ErrorCode, string NamespaceHierarchy, string FunctionName, Exception ExceptionObj, string InnerXML)
        {
            XmlDocument innerErrorDoc = null;
            XmlNode errorNode = null;
            XmlNode node = null;
            XmlNode exceptionNode = null;
            XmlNode dateTimeNode = null;
            try
            {
                if (!m_ErrorNodePresent)
                {
                    DateTime now = DateTime.Now;
                    dateTimeNode = m_ErrorCollectionDoc.CreateElement("ERRORDATETIME");
                    AppendTextElement(dateTimeNode, "DAY", now.Day.ToString());
                    AppendTextElement(dateTimeNode, "MONTH", now.Month.ToString());
                    AppendTextElement(dateTimeNode, "YEAR", now.Year.ToString());
                    AppendTextElement(dateTimeNode, "HOUR", now.Hour.ToString());
                    AppendTextElement(dateTimeNode, "MINUTE", now.Minute.ToString());
                    AppendTextElement(dateTimeNode, "SECOND", now.Second.ToString());
                    m_ErrorCollectionNode.AppendChild(dateTimeNode);
                    m_ErrorNodePresent = true;
                }

                errorNode = m_ErrorCollectionDoc.CreateElement("ERROR");
                AppendTextElement(errorNode, "ERRORCODE", ErrorCode);
                AppendTextElement(errorNode, "FUNCTIONNAME", new StringBuilder().AppendFormat("{0}.{1}", NamespaceHierarchy, FunctionName).ToString());

                node = m_ErrorCollectionDoc.CreateElement("ERRORTYPE");
                node.InnerText = "ERROR";
                if (ExceptionObj != null)
                {
                    node.InnerText = "EXCEPTION";
                }
                else if (InnerXML != null)
                {
                    // An inner report that was itself an exception keeps the EXCEPTION type.
                    innerErrorDoc = new XmlDocument();
                    innerErrorDoc.LoadXml(InnerXML);
                    if (innerErrorDoc.SelectSingleNode("//ERRORTYPE[text()='EXCEPTION']") != null)
                    {
                        node.InnerText = "EXCEPTION";
                    }
                }
                errorNode.AppendChild(node);

                if (InnerXML != null)
                {
                    node = m_ErrorCollectionDoc.CreateElement("INNERERROR");
                    node.InnerXml = InnerXML;
                    errorNode.AppendChild(node);
                }

                if (ExceptionObj != null)
                {
                    exceptionNode = m_ErrorCollectionDoc.CreateElement("EXCEPTION");
                    AppendTextElement(exceptionNode, "MESSAGE", ExceptionObj.Message);
                    AppendTextElement(exceptionNode, "SOURCE", ExceptionObj.Source);
                    AppendTextElement(exceptionNode, "STACKTRACE", ExceptionObj.StackTrace);
                    errorNode.AppendChild(exceptionNode);
                }

                m_ErrorCollectionNode.AppendChild(errorNode);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        private void AppendTextElement(XmlNode Parent, string Name, string Text)
        {
            XmlNode node = m_ErrorCollectionDoc.CreateElement(Name);
            node.InnerText = Text;
            Parent.AppendChild(node);
        }
    }
}
