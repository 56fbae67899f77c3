/*
 * Wraps the campaign manager web service and a hierarchical search helper so that callers can
 * create, update, delete, copy and read treatments within one session. The constructor builds a
 * helper from the session values, takes a request header from it, and points the web service proxy
 * at a URL looked up by service name. It throws if no URL is found, so any instance that exists
 * has a configured proxy. The write methods pass their XML straight to the proxy. The read methods
 * build a SEARCH document that carries session info and an escaped filter value, then run it
 * through the helper's GetHierarchialData. The two ID lookups call those read methods and pull a
 * single element from their output.
 */
using System;
using System.Security;
using System.Text;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.WebServices.ALCampaignManagerWS;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;


namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    /// <summary>
    /// Every public method returns an error string, or null when the underlying call reported none.
    /// Exceptions are caught and turned into error XML rather than thrown.
    /// </summary>
    class Treatment : Facade.CommonFacade.BaseFacade
    {
        private string InstallationDir, WebServiceUrl;
        /// <summary>
        /// Created with the same session values as the base facade. It supplies the web service
        /// request header and runs every search in this class.
        /// </summary>
        private Common.Helper HelperObj = null;
        /// <summary>
        /// Set only when a URL is found. Otherwise the constructor throws, so the public methods
        /// can rely on it being present.
        /// </summary>
        ALCampaignManagerWS ALCMWebService = null;
        public Welbeza.WebServices.ALSearchWS.Search ALSearchWebService = null;

        public Treatment(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();

            // The helper must exist before the header is requested below, because the header is
            // derived from it.
            this.HelperObj = new Welbeza.Solutions.Facade.CampaignManagerFacade.Common.Helper(SessionID, UserID, TenantName, CurrentLanguage);

            // The URL is resolved by the service name "ALCampaignManagerWS". A null or empty
            // result ends construction with an exception.
            WebServiceUrl = Welbeza.ALCommon.GetWebServiceURL("ALCampaignManagerWS");

            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALCMWebService = new ALCampaignManagerWS();
                // The header is attached once here and then reused by every later call made on
                // this proxy.
                ALCMWebService.ALServiceHeaderValue = this.HelperObj.GetALRequestHeader();
                ALCMWebService.Url = WebServiceUrl;
            }
            else
            {
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
        }


        #region Public Functions
        /// <summary>
        /// The service may rewrite InputXml through the ref parameter, and the new treatment's ID
        /// comes back through TreatmentID.
        /// </summary>
        public string CreateTreatment(ref string InputXml, out string TreatmentID)
        {
            string ErrorReturn = null;
            // Assigned up front so the out value is defined as null if the service call throws.
            TreatmentID = null;

            try
            {
                Logger.WriteProfileLog("CreateTreatment", "Start");
                
                // The returned string is the service's error report. Null means the service
                // reported no error.
                ErrorReturn = ALCMWebService.CreateTreatment(ref InputXml, out TreatmentID);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "CreateTreatment");
                }
            }
            catch (Exception Ex)
            {
                // Any exception from the call is turned into error XML tagged with the method name
                // and returned, so callers see failures only through the return value.
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "CreateTreatment");
            }
            finally
            {
                // Runs in finally, so the End entry is written even when an exception was caught.
                Logger.WriteProfileLog("CreateTreatment", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// Sends the treatment XML to the service by ref, so the caller's string may be replaced
        /// with the service's version.
        /// </summary>
        public string UpdateTreatment(ref string InputXml)
        {
            string ErrorReturn = null;
            try
            {
                Logger.WriteProfileLog("UpdateTreatment", "Start");

                // Null from the service means success. Any other value is returned to the caller
                // as the error.
                ErrorReturn = ALCMWebService.UpdateTreatment(ref InputXml);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "ErroXml");
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "UpdateTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateTreatment", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// Works like UpdateTreatment. It forwards the XML by ref and returns the service's error
        /// string.
        /// </summary>
        public string DeleteTreatment(ref string InputXml)
        {
            string ErrorReturn = null;
            try
            {
                Logger.WriteProfileLog("DeleteTreatment", "Start");

                ErrorReturn = ALCMWebService.DeleteTreatment(ref InputXml);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "DeleteTreatment");
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "DeleteTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteTreatment", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// Asks the service to copy the source treatment. The config XML is passed through
        /// unchanged, and the new ID and possibly rewritten details come back through out and ref.
        /// </summary>
        public string CopyTreatment(string SourceTreatmentID, ref string NewTreatmentDetails, string CopyTreatmentEntityConfigXml, out string NewTreatmentID)
        {
            string ErrorReturn = null;
            // Assigned first so that NewTreatmentID is null whenever the service call throws or
            // does not set it.
            NewTreatmentID = null;
            try
            {
                Logger.WriteProfileLog("CopyTreatment", "Start");

                ErrorReturn = ALCMWebService.CopyTreatment(SourceTreatmentID, ref NewTreatmentDetails, CopyTreatmentEntityConfigXml, out NewTreatmentID);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "CopyTreatment");
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "CopyTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("CopyTreatment", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// This function would get the details of particular Treatment
        /// </summary>
        public string GetTreatmentByID(string TreatmentID, bool GetTreatmentFolderDetails, bool GetOnlyBasicInfo, out string OutputXml)
        {
            // Builds the search in stages: an open TARGETENTITY with the ID filter, an optional
            // select list, an optional folder relationship, then the closing tags.
            string ErrorReturn = null;
            StringBuilder InputBuilderXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetTreatmentByID", "Start");

                InputBuilderXml = new StringBuilder();


                // The session attributes fill slots {0} to {3} from the facade's properties. Only
                // the ID is passed through SecurityElement.Escape, which encodes XML special
                // characters. For example, "A&B" becomes "A&amp;B", so the filter value cannot
                // break the document. TARGETENTITY is left open on purpose.
                InputBuilderXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>TREATMENT</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
								                    <FILTER>
									                    <EXPRESSION>TREATMENTID</EXPRESSION>
									                    <OPERATOR>EQUALTO</OPERATOR>
									                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
								                    </FILTER>
							                    </FILTERLIST>"
                                                    , CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(TreatmentID));

                // With basic info requested, only the four listed columns come back. Without it,
                // no SELECTLIST is sent. TREATMENTCOGNITOELEMENTID is included here so that
                // GetCognitoTreatmentID can read it.
                if (GetOnlyBasicInfo)
                {
                    InputBuilderXml.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>TREATMENTID</FIELDNAME>
                                                        <ALIAS>TREATMENTID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>TREATMENTNAME</FIELDNAME>
                                                        <ALIAS>TREATMENTNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>TREATMENTDESCRIPTION</FIELDNAME>
                                                        <ALIAS>TREATMENTDESCRIPTION</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>TREATMENTCOGNITOELEMENTID</FIELDNAME>
                                                        <ALIAS>TREATMENTCOGNITOELEMENTID</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>");
                }
                // Requests the FOLDER_TREATMENT relationship bottom-up so the treatment's folder
                // is returned with it. It is appended after any SELECTLIST and before the closing
                // tags.
                if (GetTreatmentFolderDetails)
                {
                    InputBuilderXml.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_TREATMENT' HIERARCHY='BOTTOMUP'/>");
                }

                // AppendFormat is given no arguments but still parses braces. Any literal { or }
                // added to these fragments would have to be doubled.
                InputBuilderXml.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");

                // Search execution and result shaping happen in the helper. OutputXml holds its
                // result, and the return value holds its error string.
                ErrorReturn = HelperObj.GetHierarchialData(InputBuilderXml.ToString(), out OutputXml);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "GetTreatmentByID");
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "GetTreatment");
            }
            finally
            {
                Logger.WriteProfileLog("GetTreatment", "End");
            }
            return ErrorReturn;
        }

        /// <summary>
        /// This function would get the folderdetails of a particular Treatment
        /// </summary>
        public string GetTreatmentFolderByID(string TreatmentID, out string OutputXml)
        {
            // Searches FOLDER entities instead of treatments, reaching them from the treatment ID
            // through the FOLDER_TREATMENT relationship.
            string ErrorReturn = null;
            StringBuilder InputBuilderXml = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetTreatmentFolderByID", "Start");

                InputBuilderXml = new StringBuilder();


                // This is a single complete document, unlike GetTreatmentByID. The only escaped
                // value is the treatment ID, and the BOTTOMUP relationship name on the filter ties
                // folders to the given treatment.
                InputBuilderXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
								                    <FILTER>
									                    <EXPRESSION>TREATMENTID</EXPRESSION>
									                    <OPERATOR>EQUALTO</OPERATOR>
									                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_TREATMENT</RELATIONSHIPNAME>
								                    </FILTER>
							                    </FILTERLIST>;
                                            </TARGETENTITY>
					                    </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(TreatmentID));

                // OutputXml from the helper is what GetTreatmentFolderID searches for FOLDERID.
                ErrorReturn = HelperObj.GetHierarchialData(InputBuilderXml.ToString(), out OutputXml);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "GetTreatmentFolderByID");
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "GetTreatmentFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetTreatmentFolderByID", "End");
            }
            return ErrorReturn;
        }

        /// <summary>
        /// This function would get the Cognito Treatment ID of a particular TReatment
        /// </summary>
        public string GetCognitoTreatmentID(string TreatmentID, out string CognitoTreatmentID)
        {
            // Reuses GetTreatmentByID in basic-info mode without folder details. The output
            // therefore includes the TREATMENTCOGNITOELEMENTID column.
            string ErrorReturn = null;
            string OutputXml = null;
            CognitoTreatmentID = null;
            try
            {
                // Argument order matters here. The first flag turns off folder details and the
                // second asks for basic info only.
                ErrorReturn = GetTreatmentByID(TreatmentID, false, true, out OutputXml);

                // The output is read only when the lookup reported no error. Otherwise
                // CognitoTreatmentID stays null and the error is returned.
                if (ErrorReturn == null)
                {
                    // Extracts the element's value from the search output. What happens when the
                    // element is absent depends on Helper.GetElementValue.
                    Helper.GetElementValue(OutputXml, "TREATMENTCOGNITOELEMENTID", out CognitoTreatmentID);
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "GetCognitoTreatmentID");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// This function would get the folder ID of a particular Treatment
        /// </summary>
        public string GetTreatmentFolderID(string TreatmentID, out string FolderID)
        {
            // Chains onto GetTreatmentFolderByID and reads FOLDERID from its result. FolderID
            // stays null when the lookup returns an error.
            string ErrorReturn = null;
            string OutputXml = null;
            FolderID = null;
            try
            {
                ErrorReturn = GetTreatmentFolderByID(TreatmentID, out OutputXml);

                if (ErrorReturn == null)
                {
                    // Reads FOLDERID from the folder search output, which comes from the
                    // FOLDER_TREATMENT bottom-up search.
                    Helper.GetElementValue(OutputXml, "FOLDERID", out FolderID);
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "GetCognitoTreatmentID");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// This function would get the list of Treatments
        /// </summary>
        public string GetTreatmentList(string ParentTreatmentFolderID, out string OutputXml)
        {
            // Lists the treatments inside one folder, sorted ascending by name.
            string ErrorReturn = null;
            StringBuilder InputBuilderXml = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetTreatmentList", "Start");

                InputBuilderXml = new StringBuilder();


                // The filter targets FOLDERID through FOLDER_TREATMENT TOPDOWN, so treatments are
                // found from their parent folder. SORTLIST comes before FILTERLIST, and the folder
                // ID is escaped like the other filter values.
                InputBuilderXml.AppendFormat(@"<SEARCH>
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
						                </TARGETENTITY>
					                </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(ParentTreatmentFolderID));

                // The helper's error string, if any, becomes this method's return value. OutputXml
                // carries the sorted list.
                ErrorReturn = HelperObj.GetHierarchialData(InputBuilderXml.ToString(), out OutputXml);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "GetTreatmentList");
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "GetTreatmentList");
            }
            finally
            {
                Logger.WriteProfileLog("GetTreatmentList", "End");
            }

            return ErrorReturn;
        }

        /// <summary>
        /// This function would get the list of Treatments
        /// </summary>
        public string GetTreatmentList(string ParentTreatmentFolderID, string SearchXML, out string OutputXml)
        {
            // This overload builds no XML. The caller's SearchXML is sent to the helper as given,
            // so it must carry its own session info, filter and sort.
            string ErrorReturn = null;
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetTreatmentList", "Start");

                // ParentTreatmentFolderID is not inserted into SearchXML here. Any folder filter
                // has to be present in the caller's XML already.
                ErrorReturn = HelperObj.GetHierarchialData(SearchXML, out OutputXml);

                if (ErrorReturn != null)
                {
                    Helper.PrepareErrorXML(ErrorReturn, "GetTreatmentList");
                }
            }
            catch (Exception Ex)
            {
                ErrorReturn = Helper.PrepareExceptionErrorXML(Ex, "GetTreatmentList");
            }
            finally
            {
                Logger.WriteProfileLog("GetTreatmentList", "End");
            }

            return ErrorReturn;
        }

        #endregion
    }
}
