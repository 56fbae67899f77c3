using System;
using System.Diagnostics;
using System.Reflection;
using System.Xml;

namespace Welbeza.Services.Engines
{
    /// <summary>
    /// An engine error (code, message, object type, severity, exception and the XML that was being
    /// handled) that serializes to the ERRORCOLLECTION/ERROR form the engines return.
    /// </summary>
    public class ALError
    {
        private ErrorCodes m_ErrorCode;
        private string m_ErrorMessage;
        private ErrorObjectType m_ObjectType;
        private string m_ObjectTypeName;
        private ErrorType m_ErrorType;
        private Exception m_ExceptionObject;
        private string m_ErrorXML;
        private string m_MethodName;
        private DateTime m_LogDateTime;

        public ALError(ErrorCodes ErrorCode, string ErrorMessage, ErrorObjectType ObjectType, string ObjectTypeName,
            ErrorType ErrorType, Exception ExceptionObject, string ErrorXML)
        {
            m_ErrorCode = ErrorCode;
            m_ErrorMessage = ErrorMessage;
            m_ObjectType = ObjectType;
            m_ObjectTypeName = ObjectTypeName;
            m_ErrorType = ErrorType;
            m_ExceptionObject = ExceptionObject;
            m_ErrorXML = ErrorXML;
            m_LogDateTime = DateTime.Now;
            m_MethodName = GetCallingMethodName();
        }

        public ErrorCodes ErrorCode
        {
            get { return m_ErrorCode; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
        }

        public ErrorObjectType ObjectType
        {
            get { return m_ObjectType; }
        }

        public ErrorType ErrorType
        {
            get { return m_ErrorType; }
        }

        /// <summary>
        /// Returns the error as
        /// &lt;ERRORCOLLECTION&gt;&lt;ERROR&gt;ERRORCODE, MESSAGE, OBJECTTYPE, OBJECTTYPENAME, ERRORTYPE,
        /// METHODNAME, LOGDATETIME, [EXCEPTIONTYPE, EXCEPTION], ERRORXML&lt;/ERROR&gt;&lt;/ERRORCOLLECTION&gt;.
        /// </summary>
        public string Serialize()
        {
            XmlDocument XMLDoc = new XmlDocument();
            XmlElement CollectionNode = XMLDoc.CreateElement("ERRORCOLLECTION");
            XMLDoc.AppendChild(CollectionNode);
            XmlElement ErrorNode = XMLDoc.CreateElement("ERROR");
            CollectionNode.AppendChild(ErrorNode);

            AppendText(ErrorNode, "ERRORCODE", m_ErrorCode.ToString());
            AppendText(ErrorNode, "MESSAGE", m_ErrorMessage);
            AppendText(ErrorNode, "OBJECTTYPE", m_ObjectType.ToString());
            AppendText(ErrorNode, "OBJECTTYPENAME", m_ObjectTypeName);
            AppendText(ErrorNode, "ERRORTYPE", m_ErrorType.ToString());
            AppendText(ErrorNode, "METHODNAME", m_MethodName);

            XmlElement DateNode = XMLDoc.CreateElement("LOGDATETIME");
            ErrorNode.AppendChild(DateNode);
            AppendText(DateNode, "DAY", m_LogDateTime.Day.ToString());
            AppendText(DateNode, "MONTH", m_LogDateTime.Month.ToString());
            AppendText(DateNode, "YEAR", m_LogDateTime.Year.ToString());
            AppendText(DateNode, "HOUR", m_LogDateTime.Hour.ToString());
            AppendText(DateNode, "MINUTE", m_LogDateTime.Minute.ToString());
            AppendText(DateNode, "SECOND", m_LogDateTime.Second.ToString());

            if (m_ExceptionObject != null)
            {
                AppendText(ErrorNode, "EXCEPTIONTYPE", m_ExceptionObject.GetType().ToString());
                XmlElement ExceptionNode = XMLDoc.CreateElement("EXCEPTION");
                ErrorNode.AppendChild(ExceptionNode);
                AppendText(ExceptionNode, "MESSAGE", m_ExceptionObject.Message);
                AppendText(ExceptionNode, "SOURCE", m_ExceptionObject.Source);
                AppendText(ExceptionNode, "STACKTRACE", m_ExceptionObject.StackTrace);
            }

            // The XML being handled is kept as text, since it need not be well formed.
            AppendText(ErrorNode, "ERRORXML", m_ErrorXML);
            return XMLDoc.OuterXml;
        }

        private static void AppendText(XmlElement ParentNode, string Name, string Value)
        {
            XmlElement Node = ParentNode.OwnerDocument.CreateElement(Name);
            Node.InnerText = Value ?? string.Empty;
            ParentNode.AppendChild(Node);
        }

        /// <summary>
        /// The first method on the stack that is not declared by this class: the one that raised the error.
        /// </summary>
        private string GetCallingMethodName()
        {
            StackTrace stackTrace = new StackTrace(false);
            for (int FrameCounter = 0; FrameCounter < stackTrace.FrameCount; FrameCounter++)
            {
                MethodBase Method = stackTrace.GetFrame(FrameCounter).GetMethod();
                if (Method != null && Method.DeclaringType != typeof(ALError))
                {
                    return Method.ToString();
                }
            }
            return "Unknown";
        }
    }
}
