using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Reflection;
using System.Xml;

namespace Welbeza.Services.Engines
{
	/// <summary>
	/// Serializable error record. Serialize() builds its own uppercase XML shape, independent of
	/// the XmlSerializer element names declared here.
	/// </summary>
	[XmlRoot(ElementName = "Error", IsNullable = false)]
	public class ServiceError
	{
		#region Properties

		//	Description of the class property.
		//	@return OMErrorType : ErrorType that occurrs while working with OM.
		[XmlElement]
		public OMErrorType ErrorType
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

		//	Description of the class property.
		//	@return string : ErrorMessage.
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

		//	Description of the class property
		//	@return DateTimeObject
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

		//	Description of the class property.
		//	@return string : ObjectName
		[XmlElement]
		public string ObjectTypeName
		{
			get
			{
				return m_ObjectTypeName;
			}

			set
			{
				m_ObjectTypeName = value;
			}
		}

		//	Description of the class property.
		//	@return : System.Exception : ExceptionObject.
		[XmlElement]
		public Exception ExceptionObject
		{
			get
			{
				return m_ExceptionObject;
			}
			set
			{
				m_ExceptionObject = value;
			}
		}

		//	Description of the class property.
		//	@return string : ExceptionTypeName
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

		//	Description of the class property
		//	@return string : Method name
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

		//	Description of the class property.
		//	@return string : AssemblyName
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

		//	Description of the class property.
		//	@return string : Stack trace data
		[XmlElement]
		public string StackTraceData
		{
			get
			{
				return m_StackTraceData;
			}
			set
			{
				m_StackTraceData = value;
			}
		}

		//	Description of the class property.
		//	@return string : Error XML of OMResult Object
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
		#endregion // Properties

		#region public methods

		//	Description of the class constructor.
		//	@return
		public ServiceError()
		{
		}

		//	Description of the class constructor.
		//	@param OMErrorType : ErrorType
		//	@param string : ErrorMessage
		//	@param string : ObjectTypeName for OM object only
		//	@param Exception : Exception Object for Exception errors only
		//	@param string : MethodName optional
		//	@param string : ErrorXML
		//	@return
		public ServiceError(OMErrorType ErrorType, string ErrorMessage, string ObjectTypeName, Exception ExceptionObject, string MethodName, string ErrorXML)
		{
			try
			{
				m_ErrorType = ErrorType;
				m_ErrorMessage = ErrorMessage;
				m_ObjectTypeName = ObjectTypeName;
				m_LogDateTime = DateTime.Now;

				m_ErrorXML = ErrorXML;
				// A null or empty method name falls back to the first stack frame outside this
				// class, so callers may pass either to mean "work it out".
				if (MethodName == null || MethodName == "")
				{
					// Called from the constructor, so the frames skipped are this constructor's
					// own and the caller that built the error is reported.
					m_MethodName = this.GetExecutingMethodName();
                }
                else
                {
					m_MethodName = MethodName;
                }

				// Captured once at construction with file and line info. Serialize() takes its own
				// fresh trace and does not use this value.
				StackTrace stackTrace = new StackTrace(true);
				m_StackTraceData = stackTrace.ToString();

				// Exception details are recorded only for OM_ERROR_SYS. For other types
				// ExceptionType stays null, and Serialize() then leaves out the EXCEPTIONTYPE and
				// EXCEPTION elements.
				if (this.m_ErrorType == OMErrorType.OM_ERROR_SYS)
				{
					m_ExceptionObject = new Exception();
					m_ExceptionObject = ExceptionObject;
					// For OM_ERROR_SYS the exception argument must be non-null, since its type
					// name is read here.
					m_ExceptionType = ExceptionObject.GetType().Name;
				}
            }
            catch (Exception Ex)
			{
				//	if any exception occerrs throw it to the calling method
				throw Ex;
            }
		}

		//function to serialize object into and errorXML

		public string Serialize()
		{
			string ErrorXML = null;
			try
			{
				PrepareErrorXML( ref ErrorXML);
				return ErrorXML;
            }
            catch (System.Exception Ex)
			{
				//	if any exception occerrs throw it to the calling method
				throw Ex;
            }
		}


