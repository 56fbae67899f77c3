/*
 * Forwards marketing-workbench operations to a web service proxy, and builds or evaluates the XML
 * used for briefs, projects, deliverables and their process access lists. The constructors fill a
 * service header from the session identity and attach it to the workbench proxy, so a constructor
 * must run before any wrapper. Each service wrapper resolves the ALMarketingWorkBenchWS URL by
 * name and points the proxy at it. It then returns the service's result, or returns localized
 * error XML when no URL is configured. Search-XML helpers normalize a filter through MWB_Helper
 * and splice it into a template at the $FILTERCOMBINATION$ token. Access helpers read user and
 * group lists from workflow-process XML and expand the user's groups through GroupFacade, while
 * association helpers turn ID-list differences into relation or disassociate XML for UpdateTask.
 */
using System;
using System.Text;
using System.Xml.XPath;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using Welbeza;
using Welbeza.WebServices;
using Welbeza.WebServices.ALMarketingWorkBenchWS;
using Welbeza.WebServices.ALSearchWS;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        //Modify the within Time line the attribute change for the Deliverable

        public string ModifyTimeLineForTheDeliverable(string ProjectID, string DeliverableID, string DeliverableTempXML, string ActivityCollectionXML, string ListXML)
        {
            // The endpoint URL is looked up on every call and written onto the proxy before use,
            // so the call goes to the currently configured ALMarketingWorkBenchWS endpoint; the
            // five arguments are passed through unchanged.
            string OutputXML = null;
            string WebServiceUrl = null;
            try
            {
                WebServiceUrl = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(WebServiceUrl))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceUrl;
                    OutputXML = ALMktWorkbenchWSObj.ModifyTimeLineForTheDeliverable(ProjectID, DeliverableID, DeliverableTempXML, ActivityCollectionXML, ListXML);
                }
                else
                {
                    // When no endpoint is configured, no remote call is made and the caller gets
                    // localized error XML in place of the service output, so callers must inspect
                    // the returned string rather than expect an exception.
                    OutputXML = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return OutputXML;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }

        //Method to Create the Tasks associated with the Deliverable

        public string CreateTasksForDeliverable(string ProjectID, string DeliverableID, string InputXML, string[][] strA_SolutionConfig, out string OutputXML)
        {
            string AlertString = null;
            string WebServiceUrl = null;
            try
            {
                // The out parameter is cleared first because C# requires it to be assigned on
                // every path, including the missing-URL path where the service is never called.
                OutputXML = null;
                WebServiceUrl = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(WebServiceUrl))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceUrl;
                    // The service returns its alert string and fills OutputXML;
                    // strA_SolutionConfig is forwarded as a jagged array without being inspected
                    // here.
                    AlertString = ALMktWorkbenchWSObj.CreateTasksForDeliverable(ProjectID, DeliverableID, InputXML, strA_SolutionConfig, out OutputXML);
                }
                else
                {
                    AlertString = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return AlertString;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }


        #region "Request List"
        /// <summary>
        /// Prepares a request-list search query by normalizing FilterList under the REQUESTLIST key
        /// and substituting it for every $FILTERCOMBINATION$ token in xml_SearchInput. Example: the
        /// template '&lt;F&gt;$FILTERCOMBINATION$&lt;/F&gt;' with an empty filter yields
        /// '&lt;F&gt;&lt;/F&gt;'. Returns null when the template is null or empty, whatever the
        /// filter holds.
        /// </summary>
        public string GetSearchXMLForRequestList(string FilterList, string xml_SearchInput)
        {
            string OutputXML = null;
            MWB_Helper ObjHelper = null;
            try
            {
                ObjHelper = new MWB_Helper(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                if (!string.IsNullOrEmpty(FilterList))
                    ObjHelper.PrepareFilterCombination(ref FilterList, "REQUESTLIST");
                if (!string.IsNullOrEmpty(xml_SearchInput))
                {
                    // The filter is checked again after PrepareFilterCombination because the
                    // helper rewrites it by reference, and its final value decides whether the
                    // token is replaced by it or simply removed.
                    if (!string.IsNullOrEmpty(FilterList))
                        OutputXML = xml_SearchInput.Replace("$FILTERCOMBINATION$", FilterList);
                    else
                        OutputXML = xml_SearchInput.Replace("$FILTERCOMBINATION$", "");
                }
                return OutputXML;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }
        #endregion

        #region "Pending Briefs List"
        /// <summary>
        /// This is the same substitution as the request list, except that the filter is normalized
        /// under the PENDINGBRIEFLIST key before it replaces $FILTERCOMBINATION$; an empty template
        /// gives null.
        /// </summary>
        public string GetSearchXMLForPendingBriefsList(string FilterXML, string xml_SearchInput)
        {
            string OutputXML = null;
            MWB_Helper ObjHelper = null;
            try
            {
                ObjHelper = new MWB_Helper(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                if (!string.IsNullOrEmpty(FilterXML))
                    ObjHelper.PrepareFilterCombination(ref FilterXML, "PENDINGBRIEFLIST");
                if (!string.IsNullOrEmpty(xml_SearchInput))
                {
                    if (!string.IsNullOrEmpty(FilterXML))
                        OutputXML = xml_SearchInput.Replace("$FILTERCOMBINATION$", FilterXML);
                    else
                        OutputXML = xml_SearchInput.Replace("$FILTERCOMBINATION$", "");
                }
                return OutputXML;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }
        #endregion

        #region "Review Briefs List"
        /// <summary>
        /// In this review-briefs variant the filter is normalized under REVIEWBRIEFSLIST and then
        /// spliced into the template's $FILTERCOMBINATION$ token; the token is stripped when the
        /// filter ends up empty.
        /// </summary>
        public string GetSearchXMLForReviewBriefsList(string FilterXML, string xml_SearchInput)
        {
            string OutputXML = null;
            MWB_Helper ObjHelper = null;
            try
            {
                ObjHelper = new MWB_Helper(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                if (!string.IsNullOrEmpty(FilterXML))
                    ObjHelper.PrepareFilterCombination(ref FilterXML, "REVIEWBRIEFSLIST");
                if (!string.IsNullOrEmpty(xml_SearchInput))
                {
                    if (!string.IsNullOrEmpty(FilterXML))
                        OutputXML = xml_SearchInput.Replace("$FILTERCOMBINATION$", FilterXML);
                    else
                        OutputXML = xml_SearchInput.Replace("$FILTERCOMBINATION$", "");
                }
                return OutputXML;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }
        #endregion

        #region "Copy Brief"
        /// <summary>
        /// Copies a brief through the workbench service, which reports the new brief's ID and its
        /// type ID through the out parameters alongside the alert string.
        /// </summary>
        public string CopyBrief(string str_BriefID, string str_AdditionalRelationship, out string str_NewBriefID, out string str_BriefTypeID)
        {
            string AlertString = null;
            string WebServiceUrl = null;
            try
            {
                // Both out values start as null, so callers see null for them when the endpoint is
                // missing and only the error XML comes back.
                str_NewBriefID = null;
                str_BriefTypeID = null;
                WebServiceUrl = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(WebServiceUrl))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceUrl;
                    AlertString = ALMktWorkbenchWSObj.CopyBrief(str_BriefID, str_AdditionalRelationship, out str_NewBriefID, out str_BriefTypeID);
                }
                else
                {
                    AlertString = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return AlertString;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }
        #endregion

        #region "UpdateBriefDeliverablesAndStatus"
        /// <summary>
        /// Update the attachments and Status of Brief 
        /// </summary>
        public string UpdateBriefDeliverablesAndStatus(string str_BriefID, string str_ProjectID, string str_BriefStatus, string str_Event, string[][] strA_SolutionConfig, out string str_ReturnXML)
        {
            // Forwards the brief, project, target status and event name to the service, which
            // returns an alert string and reports further XML through str_ReturnXML; this wrapper
            // adds only endpoint resolution and the missing-endpoint error.
            string AlertString = null;

            string WebServiceUrl = null;
            try
            {
                str_ReturnXML = null;
                WebServiceUrl = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(WebServiceUrl))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceUrl;
                    AlertString = ALMktWorkbenchWSObj.UpdateBriefDeliverablesAndStatus(str_BriefID, str_ProjectID, str_BriefStatus, str_Event, strA_SolutionConfig, out str_ReturnXML);
                }
                else
                {
                    AlertString = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return AlertString;
            }
            catch (System.Exception ex)
            {

                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Updates Process Completion Group/User XML of the passed in ProcessItem
        /// </summary>
        /// <param name="GroupOrUserSelectionXML">XML containing Selected User/Group(s)</param>
        /// <param name="ProcessID">Item for which to update the XML</param>
        /// <param name="RelationshipName">Repository relationship in which the XML is stored</param>
        public string AssociateUserGroupWithProcess(string ProcessID, string GroupOrUserSelectionXML,
            string RelationshipName, ref string ExistingIDList)
        {
            // Compares the newly selected IDs with ExistingIDList and builds a single
            // WORKFLOWPROCESS update in which each new ID becomes a relation element and each
            // dropped ID a disassociate element, both named by RelationshipName. Example: existing
            // 'A1,B2' with A1 and C3 selected gives a relation for C3 and a disassociate for B2,
            // and ExistingIDList becomes 'A1,C3,'.
            XPathDocument QueryXPathDocument = null;
            XPathNavigator xpathNav = null;
            XPathNodeIterator xpathNavIterator = null;
            StringBuilder selectedIDList = null;
            bool IsIDListModified = false;
            StringBuilder UpdateXML = null;
            string[] strA_ExistingIDs = null;
            string UpdateProcess = null;

            selectedIDList = new StringBuilder(50);

            QueryXPathDocument = new XPathDocument(new StringReader(GroupOrUserSelectionXML));
            xpathNav = QueryXPathDocument.CreateNavigator();
            // Group selections are tried first; only when the group path matches nothing is the
            // input read as a user selection, so one method serves both kinds of selection XML.
            xpathNavIterator = xpathNav.Select("GroupSelectionXML/SelectedGroupsList/GROUP/GROUPID"); //Process Comp group
            if (xpathNavIterator.Count < 1)//Process Complete user
                xpathNavIterator = xpathNav.Select("UserSelectionXML/SelectedUsersList/USER/USERID");

            // A trailing comma is added so that each ID can be matched below as 'ID,' with the
            // same delimiter that the selected list uses.
            if (!string.IsNullOrEmpty(ExistingIDList) && !(ExistingIDList.EndsWith(",")))
                ExistingIDList += ",";

            // RelationshipName is written as a raw element name, so XmlConvert.VerifyName throws
            // an XmlException before any element is built when it is not a valid XML name.
            XmlConvert.VerifyName(RelationshipName);
            UpdateXML = new StringBuilder(100);
            // The process ID and each value are escaped with SecurityElement.Escape so that
            // characters such as < and & keep the update XML well formed.
            UpdateXML.Append("<WORKFLOWPROCESS><WORKFLOWPROCESSID>" + System.Security.SecurityElement.Escape(ProcessID) + "</WORKFLOWPROCESSID>");
            while (xpathNavIterator.MoveNext())
            {
                // Every selected ID is recorded with a trailing comma, whether it is new or not,
                // so the second pass can tell which existing IDs were dropped.
                selectedIDList.Append(xpathNavIterator.Current.Value + ",");
                if (!ExistingIDList.Contains(xpathNavIterator.Current.Value + ","))
                {
                    IsIDListModified = true;
                    UpdateXML.Append("<" + RelationshipName + " TYPE='RELATION'>" + System.Security.SecurityElement.Escape(xpathNavIterator.Current.Value) + "</" + RelationshipName + ">");
                }
            }

            // Splitting the comma-terminated list leaves a trailing empty entry, which the
            // IsNullOrEmpty check below skips.
            strA_ExistingIDs = ExistingIDList.Split(new char[] { ',' });
            foreach (string item in strA_ExistingIDs)
            {
                if (!string.IsNullOrEmpty(item) && !selectedIDList.ToString().Contains(item + ","))
                {
                    IsIDListModified = true;
                    UpdateXML.Append("<" + RelationshipName + " TYPE='RELATION' DISASSOCIATE='TRUE'>" + System.Security.SecurityElement.Escape(item) + "</" + RelationshipName + ">");
                }
            }

            UpdateXML.Append("</WORKFLOWPROCESS>");

            // With no additions and no removals the service is not called, ExistingIDList is left
            // untouched and null is returned.
            if (!IsIDListModified)
                return null;


            // The caller's list is replaced by the new selection before the update is sent, so the
            // change is visible through the ref parameter whatever UpdateTask returns.
            ExistingIDList = selectedIDList.ToString();
            UpdateProcess = UpdateXML.ToString();
            // UpdateTask receives the NOTIFICATIONUPDATED event with the update XML passed by
            // reference, and its return string is handed straight back.
            return UpdateTask(ProcessID, false, MWB_TimeLineEvents.NOTIFICATIONUPDATED, false, ref UpdateProcess);
        }

        /// <summary>
        /// Removes passed in user from ProcessCompletion User/Group
        /// </summary>
        public string DeleteProcessCompletionUserGroup(string ProcessID, string IDList, ref string ExistingUserIDList, ref string ExistingGroupIDList)
        {
            // Builds one disassociate XML for the comma-separated IDList, checking each ID against
            // the user list first and the group list second, and removes matched IDs from the
            // caller's lists. Example: IDList '7,9' with users '7,8' and groups '9' yields one
            // user and one group disassociation and leaves users '8,' and groups ''. IDs found in
            // neither list are skipped, yet UpdateTask is still called.
            StringBuilder sbDisassociateXML = null;
            string DisassociateProcess = null;
            sbDisassociateXML = new StringBuilder(100);
            sbDisassociateXML.Append("<WORKFLOWPROCESS><WORKFLOWPROCESSID>" + System.Security.SecurityElement.Escape(ProcessID) + "</WORKFLOWPROCESSID>");
            foreach (string str_ID in IDList.Split(new char[] { ',' }))
            {
                // Both lists get a trailing comma so that 'ID,' matching also works for their last
                // entry; after the first iteration this step changes nothing.
                if (!string.IsNullOrEmpty(ExistingUserIDList) && !(ExistingUserIDList.EndsWith(",")))
                    ExistingUserIDList += ",";
                if (!string.IsNullOrEmpty(ExistingGroupIDList) && !(ExistingGroupIDList.EndsWith(",")))
                    ExistingGroupIDList += ",";

                // An ID found among the users is not looked up among the groups, so a value
                // present in both lists is disassociated only as a user.
                if (ExistingUserIDList.Contains(str_ID + ","))
                {
                    sbDisassociateXML.Append("<PROCESSCOMPLETION_USER TYPE='RELATION' DISASSOCIATE='TRUE'>" + System.Security.SecurityElement.Escape(str_ID) + "</PROCESSCOMPLETION_USER>");
                    // Removing the matched 'ID,' from the ref list keeps the caller's list in step
                    // with the disassociations just written.
                    ExistingUserIDList = ExistingUserIDList.Replace(str_ID + ",", "");
                }
                else if (ExistingGroupIDList.Contains(str_ID + ","))
                {
                    sbDisassociateXML.Append("<PROCESSCOMPLETION_GROUP TYPE='RELATION' DISASSOCIATE='TRUE'>" + System.Security.SecurityElement.Escape(str_ID) + "</PROCESSCOMPLETION_GROUP>");
                    ExistingGroupIDList = ExistingGroupIDList.Replace(str_ID + ",", "");
                }
            }
            sbDisassociateXML.Append("</WORKFLOWPROCESS>");
            DisassociateProcess = sbDisassociateXML.ToString();
            // The update is sent with the NOTIFICATIONUPDATED event, as in
            // AssociateUserGroupWithProcess.
            return UpdateTask(ProcessID, false, MWB_TimeLineEvents.NOTIFICATIONUPDATED, false, ref DisassociateProcess);
        }

        /// <summary>
        /// Checks that user is belongs to the ProcessCompletionUserGroup.
        /// </summary>
        public bool isUserFromProjectCompleteAccessUserGroup(string str_UserID, XPathNavigator xpathNav_Process)
        {
            // Returns true when str_UserID is listed directly under a PROCESSCOMPLETEACCESS_USER
            // node, or when any group in the user's hierarchy appears under
            // PROCESSCOMPLETEACCESS_GROUP. The descendant axis lets these nodes sit at any depth
            // below xpathNav_Process.
            string GroupIds_XPath = null;
            XPathNavigator navProcessAccessUser = null;
            XPathNavigator navProcessAccessGrp = null;
            string AlertXML = null;

            try
            {
                navProcessAccessUser = xpathNav_Process.SelectSingleNode("descendant::PROCESSCOMPLETEACCESS_USER");
                if (navProcessAccessUser != null
                    && navProcessAccessUser.Select("USER[USERID=" + Welbeza.ALXmlUtil.GetXpathValueString(str_UserID) + "]").Count > 0)
                    return true;

                navProcessAccessGrp = xpathNav_Process.SelectSingleNode("descendant::PROCESSCOMPLETEACCESS_GROUP");
                if (navProcessAccessGrp != null)
                {
                    // The hierarchy comes back as an XPath predicate of GROUPID comparisons joined
                    // by 'or', which is dropped straight into GROUP[...] so that every group is
                    // tested in one Select.
                    AlertXML = this.getGroupHierarchyForUser(str_UserID, false, out GroupIds_XPath);
                    if (string.IsNullOrEmpty(AlertXML) && !(string.IsNullOrEmpty(GroupIds_XPath)))
                    { if (navProcessAccessGrp.Select("GROUP[" + GroupIds_XPath + "]").Count > 0) return true; }
                    else if (!string.IsNullOrEmpty(AlertXML))
                        ALSolutionCommon.DumpErrorInfo("MktgWorkBenchFacadeClass_Ext1.cs", "isUserFromProjectCompleteAccessUserGroup", AlertXML);
                }

                return false;
            }
            catch (System.Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Calculate Process Completion Access Group Filter based on logined user's heirarchy
        /// </summary>
        public string getProcessCompleteAccessGroupFilter(string str_UserID, out string str_ProcessCompleteAccessFiler)
        {
            // Builds a parenthesized, comma-separated list of the group IDs in the user's
            // hierarchy and returns it through str_ProcessCompleteAccessFiler, for example
            // '(10,20)' for groups 10 and 20. The hierarchy is fetched for base.UserID, and
            // str_UserID is not read. The filter stays null when the lookup reports an alert or
            // returns no XML.
            GroupFacade objGroupFacade = null;
            string GroupIds_XPath = null;
            string AlertXML = null;
            XPathDocument QueryXPathDocument = null;
            XPathNodeIterator xpathNavIterator = null;
            StringBuilder sbFilter = null;

            try
            {
                str_ProcessCompleteAccessFiler = null;
                objGroupFacade = new GroupFacade(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                AlertXML = objGroupFacade.GetHierarchyForUser(base.UserID, out GroupIds_XPath);
                if (string.IsNullOrEmpty(AlertXML) && !(string.IsNullOrEmpty(GroupIds_XPath)))
                {
                    // GroupFacade returns the hierarchy as GROUPCOLLECTION XML in its out
                    // parameter, so that XML is parsed here before its IDs are joined.
                    QueryXPathDocument = new XPathDocument(new StringReader(GroupIds_XPath));
                    xpathNavIterator = QueryXPathDocument.CreateNavigator().Select("GROUPCOLLECTION/GROUP/GROUPID");
                    // Without any GROUPID the filter is left null instead of becoming '()'.
                    if (xpathNavIterator.Count > 0)
                    {
                        sbFilter = new StringBuilder(100);
                        sbFilter.Append("(");
                        // The variable is reused as the accumulator, so it is reset here to let
                        // the first ID go in without a leading comma.
                        GroupIds_XPath = null;
                        while (xpathNavIterator.MoveNext())
                        {
                            if (GroupIds_XPath == null)
                                GroupIds_XPath = xpathNavIterator.Current.Value;
                            else
                                GroupIds_XPath += "," + xpathNavIterator.Current.Value;
                        }
                        sbFilter.Append(GroupIds_XPath + ")");
                        str_ProcessCompleteAccessFiler = sbFilter.ToString();
                    }
                }

                // The GroupFacade alert is returned as is, whether or not a filter was produced.
                return AlertXML;
            }
            catch (System.Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Checks that the logged in user belongs to the deny access user/group of the deliverable.
        /// </summary>
        public bool isUserFromDeliverableDenyAccessUserGroup(string str_DeliverableID)
        {
            // Loads the deny-access users and groups of one workflow process with a hierarchical
            // search, then tests the logged-in user against them through the XPathNavigator
            // overload. Returns false when the search reports an alert or yields no XML.
            StringBuilder sbSearchXML = null;
            SearchConfiguration objSearchHelper = null;
            string AlertXML = null;
            string OutputXML = null;
            XPathDocument QueryXPathDocument = null;

            try
            {
                sbSearchXML = new StringBuilder(100);
                objSearchHelper = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                // The query selects WORKFLOWPROCESS by exact ID with AUTHORIZATIONREQUIRED set to
                // False. It pulls two relationships: deny groups whose ISDELETED is 0 and deny
                // users whose STATUS is Active, so deleted groups and inactive users never count.
                sbSearchXML.Append(@"<SEARCH>
                                                <SESSIONINFO SessionID='" + SessionID + @"' UserID='" + UserID + @"' TenantName='" + TenantName + @"' Language='" + CurrentLanguage + @"'/>                                                      
                                                <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
	                                                        <FILTERID>1</FILTERID>
	                                                        <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
	                                                        <OPERATOR>EQUALTO</OPERATOR>
	                                                        <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_DeliverableID) + @"</EXPRESSIONVALUE>
	                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
	                                                        <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>		                                                    
                                                    <RELATIONSHIP NAME='PROCESSDENYACCESS_GROUP'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>GROUPID</FIELDNAME>
	                                                            <ALIAS>GROUPID</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>	
                                                        <FILTERLIST>
                                                            <FILTER>
                                                                <EXPRESSION>ISDELETED</EXPRESSION>
                                                                <OPERATOR>EQUALTO</OPERATOR>
                                                                <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            </FILTER>
                                                        </FILTERLIST>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='PROCESSDENYACCESS_USER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>                                                            
                                                        </SELECTLIST>	
                                                        <FILTERLIST>
                                                            <FILTER>
                                                                <EXPRESSION>STATUS</EXPRESSION>
                                                                <OPERATOR>EQUALTO</OPERATOR>
                                                                <EXPRESSIONVALUE>Active</EXPRESSIONVALUE>
                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            </FILTER>
                                                        </FILTERLIST>
                                                    </RELATIONSHIP>
                                                </TARGETENTITY>
                                            </SEARCH>");

                // GetHierarchialData fills OutputXML by reference, and the code treats an empty
                // alert string as success.
                AlertXML = objSearchHelper.GetHierarchialData(sbSearchXML.ToString(), ref OutputXML);

                if (string.IsNullOrEmpty(AlertXML) && !(string.IsNullOrEmpty(OutputXML)))
                {
                    QueryXPathDocument = new XPathDocument(new StringReader(OutputXML));
                    // Only the first WORKFLOWPROCESS in the collection is checked, and it is
                    // checked against base.UserID.
                    return isUserFromDeliverableDenyAccessUserGroup(base.UserID, QueryXPathDocument.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS"));
                }
                return false;
            }
            catch (System.Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Unlike the process-complete check, this overload looks up the deny nodes as direct
        /// children of xpathNav_Process, which matches the shape of the search result built above.
        /// A direct USERID match returns before the group hierarchy is fetched.
        /// </summary>
        public bool isUserFromDeliverableDenyAccessUserGroup(string str_UserID, XPathNavigator xpathNav_Process)
        {
            string GroupIds_XPath = null;
            XPathNavigator navProcessAccessUser = null;
            XPathNavigator navProcessAccessGrp = null;
            string AlertXML = null;

            try
            {
                navProcessAccessUser = xpathNav_Process.SelectSingleNode("PROCESSDENYACCESS_USER");
                if (navProcessAccessUser != null
                    && navProcessAccessUser.Select("USER[USERID=" + Welbeza.ALXmlUtil.GetXpathValueString(str_UserID) + "]").Count > 0)
                    return true;

                navProcessAccessGrp = xpathNav_Process.SelectSingleNode("PROCESSDENYACCESS_GROUP");
                if (navProcessAccessGrp != null)
                {
                    // The group hierarchy is applied as an XPath 'or' predicate to the GROUP
                    // children; a lookup alert is logged and the method then returns false.
                    AlertXML = this.getGroupHierarchyForUser(str_UserID, false, out GroupIds_XPath);
                    if (string.IsNullOrEmpty(AlertXML) && !(string.IsNullOrEmpty(GroupIds_XPath)))
                    { if (navProcessAccessGrp.Select("GROUP[" + GroupIds_XPath + "]").Count > 0) return true; }
                    else if (!string.IsNullOrEmpty(AlertXML))
                        ALSolutionCommon.DumpErrorInfo("MktgWorkBenchFacadeClass_Ext1.cs", "isUserFromDeliverableDenyAccessUserGroup", AlertXML);
                }

                return false;
            }
            catch (System.Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Checks that user belongs to the deny access users/groups of the deliverable type.
        /// </summary>
        public bool isUserFromDeliTypeDenyAccessUserGroup(string str_UserID, XPathNavigator xpathNav_Process)
        {
            // Tests str_UserID against plain comma-separated ID text stored under
            // USERSGROUPS/DENYACCESSONPROCESS, whereas the other access checks match XML USER and
            // GROUP nodes.
            string GroupIds_XPath = null;
            string Groups = null;
            string Users = null;
            string AlertXML = null;
            string[] strA_GroupIDs = null;

            XPathNavigator navDenyAccessUser = null;
            XPathNavigator navDenyAccessGrp = null;

            try
            {
                navDenyAccessUser = xpathNav_Process.SelectSingleNode("USERSGROUPS/DENYACCESSONPROCESS/USERS");
                if (navDenyAccessUser != null)
                {
                    // Both sides get a trailing comma so the user ID is matched as a delimited
                    // token; for USERS '5,7' and user 7 the test is whether '5,7,' contains '7,',
                    // which it does.
                    Users = navDenyAccessUser.Value + ",";
                    Groups = str_UserID + ",";
                    if (Users.Contains(Groups)) return true;
                }

                navDenyAccessGrp = xpathNav_Process.SelectSingleNode("USERSGROUPS/DENYACCESSONPROCESS/GROUPS");
                if (navDenyAccessGrp != null)
                {
                    Users = navDenyAccessGrp.Value;
                    // The hierarchy is requested as a plain comma-separated list (true) rather
                    // than an XPath predicate, then split so that each group ID can be tested as
                    // 'ID,' against the GROUPS text.
                    AlertXML = this.getGroupHierarchyForUser(str_UserID, true, out GroupIds_XPath);
                    if (string.IsNullOrEmpty(AlertXML) && !(string.IsNullOrEmpty(GroupIds_XPath)))
                    {
                        strA_GroupIDs = GroupIds_XPath.Split(new char[] { ',' });

                        foreach (string groupID in strA_GroupIDs)
                        {
                            Groups = groupID + ",";
                            if (Users.Contains(Groups)) return true;
                        }
                    }
                    else if (!string.IsNullOrEmpty(AlertXML))
                        ALSolutionCommon.DumpErrorInfo("MktgWorkBenchFacadeClass_Ext1.cs", "isUserFromDeliverableDenyAccessUserGroup", AlertXML);
                }

                return false;
            }
            catch (System.Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Finds the RESOURCE whose ResourceID attribute equals PerformerID and returns its
        /// SelectedGroupName attribute when that is non-empty, otherwise the text of its
        /// RESOURCETYPE child; either value is passed through ALCommon.TrimAndReplaceSpecialChars.
        /// Returns null when ResDoc is null or no resource matches.
        /// </summary>
        private string getSelectedResourceName(XPathDocument ResDoc, string PerformerID)
        {
            XPathNavigator resNav = null;
            try
            {
                if (ResDoc != null)
                {
                    resNav = ResDoc.CreateNavigator();
                    resNav = resNav.SelectSingleNode("RESOURCECOLLECTION/RESOURCE[@ResourceID=" + Welbeza.ALXmlUtil.GetXpathValueString(PerformerID) + "]");
                    if (resNav != null)
                        if (resNav.GetAttribute("SelectedGroupName", "") != "")
                            return ALCommon.TrimAndReplaceSpecialChars(resNav.GetAttribute("SelectedGroupName", ""));
                        else
                            return ALCommon.TrimAndReplaceSpecialChars(resNav.SelectSingleNode("RESOURCETYPE").Value);
                }

                return null;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Fetches str_UserID's group hierarchy from GroupFacade and flattens its GROUPID values
        /// into one string. With bool_CommaSepratedList false it builds an XPath predicate of the
        /// form GROUPID=x or GROUPID=y, with each ID wrapped by GetXpathValueString; with true it
        /// builds a plain list such as 10,20. The output stays null on an alert or when no GROUPID
        /// is found, and the alert is returned for callers to log.
        /// </summary>
        private string getGroupHierarchyForUser(string str_UserID, bool bool_CommaSepratedList, out string str_GroupIdsXPath)
        {
            GroupFacade objGroupFacade = null;
            string GroupIds_XPath = null;
            string AlertXML = null;
            XPathDocument QueryXPathDocument = null;
            XPathNodeIterator xpathNavIterator = null;
            StringBuilder sbFilter = null;

            try
            {
                str_GroupIdsXPath = null;
                objGroupFacade = new GroupFacade(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                AlertXML = objGroupFacade.GetHierarchyForUser(str_UserID, out GroupIds_XPath);
                if (string.IsNullOrEmpty(AlertXML) && !(string.IsNullOrEmpty(GroupIds_XPath)))
                {
                    QueryXPathDocument = new XPathDocument(new StringReader(GroupIds_XPath));
                    xpathNavIterator = QueryXPathDocument.CreateNavigator().Select("GROUPCOLLECTION/GROUP/GROUPID");
                    if (xpathNavIterator.Count > 0)
                    {
                        sbFilter = new StringBuilder(200);
                        while (xpathNavIterator.MoveNext())
                        {
                            if (!bool_CommaSepratedList)
                            {
                                // The first term has no joining word, so the predicate never
                                // starts with ' or '.
                                if (sbFilter.Length == 0)
                                    sbFilter.Append("GROUPID=" + Welbeza.ALXmlUtil.GetXpathValueString(xpathNavIterator.Current.Value));
                                else
                                    sbFilter.Append(" or GROUPID=" + Welbeza.ALXmlUtil.GetXpathValueString(xpathNavIterator.Current.Value));
                            }
                            else
                            {
                                if (sbFilter.Length == 0)
                                    sbFilter.Append(xpathNavIterator.Current.Value);
                                else
                                    sbFilter.Append("," + xpathNavIterator.Current.Value);
                            }
                        }
                        str_GroupIdsXPath = sbFilter.ToString();
                    }
                }

                return AlertXML;
            }
            catch (System.Exception ex)
            { throw ex; }
        }

        /// <summary>
        /// Reads the VALUE of the extended attribute named ProcessType from a workflow-process
        /// node, and returns null when that attribute is absent.
        /// </summary>
        private string getProcessType(XPathNavigator WFProcessNode)
        {
            XPathNavigator ExtAttribNav = null;
            ExtAttribNav = WFProcessNode.SelectSingleNode("PROCESS_EXTENDEDATTRIBUTE/EXTENDEDATTRIBUTE[EXTENDEDATTRIBUTENAME = 'ProcessType']");
            if (ExtAttribNav != null)
                return ExtAttribNav.SelectSingleNode("VALUE").Value;
            return null;
        }

        /// <summary>
        /// Walks the activity's performers in order and returns at the first one whose participant
        /// has a list row with a contributor other than NONE who is not in str_SelectedUserIDs; the
        /// out values then describe that performer. Performers whose contributor is already
        /// selected have their outs cleared. Example: with '$42$$57$' selected and contributors 42
        /// then 99, the first performer is cleared and the method returns with SelectedUserID 99.
        /// </summary>
        private void GetPerformerForApproval(XPathNavigator ActivityNode, XPathNavigator Process_Participant_Nav, XPathDocument ResDoc, XPathNavigator Root_ListXMLDoc, string str_SelectedUserIDs, out string PerformerID, out string ParticipantType, out string ActualResourceName, out string SelectedUserID)
        {
            XPathNavigator Participant_nav = null;
            XPathNavigator Resource_Nav = null;
            XPathNavigator SelectedUser_Nav = null;
            string newSelectedUser = null;
            PerformerID = null;
            ParticipantType = null;
            ActualResourceName = null;
            SelectedUserID = null;
            XPathNodeIterator PerformerIterator = ActivityNode.Select("ACTIVITY_PERFORMER/PERFORMER");
            foreach (XPathNavigator Performer_Nav in PerformerIterator)
            {
                // When no performer causes an early return, the outs keep whatever the last passes
                // assigned, which may be null after a clearing pass.
                PerformerID = Performer_Nav.SelectSingleNode("PERFORMERID").Value;
                // get performer participant node
                Participant_nav = Process_Participant_Nav.SelectSingleNode("PARTICIPANT[PARTICIPANTID = " + Welbeza.ALXmlUtil.GetXpathValueString(PerformerID) + "]");
                if (Participant_nav != null)
                {
                    ParticipantType = Participant_nav.SelectSingleNode("PARTICIPANTTYPE").Value;
                    ActualResourceName = getSelectedResourceName(ResDoc, PerformerID);
                    // The participant type is the key into the list XML: the row whose
                    // RESOURCENAME column equals it carries the chosen contributor in the
                    // SelectedValue attribute of its CONTRIBUTOR column.
                    Resource_Nav = Root_ListXMLDoc.SelectSingleNode("List/Data/Group/Row[Column[@Name = 'RESOURCENAME'] = " + Welbeza.ALXmlUtil.GetXpathValueString(ParticipantType) + "]");
                    if (Resource_Nav != null)
                    {
                        SelectedUser_Nav = Resource_Nav.SelectSingleNode("Column[@Name='CONTRIBUTOR']");
                        SelectedUserID = SelectedUser_Nav.GetAttribute("SelectedValue", "");
                        // A contributor of NONE leaves this performer's values set and moves on to
                        // the next performer without returning.
                        if (SelectedUserID.ToUpper() != "NONE")
                        {
                            // The ID is wrapped in $ on both sides to match the $ID$ form searched
                            // for in str_SelectedUserIDs, so contributor 42 is looked up as
                            // '$42$'.
                            newSelectedUser = "$" + SelectedUserID + "$";
                            // Check that performer/User is included in the list of the users selected for Approval
                            if (!(str_SelectedUserIDs.Contains(newSelectedUser)))
                                return;
                            PerformerID = null;
                            ParticipantType = null;
                            ActualResourceName = null;
                            SelectedUserID = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether an activity already exists for the selected user
        /// </summary>
        private bool CheckExistingActivity(XmlNode WFProcess_Task, XPathNavigator Root_ListXMLDoc, string SelectedUserID
                    , string str_SelectedUserIDs, string str_DeSelectedUserIDs)
        {
            // Decides whether SelectedUserID keeps an activity: an explicit selection returns true
            // and an explicit deselection returns false before the task XML is consulted.
            // Otherwise the method finds an activity whose actual resource user is SelectedUserID.
            // It returns true only if that resource's type is EVERYONE, or if the list row for
            // that type names the same user as contributor.
            string newSelectedUser = null;
            string ParticipantType = null;
            string assignUserID = null;
            XmlNode navActivityExist = null;
            XmlNode Resource_Exist_Nav = null;
            XmlNode actRes_Nav = null;
            XPathNavigator Resource_Nav = null;
            XPathNavigator SelectedUser_Nav = null;

            newSelectedUser = "$" + SelectedUserID + "$";
            if (!string.IsNullOrEmpty(str_SelectedUserIDs) && str_SelectedUserIDs.Contains(newSelectedUser))
                return true;
            else
            {
                if (!string.IsNullOrEmpty(str_DeSelectedUserIDs) && str_DeSelectedUserIDs.Contains(newSelectedUser))
                    return false;
            }

            // The predicate matches an ACTIVITY if any USERID under its actual resource equals
            // SelectedUserID, and only the first such activity is examined.
            navActivityExist = WFProcess_Task.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE/RESOURCE_USER/USER/USERID = " + Welbeza.ALXmlUtil.GetXpathValueString(SelectedUserID) + "]");
            if (navActivityExist != null)
            {
                actRes_Nav = navActivityExist.SelectSingleNode("ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE");
                if (actRes_Nav != null)
                {
                    // Two steps up from the inner ACTUAL_RESOURCE/RESOURCE lead to the outer
                    // ACTIVITY_RESOURCE/RESOURCE, whose RESOURCEID and RESOURCETYPE children are
                    // read next.
                    Resource_Exist_Nav = actRes_Nav.ParentNode.ParentNode;
                    string ResId = Resource_Exist_Nav.SelectSingleNode("RESOURCEID").InnerText;
                    ParticipantType = Resource_Exist_Nav.SelectSingleNode("RESOURCETYPE").InnerText;
                    // Resources of type EVERYONE skip the list comparison and keep the activity.
                    if (ParticipantType.ToUpper() != "EVERYONE")
                    {
                        Resource_Nav = Root_ListXMLDoc.SelectSingleNode("List/Data/Group/Row[Column[@Name = 'RESOURCENAME'] = " + Welbeza.ALXmlUtil.GetXpathValueString(ParticipantType) + "]");
                        if (Resource_Nav != null)
                        {
                            SelectedUser_Nav = Resource_Nav.SelectSingleNode("Column[@Name='CONTRIBUTOR']");
                            assignUserID = SelectedUser_Nav.GetAttribute("SelectedValue", SelectedUser_Nav.NamespaceURI);
                            // A NONE contributor and a different contributor both give false; only
                            // a match with SelectedUserID reaches true. Example: for a row whose
                            // contributor is 57, SelectedUserID 42 returns false.
                            if (assignUserID.ToUpper() != "NONE" && assignUserID != SelectedUserID)
                                return false;
                            else if (assignUserID.ToUpper() == "NONE")
                                return false;
                            return true;
                        }
                        return false;
                    }
                    return true;
                }
                return false;
            }
            return false;
        }

        #region "Constructor"
        /// <summary>
        /// Builds the service header from the session identity and creates both web service proxies
        /// with a one-hour timeout (3600000 ms); only the workbench proxy receives the header.
        /// Convert.ToUInt64 throws when SessionID or UserID is not text for an unsigned number.
        /// </summary>
        public MktgWorkBenchFacadeClass(string SessionID, string UserID, string TenantName, string CurrentLanguage)
            : base(SessionID, UserID, TenantName, CurrentLanguage)
        {
            RequestHeader = new Welbeza.WebServices.ALMarketingWorkBenchWS.ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;

            SearchWSObj = new Welbeza.WebServices.ALSearchWS.Search();
            SearchWSObj.Timeout = 3600000;

            ALMktWorkbenchWSObj = new Welbeza.WebServices.ALMarketingWorkBenchWS.ALMarketingWorkBenchWS();
            ALMktWorkbenchWSObj.Timeout = 3600000;
            ALMktWorkbenchWSObj.ALServiceHeaderValue = RequestHeader;
        }

        /// <summary>
        /// Performs the same setup as the four-argument constructor, except that the base
        /// constructor is given an empty string and PageTheme.
        /// </summary>
        public MktgWorkBenchFacadeClass(string SessionID, string UserID, string TenantName, string CurrentLanguage, string PageTheme)
            : base(SessionID, UserID, TenantName, CurrentLanguage, "", PageTheme)
        {
            RequestHeader = new Welbeza.WebServices.ALMarketingWorkBenchWS.ALServiceHeader();
            RequestHeader.SessionID = Convert.ToUInt64(SessionID);
            RequestHeader.UserID = Convert.ToUInt64(UserID);
            RequestHeader.TenantName = TenantName;
            RequestHeader.Language = CurrentLanguage;

            SearchWSObj = new Welbeza.WebServices.ALSearchWS.Search();
            SearchWSObj.Timeout = 3600000;

            ALMktWorkbenchWSObj = new Welbeza.WebServices.ALMarketingWorkBenchWS.ALMarketingWorkBenchWS();
            ALMktWorkbenchWSObj.Timeout = 3600000;
            ALMktWorkbenchWSObj.ALServiceHeaderValue = RequestHeader;
        }
        #endregion

        #region "Project Home Page Methods"

        /// <summary>
        /// Load Projects assigned to the users
        /// </summary>
        public string GetAllProjects(string Ps_InputXML, ref string ProjectListXML)
        {

            // ProjectListXML is both input and output: on entry it holds the search template with
            // a $FILTERCOMBINATION$ token, and GetHierarchialData overwrites it by reference with
            // the search result. The returned string is the search alert.
            string TempXML = null;
            string AlertString = null;
            SearchConfiguration Sr_SearchConfiguration = null;
            MWB_Helper ObjHelper = null;
            try
            {
                Sr_SearchConfiguration = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                ObjHelper = new MWB_Helper(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                // Unlike the list helpers, this checks only for null, so an empty filter is still
                // passed to PrepareFilterCombination under the PROJECTLIST key.
                if (Ps_InputXML != null)
                    ObjHelper.PrepareFilterCombination(ref Ps_InputXML, "PROJECTLIST");

                if (!string.IsNullOrEmpty(ProjectListXML))
                {
                    if (!string.IsNullOrEmpty(Ps_InputXML))
                        TempXML = ProjectListXML.Replace("$FILTERCOMBINATION$", Ps_InputXML);
                    else
                        TempXML = ProjectListXML.Replace("$FILTERCOMBINATION$", "");
                }
                AlertString = Sr_SearchConfiguration.GetHierarchialData(TempXML, ref ProjectListXML);
                return AlertString;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }

        }

        #endregion

        #region "Project Home Page Methods"
        /// <summary>
        /// Asks the workbench service to delete the project with ProjectID and returns its alert
        /// string; when the ALMarketingWorkBenchWS URL cannot be resolved it returns localized
        /// error XML without calling the service.
        /// </summary>
        public string DeleteProject(string ProjectID)
        {
            string WebServiceUrl = null;
            string AlertString = null;
            try
            {
                WebServiceUrl = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(WebServiceUrl))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceUrl;
                    AlertString = ALMktWorkbenchWSObj.DeleteProject(ProjectID);
                }
                else
                {
                    AlertString = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return AlertString;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        #endregion
    }
}
