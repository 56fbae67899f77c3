/*
 * Passes campaign create, update, delete and copy requests through to a remote campaign manager
 * web service, and builds XML search requests to read campaigns, their folders and folder
 * contents. The constructor sets up one service proxy and a Helper for the caller's session; every
 * later call depends on both. Each public method returns null on success and an error string
 * otherwise, and results come back through out or ref parameters. Exceptions are caught and turned
 * into error strings, so callers never see them. Lookups that fetch one value (Cognito campaign
 * ID, folder ID) call the search methods and then read a single element from the result XML.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Xml.Schema;
using System.Security;

using Welbeza.Solutions.Facade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    /// <summary>
    /// Each instance is bound to one session, user, tenant and language, which the base class keeps
    /// and which go into every request header and search XML built here.
    /// </summary>
    internal class Campaign : BaseFacade
    {           		
        private string InstallationDir;             
		private string WebServiceUrl;

        
        /// <summary>
        /// Built in the constructor from the same session values as the base class, and used both
        /// for the request header and for running hierarchical searches.
        /// </summary>
        Helper HelperObj = null;
        /// <summary>
        /// Assigned only in the constructor, which throws if no URL is configured, so every method
        /// of a constructed instance can call it without a null check.
        /// </summary>
        WebServices.ALCampaignManagerWS.ALCampaignManagerWS ALCMWebService = null;
        public WebServices.ALSearchWS.Search ALSearchWebService; 

        /// <summary>
        /// Helper is created before the URL lookup, because the proxy needs the header that Helper
        /// builds.
        /// </summary>
        public Campaign(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : 
            base(SessionID, UserID, TenantName, CurrentLanguage)       
        {
			InstallationDir = ALSolutionCommon.GetInstallationDir();	
            HelperObj       = new Helper(SessionID, UserID, TenantName, CurrentLanguage);

			// The URL is looked up by the service name, and an empty or missing value stops
			// construction.
			WebServiceUrl = Welbeza.ALCommon.GetWebServiceURL("ALCampaignManagerWS");
			if( !string.IsNullOrEmpty(WebServiceUrl) )
			{
                ALCMWebService = new WebServices.ALCampaignManagerWS.ALCampaignManagerWS();
                // Sets the header once per proxy, so every call made through this instance carries
                // the same session identity.
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();
				ALCMWebService.Url = WebServiceUrl;                
            }
			else
			{
                // Construction fails here rather than leaving a proxy that would fail later on its
                // first call.
                throw new Exception("WebService Url Not Found in web configuration xml");
            }            
        }


        #region from communication webservice to CM web service

        /// <summary>
        /// Forwards the input XML unchanged; because it is passed by ref, the service can send back
        /// a changed InputXml, and CampaignID receives the new campaign's ID.
        /// </summary>
        public string CreateCampaign(ref string InputXml, out string CampaignID)
        {
            string retValue = null;
            // The out value is assigned before the try block, so it is already set to null when
            // the catch path returns.
            CampaignID = null;
            try
            {
                Logger.WriteProfileLog("CreateCampaign", "Start");
                // A null result means success; any other value is treated as an error description
                // from the service.
                retValue = ALCMWebService.CreateCampaign(ref InputXml, out CampaignID);
                if (retValue != null)
                {
                    Helper.PrepareErrorXML(retValue, "CreateCampaign");
                }
            }
            catch (Exception ex)
            {
                // Replaces any partial result with an error string built from the exception, so
                // the method returns an error instead of throwing.
                retValue = Helper.PrepareExceptionErrorXML(ex, "CreateCampaign");
            }
            finally
            {
                // Runs in finally, so every Start entry gets a matching End entry even when the
                // call throws.
                Logger.WriteProfileLog("CreateCampaign", "End");
            }

            return retValue;
        }

        /// <summary>
        /// Follows the same pattern as CreateCampaign: null means success, InputXml is passed by
        /// ref, and exceptions become error strings.
        /// </summary>
        public string UpdateCampaign(ref string InputXml)
        {
            string retValue = null;
            try
            {
                Logger.WriteProfileLog("UpdateCampaign", "Start");
                retValue = ALCMWebService.UpdateCampaign(ref InputXml);
                if (retValue != null)
                {
                    Helper.PrepareErrorXML(retValue, "ErroXml");
                }
            }
            catch (Exception ex)
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "UpdateCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateCampaign", "End");
            }           
            return retValue;
        }

        /// <summary>
        /// Deletes the campaign described by InputXml through the service, with the same error
        /// convention and Start/End profiling as the other pass-through methods.
        /// </summary>
        public string DeleteCampaign(ref string InputXml)
        {
            string retValue = null;
            try
            {
                Logger.WriteProfileLog("DeleteCampaign", "Start");
                retValue = ALCMWebService.DeleteCampaign(ref InputXml);
                if (retValue != null)
                {
                    Helper.PrepareErrorXML(retValue, "DeleteCampaign");
                }
            }
            catch (Exception ex)
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "DeleteCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteCampaign", "End");
            } 
            return retValue;
        }

        /// <summary>
        /// Copies SourceCampaignID into a new campaign; NewCampaignDetails is passed by ref, the
        /// entity config XML is passed through as is, and NewCampaignID stays null unless the
        /// service sets it.
        /// </summary>
        public string CopyCampaign(string SourceCampaignID, ref string NewCampaignDetails,string CopyCampaignEntityConfigXml ,out string NewCampaignID)
        {
            string retValue = null;
            NewCampaignID   = null;

            try
            {
                Logger.WriteProfileLog("CopyCampaign", "Start");
                retValue = ALCMWebService.CopyCampaign(SourceCampaignID, ref NewCampaignDetails, CopyCampaignEntityConfigXml, out NewCampaignID);
                if (retValue != null)
                {
                    Helper.PrepareErrorXML(retValue, "CopyCampaign");
                }
            }
            catch (Exception ex)
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "CopyCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("CopyCampaign", "End");
            }
           
            return retValue;
        }

        /// <summary>
        /// Builds a CAMPAIGN search in up to four pieces: the filter, an optional select list, an
        /// optional folder relationship, and the closing tags. The optional pieces must be appended
        /// before the closing TARGETENTITY tag. For example, GetOnlyBasicInfo=true with
        /// GetCampaignFolderDetails=false gives the filter, the four-column select list, and then
        /// the closing tags.
        /// </summary>
        public string GetCampaignByID(string CampaignID, bool GetCampaignFolderDetails, bool GetOnlyBasicInfo, out string OutputXml)
        {
            string retValue = null;
            StringBuilder SearchXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetCampaignByID", "Start");
                SearchXml = new StringBuilder();        

                // SecurityElement.Escape replaces XML special characters in the campaign ID, so an
                // ID such as a<b stays inside EXPRESSIONVALUE as text instead of breaking the
                // markup.
                SearchXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
					                        <TARGETOBJECT>CAMPAIGN</TARGETOBJECT>
					                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
					                        <TARGETENTITY>
                                                <FILTERLIST>
								                    <FILTER>
									                    <EXPRESSION>CAMPAIGNID</EXPRESSION>
									                    <OPERATOR>EQUALTO</OPERATOR>
									                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
								                    </FILTER>
							                    </FILTERLIST>",
                                                    this.CurrentLanguage,
                                                    this.TenantName,
                                                    this.UserID,
                                                    this.SessionID,
                                                    SecurityElement.Escape(CampaignID));

                // Select basic columns 
                if (GetOnlyBasicInfo)
                {
                    // With no select list the search has no column restriction. This list limits
                    // the result to four fields, including the Cognito ID that
                    // GetCognitoCampaignID reads.
                    SearchXml.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
			                                            <FIELDNAME>CAMPAIGNID</FIELDNAME>
			                                            <ALIAS>CAMPAIGNID</ALIAS>
		                                            </EXPRESSION>
		                                            <EXPRESSION>
			                                            <FIELDNAME>CAMPAIGNNAME</FIELDNAME>
			                                            <ALIAS>CAMPAIGNNAME</ALIAS>
		                                            </EXPRESSION>
                                                    <EXPRESSION>
			                                            <FIELDNAME>CAMPAIGNDESCRIPTION</FIELDNAME>
			                                            <ALIAS>CAMPAIGNDESCRIPTION</ALIAS>
		                                            </EXPRESSION>
                                                    <EXPRESSION>
			                                            <FIELDNAME>CAMPAIGNCOGNITOCAMPAIGNID</FIELDNAME>
			                                            <ALIAS>CAMPAIGNCOGNITOCAMPAIGNID</ALIAS>
		                                            </EXPRESSION>
	                                            </SELECTLIST>");

                }

                //This relationship is required when u want to get the campaign folder
                if (GetCampaignFolderDetails)
                {
                    // BOTTOMUP walks from the campaign up to the folder that contains it through
                    // FOLDER_CAMPAIGN.
                    SearchXml.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_CAMPAIGN' HIERARCHY='BOTTOMUP'/>");
                }

                // Closes the TARGETENTITY and SEARCH elements opened by the first fragment, so it
                // must be the last piece appended.
                SearchXml.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");
                // OutputXml is filled by Helper; a non-null retValue marks a failed search.
                retValue = HelperObj.GetHierarchialData(SearchXml.ToString(), out OutputXml);
                if (retValue != null)
                {
                    Helper.PrepareErrorXML(retValue, "GetCampaignByID");
                }
            }
            catch (Exception ex)
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "GetCampaign");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaign", "End");
            }
            return retValue;
        }

        
        /// <summary>
        /// Searches FOLDER entities instead of campaigns, filtering on the campaign ID through
        /// FOLDER_CAMPAIGN in the bottom-up direction to find the folder that holds the campaign.
        /// </summary>
        public string GetCampaignFolderByID(string CampaignID, out string OutputXml)
        {
            string retValue = null;
            StringBuilder SearchXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetCampaignFolderByID", "Start");
                SearchXml = new StringBuilder();        

                SearchXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
					                        <TARGETOBJECT>FOLDER</TARGETOBJECT>
					                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
					                        <TARGETENTITY>
                                                <FILTERLIST>
								                    <FILTER>
									                    <EXPRESSION>CAMPAIGNID</EXPRESSION>
									                    <OPERATOR>EQUALTO</OPERATOR>
									                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_CAMPAIGN</RELATIONSHIPNAME>
								                    </FILTER>
							                    </FILTERLIST>;
                                            </TARGETENTITY>
					                    </SEARCH>",
                                            this.CurrentLanguage,
                                            this.TenantName,
                                            this.UserID,
                                            this.SessionID,
                                            SecurityElement.Escape(CampaignID));

                // Runs the same hierarchical search as GetCampaignByID, with the same
                // null-on-success convention.
                retValue = HelperObj.GetHierarchialData(SearchXml.ToString(), out OutputXml);
                if (retValue != null)
                {
                    Helper.PrepareErrorXML(retValue, "GetCampaignFolderByID");
                }
            }    
            catch (Exception ex)
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "GetCampaignFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignFolderByID", "End");
            }
            return retValue;
        }


        /// <summary>
        /// Requests only the basic columns (no folder relationship) and then reads
        /// CAMPAIGNCOGNITOCAMPAIGNID from the result. If the search fails, CognitoCampaignID stays
        /// null and the error string is returned. This method writes no profiling entries of its
        /// own; the inner search writes them.
        /// </summary>
        public string GetCognitoCampaignID(string CampaignID, out string CognitoCampaignID)
        {
            string retValue = null;
            string OutputXml = null;
            CognitoCampaignID = null;
            try
            {
                retValue = GetCampaignByID(CampaignID, false, true, out OutputXml);
                if (retValue == null)
                {
                    // The element is read only after a successful search, because OutputXml is not
                    // meaningful when retValue holds an error.
                    Helper.GetElementValue(OutputXml, "CAMPAIGNCOGNITOCAMPAIGNID", out CognitoCampaignID);
                }
            }
            catch (Exception ex) 
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "GetCognitoCampaignID");
            }
            return retValue;
        }

        /// <summary>
        /// Combines GetCampaignFolderByID with reading one element, so FolderID is set only when
        /// the folder search succeeds.
        /// </summary>
        public string GetCampaignFolderID(string CampaignID, out string FolderID)
        {
            string retValue = null;
            string OutputXml = null;
            FolderID = null;
            try
            {
                retValue = GetCampaignFolderByID(CampaignID, out OutputXml);
                if (retValue == null)
                {
                    // Reads FOLDERID from the folder search result.
                    Helper.GetElementValue(OutputXml, "FOLDERID", out FolderID);
                }
            }
            catch (Exception ex) 
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "GetCognitoCampaignID");
            }
            return retValue;
        }

        /// <summary>
        /// Lists the campaigns directly under a folder: it filters on FOLDERID through
        /// FOLDER_CAMPAIGN from the top down and sorts ascending by campaign name.
        /// </summary>
        public string GetCampaignList(string ParentCampaignFolderID, out string OutputXml)
        {
            string retValue = null;
            StringBuilder SearchXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetCampaignList", "Start");
                SearchXml = new StringBuilder();                
                // The sort list comes before the filter list inside TARGETENTITY, so results
                // arrive already ordered by CAMPAIGNNAME.
                SearchXml.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>CAMPAIGN</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
								                <SORTEXPRESSION>
									                <SORTORDER>ASC</SORTORDER>
									                <COLUMNNAME>CAMPAIGNNAME</COLUMNNAME>
								                </SORTEXPRESSION>
							                </SORTLIST>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_CAMPAIGN</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>",
                                        this.CurrentLanguage,
                                        this.TenantName,
                                        this.UserID,
                                        this.SessionID,
                                        SecurityElement.Escape(ParentCampaignFolderID));

                // OutputXml holds the sorted campaign rows on success; on failure the error string
                // is returned through retValue.
                retValue = HelperObj.GetHierarchialData(SearchXml.ToString(), out OutputXml);
                if (retValue != null)
                {
                    Helper.PrepareErrorXML(retValue, "GetCampaignList");
                }
            }    
            catch (Exception ex)
            {
                retValue = Helper.PrepareExceptionErrorXML(ex, "GetCampaignList");
            }
            finally
            {
                Logger.WriteProfileLog("GetCampaignList", "End");
            }
            return retValue;
        }

        #endregion
    }
}
