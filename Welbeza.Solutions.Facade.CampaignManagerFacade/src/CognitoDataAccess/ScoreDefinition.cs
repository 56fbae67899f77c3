using System;
using System.Security;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using Welbeza.WebServices.ALICMService;

using CampaignManagerCommon = Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using ALSolutioncommon = Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.CognitoDataAccess
{
    /// <summary>
    /// This is Facade class for ScoreDefinition cognitive
    /// </summary>
    class ScoreDefinition : ALSolutioncommon.BaseFacade
    {
        private string InstallationDir;
        private string WebServiceUrl;
        private Manager ManagerObj;
        private CampaignManagerCommon.Helper HelperObj;
        private ALICMService ALICMWebService;

        /// <summary>
        /// Every instance is bound to one tenant's service URL and request header; a tenant with no
        /// configured URL cannot get an instance at all, because the constructor throws.
        /// </summary>
        public ScoreDefinition(string SessionID, string UserID, string TenantName, string CurrentLanguage) :
                base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            ManagerObj = new Manager(SessionID, UserID, TenantName, CurrentLanguage);
            HelperObj = new CampaignManagerCommon.Helper(SessionID, UserID, TenantName, CurrentLanguage);
            WebServiceUrl = CampaignManagerCommon.Settings.GetCampaignManagerWebserviceUrl(TenantName, CampaignManagerCommon.Settings.ServiceName.CognitoWebService);
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALICMWebService = new ALICMService();
                // The header is taken once at construction, so the session and user it carries
                // stay fixed for the life of this object.
                ALICMWebService.ALICMServiceHeaderValue = HelperObj.GetRequestHeader();
                ALICMWebService.Url = WebServiceUrl;
            }
            else
            {
                // This is thrown from the constructor, outside the methods' try blocks, so callers
                // see an exception here rather than an error XML string.
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }

        /// <summary>
        /// This method creat new ScoreDefinition cognitive
        /// </summary>
        /// <param name="ScoreDefinitionInputXml">
        /// Input XML contain ScoreDefinition details to insert. Fill following nodes in this XML
        /// 1) Node: NAME - Name is mandatory to insert if ScoreID is blank.
        /// 2) Node: FOLDERID - FOLDER where the ScoreDefinition is stored.
        /// 3) Node: DESCRIPTION - Description of the ScoreDefinition
        /// </param>
        /// <param name="FolderID">Folder ID for ScoreDefinition if not available in ScoreDefinitionInputXml
        /// </param>
        /// <returns>
        /// XML string of all the error messages if there are any error. Otherwise blank. 
        /// In output, ScoreDefinition details updated in input XML
        /// </returns>
        public String CreateScoreDefinition(ref string ScoreDefinitionInputXml, string FolderID)
        {
            string InputXML = null;
            string OutputXML = null;
            XmlDocument oXmlDoc = null;
            try
            {
                CampaignManagerCommon.Logger.WriteProfileLog("CreateScoreDefinition", "Start");
                // FolderID is escaped because it is pasted straight into the XML text; a value
                // such as "a<b" would otherwise break the document.
                FolderID = SecurityElement.Escape(FolderID);
                // The caller's XML itself is not escaped and must already be well formed. Only the
                // first-level closing tag is rewritten, so FOLDERID and USERID are added as the
                // last children of every SCOREDEFINITION element it contains. If the tag is
                // absent, nothing is added, and the request goes out without a folder or user.
                ScoreDefinitionInputXml = ScoreDefinitionInputXml.Replace("</SCOREDEFINITION>", "<FOLDERID>"
                    + FolderID + "</FOLDERID><USERID>" + CampaignManagerCommon.Helper.CognitoAdminID + "</USERID></SCOREDEFINITION>");

                InputXML = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>CREATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + ScoreDefinitionInputXml + @"
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";

                // The request is passed by ref, and on success the service may rewrite it. That is
                // why the updated definition is read back from InputXML rather than from the
                // caller's string.
                OutputXML = ALICMWebService.CreateScoreDefinition(ref InputXML);

                // A null result means success. Anything else is error XML that is returned to the
                // caller unchanged.
                if (OutputXML == null)
                {
                    oXmlDoc = new XmlDocument();
                    oXmlDoc.LoadXml(InputXML);
                    // SelectSingleNode takes only the first SCOREDEFINITION under PARAM. If it
                    // returns null, OuterXml throws, and the catch turns that into exception error
                    // XML.
                    ScoreDefinitionInputXml = oXmlDoc.SelectSingleNode("//PARAM/SCOREDEFINITION").OuterXml;
                }
                else
                {
                    // The result of PrepareErrorXML is discarded. The caller receives the
                    // service's own OutputXML.
                    CampaignManagerCommon.Helper.PrepareErrorXML(OutputXML, "CreateScoreDefinition");
                }
            }

            catch (Exception ex)
            {
                // Any failure, including a null input string hitting Replace, is reported as error
                // XML and never rethrown.
                OutputXML = CampaignManagerCommon.Helper.PrepareExceptionErrorXML(ex, "CreateScoreDefinition");
            }
            finally
            {
                CampaignManagerCommon.Logger.WriteProfileLog("CreateScoreDefinition", "End");
            }
            // On success this is null. Null, not an empty string, is the success value.
            return OutputXML;
        }

        /// <summary>
        /// This method update existing ScoreDefinition cognitive
        /// </summary>
        /// <param name="ScoreDefinitionID">ScoreDefinition ID to update.</param>
        /// <param name="ScoreDefinitionInputXml">
        /// Input XML contain ScoreDefinition details to insert or update. Fill following nodes in this XML
        /// 1) Node: NAME - Name to rename.
        /// 2) Node: FOLDERID - Folder where the ScoreDefinition is stored.
        /// 3) Node: DESCRIPTION - Description of the ScoreDefinition
        /// </param>
        /// <param name="FolderID">Folder ID for ScoreDefinition if not available in ScoreDefinitionInputXml</param>
        /// <returns>XML string of all the error messages if there are any error. 
        /// In output, ScoreDefinition details updated in input XML</returns>
        public String UpdateScoreDefinition(string ScoreDefinitionID, ref string ScoreDefinitionInputXml, string FolderID)
        {
            string OutputXML = null;
            string InputXML = null;
            XmlDocument oXmlDoc = null;
            try
            {
                CampaignManagerCommon.Logger.WriteProfileLog("UpdateScoreDefinition", "Start");
                // Both values are escaped because they are concatenated into the XML. The caller's
                // XML body is used as given.
                ScoreDefinitionID = SecurityElement.Escape(ScoreDefinitionID);
                FolderID = SecurityElement.Escape(FolderID);
                // ID, FOLDERID and USERID are appended after any children the caller supplied. If
                // the caller's XML already has an ID or FOLDERID, the element then appears twice.
                ScoreDefinitionInputXml = ScoreDefinitionInputXml.Replace("</SCOREDEFINITION>", "<ID>"
                    + ScoreDefinitionID + "</ID><FOLDERID>"
                    + FolderID + "</FOLDERID><USERID>" + CampaignManagerCommon.Helper.CognitoAdminID + "</USERID></SCOREDEFINITION>");

                InputXML = @"<INPUTXML>
	                            <TRANSACTION>True</TRANSACTION>
	                            <OPERATION>
		                            <OBJECTNAME>ENTITY</OBJECTNAME>
		                            <METHOD>UPDATEDATA</METHOD>
		                            <PARAM Name='INPUTXML'>" + ScoreDefinitionInputXml + @"
		                            </PARAM>
	                            </OPERATION>
                            </INPUTXML>";

                // As in create, the service may rewrite InputXML, and the updated definition is
                // read back from it.
                OutputXML = ALICMWebService.UpdateScoreDefinition(ref InputXML);

                if (OutputXML == null)
                {
                    oXmlDoc = new XmlDocument();
                    oXmlDoc.LoadXml(InputXML);
                    // Throws if the response has no PARAM/SCOREDEFINITION node. The catch below
                    // reports that as error XML.
                    ScoreDefinitionInputXml = oXmlDoc.SelectSingleNode("//PARAM/SCOREDEFINITION").OuterXml;
                }
                else
                {
                    CampaignManagerCommon.Helper.PrepareErrorXML(OutputXML, "UpdateScoreDefinition");
                }
            }

            catch (Exception ex)
            {
                OutputXML = CampaignManagerCommon.Helper.PrepareExceptionErrorXML(ex, "UpdateScoreDefinition");
            }
            finally
            {
                CampaignManagerCommon.Logger.WriteProfileLog("UpdateScoreDefinition", "End");
            }
            return OutputXML;
        }

        /// <summary>
        /// Delete the ScoreDefinition with the specific ID
        /// </summary>
        /// <param name="ScoreDefinitionID">ScoreDefinition ID to delete.</param>
        /// <returns>XML string of all the error messages if there are any error.</returns>
        public String DeleteScoreDefinition(string ScoreDefinitionID)
        {
            string InputXML = null;
            string OutputXml = null;
            try
            {
                {
                    CampaignManagerCommon.Logger.WriteProfileLog("DeleteScoreDefinition", "Start");
                    // The ID is the only caller value in the request, and it is escaped before
                    // being embedded.
                    ScoreDefinitionID = SecurityElement.Escape(ScoreDefinitionID);
                    InputXML = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
	                                <OBJECTNAME>ENTITY</OBJECTNAME>
	                                <METHOD>DELETEDATA</METHOD>
	                                <PARAM Name='INPUTXML'>
	                                    <SCOREDEFINITION>
		                                    <ID>" + ScoreDefinitionID + @"</ID>
	                                    </SCOREDEFINITION>
	                                </PARAM>
                                </OPERATION>
                            </INPUTXML>";

                    OutputXml = ALICMWebService.DeleteScoreDefinition(ref InputXML);

                    // A null result means the delete succeeded.
                    if (OutputXml != null)
                    {
                        CampaignManagerCommon.Helper.PrepareErrorXML(OutputXml, "DeleteScoreDefinition");
                    }
                }
            }
            catch (Exception ex)
            {
                OutputXml = CampaignManagerCommon.Helper.PrepareExceptionErrorXML(ex, "DeleteScoreDefinition");
            }
            finally
            {
                CampaignManagerCommon.Logger.WriteProfileLog("DeleteScoreDefinition", "End");
            }
            return OutputXml;
        }

        /// <summary>
        /// Get ScoreDefinition details for the specific ID
        /// </summary>
        /// <param name="ScoreDefinitionID">ScoreDefinition ID whose XML to retrive.</param>
        /// <param name="OutputXml">
        /// Output XML contains ScoreDefinition XML and Asset XML of the all assets linked to this ScoreDefinition
        /// </param>
        /// <returns>XML string of all the error messages if there are any error. 
        /// In output, ScoreDefinition XML of the ScoreDefinition</returns>
        public String GetScoreDefinitionByID(string ScoreDefinitionID, out string OutputXml)
        {
            string InputXML = null;
            string ErrorXml = null;
            // OutputXml is set before the try block, so it is null whenever the call throws.
            OutputXml = null;
            try
            {
                {
                    CampaignManagerCommon.Logger.WriteProfileLog("GetScoreDefinitionByID", "Start");
                    ScoreDefinitionID = SecurityElement.Escape(ScoreDefinitionID);
                    InputXML = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
                                    <OBJECTNAME>ENTITY</OBJECTNAME>
                                    <METHOD>GETDATA</METHOD>
                                    <PARAM Name='INPUTXML'>
	                                    <SCOREDEFINITION>
		                                    <ID>" + ScoreDefinitionID + @"</ID>
	                                    </SCOREDEFINITION>
                                    </PARAM>
                                </OPERATION>
                            </INPUTXML>";

                    // The service fills OutputXml with the data. ErrorXml is non-null only on
                    // failure.
                    ErrorXml = ALICMWebService.GetScoreDefinitionByID(ref InputXML, out OutputXml);

                    if (ErrorXml != null)
                    {
                        CampaignManagerCommon.Helper.PrepareErrorXML(ErrorXml, "GetScoreDefinitionByID");
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorXml = CampaignManagerCommon.Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionByID");
            }
            finally
            {
                CampaignManagerCommon.Logger.WriteProfileLog("GetScoreDefinitionByID", "End");
            }
            return ErrorXml;
        }

        /// <summary>
        /// Get All ScoreDefinition from specific folder. It should get all the subfolders too
        /// </summary>
        /// <param name="ScoreDefinitionParentFolderID">Folder ID of Parent folder to get ScoreDefinition and its child</param>
        /// <param name="MaxCount">Maximum number of ScoreDefinition to retrieve</param>
        /// <param name="OutputXml">
        /// Output XML contains ScoreDefinition XML and Asset XML of the all assets linked to this ScoreDefinition
        /// </param>
        /// <returns>
        /// XML string of all the error messages if there are any error. In output, 
        /// ScoreDefinition XML with asset details for all the ScoreDefinition
        /// </returns>
        public String GetScoreDefinitionList(string ScoreDefinitionParentFolderID, int MaxCount, out string OutputXml)
        {
            string InputXML = null;
            string OutputXML = null;
            // This out parameter is different from the local OutputXML, which holds the error
            // result. The names differ only in case.
            OutputXml = null;
            try
            {
                CampaignManagerCommon.Logger.WriteProfileLog("GetScoreDefinitionList", "Start");
                ScoreDefinitionParentFolderID = SecurityElement.Escape(ScoreDefinitionParentFolderID);
                // Negative counts are clamped to 0, so -5 is sent as <MAXIMUM>0</MAXIMUM>. The
                // code does not show how the service interprets 0.
                if (MaxCount < 0)
                {
                    MaxCount = 0;
                }

                InputXML = @"<INPUTXML>
                                <TRANSACTION>True</TRANSACTION>
                                <OPERATION>
                                    <OBJECTNAME>ENTITY</OBJECTNAME>
                                    <METHOD>GETDATA</METHOD>
                                    <PARAM Name='INPUTXML'>
                                        <SCOREDEFINITION>
                                            <FOLDERID>" + ScoreDefinitionParentFolderID + @"</FOLDERID>
                                            <MAXIMUM>" + MaxCount.ToString() + @"</MAXIMUM>
                                        </SCOREDEFINITION>
                                    </PARAM>
                                 </OPERATION>
                            </INPUTXML>";

                // The list is returned through OutputXml. The return value carries only error XML,
                // or null on success.
                OutputXML = ALICMWebService.GetScoreDefinitionList(ref InputXML, out OutputXml);

                if (OutputXML != null)
                {
                    CampaignManagerCommon.Helper.PrepareErrorXML(OutputXML, "GetScoreDefinitionList");
                }
            }
            catch (Exception ex)
            {
                OutputXML = CampaignManagerCommon.Helper.PrepareExceptionErrorXML(ex, "GetScoreDefinitionList");
            }
            finally
            {
                CampaignManagerCommon.Logger.WriteProfileLog("GetScoreDefinitionList", "End");
            }
            return OutputXML;
        }
    }
}