		//	<summary>
		//	Description of the method TransfromOMErrorXML. Procedure is public
		//	this method can be called by client to get new errorXML based on input errorXML
		//	@param string : OMErrorXML
		//	@return string
		//	</summary>
		public string TransformOMErrorXML(string OMErrorXML)
		{
			XmlDocument XMLDoc = null;
			XmlNode ErrorNode = null;
			XmlNode ErrorCodeNode = null;
			XmlNode ObjectTypeNode = null;
			XmlNode MachineNameNode = null;
			XmlNode AppDomainNode = null;
			string strNewOMXml = null;


			try
			{
				XMLDoc = new XmlDocument();
				// Malformed input throws XmlException from LoadXml, and the exception reaches the
				// caller.
				XMLDoc.LoadXml(OMErrorXML);

				//for OM result objects only
				//add the ErrorNode
				ErrorNode = XMLDoc.SelectSingleNode("ERROR");

				// SelectSingleNode relative to the document matches only a root element named
				// ERROR. Any other root makes this instance describe the bad input and return its
				// own serialized error instead. This overwrites the type, message, time, method
				// and trace set earlier.
				if (ErrorNode == null)
				{
					m_ErrorType = OMErrorType.OM_ERROR;
					m_ErrorMessage = "Object Manager error XML not proper.";
					m_LogDateTime = DateTime.Now;
					// Called from within this class, so the name reported is that of the client
					// method that called TransformOMErrorXML.
					m_MethodName = this.GetExecutingMethodName();
					System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(true);
					m_StackTraceData = stackTrace.ToString();

					strNewOMXml = Serialize();
					return strNewOMXml;
				}

				//remove ErrorCode Node
				ErrorCodeNode = ErrorNode.SelectSingleNode("ERRORCODE");
				// Each removal is optional. A missing child is skipped, so partial ERROR documents
				// pass through with whatever remains.
				if (ErrorCodeNode != null)
					ErrorNode.RemoveChild(ErrorCodeNode);

				//ObjectTypeName
				ObjectTypeNode = ErrorNode.SelectSingleNode("OBJECTTYPE");
				if (ObjectTypeNode != null)
					ErrorNode.RemoveChild(ObjectTypeNode);

				//MachineName
				MachineNameNode = ErrorNode.SelectSingleNode("MACHINENAME");
				if (MachineNameNode != null)
					ErrorNode.RemoveChild(MachineNameNode);

				//AppDomainName
				AppDomainNode = ErrorNode.SelectSingleNode("APPDOMAINNAME");
				if (AppDomainNode != null)
					ErrorNode.RemoveChild(AppDomainNode);

				// Only the ERROR element is returned, so any XML declaration or processing
				// instructions in the input are dropped.
				strNewOMXml = ErrorNode.OuterXml;
				return strNewOMXml;
            }
            catch (Exception Ex)
			{
				//	if any exception occerrs throw it to the calling method
				throw Ex;
            }
		}

		#endregion //public methods

		//	Private functions
		#region private methods

		//	Description of the class private method.
		//	@return string : Name of the Executing Method calling the class
		private string GetExecutingMethodName()
		{
			// Stays "Unknown" only if every frame on the stack is declared by the runtime type of
			// this instance.
			string strMethodName = "Unknown";
			StackTrace stackTrace = new StackTrace(false);
			// get name of Method that has created this object
			for (int stackFrameCounter = 0;stackFrameCounter < stackTrace.FrameCount;stackFrameCounter++)
			{
				StackFrame stackFrame = stackTrace.GetFrame(stackFrameCounter);
				MethodBase methodBase = stackFrame.GetMethod();
				// Compares against GetType(), the runtime type. Frames of this class are skipped
				// until the first foreign declaring type, which is taken as the caller.
				if (methodBase.DeclaringType != this.GetType())
				{
					// MethodBase.ToString gives a signature such as "Void Save(Int32)", with
					// return and parameter types but no declaring type.
					strMethodName = methodBase.ToString();
					break;
				}
			}
			return strMethodName;
		}

