/*
 * Wraps score-definition operations for the campaign manager facade. Create, update, delete and
 * copy go straight to a web service proxy that the constructor sets up, while the read methods
 * build a SEARCH XML request and pass it to HelperObj.GetHierarchialData. Every public method
 * returns an error string that is null on success and hands its data back through out or ref
 * parameters; exceptions are caught and turned into that error string through
 * Helper.PrepareExceptionErrorXML. The constructor must succeed before anything else runs, because
 * it sets the proxy's URL and header and throws when no URL is configured.
 * GetCognitoScoreDefinitionID and GetScoreDefinitionFolderID build on the two search methods and
 * read one element from their output.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Security;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess 
{
    /// <summary>
    /// Inherits from BaseFacade, which supplies the CurrentLanguage, TenantName, UserID and
    /// SessionID values written into every SESSIONINFO element below. Each instance is bound to one
    /// session, since the constructor captures those values in HelperObj and in the proxy header.
    /// </summary>
    internal class ScoreDefinition: BaseFacade
    {

        #region  Member Variables

        private string InstallationDir;
        private string WebServiceUrl;
        /// <summary>
        /// Built from the same four session values as the base class; it supplies the proxy's
        /// request header and runs every search through GetHierarchialData.
        /// </summary>
        private Helper HelperObj;
        /// <summary>
        /// Used by the create, update, delete and copy methods. Once the constructor has returned,
        /// this proxy is always assigned, because the constructor throws instead of leaving it
        /// null.
        /// </summary>
        private Welbeza.WebServices.ALCampaignManagerWS.ALCampaignManagerWS ALCMWebService;
        public Welbeza.WebServices.ALSearchWS.Search ALSearchWebService;
       
        #endregion

        #region Constructor
        public ScoreDefinition(String SessionID, String UserID, String TenantName, String CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // Read once per instance.
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            // The URL is looked up by the service name ALCampaignManagerWS. A null or empty result
            // takes the else branch, so no instance can exist without a configured proxy.
            WebServiceUrl = ALCommon.GetWebServiceURL("ALCampaignManagerWS");
            if (!String.IsNullOrEmpty(WebServiceUrl))
            {
                ALCMWebService = new Welbeza.WebServices.ALCampaignManagerWS.ALCampaignManagerWS();
                // The header from HelperObj is attached once here and then carried by every proxy
                // call this instance makes, so the session values cannot change after
                // construction.
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();                
                ALCMWebService.Url = WebServiceUrl;
            }
            else
            {
                // Unlike the other methods, the constructor reports a missing URL by throwing, so
                // callers must be ready for an exception when they create the object.
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }

        public string CreateScoreDefinition(ref string InputXml, out string ScoreDefinitionID)
        {
            String ErrorString = null;
            // The out parameter is set before the try block so it is definitely assigned when the
            // catch path returns; if the proxy throws, the caller gets a null ID together with the
            // error string.
            ScoreDefinitionID = null;
            try
            {
                Logger.WriteProfileLog("CreateScoreDefinition", "Start");
                // InputXml is passed by ref, so the caller's string can come back changed by the
                // service.
                ErrorString = ALCMWebService.CreateScoreDefinition(ref InputXml, out ScoreDefinitionID);
                // A non-null result means the service reported an error; it is passed to
                // Helper.PrepareErrorXML along with the method name before being returned.
                if (ErrorString != null)
                {
                    Helper.PrepareErrorXML(ErrorString, "CreateScoreDefinition");
                }
            }
            catch (Exception err)
            {
                // Any exception, including one from the proxy or from logging, becomes the
                // returned error string, so callers check the return value rather than catch
                // exceptions.
                ErrorString = Helper.PrepareExceptionErrorXML(err, "CreateScoreDefinition");
            }
            finally
            {
                // Placed in finally so the End entry is written on the success, error and
                // exception paths alike.
                Logger.WriteProfileLog("CreateScoreDefinition", "End");
            }

            return ErrorString;
        }

        public string UpdateScoreDefinition(ref string InputXml)
        {
            // Follows the same pattern as CreateScoreDefinition but returns no ID; InputXml is
            // passed by ref so the service can rewrite it.
            String ErrorString = null;
           
            try
            {
                Logger.WriteProfileLog("UpdateScoreDefinition", "Start");
                // The service's return value is the method's result: null means the update
                // succeeded.
                ErrorString = ALCMWebService.UpdateScoreDefinition(ref InputXml);
                if (ErrorString != null)
                {
                    Helper.PrepareErrorXML(ErrorString, "ErroXml");
                }
            }
            catch (Exception err)
            {
                ErrorString = Helper.PrepareExceptionErrorXML(err, "UpdateScoreDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateScoreDefinition", "End");
            }

            return ErrorString;
        }

        public string DeleteScoreDefinition(ref string InputXml)
        {
            // Forwards the caller's XML to the service's delete operation by ref and returns its
            // error string, or an exception error string if the call throws.
            String ErrorString = null;
            
            try
            {
                Logger.WriteProfileLog("DeleteScoreDefinition", "Start");
                ErrorString = ALCMWebService.DeleteScoreDefinition(ref InputXml);
                if (ErrorString != null)
                {
                    Helper.PrepareErrorXML(ErrorString, "DeleteScoreDefinition");
                }
            }
            catch (Exception err)
            {
                ErrorString = Helper.PrepareExceptionErrorXML(err, "DeleteScoreDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteScoreDefinition", "End");
            }

            return ErrorString;
        }

        /*
         * Method used to retrieve score definition details based on input score definition id
        */
        public string GetScoreDefinitionByID(string ScoreDefinitionID, bool GetScoreDefinitionFolderDetails,
                                        bool GetOnlyBasicInfo, out String OutputXml)
        {
            // Builds a SEARCH request for one score definition and returns its result XML through
            // OutputXml. The two flags append optional parts to the request before it is closed.
            String ErrorString = null; 
            StringBuilder InputXml = null;
            // Set to null so OutputXml is assigned even when an exception skips the search.
            OutputXml = null;
            try
            {
               Logger.WriteProfileLog("GetScoreDefinitionByID", "Start");

               InputXml = new StringBuilder();
               // Opens the request with SESSIONINFO and a single case-insensitive EQUALTO filter
               // on SCOREDEFINITIONID. The ID goes through SecurityElement.Escape, so an ID such
               // as a&b is written as a&amp;b and cannot break the XML. TARGETENTITY is
               // deliberately left open here so the later appends can add to it.
               InputXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>SCOREDEFINITION</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                        <FILTER>
								                        <EXPRESSION>SCOREDEFINITIONID</EXPRESSION>
								                        <OPERATOR>EQUALTO</OPERATOR>
								                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                        </FILTER>
							                        </FILTERLIST>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(ScoreDefinitionID));

               // When GetOnlyBasicInfo is true, a SELECTLIST limits the result to the listed
               // fields, including SCOREDEFCOGNITOID, which GetCognitoScoreDefinitionID depends
               // on. When it is false, no SELECTLIST is sent at all.
               if (GetOnlyBasicInfo)
               {
                   // This literal is a format string with no arguments, so adding a literal { or }
                   // to it would make AppendFormat throw a FormatException that the catch turns
                   // into an error string.
                   InputXml.AppendFormat(@"<SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFINITIONID</FIELDNAME>
                                                            <ALIAS>SCOREDEFINITIONID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFNAME</FIELDNAME>
                                                            <ALIAS>SCOREDEFNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFDESCRIPTION</FIELDNAME>
                                                            <ALIAS>SCOREDEFDESCRIPTION</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFSTATUS</FIELDNAME>
                                                            <ALIAS>SCOREDEFSTATUS</ALIAS>
                                                        </EXPRESSION>

                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFSTATUS</FIELDNAME>
                                                            <ALIAS>SCOREDEFSTATUS</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFFREQUENCY</FIELDNAME>
                                                            <ALIAS>SCOREDEFFREQUENCY</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFFREQUENCYUNIT</FIELDNAME>
                                                            <ALIAS>SCOREDEFFREQUENCYUNIT</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFLASTEXECUTEDON</FIELDNAME>
                                                            <ALIAS>SCOREDEFLASTEXECUTEDON</ALIAS>
                                                        </EXPRESSION>
                                                        
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFSCHEDULETOEXECUTEON</FIELDNAME>
                                                            <ALIAS>SCOREDEFSCHEDULETOEXECUTEON</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFEXPIRESON</FIELDNAME>
                                                            <ALIAS>SCOREDEFEXPIRESON</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFCREATEDON</FIELDNAME>
                                                            <ALIAS>SCOREDEFCREATEDON</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFMODIFIEDON</FIELDNAME>
                                                            <ALIAS>SCOREDEFMODIFIEDON</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFEXECUTIONSTATUS</FIELDNAME>
                                                            <ALIAS>SCOREDEFEXECUTIONSTATUS</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>SCOREDEFCOGNITOID</FIELDNAME>
                                                            <ALIAS>SCOREDEFCOGNITOID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>");
               }

               // Adds the FOLDER_SCOREDEFINITION relationship with BOTTOMUP hierarchy, asking the
               // search to include the folder that holds the definition.
               if (GetScoreDefinitionFolderDetails)
               {
                   InputXml.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_SCOREDEFINITION' HIERARCHY='BOTTOMUP'/>");
               }

               // Closes TARGETENTITY and SEARCH. Any optional element must be appended before this
               // line, or it would fall outside the request document.
               InputXml.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");

               // The finished request is run through HelperObj, and the search result comes back
               // through OutputXml.
               ErrorString = HelperObj.GetHierarchialData(InputXml.ToString(), out OutputXml);
               if (ErrorString != null)
               {
                   Helper.PrepareErrorXML(ErrorString, "GetScoreDefinitionByID");
               }
           }
           catch (Exception err)
           {
               ErrorString = Helper.PrepareExceptionErrorXML(err, "GetScoreDefinition");
           }
           finally
           {
               Logger.WriteProfileLog("GetScoreDefinition", "End");
           }
           return ErrorString;
        }

        /*  
         * Method used to retrieve score definition folder details based on the score definition's id
        */
        public string GetScoreDefinitionFolderByID(string ScoreDefinitionID, out String OutputXml)
        {
            // Searches for the FOLDER linked to the given score definition. The filter travels the
            // FOLDER_SCOREDEFINITION relationship with IsParent set to BOTTOMUP, so it goes from
            // the definition up to its folder.
            String ErrorString = null;
            StringBuilder InputXml = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetScoreDefinitionFolderByID", "Start");

                InputXml = new StringBuilder();
                // Unlike GetScoreDefinitionByID, this request is built in one complete
                // AppendFormat call, with only the ID escaped.
                InputXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                        <FILTER>
								                        <EXPRESSION>SCOREDEFINITIONID</EXPRESSION>
								                        <OPERATOR>EQUALTO</OPERATOR>
								                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_SCOREDEFINITION</RELATIONSHIPNAME>
							                        </FILTER>
							                        </FILTERLIST>
                                            </TARGETENTITY>
					                    </SEARCH>"
                                        , CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(ScoreDefinitionID));

                // On success, OutputXml holds the folder search result that
                // GetScoreDefinitionFolderID reads FOLDERID from.
                ErrorString = HelperObj.GetHierarchialData(InputXml.ToString(), out OutputXml);
                if (ErrorString != null)
                {
                    Helper.PrepareErrorXML(ErrorString, "GetScoreDefinitionFolderByID");
                }
            }
            catch (Exception err)
            {
                ErrorString = Helper.PrepareExceptionErrorXML(err, "GetScoreDefinitionFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetScoreDefinitionFolderByID", "End");
            }
            return ErrorString;
        }

        /*
         * Method used to retrieve cognito score definition id based on the score definition's id
        */
        public string GetCognitoScoreDefinitionID(string ScoreDefinitionID, out string CognitoScoreDefinitionID)
        {
            // Writes no profile log of its own; the inner GetScoreDefinitionByID call writes the
            // Start and End entries.
            String ErrorString = null;
            String OutputXml = null;
            CognitoScoreDefinitionID = null;
            try
            {
                // Folder details are off and basic info is on, so the request carries the
                // SELECTLIST that includes SCOREDEFCOGNITOID.
                ErrorString = GetScoreDefinitionByID(ScoreDefinitionID, false, true, out OutputXml);
                // The element is read only when the search reported no error; on any error
                // CognitoScoreDefinitionID stays null and the error string is returned.
                if (ErrorString == null)
                {
                    // The element name passed here must match the alias in
                    // GetScoreDefinitionByID's SELECTLIST.
                    Helper.GetElementValue(OutputXml, @"SCOREDEFCOGNITOID", out CognitoScoreDefinitionID);
                }
            }
            catch (Exception err)
            {
                ErrorString = Helper.PrepareExceptionErrorXML(err, "GetCognitoScoreDefinitionID");
            }
            return ErrorString;
        }

       /*     
         * Method used to retrieve score definition's folder id based on the score definition's id
        */
        public string GetScoreDefinitionFolderID(string ScoreDefinitionID, out string FolderID)
        {
            // Same two-step pattern as GetCognitoScoreDefinitionID, but it runs the folder search
            // and reads FOLDERID from its output.
            String ErrorString = null;
            String OutputXml = null;
            FolderID = null;
            try
            {
                ErrorString = GetScoreDefinitionFolderByID(ScoreDefinitionID, out OutputXml);
                // When the folder search fails, FolderID stays null and that search's error string
                // is returned.
                if (ErrorString == null)
                {
                    Helper.GetElementValue(OutputXml, @"FOLDERID", out FolderID);
                }
            }
            catch (Exception err)
            {
                ErrorString = Helper.PrepareExceptionErrorXML(err, "GetCognitoScoreDefinitionID");
            }
            return ErrorString;
        }

        /*
         * Method used to retrieve score definition list details based on the parent folder's id
        */
        public string GetScoreDefinitionList(String ParentScoreDefinitionFolderID,out string OutputXml)
        {
            // Lists the score definitions inside one folder, sorted in ascending order by
            // SCOREDEFNAME.
            String ErrorString = null;
            StringBuilder InputXml = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetScoreDefinitionList", "Start");

                InputXml = new StringBuilder();
                // The filter matches FOLDERID through FOLDER_SCOREDEFINITION with IsParent set to
                // TOPDOWN, the opposite direction to the folder lookup, so it goes from the parent
                // folder down to its definitions. Only the folder ID is escaped.
                InputXml.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>SCOREDEFINITION</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
									        <SORTEXPRESSION>
										        <SORTORDER>ASC</SORTORDER>
										        <COLUMNNAME>SCOREDEFNAME</COLUMNNAME>
									        </SORTEXPRESSION>
								        </SORTLIST>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SCOREDEFINITION</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(ParentScoreDefinitionFolderID));

                // OutputXml receives the sorted list; it stays null if the search throws.
                ErrorString = HelperObj.GetHierarchialData(InputXml.ToString(), out OutputXml);
                if (ErrorString != null)
                {
                    Helper.PrepareErrorXML(ErrorString, "GetScoreDefinitionList");
                }
            }
            catch (Exception err)
            {
                ErrorString = Helper.PrepareExceptionErrorXML(err, "GetScoreDefinitionList");
            }
            finally
            {
                Logger.WriteProfileLog("GetScoreDefinitionList", "End");
            }
            return ErrorString;
        }

        public string CopyScoreDefinition(string SourceScoreDefinitionID, ref string NewScoreDefinitionDetails,
                        string CopyScoreDefinitionEntityConfigXml, out string NewScoreDefinitionID)
        {
            // Forwards the source ID, the new definition's details by ref and the entity
            // configuration XML to the service's copy operation, and returns the new ID through
            // NewScoreDefinitionID.
            String ErrorString = null;
            // Set before the try block so the out parameter is assigned even when the proxy call
            // throws.
            NewScoreDefinitionID = null;
            try
            {
                Logger.WriteProfileLog("CopyScoreDefinition", "Start");

                // NewScoreDefinitionDetails is passed by ref, so the caller's string may come back
                // changed by the service together with the new ID.
                ErrorString = ALCMWebService.CopyScoreDefinition(SourceScoreDefinitionID, ref NewScoreDefinitionDetails, 
                                        CopyScoreDefinitionEntityConfigXml, out NewScoreDefinitionID);

                if (ErrorString != null)
                {
                    Helper.PrepareErrorXML(ErrorString, "CopyScoreDefinition");
                }
            }
            catch (Exception err)
            {
                ErrorString = Helper.PrepareExceptionErrorXML(err, "CopyScoreDefinition");
            }
            finally
            {
                Logger.WriteProfileLog("CopyScoreDefinition", "End");
            }

            return ErrorString;
        }
        
        #endregion
    }
}
