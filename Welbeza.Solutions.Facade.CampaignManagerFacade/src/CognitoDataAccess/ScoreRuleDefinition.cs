/*
 * Each public method sends score rule definition operations to a web service proxy. It wraps the
 * caller's data in an INPUTXML envelope that names an ENTITY operation (CREATEDATA, UPDATEDATA,
 * DELETEDATA or GETDATA), sends it through the proxy built in the constructor, and returns an
 * error string that is null on success. Before sending, create and update append folder and user
 * elements (plus an ID for update) inside the caller's RULEDEFINITION. After a successful call,
 * they copy the RULEDEFINITION node from the service's returned envelope back through the ref
 * parameter. Every public method other than the constructor turns exceptions into the returned
 * string and writes Start and End profile log entries.
 */
using System;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALICMService;
using System.Security;
using System.Xml;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    class ScoreRuleDefinition : BaseFacade
    {
        #region class level declaration
        string InstallationDir;
        string WebServiceUrl;
        Manager ManagerObj;
        Helper HelperObj;        
        /// <summary>
        /// Created once in the constructor and shared by every method, so all calls go to the URL
        /// and request header fixed at construction.
        /// </summary>
        ALICMService ALICMWebService;
        #endregion
        #region Constructor
        /// <summary>
        /// Construction throws when no service URL is configured for the tenant, so any instance
        /// that exists holds a proxy with its header and URL already set.
        /// </summary>
        public ScoreRuleDefinition(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            // The URL is looked up per tenant name; a null or empty result reaches the throw
            // below.
            WebServiceUrl = Settings.GetCampaignManagerWebserviceUrl(TenantName, Settings.ServiceName.CognitoWebService);
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new ALICMService();
                // The request header comes from the helper built with the same session, user,
                // tenant and language values passed to the base class.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }
        #endregion
        #region Public MEthods
        /// <summary>
        /// Returns null on success, otherwise an error string. The ref argument is rewritten twice:
        /// first with the appended elements, then, on success, with the RULEDEFINITION node the
        /// service sends back. After a failure it still holds the augmented input.
        /// </summary>
        public string CreateScoreRuleDefinition(ref string ScoreRuleDefinitionInputXml, string FolderID)
        {
            string InputXMl = null;
            string ErrorXML = null;
            XmlDocument XmlDoc = null;
            try
            {
                Logger.WriteProfileLog("CreateScoreRuleDefinition", "Start");
                // Replace inserts FOLDERID and USERID before every closing RULEDEFINITION tag. For
                // example, <RULEDEFINITION><NAME>A</NAME></RULEDEFINITION> with FolderID 7 becomes
                // <RULEDEFINITION><NAME>A</NAME><FOLDERID>7</FOLDERID><USERID>…</USERID></RULEDEFINITION>.
                // Input without that exact closing tag, such as a self-closing element, gets
                // nothing added. A null input throws into the catch below.
                ScoreRuleDefinitionInputXml = ScoreRuleDefinitionInputXml.Replace("</RULEDEFINITION>", "<FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID><USERID>" + Helper.CognitoAdminID + "</USERID></RULEDEFINITION>");
                // The caller's XML goes into PARAM as it stands, so it must already be well-formed
                // for the returned envelope to load later.
                InputXMl = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>CREATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + ScoreRuleDefinitionInputXml + @"
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";
                // The service takes the envelope by ref and may replace it; a null return means
                // the call succeeded.
                ErrorXML = ALICMWebService.CreateRuleDefinition(ref InputXMl);
                if (ErrorXML == null)
                {
                    XmlDoc = new XmlDocument();
                    // Loading the returned envelope lets the RULEDEFINITION node be lifted out. If
                    // no such node exists, SelectSingleNode returns null and OuterXml throws,
                    // which the catch turns into the error result.
                    XmlDoc.LoadXml(InputXMl);
                    ScoreRuleDefinitionInputXml = XmlDoc.SelectSingleNode("//PARAM/RULEDEFINITION").OuterXml;
                }
                else
                {
                    Helper.PrepareErrorXML(ErrorXML, "CreateScoreRuleDefinition"); 
                }

            }
            catch (Exception ex)
            {
                // Any exception, including XML load failures, becomes the returned string, so
                // callers see failures only through the return value.
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "CreateScoreRuleDefinition");
            }
            finally
            {
                // The End entry is written on the success, service error and exception paths
                // alike.
                Logger.WriteProfileLog("CreateScoreRuleDefinition", "End");
            }
            return ErrorXML;
        }
        /// <summary>
        /// Follows the same flow as create, but ID is inserted ahead of FOLDERID and the envelope
        /// method is UPDATEDATA.
        /// </summary>
        public string UpdateScoreRuleDefinition(string ScoreRuleDefinitionID,ref string ScoreRuleDefinitionInputXml, string FolderID)
        {
            string InputXMl = null;
            string ErrorXML = null;
            XmlDocument XmlDoc = null;
            try
            {
                Logger.WriteProfileLog("UpdateScoreRuleDefinition", "Start");
                // With ID 12 and FolderID 7, the closing tag becomes
                // <ID>12</ID><FOLDERID>7</FOLDERID><USERID>…</USERID></RULEDEFINITION>. Both IDs
                // pass through SecurityElement.Escape, so & becomes &amp;.
                ScoreRuleDefinitionInputXml = ScoreRuleDefinitionInputXml.Replace("</RULEDEFINITION>", "<ID>" + SecurityElement.Escape(ScoreRuleDefinitionID) + "</ID><FOLDERID>" + SecurityElement.Escape(FolderID) + "</FOLDERID><USERID>" + Helper.CognitoAdminID + "</USERID></RULEDEFINITION>");
                InputXMl = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>UPDATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + ScoreRuleDefinitionInputXml + @"
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";
                ErrorXML = ALICMWebService.UpdateRuleDefinition(ref InputXMl);
                if (ErrorXML == null)
                {
                    XmlDoc = new XmlDocument();
                    XmlDoc.LoadXml(InputXMl);
                    // On success the caller's ref value is replaced by the RULEDEFINITION node
                    // from the returned envelope, not by the text that was sent.
                    ScoreRuleDefinitionInputXml = XmlDoc.SelectSingleNode("//PARAM/RULEDEFINITION").OuterXml;
                }
                else
                {
                    Helper.PrepareErrorXML(ErrorXML, "UpdateScoreRuleDefinition");
                }
            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "UpdateScoreRuleDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateScoreRuleDefinition", "End");
            }
            return ErrorXML;
        }
        /// <summary>
        /// Sends a DELETEDATA envelope carrying only the escaped ID; nothing from the returned
        /// envelope is read.
        /// </summary>
        public string DeleteScoreRuleDefinition(string ScoreRuleDefinitionID)
        {
            string InputXMl = null;
            string ErrorXML = null;
            try
            {
                Logger.WriteProfileLog("DeleteScoreRuleDefinition", "Start");
                InputXMl = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
	                                <OBJECTNAME>ENTITY</OBJECTNAME>
	                                <METHOD>DELETEDATA</METHOD>
	                                <PARAM Name='INPUTXML'>
		                                <RULEDEFINITION>
			                                <ID>" + SecurityElement.Escape(ScoreRuleDefinitionID) + @"</ID>
		                                </RULEDEFINITION>
	                                </PARAM>
                                </OPERATION>
                            </INPUTXML>";
                ErrorXML = ALICMWebService.DeleteRuleDefinition(ref InputXMl);
                if (ErrorXML != null)
                {
                    Helper.PrepareErrorXML(ErrorXML, "DeleteScoreRuleDefinition");
                }
            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "DeleteScoreRuleDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteRuleDefinition", "End");
            }
            return ErrorXML;
        }
        public string GetScoreRuleDefinitionByID(string ScoreRuleDefinitionID, out string OutputXml)
        {
            string ErrorXML = null;
            string InputXMl = null;
            // OutputXml is cleared first so it holds null whenever an exception occurs before the
            // service assigns it.
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionByID", "Start");
                InputXMl = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
                                    <OBJECTNAME>ENTITY</OBJECTNAME>
                                    <METHOD>GETDATA</METHOD>
                                    <PARAM Name='INPUTXML'>
	                                    <RULEDEFINITION>
		                                    <ID>" + SecurityElement.Escape(ScoreRuleDefinitionID) + @"</ID>
	                                    </RULEDEFINITION>
                                    </PARAM>
                                </OPERATION>
                            </INPUTXML>";
                // The service fills OutputXml; the ref envelope is not read after the call.
                ErrorXML = ALICMWebService.GetRuleDefinitionByID(ref InputXMl, out OutputXml);
                if (ErrorXML != null)
                {
                    Helper.PrepareErrorXML(ErrorXML, "GetScoreRuleDefinitionByID");
                }
            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "GetScoreRuleDefinitionByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionByID", "End");
            }
            return ErrorXML;
        }

        /// <summary>
        /// Uses the same GETDATA operation as the by-ID lookup, but filters by escaped FOLDERID
        /// with a MAXIMUM count instead of an ID.
        /// </summary>
        public string GetScoreRuleDefinitionList(string ScoreRuleDefinitionParentFolderID,int MaxCount, out string OutputXml)
        {
            string ErrorXML = null;
            string InputXMl = null;
            OutputXml = null;            
            try
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionList", "Start");
                // Negative counts are clamped, so -5 is sent as <MAXIMUM>0</MAXIMUM>; zero and
                // positive values pass unchanged.
                if (MaxCount < 0)
                {
                    MaxCount = 0;
                }
                InputXMl = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
                                    <OBJECTNAME>ENTITY</OBJECTNAME>
                                    <METHOD>GETDATA</METHOD>
                                    <PARAM Name='INPUTXML'>
                                        <RULEDEFINITION>
                                            <FOLDERID>"+SecurityElement.Escape(ScoreRuleDefinitionParentFolderID)+@"</FOLDERID>
                                            <MAXIMUM>"+MaxCount.ToString()+@"</MAXIMUM>
                                        </RULEDEFINITION>
                                    </PARAM>
                                 </OPERATION>
                            </INPUTXML>";
                ErrorXML = ALICMWebService.GetRuleDefinitionList(ref InputXMl, out OutputXml);
                if (ErrorXML != null)
                {
                    Helper.PrepareErrorXML(ErrorXML, "GetScoreRuleDefinitionList");
                }
            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "GetScoreRuleDefinitionList");
            }
            finally
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionList", "End");
            }
            return ErrorXML;
        }        
        #endregion
    }
}
