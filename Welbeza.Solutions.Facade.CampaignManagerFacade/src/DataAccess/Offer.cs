/*
 * Wraps offer operations in the campaign manager web service and builds the XML search requests
 * that read offers, their folders and folder contents. Create, update, delete and copy go straight
 * to the web service proxy that the constructor sets up. Reads build a SEARCH document by string
 * formatting and pass it to HelperObj.GetHierarchialData. Every public method returns null on
 * success or an error XML string, and turns exceptions into that string instead of throwing. The
 * access-aware GetOfferList overloads also add user and group filters, depending on the caller's
 * manager status and the entity roles configured for OFFER.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;

using Welbeza;
using Welbeza.Solutions.Facade.CampaignManagerFacade.Common;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.CampaignManagerFacade.CampaignManager;

namespace Welbeza.Solutions.Facade.CampaignManagerFacade.DataAccess
{
    /// <summary>
    /// Each instance is tied to one session, user, tenant and language, which are passed to the
    /// base class and reused in every request header and every SESSIONINFO element.
    /// </summary>
    internal class Offer : BaseFacade
    {
        private string InstallationDir;
        private string WebServiceUrl;
        /// <summary>
        /// Built in the constructor with the same session values; it supplies the web service
        /// request header and runs the hierarchical searches.
        /// </summary>
        private Common.Helper HelperObj;
        /// <summary>
        /// Proxy for the campaign manager web service; the constructor either assigns it or throws,
        /// so it is never null in a constructed instance.
        /// </summary>
        private Welbeza.WebServices.ALCampaignManagerWS.ALCampaignManagerWS ALCMWebService;
        public Welbeza.WebServices.ALSearchWS.Search ALSearchWebService;

        /// <summary>
        /// Resolves the installation directory and the service URL, then configures the proxy;
        /// construction fails if no URL is configured.
        /// </summary>
        public Offer(string SessionID, string UserID, string TenantName, string CurrentLanguage, string SolutionName)
            : base(SessionID, UserID, TenantName, CurrentLanguage, SolutionName)
        {
            InstallationDir = ALSolutionCommon.GetInstallationDir();
            HelperObj = new Helper(SessionID, UserID, TenantName, CurrentLanguage);
            WebServiceUrl = ALCommon.GetWebServiceURL("ALCampaignManagerWS");

            // An empty or missing URL ends construction with an exception, so no method ever runs
            // against an unconfigured proxy.
            if (!string.IsNullOrEmpty(WebServiceUrl))
            {

                ALCMWebService = new Welbeza.WebServices.ALCampaignManagerWS.ALCampaignManagerWS();
                // The header carries the session identity to the service and is set once here, so
                // every later call on this proxy uses it.
                ALCMWebService.ALServiceHeaderValue = HelperObj.GetALRequestHeader();
                ALCMWebService.Url = WebServiceUrl;
            }
            else
                throw new Exception("WebService Url Not Found in web configuration xml");
        }

        /// <summary>
        /// CreateOffer
        /// </summary>
        /// <param name="InputXml"></param>
        /// <param name="OfferID"></param>
        /// <returns>string</returns>
        public string CreateOffer(ref string InputXml, out string OfferID)
        {
            // Passes the offer XML to the web service and returns its error string; null means the
            // offer was created and OfferID holds the new identifier.
            string Error = null;
            // Assigning the out value first keeps it defined (null) when the catch path returns.
            OfferID = null;
            try
            {
                Logger.WriteProfileLog("CreateOffer", "Start");
                // InputXml is passed by ref, so any XML the service sends back replaces the
                // caller's string.
                Error = ALCMWebService.CreateOffer(ref InputXml, out OfferID);
                if (Error != null)
                    Helper.PrepareErrorXML(Error, "CreateOffer");
            }
            catch (Exception Ex)
            {
                // Any exception, including a failed web request, becomes an error XML string, so
                // callers test the return value instead of catching.
                Error = Helper.PrepareExceptionErrorXML(Ex, "CreateOffer");
            }
            finally
            {
                // Runs on success, on a service error and on an exception alike, so each Start
                // entry gets a matching End entry.
                Logger.WriteProfileLog("CreateOffer", "End");
            }
            return Error;
        }

        /// <summary>
        /// Same pattern as CreateOffer with no new identifier: the offer XML goes by ref to the
        /// service, and null comes back on success.
        /// </summary>
        public string UpdateOffer(ref string InputXml)
        {
            string Error = null;
            try
            {
                Logger.WriteProfileLog("UpdateOffer", "Start");
                Error = ALCMWebService.UpdateOffer(ref InputXml);
                if (Error != null)
                    Helper.PrepareErrorXML(Error, "ErroXml");
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "UpdateOffer");
            }
            finally
            {
                Logger.WriteProfileLog("UpdateOffer", "End");
            }
            return Error;
        }

        /// <summary>
        /// Sends the delete request XML by ref to the service and returns its error string, or
        /// exception XML if the call throws.
        /// </summary>
        public string DeleteOffer(ref string InputXml)
        {
            string Error = null;
            try
            {
                Logger.WriteProfileLog("DeleteOffer", "Start");
                Error = ALCMWebService.DeleteOffer(ref InputXml);
                if (Error != null)
                    Helper.PrepareErrorXML(Error, "DeleteOffer");
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "DeleteOffer");
            }
            finally
            {
                Logger.WriteProfileLog("DeleteOffer", "End");
            }
            return Error;
        }

        /// <summary>
        /// CopyOffer
        /// </summary>
        /// <param name="SourceOfferID"></param>
        /// <param name="NewOfferDetails"></param>
        /// <param name="CopyOfferEntityConfigXml"></param>
        /// <param name="NewOfferID"></param>
        /// <returns></returns>
        public string CopyOffer(string SourceOfferID, ref string NewOfferDetails, string CopyOfferEntityConfigXml, out string NewOfferID)
        {
            // Copies SourceOfferID into a new offer described by NewOfferDetails;
            // CopyOfferEntityConfigXml is forwarded unchanged to the service, which returns the
            // new identifier.
            string Error = null;
            NewOfferID = null;
            try
            {
                Logger.WriteProfileLog("CopyOffer", "Start");
                // NewOfferDetails is by ref, so the caller sees whatever the service writes back
                // alongside NewOfferID.
                Error = ALCMWebService.CopyOffer(SourceOfferID, ref NewOfferDetails, CopyOfferEntityConfigXml, out NewOfferID);
                if (Error != null)
                    Helper.PrepareErrorXML(Error, "CopyOffer");
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "CopyOffer");
            }
            finally
            {
                Logger.WriteProfileLog("CopyOffer", "End");
            }
            return Error;
        }

        /// <summary>
        /// To Get OfferFolder basic info By OfferID. 
        /// If GetOnlyBasicInfo true, results only OfferID, Name, Description, Cognito Offer ID otherwise 
        /// returns all fields of Offer folder(such as Defination, Created Date, Created By...etc)
        /// </summary>
        /// <param name="OfferID"></param>
        /// <param name="GetOnlyBasicInfo"></param>
        /// <param name="GetOfferFolderDetails"></param>
        /// <param name="OutputXml"></param>
        public string GetOfferByID(string OfferID, bool GetOfferFolderDetails,
            bool GetOnlyBasicInfo, out string OutputXml)
        {
            // Reads one offer through a search request filtered on OFFERID. The signature takes
            // GetOfferFolderDetails before GetOnlyBasicInfo, so positional callers must follow
            // that order.
            string Error = null;
            StringBuilder SBGetOfferRequest = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetOfferByID", "Start");

                SBGetOfferRequest = new StringBuilder();
                // Session values are inserted as they are, while OfferID goes through
                // SecurityElement.Escape, so characters such as < or & in it become XML entities
                // and cannot end the element early.
                SBGetOfferRequest.AppendFormat(@"<SEARCH>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                        <TARGETOBJECT>OFFER</TARGETOBJECT>
						                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                        <TARGETENTITY>
                                                <FILTERLIST>
							                        <FILTER>
								                        <EXPRESSION>OFFERID</EXPRESSION>
								                        <OPERATOR>EQUALTO</OPERATOR>
								                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                        </FILTER>
						                        </FILTERLIST>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(OfferID));

                // With a SELECTLIST only four columns come back; without one the search returns
                // all offer fields.
                if (GetOnlyBasicInfo)
                    SBGetOfferRequest.AppendFormat(@"<SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>OFFERID</FIELDNAME>
                                                            <ALIAS>OFFERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>OFFERNAME</FIELDNAME>
                                                            <ALIAS>OFFERNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>OFFERDESCRIPTION</FIELDNAME>
                                                            <ALIAS>OFFERDESCRIPTION</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>OFFERCOGNITOOFFERID</FIELDNAME>
                                                            <ALIAS>OFFERCOGNITOOFFERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>");

                // Adds the FOLDER_OFFER relationship walked bottom-up, so the output also holds
                // the folder that contains the offer.
                if (GetOfferFolderDetails)
                    SBGetOfferRequest.AppendFormat(@"<RELATIONSHIP NAME='FOLDER_OFFER' HIERARCHY='BOTTOMUP'/>");

                SBGetOfferRequest.AppendFormat(@"</TARGETENTITY>
					                    </SEARCH>");
                // OutputXml holds the search result only when Error is null; on failure it may
                // stay null.
                Error = HelperObj.GetHierarchialData(SBGetOfferRequest.ToString(), out OutputXml);
                if (Error != null)
                    Helper.PrepareErrorXML(Error, "GetOfferByID");
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "GetOffer");
            }
            finally
            {
                Logger.WriteProfileLog("GetOffer", "End");
            }
            return Error;
        }

        /// <summary>
        /// To Get OfferFolder basic info By OfferID. 
        /// returns all fields of Offer folder(such as Defination, Created Date, Created By...etc)
        /// </summary>
        /// <param name="OfferID"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetOfferFolderByID(string OfferID, out string OutputXml)
        {
            // Searches FOLDER entities that are linked to the given offer through FOLDER_OFFER,
            // bottom-up, to return the parent folder of that offer.
            string Error = null;
            StringBuilder SBGetOfferRequest = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetOfferFolderByID", "Start");

                SBGetOfferRequest = new StringBuilder();
                // The OFFERID filter carries a RELATIONSHIPNAME, so the match is made on the
                // related offer and not on a folder column.
                SBGetOfferRequest.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                    <TARGETOBJECT>FOLDER</TARGETOBJECT>
						                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                    <TARGETENTITY>
                                                <FILTERLIST>
							                        <FILTER>
								                        <EXPRESSION>OFFERID</EXPRESSION>
								                        <OPERATOR>EQUALTO</OPERATOR>
								                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
								                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME IsParent='BOTTOMUP'>FOLDER_OFFER</RELATIONSHIPNAME>
							                        </FILTER>
						                        </FILTERLIST>;
                                            </TARGETENTITY>
					                    </SEARCH>", CurrentLanguage, TenantName, UserID, SessionID, SecurityElement.Escape(OfferID));


                Error = HelperObj.GetHierarchialData(SBGetOfferRequest.ToString(), out OutputXml);
                if (Error != null)
                    Helper.PrepareErrorXML(Error, "GetOfferFolderByID");
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "GetOfferFolderByID");
            }
            finally
            {
                Logger.WriteProfileLog("GetOfferFolderByID", "End");
            }
            return Error;
        }

        /// <summary>
        /// To Get CognitoOfferID By OfferID
        /// </summary>
        /// <param name="OfferID"></param>
        /// <param name="CognitoOfferID"></param>
        /// <returns></returns>
        public string GetCognitoOfferID(string OfferID, out string CognitoOfferID)
        {
            // Reads the offer with basic info only and then extracts one element from the result;
            // CognitoOfferID stays null if the lookup fails.
            string Error = null;
            string OutputXml = null;
            CognitoOfferID = null;
            try
            {
                // Arguments are (OfferID, folder details = false, basic info only = true), so the
                // OFFERCOGNITOOFFERID column is in the select list.
                Error = GetOfferByID(OfferID, false, true, out OutputXml);
                // The element is read only on success; on an error the error string is returned
                // and the out value stays null.
                if (Error == null)
                    Helper.GetElementValue(OutputXml, "OFFERCOGNITOOFFERID", out CognitoOfferID);
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "GetCognitoOfferID");
            }
            return Error;
        }

        /// <summary>
        /// To Get OfferFolderID By OfferID
        /// </summary>
        /// <param name="OfferID"></param>
        /// <param name="FolderID"></param>
        /// <returns></returns>
        public string GetOfferFolderID(string OfferID, out string FolderID)
        {
            // Finds the offer's parent folder through GetOfferFolderByID and returns the FOLDERID
            // element of that result; FolderID stays null if the lookup fails.
            string Error = null;
            string OutputXml = null;
            FolderID = null;
            try
            {
                Error = GetOfferFolderByID(OfferID, out OutputXml);
                if (Error == null)
                    Helper.GetElementValue(OutputXml, "FOLDERID", out FolderID);
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "GetCognitoOfferID");
            }
            return Error;
        }

        /// <summary>
        /// To Get Offer List By OfferFolderID
        /// </summary>
        /// <param name="ParentOfferFolderID"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetOfferList(string ParentOfferFolderID, out string OutputXml)
        {
            // Lists the offers in a folder without their treatments.
            return GetOfferList(ParentOfferFolderID, false, out OutputXml);
        }

        /// <summary>
        /// To Get Offer List By OfferFolderID, IncludeTreatments
        /// </summary>
        /// <param name="ParentOfferFolderID"></param>
        /// <param name="IncludeTreatments"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetOfferList(string ParentOfferFolderID, bool IncludeTreatments, out string OutputXml)
        {
            // Lists the offers whose folder matches ParentOfferFolderID through the FOLDER_OFFER
            // relationship walked top-down, sorted by OFFERNAME ascending, with no access
            // filtering.
            string Error = null;
            StringBuilder SBGetOfferRequest = null;
            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetOfferList", "Start");
                SBGetOfferRequest = new StringBuilder();
                // The folder identifier is escaped before it goes into EXPRESSIONVALUE; only
                // filter 1 exists here, so no FILTERCOMBINATION is needed.
                SBGetOfferRequest.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>OFFER</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
										        <SORTEXPRESSION>
											        <SORTORDER>ASC</SORTORDER>
											        <COLUMNNAME>OFFERNAME</COLUMNNAME>
										        </SORTEXPRESSION>
									        </SORTLIST>
							                <FILTERLIST>
								                <FILTER>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_OFFER</RELATIONSHIPNAME>
								                </FILTER>
							                </FILTERLIST>", CurrentLanguage, TenantName, UserID,
                                                                SessionID, SecurityElement.Escape(ParentOfferFolderID));

                // Adds the OFFER_TREATMENT relationship so each offer in the result also carries
                // its treatments.
                if (IncludeTreatments)
                    SBGetOfferRequest.Append(@"<RELATIONSHIP NAME='OFFER_TREATMENT'/>");

                SBGetOfferRequest.Append(@"</TARGETENTITY>
					                </SEARCH>");

                Error = HelperObj.GetHierarchialData(SBGetOfferRequest.ToString(), out OutputXml);
                if (Error != null)
                    Helper.PrepareErrorXML(Error, "GetOfferList");
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "GetOfferList");
            }
            finally
            {
                Logger.WriteProfileLog("GetOfferList", "End");
            }
            return Error;
        }

        /// <summary>
        /// To Get Offer List By OfferFolderID, OfferAccess
        /// </summary>
        /// <param name="ParentOfferFolderID"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetOfferList(string ParentOfferFolderID, out string OutputXml,
            OfferAccessConstant OfferAccess, string GroupIDFilter, OfferStatus Status)
        {
            // Access-filtered listing without treatments; forwards all filter arguments to the
            // full overload.
            return GetOfferList(ParentOfferFolderID, false, out OutputXml, OfferAccess, GroupIDFilter, Status);
        }

        /// <summary>
        /// To Get Offer List By OfferFolderID, IncludeTreatments, OfferAccess
        /// </summary>
        /// <param name="ParentOfferFolderID"></param>
        /// <param name="IncludeTreatments"></param>
        /// <param name="OutputXml"></param>
        /// <returns></returns>
        public string GetOfferList(string ParentOfferFolderID, bool IncludeTreatments, out string OutputXml,
            OfferAccessConstant OfferAccess, string GroupIDFilter, OfferStatus Status)
        {
            // Lists a folder's offers, limited by optional status and by user or group role
            // filters. Filter 1 is the folder and filter 2 the optional status; role filters are
            // numbered after them and joined by OR, and that OR group is ANDed with the fixed
            // filters in a FILTERCOMBINATION.
            string Error = null;
            StringBuilder SBGetOfferRequest = null;
            // Next FILTERID to give a role filter. It starts at 3, after the folder and status
            // filters, and drops to 2 below when there is no status filter.
            int ExpressionCount = 3;
            StringBuilder SBFilterCombination = null;
            // First role FILTERID used when the combination expression is written: 3 with a status
            // filter, 2 without.
            short FilterID = 0;
            bool IsStatusFilter = false;
            OfferFacade OfferFacadeObj = null;
            List<EntityRelationShip> EntityRelations = null;
            // Stays true only when there is no status filter and no role filter was added; then
            // filter 1 alone applies and the FILTERCOMBINATION is left out.
            bool HasAccess = false;
            bool IsManagerUser = false;
            bool IsManagerGroupUser = false;

            OutputXml = null;
            try
            {
                Logger.WriteProfileLog("GetOfferList", "Start");

                // Used for the manager check and for matching each role's access code against the
                // requested OfferAccess.
                OfferFacadeObj = new OfferFacade(SessionID, UserID, TenantName, CurrentLanguage,
                    "CampaignManager", string.Empty);
                SBFilterCombination = new StringBuilder(40);


                SBGetOfferRequest = new StringBuilder();
                SBGetOfferRequest.AppendFormat(@"<SEARCH>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
						                <TARGETOBJECT>OFFER</TARGETOBJECT>
						                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
						                <TARGETENTITY>
                                            <SORTLIST>
										        <SORTEXPRESSION>
											        <SORTORDER>ASC</SORTORDER>
											        <COLUMNNAME>OFFERNAME</COLUMNNAME>
										        </SORTEXPRESSION>
									        </SORTLIST>
							                <FILTERLIST>
								                <FILTER>
                                                    <FILTERID>1</FILTERID>
									                <EXPRESSION>FOLDERID</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME IsParent='TOPDOWN'>FOLDER_OFFER</RELATIONSHIPNAME>
								                </FILTER>", CurrentLanguage, TenantName, UserID,
                                                                SessionID, SecurityElement.Escape(ParentOfferFolderID));


                // A status adds FILTERID 2 and opens the combination as "((1) AND (2)", which
                // makes status a required condition.
                if (Status != null)
                {
                    SBGetOfferRequest.AppendFormat(@"<FILTER>
                                                    <FILTERID>2</FILTERID>
									                <EXPRESSION>OFFERSTATUS</EXPRESSION>
									                <OPERATOR>EQUALTO</OPERATOR>
									                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
									                <ISCASESENSITIVE>False</ISCASESENSITIVE>
								                </FILTER>", Status.ToString());
                    SBFilterCombination.Append("<FILTERCOMBINATION>((1) AND (2)");
                    FilterID = 3;
                    IsStatusFilter = true;
                    HasAccess = false;
                }
                else
                {
                    // Without a status, role filters start at ID 2 and the combination opens as
                    // "((1)".
                    FilterID = 2;
                    ExpressionCount = 2;
                    HasAccess = true;
                    SBFilterCombination.Append("<FILTERCOMBINATION>((1)");
                }


                // Sets IsManagerUser and IsManagerGroupUser; the listing is built whether or not
                // this call returns an error string.
                Error = OfferFacadeObj.OfferManagerGroupAccess(UserID, out IsManagerUser, out IsManagerGroupUser);
                if (!string.IsNullOrEmpty(Error))
                    Helper.PrepareErrorXML(Error, "GetOfferList");

                //if is not offer manager user then need to get related group in order to display offer list
                if (!IsManagerUser || !IsManagerGroupUser)
                {
                    // Reached unless both manager flags are true. Loads the OFFER entity roles;
                    // each role whose access code covers OfferAccess yields one filter under that
                    // role's relationship name.
                    EntityRelations = EntityAccessControl.GetEntityRoles(TenantName, SolutionName, "OFFER");

                    // With a group filter, group roles match GROUPID IN the escaped GroupIDFilter
                    // and user roles match the current USERID; without one, only user roles are
                    // used.
                    if (!string.IsNullOrEmpty(GroupIDFilter))
                    {
                        foreach (EntityRelationShip EntityRelation in EntityRelations)
                        {
                            // Roles whose access code does not cover the requested OfferAccess add
                            // no filter and take no FILTERID.
                            if (OfferFacadeObj.isAccessFound(EntityRelation.AccessCode, OfferAccess))
                            {
                                if (EntityRelation.IsGroupRelation == true)
                                    SBGetOfferRequest.AppendFormat(@"<FILTER>
                                            <FILTERID>{0}</FILTERID>
                                            <EXPRESSION>GROUPID</EXPRESSION>
                                            <OPERATOR>IN</OPERATOR>
                                            <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            <RELATIONSHIPNAME>{2}</RELATIONSHIPNAME>
                                         </FILTER>", ExpressionCount, SecurityElement.Escape(GroupIDFilter), EntityRelation.RelationShipName);
                                else
                                    SBGetOfferRequest.AppendFormat(@"<FILTER>
                                            <FILTERID>{0}</FILTERID>
                                            <EXPRESSION>USERID</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            <RELATIONSHIPNAME>{2}</RELATIONSHIPNAME>
                                        </FILTER>", ExpressionCount, UserID, EntityRelation.RelationShipName);
                                // Each added filter takes the next ID, so role filters have
                                // consecutive IDs starting at 3 with a status filter or 2 without
                                // one.
                                ++ExpressionCount;
                                HasAccess = false;
                            }
                        }
                    }
                    else
                    {
                        // Group roles are skipped here, since there is no group list to test them
                        // against.
                        foreach (EntityRelationShip EntityRelation in EntityRelations)
                        {
                            // Only user roles that grant the requested access add a USERID filter
                            // for the current user.
                            if (OfferFacadeObj.isAccessFound(EntityRelation.AccessCode, OfferAccess) && EntityRelation.IsGroupRelation == false)
                            {
                                SBGetOfferRequest.AppendFormat(@"<FILTER>
                                            <FILTERID>{0}</FILTERID>
                                            <EXPRESSION>USERID</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            <RELATIONSHIPNAME>{2}</RELATIONSHIPNAME>
                                        </FILTER>", ExpressionCount, UserID, EntityRelation.RelationShipName);
                                ++ExpressionCount;
                                HasAccess = false;
                            }
                        }
                    }
                }

                // After n role filters ExpressionCount is 3+n with a status filter or 2+n without;
                // this subtraction turns both into n+1, so the loop below runs once per role
                // filter.
                ExpressionCount -= IsStatusFilter ? 2 : 1;

                // With a status filter and two role filters (IDs 3 and 4), ExpressionCount is 3
                // here, and the output becomes "((1) AND (2)AND ((3)OR(4)))". With no role filters
                // nothing is added and the result is "((1) AND (2))".
                if (ExpressionCount > 1)
                {
                    SBFilterCombination.Append("AND (");
                    while (ExpressionCount > 1)
                    {
                        SBFilterCombination.AppendFormat("({0})", FilterID);
                        --ExpressionCount;
                        ++FilterID;

                        // Both branches put OR between IDs and never after the last one; for an
                        // integer count, ">= 2" and "> 1" are the same test.
                        if (IsStatusFilter)
                        {
                            if (ExpressionCount >= 2)
                                SBFilterCombination.Append("OR");
                        }
                        else
                        {
                            if (ExpressionCount > 1)
                                SBFilterCombination.Append("OR");
                        }
                    }
                    SBFilterCombination.Append(")");

                }
                // Closes the outer bracket opened by "((1)", so the expression stays balanced
                // whether or not the role group was added.
                SBFilterCombination.Append(")</FILTERCOMBINATION>");

                // The combination is written only when there is a status filter or at least one
                // role filter; filter 1 alone needs no combination.
                if (HasAccess)
                    SBGetOfferRequest.Append(@"</FILTERLIST>");
                else
                    SBGetOfferRequest.AppendFormat(@"{0}</FILTERLIST>", SBFilterCombination.ToString());

                // Treatments come in through the OFFER_TREATMENT relationship, the same way as in
                // the overload without access filtering.
                if (IncludeTreatments)
                    SBGetOfferRequest.Append(@"<RELATIONSHIP NAME='OFFER_TREATMENT'/>");

                SBGetOfferRequest.Append(@"</TARGETENTITY></SEARCH>");

                // Same search call as the simpler GetOfferList; an empty error string is treated
                // as success here as well as null.
                Error = HelperObj.GetHierarchialData(SBGetOfferRequest.ToString(), out OutputXml);
                if (!string.IsNullOrEmpty(Error))
                    Helper.PrepareErrorXML(Error, "GetOfferList");
            }
            catch (Exception Ex)
            {
                Error = Helper.PrepareExceptionErrorXML(Ex, "GetOfferList");
            }
            finally
            {
                Logger.WriteProfileLog("GetOfferList", "End");
            }
            return Error;
        }
    }
}
