/*
 * Supplies shared helpers for campaign-management calls that use the session values held by
 * BaseFacade: it builds web-service request headers, formats and logs error XML, runs XSLT
 * transforms and assembles search request XML. Its largest part is GetDatabaseFilterDetails, which
 * turns a UI filter (data type, operator name, raw value and optional date formatting) into SQL
 * operator and value text. For date work it calls GetDateMacroExpression,
 * GetDateMacroSqlExpression, PrepareDateFilter, GetIntegerCast and IsFormattingApplied. Several
 * methods follow one convention: they return null on success and error XML from
 * PrepareExceptionErrorXML on failure, with the real output in an out or ref parameter. Static
 * helpers need no instance; the instance methods read SessionID, UserID, TenantName and
 * CurrentLanguage from the base class.
 */
using System;
using Welbeza.WebServices;
using System.Xml.Xsl;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Globalization;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.Common
{
    /// <summary>
    /// This class provides commom methods for Campaign Manager Facade.
    /// </summary>
    public class Helper : BaseFacade
    {
        /// <summary>
        /// Default Cognitive ID
        /// </summary>
        public static string CognitoAdminID = "1";

        #region  Constructors

        /// <summary>
        /// Intializes the constructor
        /// </summary>
        /// <param name="SessionID">Session ID</param>
        /// <param name="UserID">User ID</param>
        /// <param name="TenantName">Tenant Name</param>
        /// <param name="CurrentLanguage">Current user Language</param>
        public Helper(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns ALCognitiveService header instance 
        /// </summary>
        /// <returns>header instance</returns>
        public WebServices.ALICMService.ALICMServiceHeader GetRequestHeader()
        {
            // The header is filled from the session values this instance was built with. SessionID
            // and UserID are held as strings and must hold unsigned 64-bit digits, since
            // Convert.ToUInt64 throws FormatException on other text and OverflowException past
            // UInt64.MaxValue; a null string converts to 0.
            WebServices.ALICMService.ALICMServiceHeader oALHeader = null;
            oALHeader = new WebServices.ALICMService.ALICMServiceHeader();
            oALHeader.SessionID = Convert.ToUInt64(SessionID);
            oALHeader.UserID = Convert.ToUInt64(UserID);
            oALHeader.Language = CurrentLanguage;
            oALHeader.TenantName = TenantName;
            return oALHeader;
        }

        /// <summary>
        /// Returns ALCommon header instance 
        /// </summary>
        /// <returns>header instance</returns>
        public WebServices.ALCampaignManagerWS.ALServiceHeader GetALRequestHeader()
        {
            // Sets the same four fields as GetRequestHeader, but on the header type of the
            // campaign manager service proxy; the two header classes are distinct types, so each
            // service needs its own builder.
            WebServices.ALCampaignManagerWS.ALServiceHeader oALHeader = new WebServices.ALCampaignManagerWS.ALServiceHeader();
            oALHeader.SessionID = Convert.ToUInt64(SessionID);
            oALHeader.UserID = Convert.ToUInt64(UserID);
            oALHeader.Language = CurrentLanguage;
            oALHeader.TenantName = TenantName;
            return oALHeader;
        }

        /// <summary>
        /// This method is used to generate exception xml form the given exception object.
        /// </summary>
        /// <param name="MethodExcepObj">Method exception object</param>
        /// <param name="MethodName">Name of the method</param>
        /// <returns>exception xml</returns>
        public static String PrepareExceptionErrorXML(Exception MethodExcepObj, String MethodName)
        {
            System.Text.StringBuilder sb = null;
            try
            {
                // Element values are concatenated as they are, without XML escaping, and GetType()
                // renders the full type name, e.g. System.FormatException. Any exception raised
                // while building or during the log write under category "Exception" lands in the
                // catch below, so the caller then receives the fallback text instead.
                sb = new System.Text.StringBuilder();
                sb.Append("<ERROR>");
                sb.Append("<MACHINENAME>" + System.Environment.MachineName + "</MACHINENAME>");
                sb.Append("<EXCEPTIONTYPE>" + MethodExcepObj.GetType() + "</EXCEPTIONTYPE>");
                sb.Append("<MESSAGE>" + MethodExcepObj.Message + "</MESSAGE>");
                sb.Append("<METHOD>" + MethodName + "</METHOD>");
                sb.Append("</ERROR>");
                //Write to log file
                Logger.WriteLog(MethodName, sb.ToString(), "Exception");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // The fallback describes the exception raised while building or logging, not the
                // original one, and names this method in METHOD. It is returned without a log
                // write.
                sb = new System.Text.StringBuilder();
                sb.Append("<ERROR>");
                sb.Append("<MACHINENAME>" + System.Environment.MachineName + "</MACHINENAME>");
                sb.Append("<EXCEPTIONTYPE>" + ex.GetType() + "</EXCEPTIONTYPE>");
                sb.Append("<MESSAGE>" + ex.Message + "</MESSAGE>");
                sb.Append("<METHOD>PrepareExceptionErrorXML</METHOD>");
                sb.Append("</ERROR>");
                //no need to log in error file or to event viewer, as this is internal function.

                return sb.ToString();
            }
        }

        /// <summary>
        /// This method is used to generate error xml from the given xml string.
        /// </summary>
        /// <param name="ErrorXml">error xml</param>
        /// <param name="MethodName">Name of the method</param>
        /// <returns>error xml</returns>
        public static String PrepareErrorXML(String ErrorXml, String MethodName)
        {
            System.Text.StringBuilder sb = null;
            try
            {
                // ErrorXml goes inside MESSAGE as it is, so markup it holds is nested rather than
                // escaped. This overload writes no EXCEPTIONTYPE element and logs under category
                // "Error".
                sb = new System.Text.StringBuilder();
                sb.Append("<ERROR>");
                sb.Append("<MACHINENAME>" + System.Environment.MachineName + "</MACHINENAME>");
                sb.Append("<MESSAGE>" + ErrorXml + "</MESSAGE>");
                sb.Append("<METHOD>" + MethodName + "</METHOD>");
                sb.Append("</ERROR>");
                //Write to log file
                Logger.WriteLog(MethodName, sb.ToString(), "Error");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Same fallback shape as in PrepareExceptionErrorXML, reporting the exception
                // raised here under the method name PrepareErrorXML.
                sb = new System.Text.StringBuilder();
                sb.Append("<ERROR>");
                sb.Append("<MACHINENAME>" + System.Environment.MachineName + "</MACHINENAME>");
                sb.Append("<EXCEPTIONTYPE>" + ex.GetType() + "</EXCEPTIONTYPE>");
                sb.Append("<MESSAGE>" + ex.Message + "</MESSAGE>");
                sb.Append("<METHOD>PrepareErrorXML</METHOD>");
                sb.Append("</ERROR>");
                //no need to log in error file or to event viewer, as this is internal function.

                return sb.ToString();
            }
        }

        /// <summary>
        /// This method is used to generate composite error xml from the given xml string.
        /// </summary>
        /// <param name="Message">error message</param>
        /// <param name="ErrorXml">error xml</param>
        /// <param name="MethodName">Name of the method</param>
        /// <returns>composite error xml</returns>
        public static String PrepareErrorXML(String Message, String ErrorXml, String MethodName)
        {
            System.Text.StringBuilder sb = null;
            try
            {
                // Unlike the two-argument overload, the caller's text goes in MESSAGE and the
                // supplied XML is kept in its own ERRORXML element placed after METHOD.
                sb = new System.Text.StringBuilder();
                sb.Append("<ERROR>");
                sb.Append("<MACHINENAME>" + System.Environment.MachineName + "</MACHINENAME>");
                sb.Append("<MESSAGE>" + Message + "</MESSAGE>");
                sb.Append("<METHOD>" + MethodName + "</METHOD>");
                sb.Append("<ERRORXML>" + ErrorXml + "</ERRORXML>");
                sb.Append("</ERROR>");
                //Write to log file
                Logger.WriteLog(MethodName, sb.ToString(), "Error");

                return sb.ToString();
            }
            catch (Exception ex)
            {
                // Both PrepareErrorXML overloads put the same METHOD name in their fallback text,
                // so that text does not tell them apart.
                sb = new System.Text.StringBuilder();
                sb.Append("<ERROR>");
                sb.Append("<MACHINENAME>" + System.Environment.MachineName + "</MACHINENAME>");
                sb.Append("<EXCEPTIONTYPE>" + ex.GetType() + "</EXCEPTIONTYPE>");
                sb.Append("<MESSAGE>" + ex.Message + "</MESSAGE>");
                sb.Append("<METHOD>PrepareErrorXML</METHOD>");
                sb.Append("</ERROR>");
                //no need to log in error file or to event viewer, as this is internal function.

                return sb.ToString();
            }
        }

        /// <summary>
        /// This method returns element value for the provided element name.
        /// </summary>
        /// <param name="XmlString">xml string</param>
        /// <param name="ElementName">element name</param>
        /// <param name="Value">value</param>
        /// <returns>value of the element</returns>
        public static string GetElementValue(string XmlString, string ElementName, out string Value)
        {
            // Finds the value by plain text search rather than XML parsing: only the first exact
            // "<Name>" tag counts, so a tag carrying attributes or spaces is not found. The result
            // is written to Value, and the method returns null in every case. Value stays null
            // when the opening tag is absent.
            Value = null;
            int startTagIndex = XmlString.IndexOf("<" + ElementName + ">");

            if (startTagIndex >= 0)
            {
                int endTagIndex;
                int elementNameLength = ElementName.Length;

                //Get end tag of the element name                    
                endTagIndex = XmlString.IndexOf("</" + ElementName + ">");

                //Compute the actual element value                    
                startTagIndex = startTagIndex + elementNameLength + 2;
                // The start index was moved past "<", the name and ">" (name length + 2). Example:
                // in "<A><NAME>x</NAME></A>" with ElementName "NAME", the tag starts at 3 and the
                // value at 3 + 4 + 2 = 9. The closing tag is at 10, so the length is 1 and Value
                // is "x". The closing tag is searched from the beginning of the string, so it must
                // follow the opening tag.
                int valueLength = (endTagIndex - startTagIndex);
                Value = XmlString.Substring(startTagIndex, valueLength);
            }

            return null;
        }

        /// <summary>
        /// This method returns Operator string based on Operator value
        /// </summary>
        /// <param name="Operator">Operator </param>
        /// <returns>Operator string to be used in SQL</returns>
        public static string GetOperatorValue(string Operator)
        {

            // Maps a UI operator name to SQL text case-insensitively through ToUpper, so Operator
            // must not be null. Example: "greaterthanequalto" becomes ">=". Two spellings exist
            // for inequality: "NOT EQUALTO" yields "!=" while "NOTEQUALTO" yields "<>". Any
            // unlisted name falls to the default "=".
            switch (Operator.ToUpper())

            {
                case "CONTAINS":
                    {
                        return "LIKE";
                    }
                case "EQUALTO":
                    {
                        return "=";
                    }
                case "NOT EQUALTO":
                    {
                        return "!=";
                    }
                case "GREATERTHAN":
                    {
                        return ">";
                    }
                case "LESSTHAN":
                    {
                        return "<";
                    }
                case "GREATERTHANEQUALTO":
                    {
                        return ">=";
                    }
                case "LESSTHANEQUALTO":
                    {
                        return "<=";
                    }
                case "NOTEQUALTO":
                    {
                        return "<>";
                    }
                case "IS":
                    {
                        return "IS";
                    }
                // GetDatabaseFilterDetails pairs ISNOT with values that begin "NULL AND (", so the
                // SQL form "IS NOT" reads as a not-null test followed by a further condition.
                case "ISNOT":
                    {
                        return "IS NOT";
                    }
                case "IN":
                    {
                        return "IN";
                    }
                case "NOTIN":
                    {
                        return "NOT IN";
                    }
                // BETWEEN expects a value of the form "low AND high", which is the shape
                // GetDatabaseFilterDetails writes for INRANGE.
                case "INRANGE":
                    {
                        return "BETWEEN";
                    }
                case "NOTLIKE":
                    {
                        return "NOT LIKE";
                    }
                // DATEMACRO passes through unchanged; GetDatabaseFilterDetails replaces it with
                // INRANGE or ISNOT in its DBOperator output.
                case "DATEMACRO":
                    {
                        return "DATEMACRO";
                    }
                default:
                    {
                        return "=";
                    }
            }

        }

        /// <summary>
        /// This method returns Operator string based on Operator value
        /// </summary>
        /// <param name="Operator">Operator </param>
        /// <returns>Operator string to be used in SQL</returns>
        public static string GetOperatorString(string Operator)
        {

            // Reverses GetOperatorValue, turning SQL operator text back into the UI name, e.g.
            // ">=" into "GREATERTHANEQUALTO". Every listed pair round-trips, since "!=" and "<>"
            // map back to the two distinct inequality names. Unknown text, including an empty
            // string, gives "EQUALTO"; null throws on ToUpper.
            switch (Operator.ToUpper())

            {
                case "LIKE":
                    {
                        return "CONTAINS";
                    }
                case "=":
                    {
                        return "EQUALTO";
                    }
                case "!=":
                    {
                        return "NOT EQUALTO";
                    }
                case ">":
                    {
                        return "GREATERTHAN";
                    }
                case "<":
                    {
                        return "LESSTHAN";
                    }
                case ">=":
                    {
                        return "GREATERTHANEQUALTO";
                    }
                case "<=":
                    {
                        return "LESSTHANEQUALTO";
                    }
                case "<>":
                    {
                        return "NOTEQUALTO";
                    }
                case "IS":
                    {
                        return "IS";
                    }
                case "IS NOT":
                    {
                        return "ISNOT";
                    }
                case "IN":
                    {
                        return "IN";
                    }
                case "NOT IN":
                    {
                        return "NOTIN";
                    }
                case "BETWEEN":
                    {
                        return "INRANGE";
                    }
                case "NOT LIKE":
                    {
                        return "NOTLIKE";
                    }
                case "DATEMACRO":
                    {
                        return "DATEMACRO";
                    }
                default:
                    {
                        return "EQUALTO";
                    }
            }

        }
        /// <summary>
        /// This method is used to transform the output xml based on the transformation xslt's provided.
        /// </summary>
        /// <param name="SearchOutputXmlDoc">output xmldocument</param>
        /// <param name="XSLTPath">xslt file path</param>
        /// <param name="XsltParameterList">xsltparamter list</param>
        /// <param name="OutputXmlDoc">output xml</param>
        /// <returns>transformed output xml</returns>
        public static string XsltTransformation(ref XmlDocument SearchOutputXmlDoc, string XSLTPath, XsltArgumentList XsltParameterList, out XmlDocument OutputXmlDoc)
        {

            // Wraps the string overload. On success (null error) the text output is parsed into
            // OutputXmlDoc; on failure OutputXmlDoc stays null and the error XML is returned.
            string ErrorString = null;
            string OutputXml = null;
            OutputXmlDoc = null;
            ErrorString = XsltTransformation(ref SearchOutputXmlDoc, XSLTPath, XsltParameterList, out OutputXml);
            if (ErrorString == null)
            {
                OutputXmlDoc = new XmlDocument();
                // With XmlResolver null, LoadXml does not resolve external DTDs or entities named
                // in the transform output. LoadXml sits outside any try, so output that is not
                // well-formed XML, such as a text-method stylesheet result, throws to the caller
                // instead of becoming error XML.
                OutputXmlDoc.XmlResolver = null;
                OutputXmlDoc.LoadXml(OutputXml);
            }
            return ErrorString;
        }
        /// <summary>
        /// This method is used to transform the output xml based on the transformation xslt's provided.
        /// </summary>
        /// <param name="SearchOutputXmlDoc">output xmldocument</param>
        /// <param name="XSLTPath">xslt file path</param>
        /// <param name="XsltParameterList">xsltparamter list</param>
        /// <param name="OutputXml">output xml</param>
        /// <returns>transformed output xml</returns>
        public static string XsltTransformation(ref XmlDocument SearchOutputXmlDoc, string XSLTPath, XsltArgumentList XsltParameterList, out string OutputXml)
        {

            // SearchOutputXmlDoc is passed by ref but only read. The stylesheet at XSLTPath is
            // loaded and compiled again on each call.
            XslCompiledTransform xslTran = null;

            OutputXml = null;
            try
            {
                xslTran = new XslCompiledTransform();
                xslTran.Load(XSLTPath);
                //Load XML document in memory stream 
                MemoryStream memoryStream = new MemoryStream();
                // A StreamWriter over a Stream defaults to UTF-8 without a byte order mark, which
                // is why the bytes are decoded with UTF8 below.
                StreamWriter xmlSW = new StreamWriter(memoryStream);
                xslTran.Transform(SearchOutputXmlDoc, XsltParameterList, xmlSW);
                // ToArray copies the whole buffer regardless of the stream position, so the text
                // is read without rewinding.
                OutputXml = System.Text.Encoding.UTF8.GetString(memoryStream.ToArray());
                xmlSW.Close();
                memoryStream.Close();
            }
            catch (Exception ex)
            {
                // A failure while loading or transforming is returned as error XML for
                // "XsltTransformation", with OutputXml still null.
                return Helper.PrepareExceptionErrorXML(ex, "XsltTransformation");
            }
            // Null means success; callers test for null before reading OutputXml.
            return null;
        }

        /// <summary>
        /// This method returns value in boolean format
        /// </summary>
        /// <param name="Value">Value in string format</param>
        /// <returns>Returns a boolean </returns>
        public static bool GetBooleanValue(string Value)
        {
            // Only "YES" and "TRUE", in any letter case, count as true. "1", "Y" or an empty
            // string give false, and null throws on ToUpper.
            if (Value.ToUpper() == "YES")
            {
                return true;
            }
            else if (Value.ToUpper() == "TRUE")
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method Check whether Campaign module is supported or not.
        /// </summary>
        /// <returns>true/false</returns>
        public static bool IsCampaignManagerSupported()
        {
            string Value = null;
            try
            {
                // Support requires the value under this key to be exactly "1"; any other returned
                // value gives false. Exceptions from the read are passed to the caller.
                Value = ALCommon.ReadRegistryValue("SOFTWARE\\WELBEZA", "IsCampaignManagerSupported");
                if (Value == "1")
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// This method returns hierarchical data in the form of xml
        /// </summary>        
        /// <param name="InputXml">search input xml</param>
        /// <param name="OutPutXml">output xml</param>
        /// <returns>returns hierarchical data in form of output xml</returns>
        public string GetHierarchialData(string InputXml, out string OutPutXml)
        {
            string ALSearchWSURL = null;
            WebServices.ALSearchWS.Search SearchWS = null;
            OutPutXml = null;

            try
            {
                // Looks up the search service endpoint under the key "ALSearchWS" and points a new
                // proxy at it before the call.
                ALSearchWSURL = ALCommon.GetWebServiceURL("ALSearchWS");
                if (!string.IsNullOrEmpty(ALSearchWSURL))
                {
                    SearchWS = new WebServices.ALSearchWS.Search();
                    SearchWS.Url = ALSearchWSURL;
                }

                // The service's return value is passed straight back, and the output arrives
                // through the ref argument. Any exception on this path becomes error XML for
                // "GetHierarchialData".
                return SearchWS.GetHierarchialData(InputXml, ref OutPutXml);

            }
            catch (Exception ex)
            {
                //return a flag saying that the technical exception occured 
                return PrepareExceptionErrorXML(ex, "GetHierarchialData");
            }
        }

        /// <summary>
        /// This method converts the search xml to an input xml required by the Campaign module.
        /// </summary>
        /// <param name="SearchInputXml">search input xml</param>
        /// <param name="TargetEntityPrimaryKey">primary key</param>
        /// <param name="PrimaryKeyValue">primary key value</param>
        public void ConvertFormSearchToGetHierarchialDataXml(ref string SearchInputXml, string TargetEntityPrimaryKey, string PrimaryKeyValue)
        {
            XmlDocument XmlDoc = null;
            XmlNode TargetEntityNode = null;
            XmlNode SessionInfoNode = null;
            System.Text.StringBuilder sb = null;
            System.Text.StringBuilder FilterMainXml = null;

            // SearchInputXml must be a document whose root element is SEARCH with a TARGETENTITY
            // child; otherwise SelectSingleNode returns null and the InnerXml access throws. The
            // resolver is cleared so that loading does not fetch external DTDs or entities.
            XmlDoc = new XmlDocument();
            XmlDoc.XmlResolver = null;
            XmlDoc.LoadXml(SearchInputXml);

            sb = new System.Text.StringBuilder(100);
            // SESSIONINFO is built from this instance's session values. The values are inserted
            // unescaped, and InnerXml reparses the text, so none may contain a single quote, "<"
            // or "&".
            sb.AppendFormat("<SESSIONINFO TenantName='{0}' UserID='{1}' Language='{2}' SessionID='{3}'/>"
                                                    , TenantName, UserID, CurrentLanguage, SessionID);

            TargetEntityNode = XmlDoc.SelectSingleNode("SEARCH");
            // Reassigning InnerXml reparses the whole content with the new text appended, so
            // SESSIONINFO becomes the last child of SEARCH and follows TARGETENTITY.
            TargetEntityNode.InnerXml = TargetEntityNode.InnerXml + sb;

            //<FILTERLIST>								   
            FilterMainXml = new System.Text.StringBuilder(100);
            // Adds one case-insensitive equality filter on the key. Example: key "CAMPAIGNID" and
            // value "42" give EXPRESSION CAMPAIGNID, OPERATOR EQUALTO and EXPRESSIONVALUE 42. Any
            // FILTERLIST already under TARGETENTITY is kept, so the result can hold two.
            FilterMainXml.AppendFormat(@"<FILTERLIST>
                                            <FILTER>
                                                <FILTERID>1</FILTERID>
                                                <EXPRESSION>{0}</EXPRESSION>
                                                <OPERATOR>EQUALTO</OPERATOR>
                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
                                                <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                            </FILTER>
                                        </FILTERLIST>", TargetEntityPrimaryKey, PrimaryKeyValue);


            SessionInfoNode = XmlDoc.SelectSingleNode(@"SEARCH/TARGETENTITY");
            SessionInfoNode.InnerXml += FilterMainXml.ToString();

            // The caller's string is replaced through the ref parameter. Example:
            // "<SEARCH><TARGETENTITY/></SEARCH>" comes back as SEARCH holding TARGETENTITY, which
            // now contains the FILTERLIST, followed by SESSIONINFO.
            SearchInputXml = XmlDoc.OuterXml;
        }

        /// <summary>
        /// This method returns a search xml.
        /// </summary>
        /// <param name="ParentTreatmentFolderID">parent treatment folder</param>
        /// <returns>search xml</returns>
        public string GetSearchXMLForArtworkProducer(string ParentTreatmentFolderID)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(100);

            // Builds a fixed search for TREATMENT entities in folder ParentTreatmentFolderID,
            // sorted by TREATMENTNAME ascending, that also selects CAMPAIGNSTATUS through the
            // CAMPAIGN_TREATMENT relationship. Placeholders {0} to {4} are language, tenant, user,
            // session and folder, in that order. All five values are inserted unescaped.
            sb.AppendFormat(@"<SEARCH>
                                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
					                <TARGETOBJECT>TREATMENT</TARGETOBJECT>
					                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
					                <TARGETENTITY>
                                        <SORTLIST>
									        <SORTEXPRESSION>
										        <SORTORDER>ASC</SORTORDER>
										        <COLUMNNAME>TREATMENTNAME</COLUMNNAME>
									        </SORTEXPRESSION>
								        </SORTLIST>
						                <FILTERLIST>
							                <FILTER>                                                
								                <EXPRESSION>FOLDERID</EXPRESSION>
								                <OPERATOR>EQUALTO</OPERATOR>
								                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_TREATMENT</RELATIONSHIPNAME>
							                </FILTER>
						                </FILTERLIST>
                                        <RELATIONSHIP NAME='CAMPAIGN_TREATMENT'>
                                            <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>CAMPAIGNSTATUS</FIELDNAME>
                                                    <ALIAS>CAMPAIGNSTATUS</ALIAS>
                                                </EXPRESSION>                                                
                                            </SELECTLIST>
                                        </RELATIONSHIP>
					                </TARGETENTITY>
				                </SEARCH>",
                                CurrentLanguage, TenantName, UserID, SessionID, ParentTreatmentFolderID);

            return sb.ToString();
        }


        /// <summary>
        /// This method returns legal database operator and filter string based database datatype
        /// </summary>
        /// <param name="DataType">column datatype</param>
        /// <param name="UIOperator">UI Operator</param>
        /// <param name="UIFiltervalue">UI filter value</param>
        /// <param name="FilterName">filter name</param>
        /// <param name="FilterFormatting">filter formatting</param>
        /// <param name="DBOperator">out parameter Database operator required in SQL</param>
        /// <param name="DBFilterValue">out parameter Database Filter value required in SQL</param>
        public void GetDatabaseFilterDetails(string DataType, string UIOperator, string UIFiltervalue, string FilterName, string FilterFormatting, out string DBOperator, out string DBFilterValue)
        {
            // Both outputs start as the UI values, so a DataType outside the listed cases, or an
            // operator outside a case's inner switch, is returned unchanged. DataType and
            // UIOperator are compared case-sensitively; for example, "DateTime" is not matched.
            string StartMacroDateExpression = null;
            string EndMacroDateExpression = null;

            DBOperator = UIOperator;
            DBFilterValue = UIFiltervalue;

            switch (DataType)
            {
                case "DATETIME":
                {
                    // Quotes are doubled for SQL literals. DBFilterValue already holds the raw
                    // text, so the "NULL" check in the default branch below sees the unescaped
                    // input.
                    if (UIFiltervalue != null)
                    {
                        UIFiltervalue = UIFiltervalue.Replace("'", "''");
                    }

                    switch (UIOperator)
                    {
                        case "INRANGE":
                        {
                            // The range text is split on "AND" (case-sensitive) and needs at least
                            // two parts, since DtSeperator[1] is read; parts beyond two are
                            // ignored. The first date gets 00:00:00 and the second 23:59:59, so
                            // the whole last day is covered. Example: "01/01/2020 AND 01/31/2020"
                            // becomes quoted bounds from midnight on the first date to 23:59:59 on
                            // the second.
                            string[] DtSeperator = UIFiltervalue.Split(new string[1] { "AND" }, StringSplitOptions.RemoveEmptyEntries); 
                            DtSeperator[0] = DtSeperator[0] + " 00:00:00";
                            DtSeperator[1] = DtSeperator[1] + " 23:59:59";

                            // With formatting, the operator becomes ISNOT and the value reads
                            // "NULL AND ( ... )", combining a not-null test with the part-wise
                            // comparison built by PrepareDateFilter. The break leaves the case
                            // before the plain BETWEEN value is written.
                            if (IsFormattingApplied(FilterFormatting))
                            {
                                DBOperator = "ISNOT";
                                DBFilterValue = "NULL AND ( " + PrepareDateFilter(FilterFormatting, UIOperator, "CAST('" + DtSeperator[0].Trim() + "' As DATETIME)", "CAST('" + DtSeperator[1].Trim() + "' As DATETIME)") + " )";
                                break;
                            }

                            // Without formatting, the operator stays INRANGE (BETWEEN), and the
                            // value is the two quoted bounds.
                            DBFilterValue = "'" + DtSeperator[0].Trim() + "' AND '" + DtSeperator[1].Trim() + "'";

                            break;
                        }

                        case "EQUALTO":
                        case "NOT EQUALTO":
                        {
                                // With formatting, UIOperator is passed on unchanged. EQUALTO
                                // therefore produces DATEPART comparisons in PrepareDateFilter,
                                // while NOT EQUALTO falls to its default branch and yields a "!="
                                // comparison of the converted parts.
                                if (IsFormattingApplied(FilterFormatting))
                                {
                                    DBOperator = "ISNOT";
                                    DBFilterValue = "NULL AND ( " + PrepareDateFilter(FilterFormatting, UIOperator, "'" + UIFiltervalue + "'", null) + " )";
                                    break;
                                }
                            // An equality on a date becomes a whole-day range. Example:
                            // "2020-01-05" yields INRANGE with "'2020-01-05 00:00:00' AND
                            // '2020-01-05 23:59:59'", so a row at any time that day matches.
                            DBOperator = "INRANGE";
                                DBFilterValue = "'" + UIFiltervalue + " 00:00:00' AND '" + UIFiltervalue + " 23:59:59'";
                                // For NOT EQUALTO the same range is negated inside the ISNOT form.
                                // The token '$AL$FIELDNAME$AL$' stands where the column goes;
                                // nothing in this class replaces it.
                                if (UIOperator == "NOT EQUALTO")
                                {
                                    DBOperator = "ISNOT";
                                    DBFilterValue = "NULL AND ( '$AL$FIELDNAME$AL$' NOT BETWEEN " + DBFilterValue + " )";
                                }
                            break;
                        }

                        case "IN":
                        case "NOTIN":
                        {
                            // Items are separated by "$AL$", empty items are dropped and quotes
                            // are stripped. Each item is parsed with the current culture's
                            // DateTime rules, items that fail are skipped, and each date is
                            // written as 'MM/dd/yyyy'. Example: "2020-01-05$AL$2020-02-10" becomes
                            // "('01/05/2020','02/10/2020')". If nothing parses the value is "()".
                            // The operator stays IN or NOTIN.
                            string[] DtSeperator = UIFiltervalue.Split(new string[1] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);
                            DateTime DBfilterDate = default(System.DateTime);
                            DBFilterValue = "";
                            for (int i = 0; i < DtSeperator.Length; i++)
                            {
                                DtSeperator[i] = DtSeperator[i].Replace("'", "");
                                if (DateTime.TryParse(DtSeperator[i], out DBfilterDate))
                                {
                                    if (DBFilterValue == "" )
                                    DBFilterValue = "'" + DBfilterDate.Month.ToString("00") + "/" + DBfilterDate.Day.ToString("00") + "/" + DBfilterDate.Year.ToString("0000") + "'";
                                else
                                        DBFilterValue = DBFilterValue + "," + "'" + DBfilterDate.Month.ToString("00") + "/" + DBfilterDate.Day.ToString("00") + "/" + DBfilterDate.Year.ToString("0000") + "'";
                                }
                            }
                            DBFilterValue = "(" + DBFilterValue + ")";

                            break;
                        }

                        case "DATEMACRO":
                        {
                            // Macro text such as "LAST 3 MONTH" becomes SQL start and end
                            // expressions. Either way, the DATEMACRO operator is replaced: by
                            // ISNOT with formatting, or by INRANGE without.
                            GetDateMacroExpression(UIFiltervalue, FilterFormatting, out StartMacroDateExpression, out EndMacroDateExpression);
                            if (IsFormattingApplied(FilterFormatting))
                            {
                                DBOperator = "ISNOT";
                                // "INRANGE" is passed here rather than the UI operator, so the
                                // part-wise comparison can handle a span that wraps, such as a
                                // day-and-month range crossing the year end.
                                DBFilterValue = "NULL AND ( " + PrepareDateFilter(FilterFormatting, "INRANGE", StartMacroDateExpression, EndMacroDateExpression) + " )";
                                break;
                            }
                            else
                            {
                                DBOperator = "INRANGE";
                                DBFilterValue = StartMacroDateExpression + " AND " + EndMacroDateExpression;
                            }
                            break;
                        }

                        default:
                        {
                            // A value of exactly "NULL", as typed, stays bare so that operators
                            // like IS and ISNOT produce a null test. Any other value becomes a
                            // quoted literal; with formatting it becomes instead an ISNOT form
                            // whose comparison casts the value to DATETIME.
                            if (DBFilterValue != "NULL")
                            {
                                if (IsFormattingApplied(FilterFormatting))
                                {
                                    DBOperator = "ISNOT";
                                    DBFilterValue = "NULL AND (" + PrepareDateFilter(FilterFormatting, UIOperator, "CAST('" + UIFiltervalue + "' As DATETIME)", null) + " )";
                                    break;
                                }
                                else
                                {
                                    DBFilterValue = "'" + UIFiltervalue + "'";
                                }
                            }
                            break;
                        }
                    }
                    break;
                }

                case "STRING":
                case "CHARACTER":
                {
                    switch (UIOperator)
                    {
                        case "IN":
                        case "NOTIN":
                        {
                            // Items are split on "$AL$" and empty ones dropped. Each item has its
                            // quotes doubled and is wrapped in single quotes; the list is then
                            // joined with commas and put in parentheses. Example: "a$AL$O'Neil"
                            // gives "('a','O''Neil')". Input made only of separators gives "()".
                            string[] filter = UIFiltervalue.Split(new string[1] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);
                            string DBFilterValueforUtf8 = "";
                            DBFilterValue = "";
                            for (int i = 0; i < filter.Length; i++)
                            {
                                filter[i] = filter[i].Replace("'", "''");
                                if (DBFilterValueforUtf8 == "")
                                {
                                    DBFilterValueforUtf8 = DBFilterValueforUtf8 + "'" + filter[i] + "'";
                                }
                                else
                                {
                                    DBFilterValueforUtf8 = DBFilterValueforUtf8 + "," + "'" + filter[i] + "'";
                                }
                            }
                            DBFilterValue = "(" + DBFilterValueforUtf8 + ")";
                            break;
                        }

                        default:
                        {
                            // Apart from the literal "NULL", the value becomes one quoted SQL
                            // string with quotes doubled, so "O'Neil" becomes "'O''Neil'". No
                            // wildcards are added here for CONTAINS.
                            if (DBFilterValue != "NULL")
                            {
                                DBFilterValue = UIFiltervalue.Replace("'", "''");
                                DBFilterValue = "'" + DBFilterValue + "'";
                            }
                            break;
                        }
                    }
                    break;
                }

                case "BIG INTEGER":
                case "INTEGER":
                case "SMALL INTEGER":
                case "NUMERIC":
                {
                    switch (UIOperator)
                    {
                        case "IN":
                        case "NOTIN":
                        {
                                // Each item is parsed as a decimal with invariant culture and
                                // NumberStyles.Float, so "1e3" is accepted and written as "1000".
                                // Text such as "1,000" (no thousands separators allowed) or "x" is
                                // dropped. Example: "5$AL$2.50$AL$x" gives "(5,2.50)", since
                                // decimal keeps trailing zeros. With no valid items the value is
                                // "()".
                                string[] NumericValues = UIFiltervalue.Split(new string[1] { "$AL$" }, StringSplitOptions.RemoveEmptyEntries);
                                decimal NumericValue;
                                DBFilterValue = "";
                                for (int i = 0; i < NumericValues.Length; i++)
                                {
                                    if (decimal.TryParse(NumericValues[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out NumericValue))
                                    {
                                        if (DBFilterValue == "")
                                            DBFilterValue = NumericValue.ToString(CultureInfo.InvariantCulture);
                                        else
                                            DBFilterValue = DBFilterValue + "," + NumericValue.ToString(CultureInfo.InvariantCulture);
                                    }
                                }
                                DBFilterValue = "(" + DBFilterValue + ")";
                            break;
                        }

                        default:
                        {
                            // Null and "NULL" pass through unchanged. The value is split on "AND",
                            // keeping empty parts, so a range "10 AND 20" stays "10 AND 20". Each
                            // part that parses is rewritten in invariant form. Each part that does
                            // not is trimmed, has its quotes doubled and is quoted, so "abc"
                            // becomes "'abc'".
                            if (DBFilterValue != null && DBFilterValue != "NULL")
                            {
                                string[] NumericParts = UIFiltervalue.Split(new string[1] { "AND" }, StringSplitOptions.None);
                                decimal NumericValue;
                                for (int i = 0; i < NumericParts.Length; i++)
                                {
                                    if (decimal.TryParse(NumericParts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out NumericValue))
                                        NumericParts[i] = NumericValue.ToString(CultureInfo.InvariantCulture);
                                    else
                                        NumericParts[i] = "'" + NumericParts[i].Trim().Replace("'", "''") + "'";
                                }
                                DBFilterValue = string.Join(" AND ", NumericParts);
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }

        private void GetDateMacroExpression(string MacroExpression, string FilterFormatting, out string StartMacroDateExpression, out string EndMacroDateExpression)
        {
            // Splits the macro on single spaces and reads it by word count. Four words are name,
            // unit, period and suffix, as in "LAST 3 MONTH TILLDATE". Three words are either name,
            // period and suffix with unit 1, as in "NEXT WEEK FROMDATE", or name, unit and period,
            // as in "NEXT 2 WEEK". Two words are name and period, as in "THIS MONTH".
            string[] MacroExpressions = MacroExpression.Split(' ');
            string MacroName = null;
            string SubMacroName = null;
            string MacroUnit = null;
            string SubMacroUnit = null;
            StartMacroDateExpression = null;
            EndMacroDateExpression = null;

            if (MacroExpressions.Length == 4)
            {
                MacroName = MacroExpressions[0];
                MacroUnit = MacroExpressions[1];
                SubMacroName = MacroExpressions[2];
                SubMacroUnit = MacroExpressions[3];
            }
            else if (MacroExpressions.Length == 3)
            {
                MacroName = MacroExpressions[0];
                if (MacroExpression.Contains("TILLDATE") || MacroExpression.Contains("FROMDATE"))
                {
                    MacroUnit = "1";
                    SubMacroName = MacroExpressions[1];
                    SubMacroUnit = MacroExpressions[2];
                }
                else
                {
                    MacroUnit = MacroExpressions[1];
                    SubMacroName = MacroExpressions[2];
                }
            }
            else if (MacroExpressions.Length == 2)
            {
                MacroName = MacroExpressions[0];
                SubMacroName = MacroExpressions[1];
            }
             
            // The name is matched case-insensitively here. A name other than THIS, NEXT or LAST
            // leaves both outputs null, and a word count other than two, three or four leaves
            // MacroName null so ToUpper throws.
            switch (MacroName.ToUpper())
            {
                case "THIS":
                {
                        // THIS spans the current day, week, month, quarter or year up to its last
                        // second; GetDateMacroSqlExpression ignores the unit for THIS.
                        StartMacroDateExpression = GetDateMacroSqlExpression(MacroName, MacroUnit, SubMacroName, true);
                        EndMacroDateExpression = GetDateMacroSqlExpression(MacroName, MacroUnit, SubMacroName, false);
                   
                    break;
                }

                case "NEXT":
                {
                        // NEXT starts one period ahead and ends MacroUnit periods ahead. Example:
                        // in March, "NEXT 3 MONTH" starts at 1 April 00:00:00 and ends one second
                        // before 1 July, covering April to June. FROMDATE replaces the start with
                        // midnight today.
                        StartMacroDateExpression = GetDateMacroSqlExpression(MacroName, "1", SubMacroName, true);
                        EndMacroDateExpression = GetDateMacroSqlExpression(MacroName, MacroUnit, SubMacroName, false);
                        if (SubMacroUnit == "FROMDATE")
                        {
                            StartMacroDateExpression = GetDateMacroSqlExpression("THIS", "0", "DAY", true);
                        }
                    break;
                }
                case "LAST":
                {
                        // LAST starts MacroUnit periods back and ends at the last second of the
                        // previous period. Example: in March, "LAST 3 MONTH" starts on 1 December
                        // and ends one second before 1 March, covering December to February.
                        // TILLDATE replaces the end with 23:59:59 today.
                        StartMacroDateExpression = GetDateMacroSqlExpression(MacroName, MacroUnit, SubMacroName, true);
                        EndMacroDateExpression = GetDateMacroSqlExpression(MacroName, "1", SubMacroName, false);
                        if (SubMacroUnit == "TILLDATE")
                        {
                            EndMacroDateExpression = GetDateMacroSqlExpression("THIS", "0", "DAY", false);
                        }
                    break;
                }
            }
        }

        private string GetDateMacroSqlExpression(string MacroName, string MacroUnit, string SubMacroName, bool StartOREndDate)
        {
            // Builds a T-SQL expression for the first second (StartOREndDate true) or last second
            // of a period, relative to GETDATE() on the database server. StartEndCalc is 0 for a
            // start and 1 for an end: an end moves one period forward and then subtracts one
            // second.
            string StartEndCalc = null;
            string MacroCalc = null;
            string StartDayOfWeek = "SUNDAY";

            if (StartOREndDate)
            {
                StartEndCalc = "0";
            }
            else
            {
                StartEndCalc = "1";
            }

            // MacroCalc shifts by whole periods: THIS adds 0, NEXT adds MacroUnit and LAST
            // subtracts it. MacroUnit must parse as an int for NEXT and LAST, or int.Parse throws.
            // An unknown name leaves MacroCalc null, which concatenates as empty text.
            switch (MacroName.ToUpper())
            {
                case "THIS":
                {
                    MacroCalc = " + 0";
                    break;
                }

                case "NEXT":
                {
                    MacroCalc = " + " + int.Parse(MacroUnit, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    break;
                }

                case "LAST":
                {
                    MacroCalc = " - " + int.Parse(MacroUnit, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                    break;
                }
            }

            switch (SubMacroName)
            {
                case "DAY":
                {
                    // DATEDIFF(unit, 0, GETDATE()) counts whole periods since day 0 (1 January
                    // 1900), and adding that count back onto 0 gives the start of the current
                    // period. Example: the THIS end for DAY is "DATEADD(Second, - 1,DATEADD(Day,
                    // DATEDIFF(Day,0,GETDATE()) + 1  + 0,0))", midnight tomorrow minus one second.
                    // MONTH, QUARTER and YEAR use the same shape.
                    return "DATEADD(Second, - " + StartEndCalc + ",DATEADD(Day, DATEDIFF(Day,0,GETDATE()) + " + StartEndCalc + " " + MacroCalc + ",0))";
                }

                case "WEEK":
                {
                    // The week start day is read from the STARTDAYOFWEEK element of the tenant's
                    // default XML file. Its text must be a DayOfWeek name as Enum.Parse accepts
                    // it, case-sensitively (e.g. "Monday"), or the parse throws.
                    string Configpath = ALCommon.GetTenantXMLPath_Default(TenantName);
                    string xml = null;
                    int StartDayOfweekCalc = 0;
                    int RunningCalc = 0;
                    int WeekCalc = 0;
                    if (File.Exists(Configpath))
                    {
                        xml = System.IO.File.ReadAllText(Configpath);
                        StartDayOfWeek = ALCommon.GetInnerValue(ref xml, "<STARTDAYOFWEEK>", "</STARTDAYOFWEEK>");
                        DayOfWeek Startday = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), StartDayOfWeek);
                        StartDayOfweekCalc = Convert.ToInt32(Startday);
                        // Day 0 (1 January 1900) is a Monday, so DATEADD(Week, n, 0) lands on a
                        // Monday. RunningCalc is the shift from that Monday to the configured
                        // start day, from -1 for Sunday to +5 for Saturday.
                        switch (StartDayOfweekCalc)
                        {
                            case 0:
                            {
                                    // @CurrentDayofWeek will be one later than the Sun option we have
                                    RunningCalc = -1;
                                break;
                            }
                            case 1:
                            {
                                    // @CurrentDayofWeek will be one later than the Mon option we have
                                    RunningCalc = 0;
                                break;
                            }
                            case 2:
                            {
                                    // @CurrentDayofWeek will be one later than the Tue option we have
                                    RunningCalc = 1;
                                break;
                            }
                            case 3:
                            {
                                    // @CurrentDayofWeek will be one later than the Wed option we have
                                    RunningCalc = 2;
                                break;
                            }
                            case 4:
                            {
                                    // @CurrentDayofWeek will be one later than the Thu option we have
                                    RunningCalc = 3;
                                break;
                            }
                            case 5:
                            {
                                    // @CurrentDayofWeek will be one later than the Fri option we have
                                    RunningCalc = 4;
                                break;
                            }
                            case 6:
                            {
                                    // @CurrentDayofWeek will be one later than the Sat option we have
                                    RunningCalc = 5;
                                break;
                            }
                        }
                        // The end lies seven days after the shifted start, so WeekCalc is 7 +
                        // RunningCalc; a Wednesday start gives RunningCalc 2 and WeekCalc 9. When
                        // the file does not exist both stay 0.
                        WeekCalc = 7 + RunningCalc;
                    }
                    
                        // Week bounds use fixed offsets rather than StartEndCalc: the start adds
                        // RunningCalc days, and the end adds WeekCalc days and subtracts one
                        // second.
                        if(StartOREndDate)
                    {
                        return "DATEADD(Second, +0,DATEADD(day, + " + RunningCalc + ", DATEADD(Week, DATEDIFF(Week,0,GETDATE()) " + MacroCalc + ",0)))";
                    }
                    return "DATEADD(Second, -1,DATEADD(day, + " + WeekCalc + ", DATEADD(Week, DATEDIFF(Week,0,GETDATE()) " + MacroCalc + ",0)))";
                }

                case "MONTH":
                {
                    return "DATEADD(Second, - " + StartEndCalc + ",DATEADD(Month, DATEDIFF(Month,0,GETDATE()) + " + StartEndCalc + " " + MacroCalc + ",0))";
                }

                case "QUARTER":
                {
                    return "DATEADD(Second, - " + StartEndCalc + ",DATEADD(Quarter, DATEDIFF(Quarter,0,GETDATE()) + " + StartEndCalc + " " + MacroCalc + ",0))";
                }

                case "YEAR":
                {
                    return "DATEADD(Second, - " + StartEndCalc + ",DATEADD(Year, DATEDIFF(Year,0,GETDATE()) + " + StartEndCalc + " " + MacroCalc + ",0))";
                }
            }
            // A period word other than the upper-case DAY, WEEK, MONTH, QUARTER or YEAR returns an
            // empty string.
            return "";
        }

        private string PrepareDateFilter(string FilterFormatting,string Operator, string FilterValue1, string FilterValue2)
        {
            // Builds the SQL comparison used when a date column is compared only on some of its
            // parts, as chosen by FilterFormatting, such as "DD_MM" or "YY". FilterFormatting must
            // not be null, since Split runs on it first.
            string[] FormatSeperator=FilterFormatting.Split('_');
            string WhereFilter = "";

            switch (Operator)
            {
                case "INRANGE":
                {
                        // Handles spans over cyclic parts. When the converted end is below the
                        // converted start, a value matches if it is at or after the start or at or
                        // before the end; otherwise a plain BETWEEN applies. Example: "DD_MM" from
                        // 20 December to 10 January converts to 1220 and 110, and since 110 < 1220
                        // the first group matches 20 December to 10 January in any year. Both
                        // groups are always written, and each one's leading test selects it.
                        WhereFilter = "(( " + GetIntegerCast(FilterFormatting, FilterValue2) + "  < " + GetIntegerCast(FilterFormatting, FilterValue1) + " ) ";
                        WhereFilter = WhereFilter + "AND" + " ( " + GetIntegerCast(FilterFormatting, "'$AL$FIELDNAME$AL$'") + " >= " + GetIntegerCast(FilterFormatting, FilterValue1);
                        WhereFilter = WhereFilter + " OR" + " " + GetIntegerCast(FilterFormatting, "'$AL$FIELDNAME$AL$'") + " <= " + GetIntegerCast(FilterFormatting, FilterValue2) + " )";
                        WhereFilter = WhereFilter + ")";
                        WhereFilter = WhereFilter + "OR";
                        WhereFilter = WhereFilter + "(( " + GetIntegerCast(FilterFormatting, FilterValue2) + " >= " + GetIntegerCast(FilterFormatting, FilterValue1) + ") ";
                        WhereFilter = WhereFilter + "AND" + " ( " + GetIntegerCast(FilterFormatting, "'$AL$FIELDNAME$AL$'") + " BETWEEN " + " " + GetIntegerCast(FilterFormatting, FilterValue1) + " AND " + GetIntegerCast(FilterFormatting, FilterValue2) + " )";
                        WhereFilter = WhereFilter + ")";
                    break;
                }

                case "EQUALTO":
                {
                    // Equality becomes one DATEPART test per token, joined with AND. Example:
                    // "DD_MM" with "'2020-03-15'" gives "DATEPART(DD, '$AL$FIELDNAME$AL$') =
                    // DATEPART(DD, '2020-03-15') AND DATEPART(MM, '$AL$FIELDNAME$AL$') =
                    // DATEPART(MM, '2020-03-15')".
                    foreach (string Tkn in FormatSeperator)
                    {
                        if (WhereFilter != "")
                        {
                            WhereFilter = WhereFilter + " AND ";
                        }
                        switch (Tkn)
                        {
                            case "DD":
                            {
                                    WhereFilter = WhereFilter + "DATEPART(DD, '$AL$FIELDNAME$AL$') " + GetOperatorValue(Operator)
                                                + " DATEPART(DD, " + FilterValue1 + ")";
                                    break;
                            }

                            case "MM":
                            {
                                    WhereFilter = WhereFilter + "DATEPART(MM, '$AL$FIELDNAME$AL$') " + GetOperatorValue(Operator) 
                                                + " DATEPART(MM, " + FilterValue1 + ")";

                                    break;
                            }

                           case "YY":
                                WhereFilter = WhereFilter + "DATEPART(YY, '$AL$FIELDNAME$AL$') " + GetOperatorValue(Operator)
                                            + " DATEPART(YY, " + FilterValue1 + ")";
                                break;
                        }
                    }
                    break;
                }

                default:
                {
                        // Other operators compare the converted column with the converted value
                        // using the SQL text from GetOperatorValue. For example, "GREATERTHAN"
                        // with "YY" compares the years with ">". FilterValue1 is wrapped in one
                        // more CAST to DATETIME.
                        WhereFilter = WhereFilter + GetIntegerCast(FilterFormatting, "'$AL$FIELDNAME$AL$'") + " " 
                                    + GetOperatorValue(Operator) + " " + GetIntegerCast(FilterFormatting, "CAST( " + FilterValue1 + " As DATETIME)");
                    break;
                }
            }
            return WhereFilter;
        }

        private string GetIntegerCast(string Formatting, string FilterValue)
        {
            // Style 112 renders a date as yyyymmdd, and each case cuts digits from that text and
            // converts them to bigint. Example: for 15 March 2020 the text is "20200315", so YY
            // gives 2020, MM 3, DD 15, MM_YY 202003, DD_MM 315 and DD_YY 202015 (year digits
            // followed by day digits). Other formats, including "DD_MM_YY", return FilterValue
            // unchanged.
            switch (Formatting)
            {
                case "YY":
                    {
                        return "convert(bigint,substring(convert(varchar(8)," + FilterValue + ",112),1,4))";
                    }
                case "MM":
                    {
                        return "convert(bigint,substring(convert(varchar(8)," + FilterValue + ",112),5,2))";
                    }
                case "DD":
                    {
                        return "convert(bigint,substring(convert(varchar(8)," + FilterValue + ",112),7,2))";
                    }
                case "MM_YY":
                    {
                        return "convert(bigint,substring(convert(varchar(8)," + FilterValue + ",112),1,6))";
                    }
                case "DD_MM":
                    {
                        return "convert(bigint,substring(convert(varchar(8)," + FilterValue + ",112),5,4))";
                    }
                case "DD_YY":
                    {
                        return "convert(bigint,substring(convert(varchar(8)," + FilterValue + ",112),1,4) + substring(convert(varchar(8)," + FilterValue + ",112),7,2))";
                    }
                default:
                    {
                        return FilterValue;
                    }
            }
        }

        private bool IsFormattingApplied(string Formatting)
        {
            // Only "" and "DD_MM_YY" count as no formatting, so the full day-month-year format is
            // compared like a plain date. Null counts as formatting and reaches PrepareDateFilter.
            if ((Formatting != "") &&
               (Formatting != "DD_MM_YY"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion Public Methods
    }
}