		//	Description of the class private method.
		//	@param
		//	@return : bool : true if success, else throws exception
		private bool PrepareErrorXML(ref string ErrorXML )
		{
			XmlDocument XMLDoc = null;
			XmlNode MessageNode = null;
			XmlNode StackTrace = null;
			XmlNode ErrorTypeNode = null;
			XmlNode ObjectTypeNameNode = null;
			XmlNode LogDateTimeNode = null;
			XmlNode DayNode = null;
			XmlNode MonthNode = null;
			XmlNode YearNode = null;
			XmlNode HourNode = null;
			XmlNode MinuteNode = null;
			XmlNode SecondNode = null;
			System.Diagnostics.StackTrace stackTrace = null;
			XmlNode ExceptionTypeNode = null;
			XmlNode AssemblyNode = null;
			XmlNode ErrorXMLNode = null;
			string strTempErrorXML = null;
			XmlNode ErrorNode = null;
			XmlNode MethodNameNode = null;
			try
			{
				XMLDoc = new XmlDocument();
				//add the ErrorNode Which will be Root Node
				ErrorNode = XMLDoc.CreateElement("ERROR");
				// ERROR is the document root. The returned string is its OuterXml, with no XML
				// declaration.
				XMLDoc.AppendChild(ErrorNode);

				//add the message
				MessageNode = XMLDoc.CreateElement("MESSAGE");
				MessageNode.InnerText = this.ErrorMessage;
				ErrorNode.AppendChild(MessageNode);

				//add the methodname
				MethodNameNode = XMLDoc.CreateElement("METHODNAME");
				strTempErrorXML = this.MethodName;
				MethodNameNode.InnerText = strTempErrorXML;
				ErrorNode.AppendChild(MethodNameNode);

				//add the stacktrace
				StackTrace = XMLDoc.CreateElement("STACKTRACE");
				// A new trace is taken at serialization time, so it shows the Serialize call path
				// rather than the construction path held in StackTraceData.
				stackTrace = new System.Diagnostics.StackTrace(true);
				StackTrace.InnerText = stackTrace.ToString();
				ErrorNode.AppendChild(StackTrace);

				//add the errortype
				ErrorTypeNode = XMLDoc.CreateElement("ERRORTYPE");
				ErrorTypeNode.InnerText = this.ErrorType.ToString();
				ErrorNode.AppendChild(ErrorTypeNode);

				//add the ObjectTypeNode
				ObjectTypeNameNode = XMLDoc.CreateElement("OBJECTTYPENAME");
				// A null value gives an empty element, so OBJECTTYPENAME is always present.
				ObjectTypeNameNode.InnerText = this.ObjectTypeName;
				ErrorNode.AppendChild(ObjectTypeNameNode);

				//add the LogDateTimeNode
				LogDateTimeNode = XMLDoc.CreateElement("LOGDATETIME");

				//add the Day Element to Log date time node
				DayNode = XMLDoc.CreateElement("DAY");
				//add the Month Element to Log date time node
				MonthNode = XMLDoc.CreateElement("MONTH");
				//add the Year Element to Log date time node
				YearNode = XMLDoc.CreateElement("YEAR");
				//add the Hour Element to Log date time node
				HourNode = XMLDoc.CreateElement("HOUR");
				//add the Minutes Element to Log date time node
				MinuteNode = XMLDoc.CreateElement("MINUTE");
				//add the Minutes Element to Log date time node
				SecondNode = XMLDoc.CreateElement("SECOND");

				// set the values of elements;
				DayNode.InnerText = this.LogDateTime.Day.ToString();
				// Values are unpadded and use the 24-hour clock in local time. For 5 March 2014
				// 09:07:03 the output is DAY 5, MONTH 3, YEAR 2014, HOUR 9, MINUTE 7, SECOND 3.
				MonthNode.InnerText = this.LogDateTime.Month.ToString();
				YearNode.InnerText = this.LogDateTime.Year.ToString();
				HourNode.InnerText = this.LogDateTime.Hour.ToString();
				MinuteNode.InnerText = this.LogDateTime.Minute.ToString();
				SecondNode.InnerText = this.LogDateTime.Second.ToString();

				// append the child nodes to parent node
				LogDateTimeNode.AppendChild(DayNode);
				// Child order is fixed: DAY, MONTH, YEAR, HOUR, MINUTE, SECOND. Readers that
				// depend on position rely on this order.
				LogDateTimeNode.AppendChild(MonthNode);
				LogDateTimeNode.AppendChild(YearNode);
				LogDateTimeNode.AppendChild(HourNode);
				LogDateTimeNode.AppendChild(MinuteNode);
				LogDateTimeNode.AppendChild(SecondNode);
				ErrorNode.AppendChild(LogDateTimeNode);

				// The EXCEPTION block is written only when an exception type name was recorded,
				// which the constructor does only for OM_ERROR_SYS.
				if ((ExceptionType != null) && (this.ExceptionType.ToString() != "ERROR"))
				{
					//add the exceptionType
					ExceptionTypeNode = XMLDoc.CreateElement("EXCEPTIONTYPE");
					ExceptionTypeNode.InnerText = this.ExceptionType;
					ErrorNode.AppendChild(ExceptionTypeNode);

					// Requires ExceptionObject to be non-null whenever ExceptionType is set.
					PrepareExceptionNode(this.ExceptionObject, ref XMLDoc, ref ErrorNode);
				}

				//add the Assembly Name
				AssemblyNode = XMLDoc.CreateElement("ASSEMBLYNAME");
				AssemblyNode.InnerText = this.AssemblyName;
				ErrorNode.AppendChild(AssemblyNode);

				//This element will contain the following data from
				//error XML Object
				//ErrorType
				//Date & Time of log
				//Error Message
				//Method
				ErrorXMLNode = XMLDoc.CreateElement("ERRORINFORMATION");
				// InnerText escapes markup, so the embedded error XML appears as escaped text
				// inside ERRORINFORMATION, not as child elements.
				ErrorXMLNode.InnerText = this.ErrorXML;
				ErrorNode.AppendChild(ErrorXMLNode);

				// get the entire XML
				ErrorXML = ErrorNode.OuterXml;
				return true;
            }
            catch (Exception Ex)
			{
				//	If an exception occurs rethrow the same
				throw Ex;
            }
		}

