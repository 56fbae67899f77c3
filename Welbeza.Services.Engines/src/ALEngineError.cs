/*
 * Keeps error details in two forms: a flat record of fields, and an XML document that collects
 * errors. The parameterized constructor fills the fields by reading one ERROR element and looking
 * its code up in a message catalogue, and Serialize turns those fields back into
 * ERROR/MOREINFORMATION markup. The parameterless constructor instead starts an empty
 * ERRORCOLLECTION document, and each AppendError call adds one ERROR element to it, while
 * ErrorCollectionXML returns the whole document. The static helpers build standalone ERROR markup
 * from a catalogue lookup, a message or an exception, and keep no state.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Text;
using System.Globalization;
using System.Runtime.Serialization.Formatters;
using System.Xml;
using System.Xml.Serialization;

namespace Welbeza.Services.Engines
{
	#region ALEngineError Class...

	/// <summary>
	/// This class stores the error data which in turn used for the intialization of 
	/// one more error object or string
	/// </summary>
	#region ALEngineErrorData Class...
	[XmlRoot(ElementName = "Error", IsNullable = false)]
	public class ALEngineError
	{
		#region Data Members...

		/// <summary>
		/// Scalar fields behind the public properties; the parsing constructor or the setters fill
		/// them, and Serialize reads them back.
		/// </summary>
		string m_CommonErrCode;
		string m_CommonErrMsg;
		string m_ErrorType;
		string m_ErrorCode;
		string m_ObjectType;
		DateTime m_LogDateTime;
		string m_ErrorMessage;
		string m_ObjTypeName;
		string m_ExceptionType;
		string m_ErrorXML;
		string m_MethodName;
		string m_MachineName;
		string m_AppDomainName;
		string m_AssemblyName;
		string m_StackTrace;
		string m_ExptMessage;
		string m_ExptSource;
		string m_ExptString;
		/// <summary>
		/// The collection document and its ERRORCOLLECTION root exist only when the parameterless
		/// constructor was used; every AppendError overload writes into them.
		/// </summary>
		XmlDocument m_ErrorCollectionDoc;
		XmlNode m_ErrorCollectionNode;
		XmlNode m_DateTimeNode;
		/// <summary>
		/// Stays false until the first AppendError reaches the timestamp step; it gates both the
		/// one-time ERRORDATETIME element and the ErrorCollectionXML getter.
		/// </summary>
		bool m_ErrorNodePresent;

		#endregion

		#region Methods and properties...

		/// <summary>
		/// Under XmlSerializer, these properties become child elements of an "Error" root named
		/// after the properties, such as CommonErrorCode. That is a different shape from the
		/// upper-case markup that Serialize builds by hand.
		/// </summary>
		[XmlElement]
		public string CommonErrorCode
		{
			get
			{
				return m_CommonErrCode;
			}
			set
			{
				m_CommonErrCode = value;
			}
		}

		[XmlElement]
		public string CommonErrorMessage
		{
			get
			{
				return m_CommonErrMsg;
			}
			set
			{
				m_CommonErrMsg = value;
			}
		}

		[XmlElement]
		public string ErrorType
		{
			get
			{
				return m_ErrorType;
			}
			set
			{
				m_ErrorType = value;
			}
		}

		[XmlElement]
		public string ErrorCode
		{
			get
			{
				return m_ErrorCode;
			}
			set
			{
				m_ErrorCode = value;
			}
		}

		[XmlElement]
		public string ErrorMessage
		{
			get
			{
				return m_ErrorMessage;
			}
			set
			{
				m_ErrorMessage = value;
			}
		}

		/// <summary>
		/// If this property is neither parsed nor set, it keeps DateTime.MinValue, and Serialize
		/// then writes DAY 1, MONTH 1, YEAR 1 and zeros for the time parts.
		/// </summary>
		[XmlElement]
		public DateTime LogDateTime
		{
			get
			{
				return m_LogDateTime;
			}
			set
			{
				m_LogDateTime = value;
			}
		}

		[XmlElement]
		public string ObjectType
		{
			get
			{
				return m_ObjectType;
			}
			set
			{
				m_ObjectType = value;
			}
		}

		[XmlElement]
		public string ObjectTypeName
		{
			get
			{
				return m_ObjTypeName;
			}
			set
			{
				m_ObjTypeName = value;
			}
		}

		[XmlElement]
		public string ErrorExptMessage
		{
			get
			{
				return m_ExptMessage;
			}
			set
			{
				m_ExptMessage = value;
			}
		}

		[XmlElement]
		public string ErrorExptSource
		{
			get
			{
				return m_ExptSource;
			}
			set
			{
				m_ExptSource = value;
			}
		}

		[XmlElement]
		public string ErrorExptString
		{
			get
			{
				return m_ExptString;
			}
			set
			{
				m_ExptString = value;
			}
		}

		[XmlElement]
		public string ExceptionType
		{
			get
			{
				return m_ExceptionType;
			}
			set
			{
				m_ExceptionType = value;
			}
		}

		[XmlElement]
		public string ErrorXML
		{
			get
			{
				return m_ErrorXML;
			}
			set
			{
				m_ErrorXML = value;
			}
		}

		[XmlElement]
		public string MethodName
		{
			get
			{
				return m_MethodName;
			}
			set
			{
				m_MethodName = value;
			}
		}

		[XmlElement]
		public string MachineName
		{
			get
			{
				return m_MachineName;
			}
			set
			{
				m_MachineName = value;
			}
		}

		[XmlElement]
		public string AppDomainName
		{
			get
			{
				return m_AppDomainName;
			}
			set
			{
				m_AppDomainName = value;
			}
		}

		[XmlElement]
		public string AssemblyName
		{
			get
			{
				return m_AssemblyName;
			}
			set
			{
				m_AssemblyName = value;
			}
		}

		[XmlElement]
		public string StackTraceData
		{
			get
			{
				return m_StackTrace;
			}
			set
			{
				m_StackTrace = value;
			}
		}

		/// <summary>
		/// Read-only and not marked XmlElement, so XmlSerializer leaves it out. It returns null
		/// until an AppendError call has added the date stamp, so an instance that has had no error
		/// appended reports null rather than an empty collection.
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


		#region ALEngineError Constructor1...
		/// <summary>
		/// Fills the fields from the first ERRORCOLLECTION/ERROR element of InputErrorXML. Any
		/// required child that is missing makes SelectSingleNode return null, and the resulting
		/// exception propagates to the caller. Only the EXCEPTION child is optional.
		/// </summary>
		public ALEngineError(string InputErrorXML, string InputErrorMessages, string TypeName)
		{
				XmlDocument rowResultXML = null;
				XmlDocument messageQueryDoc = null;
				XmlNode rowNode = null;
				XmlNode node = null;
			string dateString=null;

				try
				{
					rowResultXML = new XmlDocument();
					rowResultXML.LoadXml(InputErrorXML);
			 
					// The path is relative to the document node, so the root element must be
					// ERRORCOLLECTION, and only its first ERROR child is read.
					rowNode = rowResultXML.SelectSingleNode("ERRORCOLLECTION/ERROR");
			 
					m_ErrorCode = rowNode.SelectSingleNode("ERRORCODE").InnerText;
			 
					messageQueryDoc = new XmlDocument();
					messageQueryDoc.LoadXml(InputErrorMessages);
					// Finds the catalogue entry at any depth under an element named after TypeName
					// in upper case. For example, TypeName "customer" and code "E100" give
					// ".//CUSTOMER/ERRORNODE[@ERRORCODE='E100']". If no entry matches, node is
					// null and the next line throws.
					node = messageQueryDoc.SelectSingleNode(".//" + TypeName.ToUpper() + "/ERRORNODE[@ERRORCODE='" + m_ErrorCode + "']");
					m_CommonErrCode = node.SelectSingleNode("COMMONERRORCODE").InnerText;
					m_CommonErrMsg = node.SelectSingleNode("COMMONERRORMESSAGE").InnerText;
			 
					m_ErrorType = rowNode.SelectSingleNode("ERRORTYPE").InnerText;
					m_ObjectType = rowNode.SelectSingleNode("OBJECTTYPE").InnerText;
					// The parts are joined day first, as in "5/3/2024 14:7:9", and are read
					// with that fixed day/month/year order whatever the current thread culture.
					dateString = rowNode.SelectSingleNode("LOGDATETIME/DAY").InnerText + "/" +
						rowNode.SelectSingleNode("LOGDATETIME/MONTH").InnerText + "/" +
						rowNode.SelectSingleNode("LOGDATETIME/YEAR").InnerText + " " +
						rowNode.SelectSingleNode("LOGDATETIME/HOUR").InnerText + ":" +
						rowNode.SelectSingleNode("LOGDATETIME/MINUTE").InnerText + ":" +
						rowNode.SelectSingleNode("LOGDATETIME/SECOND").InnerText;
			 
					m_LogDateTime = DateTime.ParseExact(dateString, "d/M/yyyy H:m:s", CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces);
					m_ErrorMessage = rowNode.SelectSingleNode("MESSAGE").InnerText;
					m_ObjTypeName = rowNode.SelectSingleNode("OBJECTTYPENAME").InnerText;
					m_ExceptionType = rowNode.SelectSingleNode("EXCEPTIONTYPE").InnerText;
					m_ErrorXML = rowNode.SelectSingleNode("ERRORINFORMATION").InnerText;
					m_MethodName = rowNode.SelectSingleNode("METHODNAME").InnerText;
					m_MachineName = rowNode.SelectSingleNode("MACHINENAME").InnerText;
					m_AppDomainName = rowNode.SelectSingleNode("APPDOMAINNAME").InnerText;
					m_AssemblyName = rowNode.SelectSingleNode("ASSEMBLYNAME").InnerText;
					m_StackTrace = rowNode.SelectSingleNode("STACKTRACE").InnerText;
			 
					// rowNode is reused here to point at the optional EXCEPTION child; when it is
					// absent, the three exception fields stay null, which makes Serialize omit its
					// EXCEPTION block.
					rowNode = rowNode.SelectSingleNode("EXCEPTION");
					if (rowNode != null)
					{
						m_ExptMessage = rowNode.SelectSingleNode("MESSAGE").InnerText;
						m_ExptSource = rowNode.SelectSingleNode("SOURCE").InnerText;
						m_ExptString = rowNode.SelectSingleNode("EXCEPTIONSTRING").InnerText;
					}
				}
				catch(Exception Ex)
				{
					throw(Ex);
				}
				finally
				{
					rowNode = null;
					node = null;
					rowResultXML = null;
					messageQueryDoc = null;
				}
		}
		#endregion

		#region ALEngineError Constructor2...

		/// <summary>
		/// Needed by XmlSerializer, and the only way to get a collection document; AppendError on
		/// an instance made by the other constructor finds no document, so its try block fails and
		/// it returns false.
		/// </summary>
		public ALEngineError()
		{
			try
			{
				m_ErrorCollectionDoc = new XmlDocument();
				m_ErrorCollectionNode = m_ErrorCollectionDoc.CreateElement("ERRORCOLLECTION");
				m_ErrorCollectionDoc.AppendChild(m_ErrorCollectionNode);
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}

		#endregion

		#region AppendError
		/// <summary>
		/// Same as the six-argument overload with no extra information node. Every failure,
		/// including one thrown by the delegated call, comes back as false rather than as an
		/// exception.
		/// </summary>
		public bool AppendError(string ErrorCode, string NamespaceHierarchy, string FunctionName, Exception ExceptionObj, string InnerXML)
		{
			try
			{
				if (AppendError(ErrorCode, NamespaceHierarchy, FunctionName, null, ExceptionObj, InnerXML))
				{
					return true;
				}
				return false;
			}
			catch(Exception ex)
			{
				return false;
			}

		}
		#endregion

		#region AppendError
		/// <summary>
		/// Adds one ERROR element to the collection. Its children come in a fixed order: ERRORCODE,
		/// FUNCTIONNAME, the optional imported extra node, ERRORTYPE, the optional INNERERROR, and
		/// the optional EXCEPTION. It returns false on any failure instead of throwing.
		/// </summary>
		public bool AppendError(string ErrorCode, string NamespaceHierarchy, string FunctionName, XmlNode ExtraInformation, Exception ExceptionObj, string InnerXML)
		{
			XmlDocument xd = null;
			XmlNode errorNode = null;
			XmlNode node = null;
			XmlNode exceptionNode = null;
			StringBuilder builder = null;
			try
			{
				builder = new StringBuilder();
				// Joins the two names with a dot; for example, "A.B" and "Run" give "A.B.Run". A
				// null name becomes an empty string, so a null FunctionName gives "A.B.".
				builder.AppendFormat("{0}.{1}", NamespaceHierarchy, FunctionName);


				// Only the first successful pass writes ERRORDATETIME, so every later error in the
				// same collection shares that first timestamp.
				if (!m_ErrorNodePresent)
				{
					m_DateTimeNode = m_ErrorCollectionDoc.CreateElement("ERRORDATETIME");

					node = m_ErrorCollectionDoc.CreateElement("DAY");
					node.InnerText = DateTime.Now.Day.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("MONTH");
					node.InnerText = DateTime.Now.Month.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("YEAR");
					node.InnerText = DateTime.Now.Year.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("HOUR");
					node.InnerText = DateTime.Now.Hour.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("MINUTE");
					node.InnerText = DateTime.Now.Minute.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("SECOND");
					node.InnerText = DateTime.Now.Second.ToString();
					m_DateTimeNode.AppendChild(node);

					m_ErrorCollectionNode.AppendChild(m_DateTimeNode);
					m_ErrorNodePresent = true;
				}

				// The ERROR element is built fully before it is attached at the end, so a failure
				// part-way adds no partial error. The timestamp above may already have been added,
				// however.
				errorNode = m_ErrorCollectionDoc.CreateElement("ERROR");

				// Error Code
				node = m_ErrorCollectionDoc.CreateElement("ERRORCODE");
				node.InnerText = ErrorCode;
				errorNode.AppendChild(node);

				// Function Name
				node = m_ErrorCollectionDoc.CreateElement("FUNCTIONNAME");
				node.InnerText = builder.ToString();
				errorNode.AppendChild(node);

				// ImportNode makes a deep copy owned by this document; a node that belongs to
				// another XmlDocument cannot be appended directly.
				if (ExtraInformation != null)
				{
					errorNode.AppendChild(m_ErrorCollectionDoc.ImportNode(ExtraInformation, true));
				}

				// The type is EXCEPTION when an exception is passed, or when InnerXML holds any
				// ERRORTYPE element whose text is exactly EXCEPTION. Otherwise it is ERROR. For
				// example, no exception plus an InnerXML of
				// "<X><ERRORTYPE>EXCEPTION</ERRORTYPE></X>" gives EXCEPTION, so the type of a
				// nested error carries outward.
				node = m_ErrorCollectionDoc.CreateElement("ERRORTYPE");
				if (ExceptionObj == null)
				{
					if (InnerXML != null)
					{
						xd = new XmlDocument();
						// InnerXML must be a well-formed document with one root. If it is not,
						// LoadXml throws, the method returns false, and no ERROR element is added.
						xd.LoadXml(InnerXML);
						if (xd.SelectSingleNode("//ERRORTYPE[text()='EXCEPTION']") != null)
						{
							node.InnerText = "EXCEPTION";
						}
						else
						{
							node.InnerText = "ERROR";
						}
					}
					else
					{
						node.InnerText = "ERROR";
					}
				}
				else
				{
					node.InnerText = "EXCEPTION";
				}

				errorNode.AppendChild(node);

				if (InnerXML != null)
				{
					// Assigning InnerXml parses the string as markup into the new element, so
					// nested errors stay queryable as elements rather than being stored as escaped
					// text.
					node = m_ErrorCollectionDoc.CreateElement("INNERERROR");
					node.InnerXml = InnerXML;
					errorNode.AppendChild(node);
				}

				// Only Message, Source and StackTrace are copied; the exception type and any inner
				// exceptions are not recorded here.
				if (ExceptionObj != null)
				{
					exceptionNode = m_ErrorCollectionDoc.CreateElement("EXCEPTION");

					node = m_ErrorCollectionDoc.CreateElement("MESSAGE");
					node.InnerText = ExceptionObj.Message;
					exceptionNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("SOURCE");
					node.InnerText = ExceptionObj.Source;
					exceptionNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("STACKTRACE");
					node.InnerText = ExceptionObj.StackTrace;
					exceptionNode.AppendChild(node);

					errorNode.AppendChild(exceptionNode);
				}

				m_ErrorCollectionNode.AppendChild(errorNode);
			}
			catch(Exception ex)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region AppendError
		/// <summary>
		/// Works like the six-argument overload but also writes an ADDITIONALINFO element between
		/// the extra node and ERRORTYPE, with one child element for each dictionary entry.
		/// </summary>
		public bool AppendError(string ErrorCode, string NamespaceHierarchy, string FunctionName, XmlNode ExtraInformation, StringDictionary strdict_AdditionalInfo, Exception ExceptionObj, string InnerXML)
		{
			XmlDocument xd = null;
			XmlNode errorNode = null;
			XmlNode node = null;
			XmlNode exceptionNode = null;
			XmlNode additionalInfoNode = null;
			XmlNode infoNode = null;
			StringBuilder builder = null;
			try
			{
				builder = new StringBuilder();
				builder.AppendFormat("{0}.{1}", NamespaceHierarchy, FunctionName);


				if (!m_ErrorNodePresent)
				{
					m_DateTimeNode = m_ErrorCollectionDoc.CreateElement("ERRORDATETIME");
					
					node = m_ErrorCollectionDoc.CreateElement("DAY");
					node.InnerText = DateTime.Now.Day.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("MONTH");
					node.InnerText = DateTime.Now.Month.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("YEAR");
					node.InnerText = DateTime.Now.Year.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("HOUR");
					node.InnerText = DateTime.Now.Hour.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("MINUTE");
					node.InnerText = DateTime.Now.Minute.ToString();
					m_DateTimeNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("SECOND");
					node.InnerText = DateTime.Now.Second.ToString();
					m_DateTimeNode.AppendChild(node);

					m_ErrorCollectionNode.AppendChild(m_DateTimeNode);
					m_ErrorNodePresent = true;
				}

				errorNode = m_ErrorCollectionDoc.CreateElement("ERROR");

				// Error Code
				node = m_ErrorCollectionDoc.CreateElement("ERRORCODE");
				node.InnerText = ErrorCode;
				errorNode.AppendChild(node);

				// Function Name
				node = m_ErrorCollectionDoc.CreateElement("FUNCTIONNAME");
				node.InnerText = builder.ToString();
				errorNode.AppendChild(node);

				if (ExtraInformation != null)
				{
					errorNode.AppendChild(m_ErrorCollectionDoc.ImportNode(ExtraInformation, true));
				}

				if (strdict_AdditionalInfo != null)
				{
					additionalInfoNode = m_ErrorCollectionDoc.CreateElement("ADDITIONALINFO");
					strdict_AdditionalInfo.GetEnumerator();
					foreach (DictionaryEntry infoEntry in strdict_AdditionalInfo)
					{
						// StringDictionary stores its keys in lower case, so ToUpper gives
						// upper-case element names; a key that is not a valid XML name makes
						// CreateElement throw, and the method returns false.
						infoNode = m_ErrorCollectionDoc.CreateElement(infoEntry.Key.ToString().ToUpper());
						if (infoEntry.Value != null)
						{
							// The processed value is assigned as markup, not text, so it must
							// parse as an XML fragment, or the whole append fails and returns
							// false. An entry with a null value gives an empty element.
							infoNode.InnerXml = ALCommon.TrimAndReplaceSpecialChars(infoEntry.Value.ToString());
						}
						additionalInfoNode.AppendChild(infoNode);
					}
					errorNode.AppendChild(additionalInfoNode);
				}

				// Uses the same EXCEPTION-or-ERROR rule as the six-argument overload.
				node = m_ErrorCollectionDoc.CreateElement("ERRORTYPE");
				if (ExceptionObj == null)
				{
					if (InnerXML != null)
					{
						xd = new XmlDocument();
						xd.LoadXml(InnerXML);
						if (xd.SelectSingleNode("//ERRORTYPE[text()='EXCEPTION']") != null)
						{
							node.InnerText = "EXCEPTION";
						}
						else
						{
							node.InnerText = "ERROR";
						}
					}
					else
					{
						node.InnerText = "ERROR";
					}
				}
				else
				{
					node.InnerText = "EXCEPTION";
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

					node = m_ErrorCollectionDoc.CreateElement("MESSAGE");
					node.InnerText = ExceptionObj.Message;
					exceptionNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("SOURCE");
					node.InnerText = ExceptionObj.Source;
					exceptionNode.AppendChild(node);

					node = m_ErrorCollectionDoc.CreateElement("STACKTRACE");
					node.InnerText = ExceptionObj.StackTrace;
					exceptionNode.AppendChild(node);

					errorNode.AppendChild(exceptionNode);
				}

				m_ErrorCollectionNode.AppendChild(errorNode);
			}
			catch (Exception ex)
			{
				return false;
			}
			return true;
		}
		#endregion

		#region Serialize
		/// <summary>
		/// Rebuilds markup from the current fields: COMMONERRORCODE and COMMONERRORMESSAGE under
		/// ERROR, and everything else under MOREINFORMATION. ErrorType, ErrorCode and ObjectType
		/// are dereferenced with ToString, so a null in any of them throws, and the exception is
		/// rethrown to the caller.
		/// </summary>
		public string Serialize()
		{
				XmlDocument messageDoc = null;
				XmlNode rowNode = null;
				XmlNode eventIDNode = null;
				XmlNode dayNode = null;
				XmlNode monthNode = null;
				XmlNode yearNode = null;
				XmlNode hourNode = null;
				XmlNode minuteNode = null;
				XmlNode secondNode = null;
				XmlNode dateTimeNode = null;
				XmlNode messageNode = null;
				XmlNode apiNameNode = null;
				XmlNode errorTypeNode = null;
				XmlNode errorCodeNode = null;
				XmlNode objectTypeNode = null;
				XmlNode objTypeNameNode = null;
				XmlNode machineNameNode = null;
				XmlNode exceptionTypeNode = null;
				XmlNode appDomainNameNode = null;
				XmlNode assemblyNameNode = null;
				XmlNode errorInformationNode = null;
				XmlNode stackTraceNode = null;
				XmlNode excepNode = null;
				XmlNode excepMessageNode = null;
				XmlNode excepExceptionNode = null;
				XmlNode excepStringNode = null;
			string error;

				try
				{
					
					messageDoc = new XmlDocument();
					rowNode = messageDoc.CreateElement("ERROR");
					messageDoc.AppendChild(rowNode);

					eventIDNode = messageDoc.CreateElement("COMMONERRORCODE");
					eventIDNode.InnerText = this.CommonErrorCode;
					rowNode.AppendChild(eventIDNode);

					messageNode = messageDoc.CreateElement("COMMONERRORMESSAGE");
					messageNode.InnerText = this.CommonErrorMessage;
					rowNode.AppendChild(messageNode);

					// Despite its variable name, dateTimeNode holds the MOREINFORMATION container
					// that receives all the detail elements below.
					dateTimeNode = messageDoc.CreateElement("MOREINFORMATION");
					rowNode.AppendChild(dateTimeNode);

					messageNode = messageDoc.CreateElement("MESSAGE");
					messageNode.InnerText = this.ErrorMessage;
					dateTimeNode.AppendChild(messageNode);

					apiNameNode = messageDoc.CreateElement("METHODNAME");
					apiNameNode.InnerText = this.MethodName;
					dateTimeNode.AppendChild(apiNameNode);

					stackTraceNode = messageDoc.CreateElement("STACKTRACE");
					stackTraceNode.InnerText = this.StackTraceData;
					dateTimeNode.AppendChild(stackTraceNode);

					errorTypeNode = messageDoc.CreateElement("ERRORTYPE");
					errorTypeNode.InnerText = this.ErrorType.ToString();
					dateTimeNode.AppendChild(errorTypeNode);

					errorCodeNode = messageDoc.CreateElement("ERRORCODE");
					errorCodeNode.InnerText = this.ErrorCode.ToString();
					dateTimeNode.AppendChild(errorCodeNode);

					objectTypeNode = messageDoc.CreateElement("OBJECTTYPE");
					objectTypeNode.InnerText = this.ObjectType.ToString();
					dateTimeNode.AppendChild(objectTypeNode);

					objTypeNameNode = messageDoc.CreateElement("OBJECTTYPENAME");
					objTypeNameNode.InnerText = this.ObjectTypeName;
					dateTimeNode.AppendChild(objTypeNameNode);

					// The date parts are written without zero padding; for example, 5 March 2024
					// 14:07:09 gives DAY 5, MONTH 3, YEAR 2024, HOUR 14, MINUTE 7, SECOND 9. The
					// parsing constructor's "d/M/yyyy H:m:s" pattern accepts these single digits.
					eventIDNode = messageDoc.CreateElement("LOGDATETIME");
					dayNode = messageDoc.CreateElement("DAY");
					monthNode = messageDoc.CreateElement("MONTH");
					yearNode = messageDoc.CreateElement("YEAR");
					hourNode = messageDoc.CreateElement("HOUR");
					minuteNode = messageDoc.CreateElement("MINUTE");
					secondNode = messageDoc.CreateElement("SECOND");

					dayNode.InnerText = this.LogDateTime.Day.ToString();
					monthNode.InnerText = this.LogDateTime.Month.ToString();
					yearNode.InnerText = this.LogDateTime.Year.ToString();
					hourNode.InnerText = this.LogDateTime.Hour.ToString();
					minuteNode.InnerText = this.LogDateTime.Minute.ToString();
					secondNode.InnerText = this.LogDateTime.Second.ToString();


					eventIDNode.AppendChild(dayNode);
					eventIDNode.AppendChild(monthNode);
					eventIDNode.AppendChild(yearNode);
					eventIDNode.AppendChild(hourNode);
					eventIDNode.AppendChild(minuteNode);
					eventIDNode.AppendChild(secondNode);

					dateTimeNode.AppendChild(eventIDNode);


					machineNameNode = messageDoc.CreateElement("MACHINENAME");
					machineNameNode.InnerText = this.MachineName;
					dateTimeNode.AppendChild(machineNameNode);

					exceptionTypeNode = messageDoc.CreateElement("EXCEPTIONTYPE");
					exceptionTypeNode.InnerText = this.ExceptionType;
					dateTimeNode.AppendChild(exceptionTypeNode);

					appDomainNameNode = messageDoc.CreateElement("APPDOMAINNAME");
					appDomainNameNode.InnerText = this.AppDomainName;
					dateTimeNode.AppendChild(appDomainNameNode);

					assemblyNameNode = messageDoc.CreateElement("ASSEMBLYNAME");
					assemblyNameNode.InnerText = this.AssemblyName;
					dateTimeNode.AppendChild(assemblyNameNode);

					errorInformationNode = messageDoc.CreateElement("ERRORINFORMATION");
					errorInformationNode.InnerText = this.ErrorXML;
					dateTimeNode.AppendChild(errorInformationNode);

					// The EXCEPTION block is written when at least one of the three exception
					// fields is set; any of the others that are null still get an element.
					if (!(this.ErrorExptMessage == null && this.ErrorExptSource == null && this.ErrorExptString == null))
					{
						excepNode = messageDoc.CreateElement("EXCEPTION");

						excepMessageNode = messageDoc.CreateElement("MESSAGE");
						excepMessageNode.InnerText = this.ErrorExptMessage;
						excepNode.AppendChild(excepMessageNode);

						excepStringNode = messageDoc.CreateElement("SOURCE");
						excepStringNode.InnerText = this.ErrorExptSource;
						excepNode.AppendChild(excepStringNode);

						excepExceptionNode = messageDoc.CreateElement("EXCEPTIONSTRING");
						excepExceptionNode.InnerText = this.ErrorExptString;
						excepNode.AppendChild(excepExceptionNode);

						dateTimeNode.AppendChild(excepNode);
					}

					// Taken from the root element rather than from the document, so the result is
					// just the ERROR markup.
					error = rowNode.OuterXml;
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					messageNode = null;
					apiNameNode = null;
					dateTimeNode = null;
					dateTimeNode = null;
					dateTimeNode = null;
					dayNode = null;
					eventIDNode = null;
					errorTypeNode = null;
					errorCodeNode = null;
					excepExceptionNode = null;
					excepMessageNode = null;
					excepNode = null;
					excepStringNode = null;
					exceptionTypeNode = null;
					errorInformationNode = null;
					monthNode = null;
					machineNameNode = null;
					appDomainNameNode = null;
					assemblyNameNode = null;
					stackTraceNode = null;
					hourNode = null;
					minuteNode = null;
					objectTypeNode = null;
					objTypeNameNode = null;
					rowNode = null;
					secondNode = null;
					yearNode = null;
					messageDoc = null;
				}
				return error;
		}
		#endregion

		#region GetErrorXML
		/// <summary>
		/// Static counterpart of the parsing constructor. It applies the same catalogue lookup, but
		/// it returns markup directly instead of filling fields. The first ERROR's children are
		/// copied into MOREINFORMATION unchanged, beside the looked-up common code and message.
		/// Missing elements or entries throw, and the exception is rethrown.
		/// </summary>
		public static string GetErrorXML(string InputErrorXML, string InputErrorMessages, string TypeName)
		{
				XmlDocument rowResultXML = null;
				XmlDocument messageOutXML = null;
				XmlDocument messageQueryDoc = null;
				XmlNode moreInfo = null;
				XmlNode rowNode = null;
				XmlNode messNode = null;
				XmlNode commonErrCodeNode = null;
				XmlNode commonErrMsgNode = null;
				XmlNode node = null;
			string editMessage =null;
			string errorCode =null;
			string commonErrCode=null;
			string commonErrMsg=null;


				try
				{
					rowResultXML = new XmlDocument();
					rowResultXML.LoadXml(InputErrorXML);
			 
					// As in the constructor, the first ERROR child of an ERRORCOLLECTION root is
					// used, and its ERRORCODE selects the catalogue entry.
					rowNode = rowResultXML.SelectSingleNode("ERRORCOLLECTION/ERROR");
			 
					errorCode = rowNode.SelectSingleNode("ERRORCODE").InnerText;
			 
					messageQueryDoc = new XmlDocument();
					messageQueryDoc.LoadXml(InputErrorMessages);
					messNode = messageQueryDoc.SelectSingleNode(".//" + TypeName.ToUpper() + "/ERRORNODE[@ERRORCODE='" + errorCode + "']");

					commonErrCode = messNode.SelectSingleNode("COMMONERRORCODE").InnerText;
					commonErrMsg = messNode.SelectSingleNode("COMMONERRORMESSAGE").InnerText;

					messageOutXML = new XmlDocument();

					moreInfo = messageOutXML.CreateElement("ERROR");
					messageOutXML.AppendChild(moreInfo);

					commonErrCodeNode = messageOutXML.CreateElement("COMMONERRORCODE");
					commonErrCodeNode.InnerText = commonErrCode;
					moreInfo.AppendChild(commonErrCodeNode);

					commonErrMsgNode = messageOutXML.CreateElement("COMMONERRORMESSAGE");
					commonErrMsgNode.InnerText = commonErrMsg;
					moreInfo.AppendChild(commonErrMsgNode);

					// The source ERROR is selected again because rowNode is reused below for the
					// new MOREINFORMATION element.
					node = rowResultXML.SelectSingleNode("ERRORCOLLECTION/ERROR");

					rowNode = messageOutXML.CreateElement("MOREINFORMATION");
					// Copies by re-parsing the source's inner markup into the output document, so
					// the source nodes need no import.
					rowNode.InnerXml = node.InnerXml;
					moreInfo.AppendChild(rowNode);

					editMessage = messageOutXML.OuterXml;
				}
				catch (Exception ex)
				{
					throw ex;
				}
				finally
				{
					moreInfo = null;
					rowNode = null;
					messNode = null;
					commonErrCodeNode = null;
					commonErrMsgNode = null;
					node = null;
					rowResultXML = null;
					messageOutXML = null;
					messageQueryDoc = null;
				}
				return editMessage;
		}
		#endregion

		#region PrepareErrorXML
		/// <summary>
		/// Builds a minimal ERROR with the message, a fixed ERRORTYPE of ERROR, and an ERRORTIME
		/// stamp taken from the local clock. It does not throw: any failure returns a bare ERROR
		/// that holds only the failure message.
		/// </summary>
		public static string PrepareErrorXML(string Message)
		{
				XmlDocument xmlDoc = null;
				XmlNode rowNode = null;
				XmlNode fieldNode = null;
				XmlNode datetimenode = null;
				XmlNode minuteNode = null;
				XmlNode secondNode = null;
				XmlNode daynode = null;
				XmlNode monthnode = null;
				XmlNode yearnode = null;
				XmlNode hournode = null;
			StringBuilder strb = null;
			string xmlOutput;

				try
				{
					xmlDoc = new XmlDocument();
					rowNode = xmlDoc.CreateElement("ERROR");
					xmlDoc.AppendChild(rowNode);

					fieldNode = xmlDoc.CreateElement("MESSAGE");
					fieldNode.InnerText = Message;
					rowNode.AppendChild(fieldNode);

					fieldNode = xmlDoc.CreateElement("ERRORTYPE");
					fieldNode.InnerText = "ERROR";
					rowNode.AppendChild(fieldNode);
					// This stamp is named ERRORTIME, while AppendError uses ERRORDATETIME and the
					// parser reads LOGDATETIME, so each consumer has to look for the name that
					// matches its producer.
					datetimenode = xmlDoc.CreateElement("ERRORTIME");
					rowNode.AppendChild(datetimenode);
					daynode = xmlDoc.CreateElement("DAY");
					daynode.InnerText = DateTime.Now.Day.ToString();
					datetimenode.AppendChild(daynode);
					monthnode = xmlDoc.CreateElement("MONTH");
					monthnode.InnerText = DateTime.Now.Month.ToString();
					datetimenode.AppendChild(monthnode);
					yearnode = xmlDoc.CreateElement("YEAR");
					yearnode.InnerText = DateTime.Now.Year.ToString();
					datetimenode.AppendChild(yearnode);
					hournode = xmlDoc.CreateElement("HOUR");
					hournode.InnerText = DateTime.Now.Hour.ToString();
					datetimenode.AppendChild(hournode);
					minuteNode = xmlDoc.CreateElement("MINUTE");
					minuteNode.InnerText = DateTime.Now.Minute.ToString();
					datetimenode.AppendChild(minuteNode);
					secondNode = xmlDoc.CreateElement("SECOND");
					secondNode.InnerText = DateTime.Now.Second.ToString();
					datetimenode.AppendChild(secondNode);

					xmlOutput = xmlDoc.OuterXml;
				}
				catch (Exception ex)
				{
					// Built as a plain string, so this result comes from concatenation, not from
					// the DOM.
					strb = new StringBuilder();
					strb.AppendFormat("<ERROR>");
					strb.AppendFormat("<MESSAGE>{0}</MESSAGE>", ex.Message);
					strb.AppendFormat("</ERROR>");
					xmlOutput = strb.ToString();
				}
				finally
				{
					datetimenode = null;
					daynode = null;
					fieldNode = null;
					hournode = null;
					minuteNode = null;
					monthnode = null;
					rowNode = null;
					secondNode = null;
					yearnode = null;
					xmlDoc = null;

				}
				return xmlOutput;
		}
		#endregion

		#region PrepareExceptionXML
		/// <summary>
		/// Starts from PrepareErrorXML's output for the exception message and adds a STACKTRACE
		/// element by string insertion. Any failure, including a null argument, returns a bare
		/// ERROR that holds the failure message.
		/// </summary>
		public static string PrepareExceptionXML(Exception MethodExcepObj)
		{
			string stackTrace = null;
			string xmlOutput = null;
			string stackTraceStart = null;

			try
			{
				// PrepareErrorXML's output has a single closing "</ERROR>", at the root's end, so
				// the insertion below puts STACKTRACE after ERRORTIME as the last child.
				xmlOutput = PrepareErrorXML(MethodExcepObj.Message);
				if (!string.IsNullOrEmpty(xmlOutput))
				{
					stackTrace = MethodExcepObj.StackTrace;
					// The stack trace is joined as a raw string rather than set through the DOM,
					// so no escaping is applied here other than what EncodeSpecialCharacters does
					// to it in place.
					ALSpecialCharHandling.EncodeSpecialCharacters(ref stackTrace);
					stackTraceStart = "<STACKTRACE>" + stackTrace + "</STACKTRACE>";
					xmlOutput = ALCommon.InsertBefore(ref xmlOutput, "</ERROR>", ref stackTraceStart);
				}
				return xmlOutput;
			}
			catch (Exception ex)
			{
				// Mirrors the PrepareErrorXML fallback: the caller always gets an ERROR-rooted
				// string, even when building the normal one failed.
				xmlOutput = "<ERROR>" + "<MESSAGE>" + ex.Message + "</MESSAGE>" + "</ERROR>";
				return xmlOutput;
			}
		}
		#endregion


		#endregion
	}
	#endregion

	#endregion
}
