using System;
using System.Text;
using System.Xml;

namespace Welbeza
{
    /// <summary>
    /// Error returned by the object manager and the data access layer instead of throwing. A null
    /// OMError means success. Serialize gives the ERROR XML that the engines pass on to clients
    /// (ERRORTYPE, MESSAGE and EXCEPTION/MESSAGE are what DataManager.CanRetry reads back).
    /// </summary>
    [Serializable]
    public class OMError
    {
        private OMErrorCodes m_ErrorCode;
        private string m_ErrorMessage;
        private OMErrorObjectType m_ObjectType;
        private string m_ObjectTypeName;
        private OMErrorType m_ErrorType;
        private Exception m_ExceptionObject;
        private string m_ErrorXML;

        public OMError(OMErrorCodes ErrorCode, string ErrorMessage, OMErrorObjectType ObjectType, string ObjectTypeName)
            : this(ErrorCode, ErrorMessage, ObjectType, ObjectTypeName, OMErrorType.ERROR, null, null)
        {
        }

        public OMError(OMErrorCodes ErrorCode, string ErrorMessage, OMErrorObjectType ObjectType, string ObjectTypeName, OMErrorType ErrorType)
            : this(ErrorCode, ErrorMessage, ObjectType, ObjectTypeName, ErrorType, null, null)
        {
        }

        public OMError(OMErrorCodes ErrorCode, string ErrorMessage, OMErrorObjectType ObjectType, string ObjectTypeName, OMErrorType ErrorType, Exception ExceptionObject)
            : this(ErrorCode, ErrorMessage, ObjectType, ObjectTypeName, ErrorType, ExceptionObject, null)
        {
        }

        public OMError(OMErrorCodes ErrorCode, string ErrorMessage, OMErrorObjectType ObjectType, string ObjectTypeName, OMErrorType ErrorType, Exception ExceptionObject, string ErrorXML)
        {
            m_ErrorCode = ErrorCode;
            m_ErrorMessage = ErrorMessage;
            m_ObjectType = ObjectType;
            m_ObjectTypeName = ObjectTypeName;
            m_ErrorType = ErrorType;
            m_ExceptionObject = ExceptionObject;
            m_ErrorXML = ErrorXML;
        }

        /// <summary>
        /// The area name stands in for the object type name.
        /// </summary>
        public OMError(OMErrorCodes ErrorCode, string ErrorMessage, OMErrorObjectType ObjectType, AreaNames Area, OMErrorType ErrorType)
            : this(ErrorCode, ErrorMessage, ObjectType, Area.ToString(), ErrorType, null, null)
        {
        }

        public OMError(OMErrorCodes ErrorCode, string ErrorMessage, OMErrorObjectType ObjectType, AreaNames Area, OMErrorType ErrorType, Exception ExceptionObject)
            : this(ErrorCode, ErrorMessage, ObjectType, Area.ToString(), ErrorType, ExceptionObject, null)
        {
        }

        public OMError(OMErrorCodes ErrorCode, string ErrorMessage, OMErrorObjectType ObjectType, AreaNames Area, OMErrorType ErrorType, Exception ExceptionObject, string ErrorXML)
            : this(ErrorCode, ErrorMessage, ObjectType, Area.ToString(), ErrorType, ExceptionObject, ErrorXML)
        {
        }

        public OMErrorCodes ErrorCode
        {
            get { return m_ErrorCode; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
        }

        public OMErrorObjectType ObjectType
        {
            get { return m_ObjectType; }
        }

        public string ObjectTypeName
        {
            get { return m_ObjectTypeName; }
        }

        public OMErrorType ErrorType
        {
            get { return m_ErrorType; }
        }

        public Exception ExceptionObject
        {
            get { return m_ExceptionObject; }
        }

        /// <summary>
        /// Extra detail given by the caller: the input XML or text that failed.
        /// </summary>
        public string ErrorXML
        {
            get { return m_ErrorXML; }
        }

        /// <summary>
        /// Writes the error as an ERROR element. An exception becomes ERRORTYPE EXCEPTION with its
        /// message and stack under EXCEPTION; the caller's ErrorXML goes, as text, into ERRORXML.
        /// </summary>
        public string Serialize()
        {
            XmlDocument objDoc = new XmlDocument();
            XmlElement objError = objDoc.CreateElement("ERROR");
            objDoc.AppendChild(objError);

            AppendElement(objError, "ERRORCODE", m_ErrorCode.ToString());
            AppendElement(objError, "ERRORTYPE", m_ExceptionObject != null ? "EXCEPTION" : m_ErrorType.ToString());
            AppendElement(objError, "MESSAGE", m_ErrorMessage);
            AppendElement(objError, "OBJECTTYPE", m_ObjectType.ToString());
            AppendElement(objError, "OBJECTTYPENAME", m_ObjectTypeName);
            AppendElement(objError, "MACHINENAME", Environment.MachineName);
            AppendElement(objError, "APPDOMAINNAME", AppDomain.CurrentDomain.FriendlyName);
            if (m_ExceptionObject != null)
            {
                XmlElement objException = AppendElement(objError, "EXCEPTION", null);
                AppendElement(objException, "MESSAGE", m_ExceptionObject.Message);
                AppendElement(objException, "STACKTRACE", m_ExceptionObject.StackTrace);
            }
            if (!String.IsNullOrEmpty(m_ErrorXML))
            {
                AppendElement(objError, "ERRORXML", m_ErrorXML);
            }
            return objDoc.OuterXml;
        }

        /// <summary>
        /// As Serialize(); when ErrorXMLAsElements is true and ErrorXML is well-formed XML, its
        /// elements are placed directly under ERROR instead of as text in ERRORXML, so that a
        /// reader finds, for example, ERROR/TRANSACTIONID.
        /// </summary>
        public string Serialize(bool ErrorXMLAsElements)
        {
            string sErrorXML = Serialize();
            if (!ErrorXMLAsElements || String.IsNullOrEmpty(m_ErrorXML))
            {
                return sErrorXML;
            }
            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(sErrorXML);
            try
            {
                XmlDocumentFragment objFragment = objDoc.CreateDocumentFragment();
                objFragment.InnerXml = m_ErrorXML;
                objDoc.DocumentElement.RemoveChild(objDoc.DocumentElement.SelectSingleNode("ERRORXML"));
                objDoc.DocumentElement.AppendChild(objFragment);
            }
            catch (XmlException)
            {
                return sErrorXML;
            }
            return objDoc.OuterXml;
        }

        public override string ToString()
        {
            StringBuilder sbText = new StringBuilder();
            sbText.AppendFormat("{0} ({1}, {2} {3}): {4}", m_ErrorCode, m_ErrorType, m_ObjectType, m_ObjectTypeName, m_ErrorMessage);
            if (m_ExceptionObject != null)
            {
                sbText.AppendFormat(" - {0}", m_ExceptionObject.Message);
            }
            return sbText.ToString();
        }

        private static XmlElement AppendElement(XmlElement Parent, string Name, string Text)
        {
            XmlElement objElement = Parent.OwnerDocument.CreateElement(Name);
            if (Text != null)
            {
                objElement.InnerText = Text;
            }
            Parent.AppendChild(objElement);
            return objElement;
        }
    }
}