		//	Description of the class private method.
		//	@param Exception : Exception object
		//	@param XmlDocument : XMLDoc by reference
		//	@param XmlNode : ParentNode by reference
		//	@return
		private void PrepareExceptionNode(Exception ExcepObj, ref XmlDocument XMLDoc, ref XmlNode ParentNode)
		{
			XmlNode ErrorNode = null;
			XmlNode ExceptMessageNode = null;
			XmlNode ExceptSourceNode = null;
			XmlNode ExceptStringNode = null;

			ErrorNode = XMLDoc.CreateElement("EXCEPTION");
			ExceptMessageNode = XMLDoc.CreateElement("MESSAGE");
			ExceptSourceNode = XMLDoc.CreateElement("SOURCE");
			ExceptStringNode = XMLDoc.CreateElement("EXCEPTIONSTRING");

			ExceptMessageNode.InnerText = ExcepObj.Message;
			// Source may be null for an exception that was never thrown, which leaves an empty
			// SOURCE element.
			ExceptSourceNode.InnerText = ExcepObj.Source;
			// ToString already includes inner exceptions, so their text also appears in the nested
			// EXCEPTION elements below.
			ExceptStringNode.InnerText = ExcepObj.ToString();

			ErrorNode.AppendChild(ExceptMessageNode);
			ErrorNode.AppendChild(ExceptSourceNode);
			ErrorNode.AppendChild(ExceptStringNode);

			ParentNode.AppendChild(ErrorNode);

			//check for inner exception
			if (ExcepObj.InnerException != null)
			{
				// Each inner exception nests inside its outer EXCEPTION element rather than as a
				// sibling. A chain of three gives EXCEPTION/EXCEPTION/EXCEPTION. Recursion depth
				// equals the chain length.
				PrepareExceptionNode(ExcepObj.InnerException, ref XMLDoc, ref ErrorNode);
			}
		}
		#endregion //private methods

		#region private data members

		private OMErrorType m_ErrorType;
		private string m_ErrorMessage;
		private DateTime m_LogDateTime;
		private string m_ObjectTypeName;
		private Exception m_ExceptionObject;
		private string m_ExceptionType;
		private string m_MethodName;
		private string m_AssemblyName;
		private string m_StackTraceData;
		private string m_ErrorXML;

		#endregion // private data members
	}
}
