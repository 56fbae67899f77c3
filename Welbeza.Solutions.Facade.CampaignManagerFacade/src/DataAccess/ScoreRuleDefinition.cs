/*
 * Score rule definition operations follow two routes. Create, update, delete and copy pass caller
 * XML straight to the ALCampaignManagerWS proxy. The lookups instead build SEARCH request XML and
 * run it through the helper's GetHierarchialData. Search requests carry the base class's language,
 * tenant, user and session values and filter on an escaped ID. Two small methods chain onto the
 * lookups and pull a single element value from the search output. Every public method other than
 * the constructor returns an error string that is null on success and turns exceptions into that
 * string instead of throwing.
 */
using System;
using System.Security;
using System.Text;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALCampaignManagerWS;
using Welbeza.WebServices.ALSearchWS;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    class ScoreRuleDefinition:BaseFacade
    {
        #region class level declaration
        string InstallationDir;        
        string WebServiceUrl;        
        Helper HelperObj;        
        /// <summary>
        /// Created in the constructor and used by the create, update, delete and copy calls.
        /// </summary>
        ALCampaignManagerWS ALCMWebService;
        public Search ALSearchWebService;
        #endregion
        #region Constructor
        /// <summary>
        /// Throws when no URL is found, so an existing instance always holds a proxy with header
        /// and URL set.
        /// </summary>
        public ScoreRuleDefinition(string SessionID, string UserID, string TenantName, string CurrentLanguage):base(SessionID,UserID,TenantName,CurrentLanguage)
        {   
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            // The URL comes from a lookup keyed by the fixed service name ALCampaignManagerWS, not
            // by tenant.
            WebServiceUrl = Welbeza.ALCommon.GetWebServiceURL("ALCampaignManagerWS");           
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALCMWebService = new ALCampaignManagerWS();
                // The header is built by the helper created just above, from the same session,
                // user, tenant and language values.
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();
                ALCMWebService.Url = WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }
        #endregion
        #region Public MEthods
        /// <summary>
        /// Passes the caller's XML through unchanged. The service may rewrite it through ref and
        /// reports the new ID through the out parameter. The ID is set to null first so it is
        /// assigned even when an exception skips the call.
        /// </summary>
        public string CreateScoreRuleDefinition(ref string InputXml,out string ScoreRuleDefinitionID)
        {
            string ErrorXML = null;           
            ScoreRuleDefinitionID = null;
            try
            {
                Logger.WriteProfileLog("CreateScoreRuleDefinition", "Start");               
                ErrorXML = ALCMWebService.  CreateScoreRuleDefinition(ref InputXml, out ScoreRuleDefinitionID);
                if (ErrorXML != null)
                {
                    Helper.PrepareErrorXML(ErrorXML, "CreateScoreRuleDefinition"); ;
                }
                                   
            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "CreateScoreRuleDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("CreateScoreRuleDefinition", "End");
            }
            return ErrorXML;
        }
        /// <summary>
        /// Pure pass-through: the caller builds the whole update XML, and any change the service
        /// makes comes back through the ref parameter.
        /// </summary>
        public string UpdateScoreRuleDefinition(ref string InputXml )
        {
            string ErrorXML = null;
            
            try
            {
                Logger.WriteProfileLog("UpdateScoreRuleDefinition", "Start");
                ErrorXML=ALCMWebService.UpdateScoreRuleDefinition(ref InputXml);      
                if (ErrorXML != null)
                {
                    Helper.PrepareErrorXML(ErrorXML, "ErroXml");
                }
                
            }
            catch (Exception ex)
            {
                // An exception from the proxy call becomes the returned error string rather than
                // propagating to the caller.
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "UpdateScoreRuleDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateScoreRuleDefinition", "End");
            }
            return ErrorXML;
        }
        /// <summary>
        /// Pass-through like update; the caller's XML alone decides what is deleted.
        /// </summary>
        public string DeleteScoreRuleDefinition(ref string InputXml)
        {
            string ErrorXML = null;
            try
            {
                Logger.WriteProfileLog("DeleteScoreRuleDefinition", "Start");
                ErrorXML = ALCMWebService.DeleteScoreRuleDefinition(ref InputXml); ;
                if (ErrorXML!= null)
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
                Logger.WriteProfileLog("DeleteScoreRuleDefinition", "End");
            }
            return ErrorXML;
        }
        /// <summary>
        /// Builds the SEARCH request in a fixed order: the ID filter, an optional SELECTLIST, an
        /// optional folder RELATIONSHIP, then the closing tags. It then runs the request through
        /// GetHierarchialData. For example, basic info only without folder details yields
        /// FILTERLIST, then SELECTLIST, then the closing tags.
        /// </summary>
        public string GetScoreRuleDefinitionByID(string ScoreRuleDefinitionID, bool GetScoreRuleDefinitionFolderDetails, bool GetOnlyBasicInfo, out string OutputXml)
        {
            string ErrorXml = null;
            StringBuilder StringBuilderObj = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionByID", "Start");
                StringBuilderObj = new StringBuilder();
                // Placeholders 0 to 3 take the base class's session values and placeholder 4 takes
                // the escaped ID. AppendFormat reads braces as placeholders, so any literal brace
                // added to these templates must be written doubled.
                StringBuilderObj.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>SCORERULEDEFINITION</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>SCORERULEDEFINITIONID</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                    </FILTER>
							                </FILTERLIST>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, SecurityElement.Escape(ScoreRuleDefinitionID));

                // This requests just the six listed fields, which include SCORERULEDEFCOGNITOID
                // read by GetCognitoScoreRuleDefinitionID; when the flag is false, no SELECTLIST
                // is sent.
                if (GetOnlyBasicInfo)
                {
                    StringBuilderObj.AppendFormat(@"<SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCORERULEDEFINITIONID</FIELDNAME>
                                                            <ALIAS>SCORERULEDEFINITIONID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCORERULEDEFNAME</FIELDNAME>
                                                            <ALIAS>SCORERULEDEFNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCORERULEDEFDESCRIPTION</FIELDNAME>
                                                            <ALIAS>SCORERULEDEFDESCRIPTION</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCORERULEDEFCREATEDON</FIELDNAME>
                                                            <ALIAS>SCORERULEDEFCREATEDON</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCORERULEDEFMODIFIEDON</FIELDNAME>
                                                            <ALIAS>SCORERULEDEFMODIFIEDON</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCORERULEDEFCOGNITOID</FIELDNAME>
                                                            <ALIAS>SCORERULEDEFCOGNITOID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>");
                }
                // Adds the FOLDER_SCORERULEDEFINITION relationship with hierarchy BOTTOMUP, so
                // folder data is requested together with the definition.
                if (GetScoreRuleDefinitionFolderDetails)
                {
                    StringBuilderObj.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_SCORERULEDEFINITION' HIERARCHY='BOTTOMUP'/>");
                }

                // The closing tags must come after both optional parts, or the request would not
                // be well-formed XML.
                StringBuilderObj.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");                
                // GetHierarchialData runs the search; its output becomes OutputXml and its error
                // string becomes the method's result.
                ErrorXml = HelperObj.GetHierarchialData(StringBuilderObj.ToString(), out OutputXml);
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetScoreRuleDefinitionByID");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetScoreRuleDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("GetScoreRuleDefinition", "End");
            }
            return ErrorXml;
        }
        /// <summary>
        /// Targets FOLDER entities instead, filtering on the definition ID through
        /// FOLDER_SCORERULEDEFINITION marked BOTTOMUP to reach the folder linked to that
        /// definition.
        /// </summary>
        public string GetScoreRuleDefinitionFolderByID(string ScoreRuleDefinitionID, out string OutputXml)
        {
            string ErrorXml = null;
            StringBuilder StringBuilderObj = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionFolderByID", "Start");
                StringBuilderObj = new StringBuilder();
                StringBuilderObj.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>SCORERULEDEFINITIONID</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_SCORERULEDEFINITION</RELATIONSHIPNAME>
							                    </FILTER>
							                    </FILTERLIST>
                                            </TARGETENTITY>
					                    </SEARCH>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, SecurityElement.Escape(ScoreRuleDefinitionID)); ;
                // The same helper call as the definition lookup; only the request text differs.
                ErrorXml = HelperObj.GetHierarchialData(StringBuilderObj.ToString(), out OutputXml);
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetScoreRuleDefinitionFolderByID");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetScoreRuleDefinitionFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionFolderByID", "End");
            }
            return ErrorXml;
        }
        /// <summary>
        /// Runs the basic-info lookup without folder details and reads SCORERULEDEFCOGNITOID from
        /// its output. The out value stays null when the lookup returns an error. Profile log
        /// entries come only from the inner lookup.
        /// </summary>
        public string GetCognitoScoreRuleDefinitionID(string ScoreRuleDefinitionID,out string CognitoScoreRuleDefinitionID)
        {
            string ErrorXml = null;
            CognitoScoreRuleDefinitionID = null;
            string Output = null;
            try
            {
                ErrorXml = GetScoreRuleDefinitionByID(ScoreRuleDefinitionID, false, true, out Output);
                if (ErrorXml == null)
                {
                    // The element is read only when the lookup succeeded, so a failed search never
                    // reaches this parse.
                    Helper.GetElementValue(Output, "SCORERULEDEFCOGNITOID", out CognitoScoreRuleDefinitionID);
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetCognitoScoreRuleDefinitionID");
            }
            return ErrorXml;
        }
        /// <summary>
        /// Chains onto the folder search and reads its FOLDERID element; FolderID stays null if the
        /// search returns an error. No profile log entries are written here beyond those of the
        /// inner search.
        /// </summary>
        public string GetScoreRuleDefinitionFolderID(string ScoreRuleDefinitionID, out string FolderID)
        {
            string ErrorXml = null;
            string OutputXml = null;
            FolderID = null;
            try
            {
                ErrorXml = GetScoreRuleDefinitionFolderByID(ScoreRuleDefinitionID, out OutputXml);
                if (ErrorXml == null)
                {
                    Helper.GetElementValue(OutputXml, "FOLDERID", out FolderID);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the chained search or the element read become the returned error
                // string.
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetCognitoScoreRuleDefinitionID");
            }
            return ErrorXml;
        }
        /// <summary>
        /// Lists the definitions under one folder, filtered top-down through the folder
        /// relationship and sorted ascending on SCORERULEDEFNAME.
        /// </summary>
        public string GetScoreRuleDefinitionList(string ParentScoreRuleDefinitionFolderID, out string OutputXml)
        {
            string ErrorXml = null;
            StringBuilder StringBuilderObj = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionList", "Start");
                StringBuilderObj = new StringBuilder();
                // The SORTLIST sits before the FILTERLIST, and the filter walks
                // FOLDER_SCORERULEDEFINITION as TOPDOWN from the given folder. Placeholder 4 takes
                // the escaped folder ID, so a folder ID of A&B is sent as A&amp;B. No count limit
                // is part of this request.
                StringBuilderObj.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>SCORERULEDEFINITION</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
								                <SORTEXPRESSION>
									                <SORTORDER>ASC</SORTORDER>
									                <COLUMNNAME>SCORERULEDEFNAME</COLUMNNAME>
								                </SORTEXPRESSION>
							                </SORTLIST>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SCORERULEDEFINITION</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>", this.CurrentLanguage, this.TenantName, this.UserID, this.SessionID, SecurityElement.Escape(ParentScoreRuleDefinitionFolderID));
                // The sorted search output is handed back unchanged through OutputXml.
                ErrorXml = HelperObj.GetHierarchialData(StringBuilderObj.ToString(), out OutputXml);
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetScoreRuleDefinitionList");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetScoreRuleDefinitionList");
            }
            finally
            {
                Logger.WriteProfileLog("GetScoreRuleDefinitionList", "End");
            }
            return ErrorXml;
        }
        /// <summary>
        /// Pass-through to the service's copy operation. The source ID and entity config XML go in,
        /// NewScoreRuleDefinitionDetails may be rewritten through ref, and the new ID comes back
        /// out. The new ID stays null whenever the call fails before the service sets it.
        /// </summary>
        public string CopyScoreRuleDefinition(string SourceScoreRuleDefinitionID, ref string NewScoreRuleDefinitionDetails, string CopyScoreRuleDefinitionEntityConfigXml, out string NewScoreRuleDefinitionID)
        {
            string ErrorXML = null;
            NewScoreRuleDefinitionID = null;
            try
            {
                Logger.WriteProfileLog("CopyScoreRuleDefinition", "Start");
                ErrorXML = ALCMWebService.CopyScoreRuleDefinition(SourceScoreRuleDefinitionID, ref NewScoreRuleDefinitionDetails, CopyScoreRuleDefinitionEntityConfigXml, out NewScoreRuleDefinitionID);
                if (ErrorXML != null)
                {
                    Helper.PrepareErrorXML(ErrorXML, "CopyScoreRuleDefinition"); ;
                }

            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "CopyScoreRuleDefinition");
            }
            finally
            {
                // The End entry is written on every path, including a caught exception.
                Logger.WriteProfileLog("CopyScoreRuleDefinition", "End");
            }
            return ErrorXML;
        }
        #endregion
       
    }
}
