/*
 * Exposes extract-template operations to the facade layer. Create, update, delete and copy are
 * passed straight to the ALCampaignManagerWS service proxy. The read operations build SEARCH XML
 * queries and run them through the session helper's GetHierarchialData. Each public method returns
 * an error XML string, or null on success, and turns caught exceptions into error XML instead of
 * throwing them. The constructor is the only code that throws: it does so when no service URL is
 * configured. The two single-value lookups reuse the search methods and then read one element from
 * the result.
 */
using System;
using System.Text;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;


namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    /// <summary>
    /// Contains the Methods catering to 
    /// services related to CampaignManager.ExtractTemplate
    /// Extract Template Interface
    /// </summary>
    internal class ExtractTemplate : BaseFacade
    {
        #region Instance variables

        /// <summary>
        /// Installation directory, resolved once when the object is constructed.
        /// </summary>
        private string InstallationDir;
        /// <summary>
        /// Service address read from configuration under the key "ALCampaignManagerWS". The
        /// constructor refuses to finish when this is null or empty.
        /// </summary>
        private string WebServiceUrl;

        /// <summary>
        /// Session-bound helper built from the same four session values as the base class. It
        /// supplies the service request header and runs every search query here. Error formatting
        /// and element reading go through static Helper members instead.
        /// </summary>
        private Helper HelperObj = null;
        /// <summary>
        /// Proxy used by create, update, delete and copy. It is assigned only in the constructor,
        /// so any instance that finished constructing has it set.
        /// </summary>
        Welbeza.WebServices.ALCampaignManagerWS.ALCampaignManagerWS ALCMWebService;
        /// <summary>
        /// The searches in this class go through HelperObj rather than this field.
        /// </summary>
        public Welbeza.WebServices.ALSearchWS.Search ALSearchWebService;
        #endregion

        #region : Constructor :

        /// <summary>
        /// Builds the object in a fixed order: base session fields, then the helper, then the URL
        /// lookup, then the proxy. If the URL is missing, the caller gets an exception rather than
        /// error XML.
        /// </summary>
        public ExtractTemplate (string SessionID, string UserID
            , string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            // Get the directory where the process is installed.
            InstallationDir = Welbeza.ALSolutionCommon.GetInstallationDir();
            // The helper must exist before the proxy is configured, because the request header
            // comes from it.
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            // The URL is checked before any proxy is created, so an empty configuration never
            // leaves a half-configured proxy behind.
            WebServiceUrl = Welbeza.ALCommon.GetWebServiceURL("ALCampaignManagerWS");
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALCMWebService = new Welbeza.WebServices.ALCampaignManagerWS.ALCampaignManagerWS();
                // The header built by the helper carries this session's details, so later service
                // calls run under the same session, user and tenant.
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();
                ALCMWebService.Url = WebServiceUrl;
            }
            else
            {
                // This is the only failure path in the class that reaches the caller as an
                // exception. Every method below reports failures as returned XML.
                throw new System.Exception("WebService Url Not Found in web configuration xml");
            }
        }

        #endregion


        #region : Internal Methods :

        /// <summary>
        /// This method is used to create the Extract Template.
        /// </summary>
        public string CreateExtractTemplate(ref string InputXml,
           out string ExtractTemplateID)
        {
            // Null means success. Any non-null value is error XML from the service or from
            // exception handling.
            string ErrorXml = null;
            // The out parameter is set before the try, so it is definitely assigned even if the
            // service call throws. In that case the caller sees null.
            ExtractTemplateID = null;
            

            try
            {
                // The Start entry is paired with the End entry in finally, so End is logged even
                // when the call throws.
                Logger.WriteProfileLog("CreateExtractTemplate", "Start");
                // InputXml is passed by ref, so whatever the service writes back into it reaches
                // the caller. The new template's ID comes back through the out parameter.
                ErrorXml = ALCMWebService.CreateExtractTemplate(ref InputXml,
                        out ExtractTemplateID);
                if (ErrorXml != null)
                {
                    // A non-null string from the service is handed to the helper, tagged with this
                    // operation's name.
                    Helper.PrepareErrorXML(ErrorXml, "CreateExtractTemplate");
                }
              
            }
            catch (Exception ex)
            {
                // The exception becomes the returned error XML. ExtractTemplateID stays null
                // unless the service had already set it.
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "CreateExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("CreateExtractTemplate", "End");
            }

            return ErrorXml;
        }



        /// <summary>
        /// Same flow as create, but without an ID output: forward the ref XML, log Start and End,
        /// and return the service's error XML or the converted exception.
        /// </summary>
        public string UpdateExtractTemplate(ref string InputXml)
        {
            string ErrorXml = null;

            try
            {
                Logger.WriteProfileLog("UpdateExtractTemplate", "Start");
                // The service may rewrite InputXml through the ref parameter. The caller sees the
                // updated text.
                ErrorXml = ALCMWebService.UpdateExtractTemplate(ref InputXml);
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "ErroXml");
                }                
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "UpdateExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateExtractTemplate", "End");
            }

            return ErrorXml;
        }



        /// <summary>
        /// Same forwarding flow for deletion. A null return means the service reported no error.
        /// </summary>
        public string DeleteExtractTemplate(ref string InputXml)
        {
            string ErrorXml = null;

            try
            {
                Logger.WriteProfileLog("DeleteExtractTemplate", "Start");
                ErrorXml = ALCMWebService.DeleteExtractTemplate(ref InputXml);
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "DeleteExtractTemplate");
                }
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "DeleteExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteExtractTemplate", "End");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Copies an existing template. The source ID and the entity configuration XML go in by
        /// value, the details XML by ref, and the new ID comes back through out. The new ID is null
        /// on failure unless the service set it first.
        /// </summary>
        public string CopyExtractTemplate(String SourceExtractTemplateID, 
            ref String NewExtractTemplateDetails,
            String CopyExtractTemplateEntityConfigXml,
            out String NewExtractTemplateID)
        {
            String ErrorXml = null;
            // Assigned up front so the out parameter is defined on the exception path.
            NewExtractTemplateID = null;
            try
            {
                Logger.WriteProfileLog("CopyExtractTemplate", "Start");
                ErrorXml = ALCMWebService.CopyExtractTemplate(SourceExtractTemplateID,
                                         ref NewExtractTemplateDetails,    
                                         CopyExtractTemplateEntityConfigXml,    
                                         out NewExtractTemplateID);    
                
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "CopyExtractTemplate");
                }         
            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "CopyExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("CopyExtractTemplate", "End");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Builds one SEARCH document in three stages: a fixed head with the ID filter, then the
        /// optional select list and folder relationship, then the closing tags. The finished text
        /// goes to GetHierarchialData. The result XML is returned through OutputXml.
        /// </summary>
        public string GetExtractTemplateByID(string ExtractTemplateID,
                                       bool GetExtractTemplateFolderDetails,
                                       bool GetOnlyBasicInfo,
                                       out string OutputXml)
        {
            string ErrorXml = null;
            System.Text.StringBuilder SearchStrBldr = null;
            OutputXml = null;


            try
            {
                Logger.WriteProfileLog("GetExtractTemplateByID", "Start");

                SearchStrBldr = new System.Text.StringBuilder();

                // Placeholders {0} to {3} are filled with the base session values as they are.
                // Only the template ID passes through SecurityElement.Escape first, so an ID of
                // A&B is written as A&amp;B and cannot break the markup. The match is EQUALTO and
                // not case-sensitive.
                SearchStrBldr.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>EXTRACTTEMPLATE</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>EXTRACTTEMPLATEID</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                    </FILTER>
							                    </FILTERLIST>",
                                                CurrentLanguage, TenantName, UserID, SessionID,
                                                System.Security.SecurityElement.Escape(ExtractTemplateID));

                // When set, only four columns are requested: ID, name, description and the Cognito
                // ID. Without this block no SELECTLIST is sent, so the search service decides
                // which columns come back.
                if (GetOnlyBasicInfo)
                {
                    SearchStrBldr.AppendFormat(@"<SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>EXTRACTTEMPLATEID</FIELDNAME>
                                                                <ALIAS>EXTRACTTEMPLATEID</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
                                                                <FIELDNAME>EXTRACTTEMPLATENAME</FIELDNAME>
                                                                <ALIAS>EXTRACTTEMPLATENAME</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
                                                                <FIELDNAME>EXTRACTTEMPLATEDESCRIPTION</FIELDNAME>
                                                                <ALIAS>EXTRACTTEMPLATEDESCRIPTION</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
                                                                <FIELDNAME>EXTRACTTEMPLATECOGNITOID</FIELDNAME>
                                                                <ALIAS>EXTRACTTEMPLATECOGNITOID</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>");
                }

                // Asks for the related folder through FOLDER_EXTRACTTEMPLATE, walking bottom-up
                // from the template toward its folder.
                if (GetExtractTemplateFolderDetails)
                {
                    SearchStrBldr.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_EXTRACTTEMPLATE' HIERARCHY='BOTTOMUP'/>");
                }

                // The closing tags must be appended last. Both optional blocks above are written
                // before this point, so they land inside TARGETENTITY.
                SearchStrBldr.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");
                // Runs the query through the session helper. OutputXml receives whatever it
                // returns, even when an error string is also produced.
                ErrorXml = HelperObj.GetHierarchialData(SearchStrBldr.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetExtractTemplateByID");
                }

            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplate");
            }
            finally
            {
                Logger.WriteProfileLog("GetExtractTemplate", "End");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Searches FOLDER entities instead of templates. The filter matches on the template ID
        /// through the FOLDER_EXTRACTTEMPLATE relationship, marked BOTTOMUP, so the result
        /// describes the folder holding that template.
        /// </summary>
        public string GetExtractTemplateFolderByID(string ExtractTemplateID, out string OutputXml)
        {
            string ErrorXml = null;
            System.Text.StringBuilder SearchStrBldr = null;
            OutputXml = null;


            try
            {
                Logger.WriteProfileLog("GetExtractTemplateFolderByID", "Start");

                SearchStrBldr = new System.Text.StringBuilder();

                // The ID is escaped the same way as in GetExtractTemplateByID. The whole query is
                // built in one AppendFormat call, because this search has no optional parts.
                SearchStrBldr.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>EXTRACTTEMPLATEID</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_EXTRACTTEMPLATE</RELATIONSHIPNAME>
							                    </FILTER>
							                    </FILTERLIST>;
                                            </TARGETENTITY>
					                    </SEARCH>",
                                                CurrentLanguage, TenantName, UserID, SessionID,
                                                System.Security.SecurityElement.Escape(ExtractTemplateID));

                // The folder result comes back through OutputXml for the caller, or for
                // GetExtractTemplateFolderID, to read.
                ErrorXml = HelperObj.GetHierarchialData(SearchStrBldr.ToString(), out OutputXml);
                
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetExtractTemplateFolderByID");
                }

            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetExtractTemplateFolderByID", "End");
            }

            return ErrorXml;
        }

        /// <summary>
        /// Get ExtractTemplateCognitoID
        /// </summary>
        public string GetCognitoExtractTemplateID(string ExtractTemplateID,
                                                 out string CognitoExtractTemplateID)
        {
            // Reuses GetExtractTemplateByID and reads one value from its result. Unlike the other
            // methods here, it writes no profile log of its own.
            string ErrorXML = null;
            string OutputXml = null;
            CognitoExtractTemplateID = null;


            try
            {
                // Folder details are turned off and basic info is turned on, so the selected
                // columns include EXTRACTTEMPLATECOGNITOID.
                ErrorXML = GetExtractTemplateByID(ExtractTemplateID, false, true, out OutputXml);
                
                // The element is read only when the search returned no error. On any error,
                // CognitoExtractTemplateID stays null and the error XML is returned.
                if (ErrorXML == null)
                {
                    Helper.GetElementValue(OutputXml, "EXTRACTTEMPLATECOGNITOID",
                    out CognitoExtractTemplateID);
                }
            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "GetCognitoExtractTemplateID");
            }

            return ErrorXML;
        }


        /// <summary>
        /// Get FolderID
        /// </summary>
        public string GetExtractTemplateFolderID(string ExtractTemplateID,
                                                 out string FolderID)
        {
            // Same pattern as the Cognito lookup, but it reads the FOLDERID element from the
            // folder search result.
            string ErrorXML = null;
            string OutputXml = null;
            FolderID = null;


            try
            {
                // The folder search does its own logging and error conversion. This method adds
                // only the value extraction.
                ErrorXML = GetExtractTemplateFolderByID(ExtractTemplateID, out OutputXml);


                if (ErrorXML == null)
                {
                    // Reached only on success. If the search fails, FolderID keeps the null
                    // assigned above.
                    Helper.GetElementValue(OutputXml, "FOLDERID",
                    out FolderID);
                }
            }
            catch (Exception ex)
            {
                ErrorXML = Helper.PrepareExceptionErrorXML(ex, "GetCognitoExtractTemplateID");
            }

            return ErrorXML;
        }


        /// <summary>
        /// To Get list of ExtractTemplates
        /// </summary>
        public string GetExtractTemplateList(string ParentExtractTemplateFolderID, out string OutputXml)
        {
            // Lists the templates that sit in one folder, using the same build, query and
            // error-handling steps as the other searches.
            string ErrorXml = null;
            System.Text.StringBuilder SearchStrBldr = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetExtractTemplateList", "Start");

                SearchStrBldr = new System.Text.StringBuilder();

                // Filters on FOLDERID through FOLDER_EXTRACTTEMPLATE, walking top-down from the
                // folder to its templates, and sorts the results by template name in ascending
                // order. The folder ID is escaped before insertion, for example a<b becomes
                // a&lt;b.
                SearchStrBldr.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>EXTRACTTEMPLATE</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
									        <SORTEXPRESSION>
										        <SORTORDER>ASC</SORTORDER>
										        <COLUMNNAME>EXTRACTTEMPLATENAME</COLUMNNAME>
									        </SORTEXPRESSION>
								        </SORTLIST>
							            <FILTERLIST>
								            <FILTER>
									            <EXPRESSION>FOLDERID</EXPRESSION>
									            <OPERATOR>EQUALTO</OPERATOR>
									            <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_EXTRACTTEMPLATE</RELATIONSHIPNAME>
								            </FILTER>
							            </FILTERLIST>
						                </TARGETENTITY>
					                </SEARCH>",
                                                CurrentLanguage, TenantName, UserID, SessionID,
                                                System.Security.SecurityElement.Escape(ParentExtractTemplateFolderID));

                // The list, in sort order, comes back through OutputXml. A null return means the
                // search reported no error.
                ErrorXml = HelperObj.GetHierarchialData(SearchStrBldr.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetExtractTemplateList");
                }

            }
            catch (Exception ex)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(ex, "GetExtractTemplateList");
            }
            finally
            {
                Logger.WriteProfileLog("GetExtractTemplateList", "End");
            }

            // A null return means success. A caller needs to check it before reading OutputXml.
            return ErrorXml;
        }
        #endregion
        
    }
}
