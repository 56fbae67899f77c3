/*
 * Gives folder operations two paths: create, update and delete go straight to an
 * ALCampaignManagerWS proxy, and reads build a SEARCH request XML for the FOLDER entity and run it
 * through HelperObj.GetHierarchialData. The constructor has to find the service URL and attach the
 * helper's request header to the proxy, or it throws. After that, most methods report failure as
 * an error-XML string that is null on success and put results in out or ref parameters. Exceptions
 * inside them are caught and turned into error XML. GetCognitoFolderID and GetFolderItemCount
 * reuse GetFolderByID and pull one element from its output.
 */
using System;
using System.Web;
using System.Xml.XPath;
using System.Security;
using System.Text;

using Welbeza.Solutions.Facade.CampaignManagerFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.WebServices.ALCampaignManagerWS;
using Welbeza.WebServices.ALSearchWS;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    /// <summary>
    /// Folder class
    /// Has the details about folder related services. These Web service calls should happened from this class.
    /// </summary>
    internal class Folder : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        #region Private Variables
        private string InstallationDir;
        /// <summary>
        /// Configured address of the ALCampaignManagerWS service. It is read once in the
        /// constructor, and a null or empty value stops construction.
        /// </summary>
        private string WebServiceUrl;
        /// <summary>
        /// Instance helper built with the same four session values given to the base class. It
        /// builds the proxy's request header and runs every search in this class through
        /// GetHierarchialData. The static Helper members do the error formatting.
        /// </summary>
        private Helper HelperObj;
        /// <summary>
        /// Proxy for create, update and delete. Only the constructor assigns it, and the
        /// constructor throws when it cannot, so every Folder that gets constructed holds a
        /// non-null proxy.
        /// </summary>
        ALCampaignManagerWS ALCMWebService = null;
        #endregion Private Variables

        #region Public Variables
        public Search ALSearchWebService = null;
        #endregion Public Variables

        #region Public Methods

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public Folder(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            // The helper gets the same SessionID, UserID, TenantName and CurrentLanguage values
            // that were passed to the base constructor.
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            // The URL is looked up by service name and must be non-empty before the proxy is
            // created.
            WebServiceUrl = Welbeza.ALCommon.GetWebServiceURL("ALCampaignManagerWS");

            if (!string.IsNullOrEmpty(WebServiceUrl))
            {
                ALCMWebService = new ALCampaignManagerWS();
                // The header is set once here and nothing else in this class sets it again. Every
                // later CreateFolder, UpdateFolder and DeleteFolder call sends the header built at
                // construction time.
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();
                ALCMWebService.Url = WebServiceUrl;
            }
            else
            {
                // Construction fails outright instead of leaving an instance without a proxy.
                // Callers must expect this exception, unlike the methods below, which return
                // failures as error XML.
                throw new Exception("WebService Url Not Found in web configuration xml");
            }
  
        }
        #endregion Constructor

        #region Public Methods
        #region CreateFolder
        /// <summary>
        /// CreateFolder
        /// </summary>
        /// <param name="ParentFolderID"></param>
        /// <param name="InputXml"></param>
        /// <param name="FolderID"></param>
        /// <returns></returns>
        public string CreateFolder(string ParentFolderID, ref string InputXml, out string FolderID)
        {
            // Sends the new folder's XML to the service under ParentFolderID. FolderID receives
            // the ID written by the service, and InputXml, passed by ref, holds whatever the
            // service writes back. Returns null on success, otherwise error XML.
            string ErrorXml = null;
            // C# requires the out value to be set on every path. Null is what the caller sees when
            // the service call throws before setting it.
            FolderID = null;
            try
            {
                // Start and End profile entries bracket the call. End is written in finally, so it
                // also appears when the call throws.
                Logger.WriteProfileLog("CreateFolder", "Start");

                ErrorXml = ALCMWebService.CreateFolder(ParentFolderID, ref InputXml, out FolderID);

                // A non-null reply from the service means failure. It is passed to
                // Helper.PrepareErrorXML along with the operation name, and the reply held in
                // ErrorXml is what this method returns.
                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "CreateFolder");
                }
            }
            catch (Exception e)
            {
                // Any exception becomes error XML, so callers see one contract: a string that is
                // null on success, never a thrown exception from the call itself.
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "CreateFolder");
            }
            finally
            {
                 Logger.WriteProfileLog("CreateFolder", "End");
            }
            return ErrorXml;
        }
        #endregion CreateFolder

        #region UpdateFolder
        /// <summary>
        /// UpdateFolder
        /// </summary>
        /// <param name="InputXml"></param>
        /// <returns></returns>
        public string UpdateFolder(ref string InputXml)
        {
            // Passes the folder XML to the service by ref, so whatever the service writes into it
            // comes back to the caller. A null return means the update succeeded.
            string ErrorXml = null;
            try
            {
                Logger.WriteProfileLog("UpdateFolder", "Start");

                ErrorXml = ALCMWebService.UpdateFolder(ref InputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "ErroXml");
                }
            }
            catch (Exception e)
            {
                // Exceptions are reported the same way as in CreateFolder, labelled with this
                // method's name.
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "UpdateFolder");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateFolder", "End");
            }
            return ErrorXml;
        }
        #endregion UpdateFolder

        #region DeleteFolder
        /// <summary>
        /// DeleteFolder
        /// </summary>
        /// <param name="InputXml"></param>
        /// <returns></returns>
        public string DeleteFolder(ref string InputXml)
        {
            // The folder to delete is described only by the content of InputXml, which is passed
            // by ref like the update input. The service's reply is returned, and null means
            // success.
            string ErrorXml = null;
            try
            {
                Logger.WriteProfileLog("DeleteFolder", "Start");

                ErrorXml = ALCMWebService.DeleteFolder(ref InputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "DeleteFolder");
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "DeleteFolder");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteFolder", "End");
            }
            return ErrorXml;
        }
        #endregion DeleteFolder

        #region GetFolderByID
        /// <summary>
        /// GetFolderByID
        /// </summary>
        /// <param name="FolderID"></param>
        /// <param name="GetFolderConfiguration"></param>
        /// <param name="GetOnlyBasicInfo"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetFolderByID(string FolderID, bool GetFolderConfiguration, bool GetOnlyBasicInfo, 
                                    out string OutputXml)
        {
            // Builds one SEARCH request for the FOLDER entity, filtered on FOLDERID equal to the
            // given ID, and runs it through HelperObj.GetHierarchialData. OutputXml receives the
            // result, and the return value is error XML or null.
            string ErrorXml = null;
            StringBuilder sbInputXml = null;

            // OutputXml starts as null, so callers get null in it when building or running the
            // search throws.
            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetFolderByID", "Start");

                sbInputXml = new StringBuilder();

                // The opening piece leaves TARGETENTITY open. The select lists and the closing
                // tags are appended next, so these appends must stay in this order to give
                // well-formed XML. FolderID goes through SecurityElement.Escape, so for example
                // a&b is inserted as a&amp;b inside EXPRESSIONVALUE.
                sbInputXml.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>FOLDERID</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                    </FILTER>
							                    </FILTERLIST>"
                                                , CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(FolderID));

                // With GetOnlyBasicInfo set, the request asks for four aliased fields: FOLDERID,
                // FOLDERNAME, FOLDERDESCRIPTION and FOLDERREFERENCEENTITYID. GetCognitoFolderID
                // reads the last of these.
                if (GetOnlyBasicInfo)
                {
                    // This fragment goes through AppendFormat with no arguments, so it must
                    // contain no braces. A literal { or } here would need doubling, or
                    // AppendFormat throws FormatException.
                    sbInputXml.AppendFormat(@"<SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERID</FIELDNAME>
                                                            <ALIAS>FOLDERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERNAME</FIELDNAME>
                                                            <ALIAS>FOLDERNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERDESCRIPTION</FIELDNAME>
                                                            <ALIAS>FOLDERDESCRIPTION</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERREFERENCEENTITYID</FIELDNAME>
                                                            <ALIAS>FOLDERREFERENCEENTITYID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>");
                }
                // Closes the request. GetFolderSelectionColumns adds its 14-field list only when
                // GetFolderConfiguration is false and adds nothing when it is true. For example,
                // arguments true, false send no SELECTLIST at all, while false, false send only
                // the 14-field list.
                sbInputXml.AppendFormat(@"{0}
						                    </TARGETENTITY>
					                    </SEARCH>", GetFolderSelectionColumns(GetFolderConfiguration));

                // The finished request string is handed to the helper, which fills OutputXml and
                // returns error XML, or null when the search reported no error.
                ErrorXml = HelperObj.GetHierarchialData(sbInputXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetFolderByID");
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "GetFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolderByID", "End");
            }
            return ErrorXml;

        }
        #endregion GetFolderByID

        #region GetCognitoFolderID
        /// <summary>
        /// GetCognitoFolderID
        /// </summary>
        /// <param name="FolderID"></param>
        /// <param name="CognitoFolderID"></param>
        /// <returns></returns>
        public string GetCognitoFolderID(string FolderID, out string CognitoFolderID)
        {
            // Looks up the folder with the basic-info request and reads FOLDERREFERENCEENTITYID
            // from the result into CognitoFolderID. When the lookup returns error XML,
            // CognitoFolderID stays null and that error XML is returned.
            string ErrorXml = null;
            string OutputXml = null;
            CognitoFolderID = null;

            try
            {
                Logger.WriteProfileLog("GetCognitoFolderID", "Start");

                // The arguments false and true ask for the basic fields. That list includes
                // FOLDERREFERENCEENTITYID, which is read next.
                ErrorXml = GetFolderByID(FolderID, false, true, out OutputXml);

                if (ErrorXml == null)
                {
                    // The element is read only when the lookup returned no error, so OutputXml
                    // here comes from a search that succeeded.
                    Helper.GetElementValue(OutputXml, "FOLDERREFERENCEENTITYID", out CognitoFolderID);
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "GetCognitoFolderID");
            }
            finally
            {
                Logger.WriteProfileLog("GetCognitoFolderID", "End");
            }

            return ErrorXml;
        }
        #endregion GetCognitoFolderID

        #region GetFolderItemCount
        /// <summary>
        /// Returns a count as an int instead of error XML. GetGrossCount chooses
        /// FOLDERGROSSITEMCOUNT, and otherwise FOLDERITEMCOUNT is used. A failed lookup or an empty
        /// or null value gives 0.
        /// </summary>
        public int GetFolderItemCount(string FolderID, bool GetGrossCount)
        {
            string ErrorXml = null;
            string OutputXml = null;
            string ItemCount = null;

            // The arguments false and false make GetFolderSelectionColumns add the full list,
            // which is the one that contains both count fields; the basic list has neither. This
            // method has no try block, so an exception from its own steps reaches the caller.
            ErrorXml = GetFolderByID(FolderID, false, false, out OutputXml);

            if (ErrorXml == null)
            {
                if (GetGrossCount)
                {
                    Helper.GetElementValue(OutputXml, "FOLDERGROSSITEMCOUNT", out ItemCount);
                }
                else
                {
                    Helper.GetElementValue(OutputXml, "FOLDERITEMCOUNT", out ItemCount);
                }

                // Null and empty are both read as a count of 0 before any parsing is tried.
                if (string.IsNullOrEmpty(ItemCount))
                {
                    return 0;
                }
                else
                {
                    // Convert.ToInt32 parses the text, so 42 gives 42. Text that is not a whole
                    // number within Int32 range throws FormatException or OverflowException, and
                    // nothing here catches it.
                    return Convert.ToInt32(ItemCount);
                }
            }

            // Reached only when the lookup returned error XML. That XML is dropped and 0 is
            // returned, so a caller sees the same result as for a folder with no items.
            return 0;
        }
        #endregion GetFolderItemCount

        #region GetFolderList
        /// <summary>
        /// GetFolderList
        /// </summary>
        /// <param name="ParentFolderID"></param>
        /// <param name="GetFolderConfiguration"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetFolderList(string ParentFolderID, bool GetFolderConfiguration, out string OutputXml)
        {
            // Lists the folders related to ParentFolderID, sorted by FOLDERNAME ascending. The
            // filter compares FOLDERID with the escaped parent ID through the FOLDER_SUBFOLDER
            // relationship with IsParent='TOPDOWN', and the search service decides which related
            // rows come back.
            string ErrorXml = null;
            StringBuilder sbInputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetFolderList", "Start");

                sbInputXml = new StringBuilder();

                // The whole request is one AppendFormat call. {4} is the escaped parent ID and {5}
                // is the optional selection list, so the literal XML must contain no other braces.
                sbInputXml.AppendFormat(
                                      @"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
						                        <SORTEXPRESSION>
							                        <SORTORDER>ASC</SORTORDER>
							                        <COLUMNNAME>FOLDERNAME</COLUMNNAME>
						                        </SORTEXPRESSION>
					                        </SORTLIST>
						                    <FILTERLIST>
							                <FILTER>
								                <EXPRESSION>FOLDERID</EXPRESSION>
								                <OPERATOR>EQUALTO</OPERATOR>
								                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_SUBFOLDER</RELATIONSHIPNAME>
							                </FILTER>
							                </FILTERLIST>
                                             {5}
						                </TARGETENTITY>
					                </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(ParentFolderID),
                                                             GetFolderSelectionColumns(GetFolderConfiguration));

                // The search runs through the same helper call as GetFolderByID, with the same
                // null-means-success rule.
                ErrorXml = HelperObj.GetHierarchialData(sbInputXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetFolderList");
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "GetFolderList");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolderList", "End");
            }
            return ErrorXml;
        }
        #endregion GetFolderList

        #region GetAllSubFolderList
        /// <summary>
        /// GetAllSubFolderList
        /// </summary>
        /// <param name="ParentFolderID"></param>
        /// <param name="GetFolderConfiguration"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetAllSubFolderList(string ParentFolderID, bool GetFolderConfiguration, out string OutputXml)
        {
            // Finds folders by matching FOLDERIDPATH with the LIKE operator instead of through a
            // relationship. The match is made against each folder's ID path string, not a direct
            // parent link. Results are sorted by FOLDERNAME ascending.
            string ErrorXml = null;
            StringBuilder sbInputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetAllSubFolderList", "Start");

                sbInputXml = new StringBuilder();

                // The escaped ID is wrapped in dots inside EXPRESSIONVALUE, so ParentFolderID 17
                // sends the value .17. to the service. {5} is the optional selection list.
                sbInputXml.AppendFormat(
                                      @"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
						                        <SORTEXPRESSION>
							                        <SORTORDER>ASC</SORTORDER>
							                        <COLUMNNAME>FOLDERNAME</COLUMNNAME>
						                        </SORTEXPRESSION>
					                        </SORTLIST>
						                    <FILTERLIST>
							                <FILTER>
								                <EXPRESSION>FOLDERIDPATH</EXPRESSION>
								                <OPERATOR>LIKE</OPERATOR>
                                                <EXPRESSIONVALUE>.{4}.</EXPRESSIONVALUE>
								                <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                </FILTER>
							                </FILTERLIST>
                                             {5}
						                </TARGETENTITY>
					                </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(ParentFolderID),
                                                             GetFolderSelectionColumns(GetFolderConfiguration));

                // Output, errors and logging follow the same pattern as GetFolderList.
                ErrorXml = HelperObj.GetHierarchialData(sbInputXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetAllSubFolderList");
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "GetAllSubFolderList");
            }
            finally
            {
                Logger.WriteProfileLog("GetAllSubFolderList", "End");
            }
            return ErrorXml;
        }
        #endregion GetAllSubFolderList

        #endregion Public Methods
        #endregion Public Methods

        #region Private Methods

        #region GetFirstLevelFolderHierarchyTypeList
        /// <summary>
        /// The same search as GetFolderHierarchyTypeList, except that TillFirstLevelOnly is set,
        /// which adds FOLDERLEVEL filters for 0 and 1.
        /// </summary>
        public string GetFirstLevelFolderHierarchyTypeList(string FolderHierarchyType, bool GetFolderConfiguration, out string OutputXml)
        {
            return GetFolderHierarchyTypeList(FolderHierarchyType, GetFolderConfiguration, true, out OutputXml);
        }
        #endregion GetFirstLevelFolderHierarchyTypeList

        #region GetFolderHierarchyTypeList
        /// <summary>
        /// Lists folders of the given hierarchy type with no FOLDERLEVEL filter at all.
        /// </summary>
        public string GetFolderHierarchyTypeList(string FolderHierarchyType, bool GetFolderConfiguration, out string OutputXml)
        {
            return GetFolderHierarchyTypeList(FolderHierarchyType, GetFolderConfiguration, false, out OutputXml);
        }

        /// <summary>
        /// Builds the request in three appends. The first leaves FILTERLIST open so the optional
        /// level filters land inside it, and the last closes FILTERLIST, TARGETENTITY and SEARCH.
        /// Reordering or dropping an append leaves the XML unbalanced.
        /// </summary>
        private string GetFolderHierarchyTypeList(string FolderHierarchyType, bool GetFolderConfiguration, bool TillFirstLevelOnly, out string OutputXml)
        {
            string ErrorXml = null;
            StringBuilder sbInputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetFolderHierarchyTypeList", "Start");

                sbInputXml = new StringBuilder();

                // The hierarchy type is escaped like the IDs in the other searches, and the
                // results are sorted by FOLDERNAME ascending.
                sbInputXml.AppendFormat(
                                      @"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
						                        <SORTEXPRESSION>
							                        <SORTORDER>ASC</SORTORDER>
							                        <COLUMNNAME>FOLDERNAME</COLUMNNAME>
						                        </SORTEXPRESSION>
					                        </SORTLIST>
						                    <FILTERLIST>
							                <FILTER>
								                <EXPRESSION>FOLDERHIERARCHYTYPE</EXPRESSION>
								                <OPERATOR>EQUALTO</OPERATOR>
								                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                </FILTER>"
                                                , CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(FolderHierarchyType));

                // Two FOLDERLEVEL filters, one for 0 and one for 1, are placed beside the
                // hierarchy-type filter in the same FILTERLIST. How several filters combine is
                // decided by the search service.
                if (TillFirstLevelOnly)
                {
                    sbInputXml.AppendFormat(
                                       @"<FILTER>
								                <EXPRESSION>FOLDERLEVEL</EXPRESSION>
								                <OPERATOR>EQUALTO</OPERATOR>
								                <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
								                <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                </FILTER>
                                                <FILTER>
								                <EXPRESSION>FOLDERLEVEL</EXPRESSION>
								                <OPERATOR>EQUALTO</OPERATOR>
								                <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
								                <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                </FILTER>");
                }

                // {0} receives the selection list, or nothing when GetFolderConfiguration is true.
                // This append also closes the FILTERLIST that the first append opened.
                sbInputXml.AppendFormat
                                  (@"</FILTERLIST>
                                            {0}
                                        </TARGETENTITY>
					                </SEARCH>",
                                                             GetFolderSelectionColumns(GetFolderConfiguration));

                ErrorXml = HelperObj.GetHierarchialData(sbInputXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetFolderHierarchyTypeList");
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "GetFolderHierarchyTypeList");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolderHierarchyTypeList", "End");
            }
            return ErrorXml;
        }
        #endregion GetFolderHierarchyTypeList

        #region GetFolderHierarchyTypeRoot
        /// <summary>
        /// Fetches the level-0 folders of one hierarchy type, sorted by name, using a single
        /// FOLDERLEVEL filter instead of the two used by the first-level search. Its profile
        /// entries and error labels use the name GetFolderHierarchyTypeList, so they appear under
        /// that name.
        /// </summary>
        public string GetFolderHierarchyTypeRoot(string FolderHierarchyType, bool GetFolderConfiguration, out string OutputXml)
        {
            string ErrorXml = null;
            StringBuilder sbInputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetFolderHierarchyTypeList", "Start");

                sbInputXml = new StringBuilder();

                // Unlike the private overload, the whole request is one AppendFormat call with a
                // closed FILTERLIST. {4} is the escaped hierarchy type and {5} the optional
                // selection list.
                sbInputXml.AppendFormat(
                                      @"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
						                        <SORTEXPRESSION>
							                        <SORTORDER>ASC</SORTORDER>
							                        <COLUMNNAME>FOLDERNAME</COLUMNNAME>
						                        </SORTEXPRESSION>
					                        </SORTLIST>
						                    <FILTERLIST>
                                                <FILTER>
							                        <EXPRESSION>FOLDERLEVEL</EXPRESSION>
							                        <OPERATOR>EQUALTO</OPERATOR>
							                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
							                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
						                        </FILTER>
						                        <FILTER>
							                        <EXPRESSION>FOLDERHIERARCHYTYPE</EXPRESSION>
							                        <OPERATOR>EQUALTO</OPERATOR>
							                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
							                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
						                        </FILTER>
						                        </FILTERLIST>
                                            {5}
                                        </TARGETENTITY>
					                </SEARCH>",
                                                             CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(FolderHierarchyType),
                                                             GetFolderSelectionColumns(GetFolderConfiguration));

                // The search runs through the same helper call as the other reads, with null
                // meaning success.
                ErrorXml = HelperObj.GetHierarchialData(sbInputXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetFolderHierarchyTypeList");
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "GetFolderHierarchyTypeList");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolderHierarchyTypeList", "End");
            }
            return ErrorXml;
        }
        #endregion GetFolderHierarchyTypeRoot

        #region GetFolderSelectionColumns
        /// <summary>
        /// GetFolderSelectionColumns
        /// </summary>
        /// <param name="GetFolderConfiguration"></param>
        /// <returns></returns>
        private string GetFolderSelectionColumns(bool GetFolderConfiguration)
        {
            // Returns a SELECTLIST of 14 fields without aliases when GetFolderConfiguration is
            // false, and an empty string when it is true. Every caller places the result right
            // before the closing TARGETENTITY tag. The list includes the path, level, both counts
            // and the reference entity fields.
            if (!GetFolderConfiguration)
            {
                return @"<SELECTLIST>
				            <EXPRESSION>
					            <FIELDNAME>FOLDERID</FIELDNAME>
				            </EXPRESSION>
				            <EXPRESSION>
					            <FIELDNAME>FOLDERNAME</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERDESCRIPTION</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERPATH</FIELDNAME>
				            </EXPRESSION>
				            <EXPRESSION>
					            <FIELDNAME>FOLDERIDPATH</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERHIERARCHYTYPE</FIELDNAME>
				            </EXPRESSION>
				            <EXPRESSION>
					            <FIELDNAME>FOLDERMARKEDASDELETED</FIELDNAME>
				            </EXPRESSION>
				            <EXPRESSION>
					            <FIELDNAME>FOLDERLEVEL</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERGROSSITEMCOUNT</FIELDNAME>
				            </EXPRESSION>
				            <EXPRESSION>
					            <FIELDNAME>FOLDERITEMCOUNT</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERCREATEDON</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERMODIFIEDON</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERREFERENCEENTITYID</FIELDNAME>
				            </EXPRESSION>
                            <EXPRESSION>
					            <FIELDNAME>FOLDERREFERENCEENTITYNAME</FIELDNAME>
				            </EXPRESSION>
			            </SELECTLIST>";
            }
            // The empty string makes the caller's placeholder disappear, so the request carries no
            // select list from this method.
            return "";
        }
        #endregion GetFolderSelectionColumns

        #region GetFolderByPath
        /// <summary>
        /// GetFolderByPath
        /// </summary>
        /// <param name="FolderPath"></param>
        /// <param name="GetFolderConfiguration"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetFolderByPath(string FolderPath, bool GetFolderConfiguration, bool GetOnlyBasicInfo, out string OutputXml)
        {
            // Has the same request shape as GetFolderByID, but the filter compares FOLDERPATH with
            // the escaped FolderPath and sends ISCASESENSITIVE False. GetOnlyBasicInfo and
            // GetFolderConfiguration add the same lists as they do there.
            string ErrorXml = null;
            StringBuilder sbInputXml = null;

            OutputXml = null;

            try
            {
                Logger.WriteProfileLog("GetFolderByPath", "Start");

                sbInputXml = new StringBuilder();

                // The opening piece leaves TARGETENTITY open. The appends after it must keep their
                // order to close it and SEARCH correctly.
                sbInputXml.AppendFormat(
                                      @"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                    <FILTER>
								                    <EXPRESSION>FOLDERPATH</EXPRESSION>
								                    <OPERATOR>EQUALTO</OPERATOR>
								                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                    </FILTER>
							                    </FILTERLIST>"
                                                , CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(FolderPath));


                // With GetOnlyBasicInfo set, the same four aliased basic fields are requested as
                // in GetFolderByID. This fragment has no arguments, so it must stay free of
                // braces.
                if (GetOnlyBasicInfo)
                {
                    sbInputXml.AppendFormat(@"<SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERID</FIELDNAME>
                                                            <ALIAS>FOLDERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERNAME</FIELDNAME>
                                                            <ALIAS>FOLDERNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERDESCRIPTION</FIELDNAME>
                                                            <ALIAS>FOLDERDESCRIPTION</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FOLDERREFERENCEENTITYID</FIELDNAME>
                                                            <ALIAS>FOLDERREFERENCEENTITYID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>");
                }
                // {0} is filled by GetFolderSelectionColumns, which adds the 14-field list only
                // when GetFolderConfiguration is false.
                sbInputXml.AppendFormat(@"{0}
						                    </TARGETENTITY>
					                    </SEARCH>", GetFolderSelectionColumns(GetFolderConfiguration));

                // OutputXml receives the matching folder data, and the return value is error XML
                // or null.
                ErrorXml = HelperObj.GetHierarchialData(sbInputXml.ToString(), out OutputXml);

                if (ErrorXml != null)
                {
                    Helper.PrepareErrorXML(ErrorXml, "GetFolderByPath");
                }
            }
            catch (Exception e)
            {
                ErrorXml = Helper.PrepareExceptionErrorXML(e, "GetFolderByPath");
            }
            finally
            {
                Logger.WriteProfileLog("GetFolderByPath", "End");
            }
            return ErrorXml;

        }
        #endregion GetFolderByPath

        #endregion Private Methods
    }
}
