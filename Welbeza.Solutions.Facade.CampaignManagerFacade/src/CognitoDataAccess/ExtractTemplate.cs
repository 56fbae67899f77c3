/*
 * Builds request XML documents for extract templates and sends them to a per-tenant web service
 * proxy, covering create, update, delete, fetch by ID, list by folder and output generation. The
 * constructor must find a service URL or throw, so every method can use the proxy without a null
 * check. Each method writes "Start" and "End" profile log entries, fills the request XML, calls
 * one proxy method, and returns null on success or an error string otherwise. Exceptions are
 * caught and turned into a returned error string, so callers detect failure only through the
 * return value. One method delegates to Manager instead of the proxy and parses its reply into an
 * XmlDocument.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using System.Security;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;
using Welbeza.WebServices.ALICMService;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// Facade over the ALICMService proxy for extract templates. Methods return an error string
    /// (null means success) and pass data back through out or ref parameters.
    /// </summary>
    class ExtractTemplate : BaseFacade
    {
        string InstallationDir;
        /// <summary>
        /// Tenant-specific endpoint read from settings in the constructor. It is non-empty whenever
        /// construction succeeds.
        /// </summary>
        string WebServiceUrl;
        /// <summary>
        /// Shared helper built with the same session, user, tenant and language as this facade. It
        /// supplies the request header stamped on the proxy.
        /// </summary>
        Helper HelperObj;
        /// <summary>
        /// Used only by GetTemplateChannelTypeFolders, which takes its data from Manager rather
        /// than from the proxy.
        /// </summary>
        Manager ManagerObj;
        /// <summary>
        /// Proxy created in the constructor with a header and URL. Every method except
        /// GetTemplateChannelTypeFolders sends its request through it.
        /// </summary>
        ALICMService ALICMWebService;

        public ExtractTemplate(string SessionID, string UserID, string TenantName, string CurrentLanguage): base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            // Looks up the Cognito service URL for this tenant. The result decides whether the
            // object can be constructed at all.
            WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new ALICMService();
                // The header comes from HelperObj, so calls made by this instance carry the
                // session and user given to the constructor.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                // Throwing here means no instance exists with an unset proxy. An empty string is
                // treated the same as a missing URL.
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }

        #region CreateExtractTemplate
        /// <summary>
        /// Method which will get Extract is created by making a request to webservice
        /// </summary>
        public string CreateExtractTemplate(string ExtractTemplateName, string ExtractTemplateDescription, string FolderID, ExtractTemplateFacade.DeliveryMode DeliveryMode,
          ExtractTemplateFacade.FileFormat FileFormat, string Delimiter, string FileClosingCharacter, string FileExtension, string FileSplitBy,
          int FileSplitCount, string DBConnection, bool AppendData, long FileNameID, long EmailServerID, string EmailColumnName, string OutputFilePath,
          string ToEmailAddress, ref string ExtractTemplateDetailsXml, out string ExtractTemplateID)
        {
            string InputXML = null;
            string ErrorMessage = null;
            XPathDocument XPathDoc = null;
            XPathNavigator XPathNav = null;
            // The out value is cleared first, so it stays null on every path except a successful
            // parse of the reply.
            ExtractTemplateID = null;
            try
            {
                // The matching "End" entry is written in finally, so it is logged even when an
                // exception is caught.
                Logger.WriteProfileLog("CreateExtractTemplate", "Start");
                // Strings pass through SecurityElement.Escape, so "A&B" is sent as "A&amp;B", and
                // <, >, " and ' become entities too. Enums and the bool are written as numbers:
                // Convert.ToInt64(true) gives 1 and false gives 0. The same AppendData value fills
                // both FILEOPENMETHOD and DBOVERWRITE.
                InputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>CREATEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n                                        <TEMPLATE>\r\n                                            <NAME>" + SecurityElement.Escape(ExtractTemplateName) +
                    "</NAME>\r\n                                            <DESCRIPTION>" + SecurityElement.Escape(ExtractTemplateDescription) +
                    "</DESCRIPTION>\r\n                                            <FOLDERID>" + SecurityElement.Escape(FolderID) +
                    "</FOLDERID>\r\n\t\t\t\t                            <DESTINATION>" + Convert.ToInt64(DeliveryMode) +
                    "</DESTINATION>\r\n\t\t\t\t                            <FILEFORMAT>" + Convert.ToInt64(FileFormat) +
                    "</FILEFORMAT>\r\n\t\t\t\t                            <FILEOPENMETHOD>" + Convert.ToInt64(AppendData) +
                    "</FILEOPENMETHOD>\r\n\t\t\t\t                            <FILEFIELDDELIMITER>" + SecurityElement.Escape(Delimiter) +
                    "</FILEFIELDDELIMITER>\r\n\t\t\t\t                            <FILEENCLOSINGCHARACTER>" + SecurityElement.Escape(FileClosingCharacter) +
                    "</FILEENCLOSINGCHARACTER>\r\n                                            <FILEEXTENSION>" + SecurityElement.Escape(FileExtension) +
                    "</FILEEXTENSION>\r\n                                            <FILESPLITBY>" + SecurityElement.Escape(FileSplitBy) +
                    "</FILESPLITBY>\r\n                                            <FILESPLITCOUNT>" + FileSplitCount +
                    "</FILESPLITCOUNT>\r\n\t\t\t\t                            <DBCONNECTION>" + SecurityElement.Escape(DBConnection) +
                    "</DBCONNECTION>\r\n\t\t\t\t                            <DBOVERWRITE>" + Convert.ToInt64(AppendData) +
                    "</DBOVERWRITE>\r\n\t\t\t\t                            <FILENAMEID>" + FileNameID.ToString() +
                    "</FILENAMEID>\r\n\t\t\t\t                            <EMAILSERVERID>" + EmailServerID.ToString() +
                    "</EMAILSERVERID>\r\n\t\t\t\t                            <EMAILCOLUMN>" + SecurityElement.Escape(EmailColumnName) +
                    "</EMAILCOLUMN>\r\n                                            <OUTPUTFILEPATH>" + SecurityElement.Escape(OutputFilePath) +
                    "</OUTPUTFILEPATH>\r\n                                            <TOEMAILADDRESS>" + SecurityElement.Escape(ToEmailAddress) +"</TOEMAILADDRESS>";
                // The details fragment is appended without escaping, so it must already be
                // well-formed XML that fits as child elements of TEMPLATE. A null or empty value
                // adds nothing. Although passed by ref, it is never reassigned here.
                if (!string.IsNullOrEmpty(ExtractTemplateDetailsXml))
                {
                    InputXML += ExtractTemplateDetailsXml;
                }
                // These closing tags must mirror the opening prefix exactly (TEMPLATE, PARAM,
                // OPERATION, INPUTXML), or the service receives malformed XML.
                InputXML += "</TEMPLATE>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                // InputXML is passed by ref, and the code below expects the service to return a
                // rewritten document holding the new template ID. A null return is the only
                // success signal.
                ErrorMessage = ALICMWebService.CreateTemplate(ref InputXML);
                if (ErrorMessage == null)
                {
                    // The reply is parsed with DTD processing prohibited and no resolver, so no
                    // external entities or DTDs are loaded while reading the returned ID.
                    XPathDoc = new XPathDocument(XmlReader.Create(new StringReader(InputXML), new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                    XPathNav = XPathDoc.CreateNavigator();
                    if (XPathNav != null)
                    {
                        // Reads the new ID from INPUTXML/OPERATION/PARAM/TEMPLATE/ID in the
                        // rewritten document. If that node is absent, SelectSingleNode yields null
                        // and .InnerXml throws. The catch then returns an error string and
                        // ExtractTemplateID stays null.
                        ExtractTemplateID = XPathNav.SelectSingleNode("INPUTXML/OPERATION/PARAM/TEMPLATE/ID").InnerXml;
                    }
                }
                else
                {
                    // PrepareErrorXML's return value is not kept, so the string returned to the
                    // caller is the service's message as it came back.
                    Helper.PrepareErrorXML(ErrorMessage, "CreateExtractTemplate");
                }
            }
            catch (Exception Ex)
            {
                // Any exception, including a parse error or a missing ID node, becomes the return
                // value instead of propagating to the caller.
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "CreateExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("CreateExtractTemplate", "End");
            }
            // Null means the template was created and ExtractTemplateID is set. Anything else is
            // an error text.
            return ErrorMessage;
        }
        #endregion

        #region UpdateExtractTemplate
        /// <summary>
        /// Method which will get Extract is updated by making a request to webservice
        /// </summary>
        public string UpdateExtractTemplate(string ExtractTemplateID, string ExtractTemplateName, string ExtractTemplateDescription, string FolderID, ExtractTemplateFacade.DeliveryMode DeliveryMode,
          ExtractTemplateFacade.FileFormat FileFormat, string Delimiter, string FileClosingCharacter, string FileExtension, string FileSplitBy,
          int FileSplitCount, string DBConnection, bool AppendData, long FileNameID, long EmailServerID, string EmailColumnName, string OutputFilePath,
          string ToEmailAddress, ref string ExtractTemplateDetailsXml)
        {
            // Same error contract as CreateExtractTemplate: null on success, otherwise the service
            // message or exception error XML.
            string ErrorMessage = null;
            string InputXML = null;
            try
            {
                Logger.WriteProfileLog("UpdateExtractTemplate", "Start");
                // Same element layout as CreateExtractTemplate, but led by an escaped ID element
                // and using METHOD UPDATEDATA. AppendData again fills both FILEOPENMETHOD and
                // DBOVERWRITE as 1 or 0.
                InputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>UPDATEDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n                                        <TEMPLATE>\r\n                                            <ID>" + SecurityElement.Escape(ExtractTemplateID) +
                    "</ID>\r\n                                            <NAME>" + SecurityElement.Escape(ExtractTemplateName) +
                    "</NAME>\r\n                                            <DESCRIPTION>" + SecurityElement.Escape(ExtractTemplateDescription) +
                    "</DESCRIPTION>\r\n                                            <FOLDERID>" + SecurityElement.Escape(FolderID) +
                    "</FOLDERID>\r\n\t\t\t\t                            <DESTINATION>" + Convert.ToInt64(DeliveryMode) +
                    "</DESTINATION>\r\n\t\t\t\t                            <FILEFORMAT>" + Convert.ToInt64(FileFormat) +
                    "</FILEFORMAT>\r\n\t\t\t\t                            <FILEOPENMETHOD>" + Convert.ToInt64(AppendData) +
                    "</FILEOPENMETHOD>\r\n\t\t\t\t                            <FILEFIELDDELIMITER>" + SecurityElement.Escape(Delimiter) +
                    "</FILEFIELDDELIMITER>\r\n\t\t\t\t                            <FILEENCLOSINGCHARACTER>" + SecurityElement.Escape(FileClosingCharacter) +
                    "</FILEENCLOSINGCHARACTER>\r\n                                            <FILEEXTENSION>" + SecurityElement.Escape(FileExtension) +
                    "</FILEEXTENSION>\r\n                                            <FILESPLITBY>" + SecurityElement.Escape(FileSplitBy) +
                    "</FILESPLITBY>\r\n                                            <FILESPLITCOUNT>" + FileSplitCount +
                    "</FILESPLITCOUNT>\r\n\t\t\t\t                            <DBCONNECTION>" + SecurityElement.Escape(DBConnection) +
                    "</DBCONNECTION>\r\n\t\t\t\t                            <DBOVERWRITE>" + Convert.ToInt64(AppendData) +
                    "</DBOVERWRITE>\r\n\t\t\t\t                            <FILENAMEID>" + FileNameID.ToString() +
                    "</FILENAMEID>\r\n\t\t\t\t                            <EMAILSERVERID>" + EmailServerID.ToString() +
                    "</EMAILSERVERID>\r\n\t\t\t\t                            <EMAILCOLUMN>" + SecurityElement.Escape(EmailColumnName) +
                    "</EMAILCOLUMN>\r\n                                            <OUTPUTFILEPATH>" + SecurityElement.Escape(OutputFilePath) +
                    "</OUTPUTFILEPATH>\r\n                                            <TOEMAILADDRESS>" + SecurityElement.Escape(ToEmailAddress) + "</TOEMAILADDRESS>";
                // The raw details fragment is inserted just as in CreateExtractTemplate and must
                // be well-formed XML. Null or empty adds nothing.
                if (!string.IsNullOrEmpty(ExtractTemplateDetailsXml))
                {
                    InputXML += ExtractTemplateDetailsXml;
                }
                InputXML += "</TEMPLATE>\r\n                                    </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";

                // InputXML is passed by ref, but nothing is read back from it after the call. Only
                // the returned error string matters here.
                ErrorMessage = ALICMWebService.UpdateTemplate(ref InputXML);
                if (ErrorMessage != null)
                {
                    Helper.PrepareErrorXML(ErrorMessage, "UpdateExtractTemplate");
                }
            }
            catch (Exception Ex)
            {
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "UpdateExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateExtractTemplate", "End");
            }
            return ErrorMessage;
        }
        #endregion

        #region DeleteExtractTemplate
        /// <summary>
        /// Method which will get Extract is deleted by making a request to webservice
        /// </summary>
        public string DeleteExtractTemplate(string ExtractTemplateID)
        {
            string InputXML = null;
            string ErrorMessage = null;

            try
            {
                Logger.WriteProfileLog("DeleteExtractTemplate", "Start");
                // A DELETEDATA request carries only the template ID. The tail is a verbatim
                // string, so its line breaks and tabs are sent as part of the XML.
                InputXML = "<INPUTXML>\r\n                                <TRANSACTION>True</TRANSACTION>\r\n                                <OPERATION>\r\n\t                                <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t                                <METHOD>DELETEDATA</METHOD>\r\n\t                                <PARAM Name='INPUTXML'>\r\n\t\t                                <TEMPLATE>\r\n\t\t\t                                <ID>" + SecurityElement.Escape(ExtractTemplateID) + @"</ID>
		                                </TEMPLATE>
	                                </PARAM>
                                </OPERATION>
                            </INPUTXML>";
                // A null return means the delete succeeded. The rewritten InputXML is not used
                // afterwards.
                ErrorMessage = ALICMWebService.DeleteTemplate(ref InputXML);
                if (ErrorMessage != null)
                {
                    Helper.PrepareErrorXML(ErrorMessage, "DeleteExtractTemplate");
                }
            }
            catch (Exception Ex)
            {
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "DeleteExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteExtractTemplate", "End");
            }
            return ErrorMessage;
        }
        #endregion

        #region GetTemplateChannelTypeFolders
        /// <summary>
        /// Method which will get the template channel type folders
        /// This Method is Depricated please use Welbeza Search to fill the List
        /// </summary>
        [Obsolete("GetData method is Depricated. Please use Welbeza Search to get the List")]
        public string GetTemplateChannelTypeFolders(string TemplateRootFolderID, out XmlDocument SearchOutPutXmlDoc)
        {
            // Marked obsolete. It goes through Manager rather than the web service proxy and hands
            // back the result as a parsed document.
            string ErrorMessage = null;
            string SearchOutPut = null;
            SearchOutPutXmlDoc = null;
            try
            {
                Logger.WriteProfileLog("GetTemplateChannelTypeFolders", "Start");
                // Manager fills SearchOutPut. It is parsed below only when no error was returned.
                ErrorMessage = ManagerObj.GetChannelTypeFolders(TemplateRootFolderID, out SearchOutPut);
                if (ErrorMessage == null)
                {
                    // The document is assigned before LoadXml runs. If parsing throws, the out
                    // parameter holds an empty XmlDocument, not null, while the method returns the
                    // exception error string.
                    SearchOutPutXmlDoc = new XmlDocument();
                    // A null resolver keeps LoadXml from fetching any external DTD or entity
                    // referenced by the returned XML.
                    SearchOutPutXmlDoc.XmlResolver = null;
                    SearchOutPutXmlDoc.LoadXml(SearchOutPut);
                }
                else
                {
                    // The out document stays null on this path, and the Manager error string is
                    // what gets returned.
                    Helper.PrepareErrorXML(ErrorMessage, "GetTemplateChannelTypeFolders");
                }
            }
            catch (Exception Ex)
            {
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "GetTemplateChannelTypeFolders");
            }
            finally
            {
                Logger.WriteProfileLog("GetTemplateChannelTypeFolders", "End");
            }
            return ErrorMessage;
        }
        #endregion

        #region GetTemplateByID
        /// <summary>
        /// Method which will get Extracts by ID is requested by making a request to webservice
        /// </summary>
        public string GetExtractTemplateByID(string ExtractTemplateID, out string OutputXml)
        {
            string InputXML = null;
            string ErrorMessage = null;
            OutputXml = null;
            try
            {
                // The profile log label is "GetTemplateByID", not the method name, so log searches
                // must use that label.
                Logger.WriteProfileLog("GetTemplateByID", "Start");
                // A GETDATA request for a single template, keyed only by the escaped ID. The
                // service returns its result through OutputXml.
                InputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>GETDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <TEMPLATE>\r\n\t\t\t\t                            <ID>"+ SecurityElement.Escape(ExtractTemplateID) + @"</ID>
			                            </TEMPLATE>
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";
                // OutputXml is filled by the proxy. It was set to null first, so it stays null if
                // the call throws.
                ErrorMessage = ALICMWebService.GetTemplateByID(ref InputXML, out OutputXml);
                if (ErrorMessage != null)
                {
                    Helper.PrepareErrorXML(ErrorMessage, "GetTemplateByID");
                }
            }
            catch (Exception Ex)
            {
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "GetTemplateByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetTemplateByID", "End");
            }
            return ErrorMessage;
        }
        #endregion

        #region GetExtractTemplateList
        /// <summary>
        /// Method which will get Extract List is requested by making a request to webservice
        /// </summary>
        public string GetExtractTemplateList(string ParentFolderID, out string OutputXml)
        {
            string InputXML = null;
            string ErrorMessage = null;
            OutputXml = null;
            try
            {
                // The logged label is "GetTemplateList", which differs from the method name.
                Logger.WriteProfileLog("GetTemplateList", "Start");
                // A GETDATA request keyed by FOLDERID instead of ID. MAXIMUM is always sent as the
                // literal 0, because this method takes no count parameter.
                InputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>GETDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <TEMPLATE>\r\n\t\t\t\t                            <FOLDERID>" + SecurityElement.Escape(ParentFolderID) + @"</FOLDERID>
			                            <MAXIMUM>0</MAXIMUM>
			                            </TEMPLATE>
		                            </PARAM>
	                            </OPERATION>
                             </INPUTXML>";
                // The listing comes back in OutputXml. A null return means success.
                ErrorMessage = ALICMWebService.GetTemplateList(ref InputXML, out OutputXml);
                if (ErrorMessage != null)
                {
                    Helper.PrepareErrorXML(ErrorMessage, "GetTemplateList");
                }
            }
            catch (Exception Ex)
            {
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "GetTemplateList");
            }
            finally
            {
                Logger.WriteProfileLog("GetTemplateList", "End");
            }
            return ErrorMessage;
        }
        #endregion

        #region GenerateTemplateOutput
        /// <summary>
        /// Method which will get Template Output Generated by making a request to webservice
        /// </summary>
        public string GenerateTemplateOutput(ExtractTemplateFacade.GenerateOutputMode OutputMode, string TemplateID, string SegmentID, string EmailServerID, string EmailAddress,
            int MaxCount, out string OutputXml)
        {
            string InputXML = null;
            string ErrorMessage = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GenerateTemplateOutput", "Start");
                // Negative counts are clamped to 0 before being sent. For example, -5 becomes 0,
                // while 0 and 10 pass through unchanged, so MAXIMUM is never negative.
                if (MaxCount <= 0)
                    MaxCount = 0;
                // The SegmentID is nested as SEGMENT/ID, separate from the template's own ID
                // element. All string inputs pass through SecurityElement.Escape, so a null
                // becomes an empty element.
                InputXML = "<INPUTXML>\r\n\t                            <TRANSACTION>True</TRANSACTION>\r\n\t                            <OPERATION>\r\n\t\t                            <OBJECTNAME>ENTITY</OBJECTNAME>\r\n\t\t                            <METHOD>GETDATA</METHOD>\r\n\t\t                            <PARAM Name='INPUTXML'>\r\n\t\t\t                            <TEMPLATE>\r\n\t\t\t\t                            <ID>" + SecurityElement.Escape(TemplateID) +
                    "</ID>\r\n                                            <DESTINATION>" + Convert.ToString(Convert.ToInt16(OutputMode)) +
                    "</DESTINATION>\r\n                                            <EMAILSERVERID>" + SecurityElement.Escape(EmailServerID) +
                    "</EMAILSERVERID>\r\n                                            <EMAILADDRESS>" + SecurityElement.Escape(EmailAddress) +
                    "</EMAILADDRESS>\r\n\t\t\t\t                            <SEGMENT>\r\n\t\t\t\t\t                            <ID>" + SecurityElement.Escape(SegmentID) +
                    "</ID>\r\n\t\t\t\t                            </SEGMENT>\r\n\t\t\t\t                            <MAXIMUM>" + MaxCount.ToString() +
                    "</MAXIMUM>\r\n\t\t\t\t                            <TIMEOUT>" + Settings.QueryTimeOut.ToString() +
                    "</TIMEOUT>\r\n\t\t\t                            </TEMPLATE>\r\n\t\t                            </PARAM>\r\n\t                            </OPERATION>\r\n                            </INPUTXML>";
                // The generated output description is returned through OutputXml. A null error
                // string means the request succeeded.
                ErrorMessage = ALICMWebService.GenerateExtractTemplateOutput(ref InputXML, out OutputXml);
                if (ErrorMessage != null)
                {
                    Helper.PrepareErrorXML(ErrorMessage, "GenerateTemplateOutput");
                }
            }
            catch (Exception Ex)
            {
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "GenerateTemplateOutput");
            }
            finally
            {
                Logger.WriteProfileLog("GenerateTemplateOutput", "End");
            }
            return ErrorMessage;
        }

        /// <summary>
        /// Generates template output for a selection. The caller supplies segment markup directly
        /// rather than a segment ID, and the result comes back in OutputXml.
        /// </summary>
        public string GenerateTemplateOutputFileBySelection(string TemplateID, string SegmentXml, int MaxCount,
          out string OutputXml)
        {
            string InputXML = null;
            string ErrorMessage = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GenerateTemplateOutputFileBySelection", "Start");
                // Same clamp as GenerateTemplateOutput: for example, -1 becomes 0, so MAXIMUM is
                // never negative.
                if (MaxCount <= 0)
                    MaxCount = 0;
                // The element under PARAM is VIEW, not TEMPLATE. SegmentXml is inserted raw
                // between ID and TIMEOUT, so it must be well-formed XML that fits as children of
                // VIEW. A null SegmentXml adds nothing.
                InputXML = @"<INPUTXML>
	                                <TRANSACTION>True</TRANSACTION>
	                                <OPERATION>
		                                <OBJECTNAME>ENTITY</OBJECTNAME>
		                                <METHOD>GETDATA</METHOD>
		                                <PARAM Name='INPUTXML'>
			                                <VIEW>
				                                <ID>" + SecurityElement.Escape(TemplateID) +
                                "</ID>" + SegmentXml +
                                "<TIMEOUT>" + Settings.QueryTimeOut.ToString() +
                                @"</TIMEOUT>
				                                 <MAXIMUM>" + MaxCount.ToString() +
                                @"</MAXIMUM>
			                                </VIEW>
		                                </PARAM>
	                                </OPERATION>
                                </INPUTXML>";
                // The proxy fills OutputXml. As elsewhere, a null return is the only success
                // signal, and exceptions become the returned error string.
                ErrorMessage = ALICMWebService.GenerateTemplateFileBySelection(ref InputXML, out OutputXml);
                if (ErrorMessage != null)
                {
                    Helper.PrepareErrorXML(ErrorMessage, "GenerateTemplateOutputFileBySelection");
                }
            }
            catch (Exception Ex)
            {
                ErrorMessage = Helper.PrepareExceptionErrorXML(Ex, "GenerateTemplateOutputFileBySelection");
            }
            finally
            {
                Logger.WriteProfileLog("GenerateTemplateOutputFileBySelection", "End");
            }
            return ErrorMessage;
        }
        #endregion
    }
}
