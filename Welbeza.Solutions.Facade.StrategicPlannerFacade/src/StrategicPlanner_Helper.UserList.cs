/*
 * Builds search and user-selection XML for plans and answers questions about topic status, plan
 * user lists and user roles through the user, search and planner service objects. Most methods
 * build an XML string, either with string formatting or by reading a tenant configuration file and
 * replacing its $AL$ tokens, then pass it to a service call and read fragments back from the reply
 * with XPath. GetUserList is the main path: it picks a user universe, turns it into a GROUPLIST,
 * fetches the users of those groups, adds the universe's own users through MergeUsers, and ends
 * with a UserSelectionXML of permitted users and restricted groups. Clone and replace work is
 * meant to run in order: build the search XML, fetch the user's roles, check that some role
 * exists, then call CloneUser or ReplaceUser. Session, user, tenant and language values come from
 * the base class and are written into every request.
 */
using System;
using System.Xml.XPath;
using System.Security;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.NotificationFacade;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {

        #region IsTopicStatusClosed

        /// <summary>
        /// Function to check if the current topic status is Closed or not
        /// </summary>
        /// <param name="str_TopicID"></param>
        /// <returns></returns>
        public bool IsTopicStatusClosed(string str_TopicID)
        {
            // Returns true only when the topic search succeeds and the TOPICSTATUS it returns
            // reads INACTIVE in any letter case; a search error, a missing tag or any other status
            // gives false.
            string str_SearchXML = null;
            string str_ResultXML = null;
            string str_Status = null;
            string str_Error = null;
            SearchConfiguration SearchConfigurationObj = null;
            // A new search object is built for each call from the current session, user, tenant
            // and language, so nothing is kept between checks.
            SearchConfigurationObj = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);

            str_SearchXML = GenerateXMLForTopicStatus(str_TopicID);
            // A null return means success; any error string skips the status test and falls
            // through to false.
            str_Error = SearchConfigurationObj.GetHierarchialData(str_SearchXML, ref str_ResultXML);
            if (str_Error == null)
            {
                // GetInnerValue takes the text between the TOPICSTATUS open and close tags, and a
                // null result is handled by the check below.
                str_Status = ALCommon.GetInnerValue(ref str_ResultXML, "<TOPICSTATUS>", "</TOPICSTATUS>");
                // ToUpper makes the test case-insensitive, so "Inactive" and "INACTIVE" both count
                // as closed.
                if (str_Status != null && str_Status.ToUpper().Equals("INACTIVE"))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Function to get the searchXML for loading topicstatus based on topicid
        /// </summary>
        /// <param name="str_TopicID"></param>
        /// <returns></returns>
        private string GenerateXMLForTopicStatus(string str_TopicID)
        {
            // Builds one TOPIC entity search that selects only TOPICSTATUS, filtered by TOPICID
            // equal to the given ID, with authorization switched off.
            StringBuilder stbXmlGenerate = null;
            stbXmlGenerate = new StringBuilder();

            // The placeholders are not in argument order: {3} is the escaped topic ID in the
            // filter and {4} is the session ID in SESSIONINFO, so a new argument must be placed
            // with care.
            stbXmlGenerate.AppendFormat(@"<SEARCH>
                                        <TARGETOBJECT>TOPIC</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{4}'/>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>TOPICSTATUS</FIELDNAME>
                                                    <ALIAS>TOPICSTATUS</ALIAS>
                                                </EXPRESSION>
                                            </SELECTLIST>
                                            <FILTERLIST>			                                            
                                                <FILTER>
                                                    <FILTERID>1</FILTERID>
                                                    <EXPRESSION>TOPICID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{3}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                </FILTER>
                                            </FILTERLIST>  
                                        </TARGETENTITY>
                                    </SEARCH>", CurrentLanguage, TenantName, UserID, SecurityElement.Escape(str_TopicID), SessionID);

            return stbXmlGenerate.ToString();
        }
        #endregion IsTopicStatusClosed

        #region CALLBACKRELATION_NODE

        /// <summary>
        /// Returns the relationship nodes for the activities of a plan with their draft sandbox and creator details
        /// </summary>
        /// <returns></returns>
        public string RelationshipNode_PlanAndSandboxDetails()
        {
            // Returns a fixed block of RELATIONSHIP markup with no inputs and no root element, so
            // it can only be used embedded inside a larger search XML and cannot be parsed on its
            // own.
            StringBuilder stbcallBackRelString = null;
            stbcallBackRelString = new StringBuilder(50);

            // The two top-level relationships carry the same body: the activity's BULKUPDATESFLAG,
            // its sandboxes filtered to STATUS Draft with type, creation time and delegate name
            // fields, and the creator's first, last and login names; a change to one block usually
            // needs the same change in the other.
            stbcallBackRelString.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITIES_FOR_PLAN'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>BULKUPDATESFLAG</FIELDNAME>
	                                                            <ALIAS>BULKUPDATESFLAG</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <RELATIONSHIP NAME='PLAN_SANDBOX'>
					                                        <SELECTLIST>
						                                        <EXPRESSION>
							                                        <FIELDNAME>SANDBOXTYPE</FIELDNAME>
							                                        <ALIAS>SANDBOXTYPE</ALIAS>
						                                        </EXPRESSION>
						                                        <EXPRESSION>
							                                        <FIELDNAME>CREATIONTIME</FIELDNAME>
							                                        <ALIAS>CREATIONTIME</ALIAS>
						                                        </EXPRESSION>
					                                        </SELECTLIST>
                                                            <RELATIONSHIP NAME='SANDBOX_DELEGATE'>
					                                            <SELECTLIST>
						                                            <EXPRESSION>
							                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
							                                            <ALIAS>FIRSTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LASTNAME</FIELDNAME>
							                                            <ALIAS>LASTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LOGINNAME</FIELDNAME>
							                                            <ALIAS>LOGINNAME</ALIAS>
						                                            </EXPRESSION>
					                                            </SELECTLIST>
                                                            </RELATIONSHIP>
                                                            <FILTERLIST>			                                            
                                                                <FILTER>
	                                                                <FILTERID>1</FILTERID>
	                                                                <EXPRESSION>STATUS</EXPRESSION>
	                                                                <OPERATOR>EQUALTO</OPERATOR>
	                                                                <EXPRESSIONVALUE>Draft</EXPRESSIONVALUE>
	                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                </FILTER>
                                                            </FILTERLIST>
                                                        </RELATIONSHIP>
                                                        <RELATIONSHIP NAME='PLAN_CREATOR'>
					                                        <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
						                                            <ALIAS>FIRSTNAME</ALIAS>
					                                            </EXPRESSION>
					                                            <EXPRESSION>
						                                            <FIELDNAME>LASTNAME</FIELDNAME>
						                                            <ALIAS>LASTNAME</ALIAS>
					                                            </EXPRESSION>
					                                            <EXPRESSION>
						                                            <FIELDNAME>LOGINNAME</FIELDNAME>
						                                            <ALIAS>LOGINNAME</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
                                                        </RELATIONSHIP>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='PLAN_MARKETINGACTIVITIES'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>BULKUPDATESFLAG</FIELDNAME>
	                                                            <ALIAS>BULKUPDATESFLAG</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <RELATIONSHIP NAME='PLAN_SANDBOX'>
					                                        <SELECTLIST>
						                                        <EXPRESSION>
							                                        <FIELDNAME>SANDBOXTYPE</FIELDNAME>
							                                        <ALIAS>SANDBOXTYPE</ALIAS>
						                                        </EXPRESSION>
						                                        <EXPRESSION>
							                                        <FIELDNAME>CREATIONTIME</FIELDNAME>
							                                        <ALIAS>CREATIONTIME</ALIAS>
						                                        </EXPRESSION>
					                                        </SELECTLIST>
                                                            <RELATIONSHIP NAME='SANDBOX_DELEGATE'>
					                                            <SELECTLIST>
						                                            <EXPRESSION>
							                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
							                                            <ALIAS>FIRSTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LASTNAME</FIELDNAME>
							                                            <ALIAS>LASTNAME</ALIAS>
						                                            </EXPRESSION>
						                                            <EXPRESSION>
							                                            <FIELDNAME>LOGINNAME</FIELDNAME>
							                                            <ALIAS>LOGINNAME</ALIAS>
						                                            </EXPRESSION>
					                                            </SELECTLIST>
                                                            </RELATIONSHIP>
                                                            <FILTERLIST>			                                            
                                                                <FILTER>
	                                                                <FILTERID>1</FILTERID>
	                                                                <EXPRESSION>STATUS</EXPRESSION>
	                                                                <OPERATOR>EQUALTO</OPERATOR>
	                                                                <EXPRESSIONVALUE>Draft</EXPRESSIONVALUE>
	                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                </FILTER>
                                                            </FILTERLIST>
                                                        </RELATIONSHIP>
                                                        <RELATIONSHIP NAME='PLAN_CREATOR'>
					                                        <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
						                                            <ALIAS>FIRSTNAME</ALIAS>
					                                            </EXPRESSION>
					                                            <EXPRESSION>
						                                            <FIELDNAME>LASTNAME</FIELDNAME>
						                                            <ALIAS>LASTNAME</ALIAS>
					                                            </EXPRESSION>
					                                            <EXPRESSION>
						                                            <FIELDNAME>LOGINNAME</FIELDNAME>
						                                            <ALIAS>LOGINNAME</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
                                                        </RELATIONSHIP>
                                                    </RELATIONSHIP>");

            return stbcallBackRelString.ToString();
        }
        #endregion CALLBACKRELATION_NODE


        #region GetUserList
        /// <summary>
        /// Get the list of users based upon the permission on plan .ie, 
        /// If plan is not available as in case of adding Permitted users on an activity then it takes permitted users from plandetails
        /// else 
        /// It generates the appropriate UserSelectionXML  to get the list of users
        /// calls the User facade method to get the list of users
        /// creates the OutputXml containing filtered group list and selected users
        /// </summary>
        /// <param name="b_PlanUniverseRequired"></param>
        /// <param name="b_PermittedGroupRequired"></param>
        /// <param name="b_BUUniverseRequried"></param>
        /// <param name="b_BudgetManagerGroupSelection"></param>
        /// <param name="str_PlanUniverseXML"></param>
        /// <param name="str_PermittedGroupXML"></param>
        /// <param name="str_BudgetManagerGroupXML"></param>
        /// <param name="str_BusinessUnitID"></param>
        /// <param name="str_UserListXML"></param>
        /// <returns></returns>
        public string GetUserList(bool b_PlanUniverseRequired, bool b_PermittedGroupRequired, bool b_BUUniverseRequried, bool b_BudgetManagerGroupSelection, string str_PlanUniverseXML,
            string str_PermittedGroupXML, string str_BudgetManagerGroupXML, string str_BusinessUnitID, ref string str_UserListXML, ref string str_SelectedUser_GroupXML, ref bool b_AllSystemUsers)
        {
            // Chooses a user universe in a fixed order (plan, then business unit, then permitted
            // groups, then every system user), builds the user list and the selection XML for it,
            // and returns the error text from the last service call made, or null.
            string str_FilteredGroup = null;
            string str_FilteredGroup1 = null;
            string str_BUUniverseXML = null;
            string str_Error = null;
            string str_GroupXML = null;
            UserFacade UserFacadeObj = null;

            // One user facade serves every branch; only the all-users branch uses GetUserList, and
            // the others use the group hierarchy lookup.
            UserFacadeObj = new UserFacade(SessionID, UserID, TenantName, CurrentLanguage);
            // Only the first true flag counts: when b_PlanUniverseRequired is set, the business
            // unit and permitted group flags are ignored.
            if (b_PlanUniverseRequired)//if planid is present
            {
                // The plan universe XML is expected to hold
                // FilterCollection/RestrictedGroupList/GROUPID, and its group IDs become a
                // GROUPLIST string.
                str_FilteredGroup = GenerateGroupList(str_PlanUniverseXML);
                if (b_BudgetManagerGroupSelection)//If budgetmanager group is selected
                {
                    str_FilteredGroup1 = GenerateGroupList(str_BudgetManagerGroupXML);
                    // Budget manager groups are added to the plan groups without duplicates, so
                    // users of both sets are fetched in one call.
                    str_FilteredGroup = MergeGroups(str_FilteredGroup, str_FilteredGroup1);
                }
                // An empty list is just "<GROUPLIST></GROUPLIST>", which lacks "GROUPID", so the
                // group service is only called when at least one group is present.
                if (str_FilteredGroup.Contains("GROUPID"))
                {
                    str_Error = UserFacadeObj.GetAllUsersFromGroupHierarchyByGroupID(str_FilteredGroup, false, ref str_UserListXML);
                }
                // When no lookup ran or the service returned nothing, an empty USERCOLLECTION is
                // put in so MergeUsers has a root to add to; a non-empty value passed in by the
                // caller is kept as it is.
                if (string.IsNullOrEmpty(str_UserListXML))
                {
                    str_UserListXML = @"<USERCOLLECTION />";
                }
                // Users named directly in the plan universe are added to those found through its
                // groups, so a plan user who belongs to no listed group still appears.
                str_UserListXML = MergeUsers(str_PlanUniverseXML, str_UserListXML);
            }
            else if (b_BUUniverseRequried)//if busineessunitId is present
            {
                // BUGroupsForPlan fills both the business unit group list and the business unit
                // universe XML by reference; its error is replaced if the group lookup below runs.
                str_Error = BUGroupsForPlan(str_BusinessUnitID, b_BUUniverseRequried, ref str_FilteredGroup, ref str_BUUniverseXML);
                if (b_BudgetManagerGroupSelection)//If budgetmanager group is selected
                {

                    str_FilteredGroup1 = GenerateGroupList(str_BudgetManagerGroupXML);
                    str_FilteredGroup = MergeGroups(str_FilteredGroup, str_FilteredGroup1);
                }
                // The same guard as the plan branch: the group lookup runs only when the merged
                // list holds a GROUPID.
                if (str_FilteredGroup.Contains("GROUPID"))
                {
                    str_Error = UserFacadeObj.GetAllUsersFromGroupHierarchyByGroupID(str_FilteredGroup, false, ref str_UserListXML);
                }
                if (string.IsNullOrEmpty(str_UserListXML))
                {
                    str_UserListXML = @"<USERCOLLECTION />";
                }
                // Directly listed business unit users are merged in the same way as the plan
                // universe users above.
                str_UserListXML = MergeUsers(str_BUUniverseXML, str_UserListXML);
            }
            else if (b_PermittedGroupRequired)//if permittedgorup is present
            {
                // The permitted group branch only fetches users of the groups and does not add any
                // directly listed users, unlike the two branches above.
                str_FilteredGroup = GenerateGroupList(str_PermittedGroupXML);
                if (b_BudgetManagerGroupSelection)//If budgetmanager group is selected
                {
                    str_FilteredGroup1 = GenerateGroupList(str_BudgetManagerGroupXML);
                    str_FilteredGroup = MergeGroups(str_FilteredGroup, str_FilteredGroup1);
                }

                if (str_FilteredGroup.Contains("GROUPID"))
                {
                    str_Error = UserFacadeObj.GetAllUsersFromGroupHierarchyByGroupID(str_FilteredGroup, false, ref str_UserListXML);
                }
                if (string.IsNullOrEmpty(str_UserListXML))
                {
                    str_UserListXML = @"<USERCOLLECTION />";
                }
            }
            else
            {
                // With no universe chosen, the user search comes from the tenant's
                // GetUserList_SearchConfiguration file, and its session tokens are filled in
                // below.
                str_GroupXML = System.IO.File.ReadAllText(ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "GetUserList_SearchConfiguration"));
                str_GroupXML = str_GroupXML.Replace("$AL$LANGUAGE$AL$", CurrentLanguage);
                str_GroupXML = str_GroupXML.Replace("$AL$TENANTNAME$AL$", TenantName);
                str_GroupXML = str_GroupXML.Replace("$AL$USERID$AL$", UserID);
                str_GroupXML = str_GroupXML.Replace("$AL$SESSIONID$AL$", SessionID);
                // The reply wraps the users in SEARCHOUTPUTXML; only its inner content is kept, so
                // the caller gets the list without the wrapper.
                str_Error = UserFacadeObj.GetUserList(str_GroupXML, ref str_UserListXML);
                str_UserListXML = ALCommon.GetInnerValue(ref str_UserListXML, "<SEARCHOUTPUTXML>", "</SEARCHOUTPUTXML>");
                // Setting this makes CreateSelectedUsers_GroupsXML write empty permitted user and
                // group lists; the other branches leave the caller's value untouched, so callers
                // pass false to get filtered lists.
                b_AllSystemUsers = true;
            }

            // The selection XML is built from the final user list and group list, so it reflects
            // the budget manager merge and any added universe users.
            str_SelectedUser_GroupXML = CreateSelectedUsers_GroupsXML(str_UserListXML, str_FilteredGroup,b_AllSystemUsers);
            return str_Error;
        }

        string CreateSelectedUsers_GroupsXML(string str_UserListXML, string str_GroupListXML, bool b_AllSystemUsers)
        {
            // Writes a UserSelectionXML with FilterCollection/PermittedUsers/Users/USERID for each
            // user and RestrictedGroupList/GROUPID for each group, and leaves both lists empty
            // when every system user is allowed.
            XPathDocument doc = null;
            XPathNavigator nv = null;
            XPathNodeIterator itr_userids = null;

            XPathDocument doc_group = null;
            XPathNavigator nv_group = null;
            XPathNodeIterator itr_groups = null;

            StringBuilder builder = null;
            // Neither input is parsed in the all-users case, which lets a null group list through;
            // otherwise both must be well-formed XML.
            if (!b_AllSystemUsers)
            {
                doc = new XPathDocument(new StringReader(str_UserListXML));
                nv = doc.CreateNavigator();

                doc_group = new XPathDocument(new StringReader(str_GroupListXML));
                nv_group = doc_group.CreateNavigator();
            }
            builder = new StringBuilder(300);
            // The buffer starts at 300 characters and grows as users and groups are added.
            builder.Append(@"<UserSelectionXML>
                                       <FilterCollection>");
            builder.Append("<PermittedUsers>");
            if (!b_AllSystemUsers)
            {
                // Only USERID elements directly under USERCOLLECTION/USER are read, so other
                // fields of each user are left out of the selection.
                itr_userids = nv.Select("USERCOLLECTION/USER/USERID");
                foreach (XPathNavigator nav in itr_userids)
                {
                    // nav.Value gives unescaped text, so it is escaped again before being written
                    // back as element content.
                    builder.AppendFormat("<Users><USERID>{0}</USERID></Users>", SecurityElement.Escape(nav.Value));
                }
            }
            builder.Append("</PermittedUsers>");
            // IncludeSubGroups is always FALSE here because the group lookup has already expanded
            // the hierarchy into users.
            builder.Append(@"<RestrictedGroupList IncludeSubGroups='FALSE'>");
            if (!b_AllSystemUsers)
            {
                // Groups are read from the GROUPLIST form that GenerateGroupList and MergeGroups
                // produce.
                itr_groups = nv_group.Select("GROUPLIST/GROUPID");
                foreach (XPathNavigator nav in itr_groups)
                {
                    builder.AppendFormat("<GROUPID>{0}</GROUPID>", SecurityElement.Escape(nav.Value));
                }
            }
            builder.Append(@"</RestrictedGroupList>");
            builder.Append(@"</FilterCollection>
                                        </UserSelectionXML>");
            return builder.ToString();

        }

        string MergeGroups(string str_GroupList, string str_GroupList1)
        {
            // Adds to the first GROUPLIST every GROUPID from the second whose text does not
            // already appear in the first list's string, and returns the result as XML text; for
            // example A plus A and B gives A and B.
            XmlDocument newGroupList = null;
            XPathDocument doc = null;
            XPathNavigator nv = null;
            XPathNodeIterator itr = null;

            newGroupList = new XmlDocument();
            // Clearing the resolver stops LoadXml from fetching any external DTD or entity while
            // the list is parsed.
            newGroupList.XmlResolver = null;
            newGroupList.LoadXml(str_GroupList);
            doc = new XPathDocument(new StringReader(str_GroupList1));
            nv = doc.CreateNavigator();
            // Both inputs must have GROUPLIST as their document element, otherwise no IDs are
            // found or SelectSingleNode below returns null.
            itr = nv.Select("GROUPLIST/GROUPID");
            foreach (XPathNavigator nav in itr)
            {
                // The check looks at the original first-list string, not the growing document, so
                // two equal IDs that both appear only in the second list are both added.
                if (!str_GroupList.Contains(nav.InnerXml))
                {
                    // Setting InnerXml reparses the whole list on each addition, which keeps the
                    // document valid after each step.
                    newGroupList.SelectSingleNode("GROUPLIST").InnerXml += nav.OuterXml;
                }
            }
            // InnerXml of the document is the serialized GROUPLIST element, in the same shape
            // GenerateGroupList returns.
            return newGroupList.InnerXml;
        }

        private string MergeUsers(string str_PlanUniverseXML, string str_UserListXML)
        {
            // Adds each user listed under FilterCollection/PermittedUsers/Users in the universe
            // XML to the USERCOLLECTION unless a USER with the same USERID is already there; for
            // example universe U1, U2 and collection U1 gives U1, U2.
            XPathDocument doc = null;
            XPathNavigator nv = null;
            XPathNavigator nv_UserID = null;
            XPathNodeIterator it_PlanUsers = null;
            XmlDocument str_NewUserList = null;
            bool b_IsContains = false;

            doc = new XPathDocument(new StringReader(str_PlanUniverseXML));
            nv = doc.CreateNavigator();
            str_NewUserList = new XmlDocument();
            // The resolver is cleared for the same reason as in MergeGroups, since the user list
            // comes from a service reply.
            str_NewUserList.XmlResolver = null;
            str_NewUserList.LoadXml(str_UserListXML);

            // The universe XML must have FilterCollection as its document element; with any other
            // root no users are added and the list comes back unchanged.
            it_PlanUsers = nv.Select("FilterCollection/PermittedUsers/Users");
            foreach (XPathNavigator nv_Plan in it_PlanUsers)
            {
                nv_UserID = nv_Plan.SelectSingleNode("USERID");
                // Entries without a USERID child are skipped, so they never end up in the
                // collection.
                if (nv_UserID != null)
                {
                    // This compares the USERID elements of the user list with the universe user's ID.
                    b_IsContains = str_NewUserList.SelectSingleNode("USERCOLLECTION/USER[USERID=" + ALXmlUtil.GetXpathValueString(nv_UserID.Value) + "]") != null;
                    // Existence is tested against the document as it grows, so an ID listed twice
                    // in the universe is added only once.
                    if (!b_IsContains)
                    {
                        XmlNode node = str_NewUserList.SelectSingleNode("USERCOLLECTION");
                        // The whole content of the universe's Users element, USERID and any
                        // sibling fields, becomes the new USER element's children, and the
                        // USERCOLLECTION is reparsed.
                        node.InnerXml = node.InnerXml + "<USER>" + nv_Plan.InnerXml + "</USER>";

                    }
                }
            }
            // The result is the serialized USERCOLLECTION, which CreateSelectedUsers_GroupsXML
            // then reads for USERIDs.
            return str_NewUserList.InnerXml;
        }

        /// <summary>
        /// Generate the search xml to search for all the users for the permitted group
        /// </summary>
        /// <returns></returns>
        private string GenerateSearchXMLForUser()
        {
            // Builds a USER entity search wrapped in INPUTXML with session info, filtered on
            // STATUS with ACTIVE and LOCKED as filters 1 and 2, returning first, last and login
            // names.
            StringBuilder stb_SearchXML = null;
            stb_SearchXML = new StringBuilder(100);
            // Here the placeholders follow argument order, with SessionID as {3}, unlike
            // GenerateXMLForTopicStatus.
            stb_SearchXML.AppendFormat(@"<INPUTXML>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                            <SEARCHCOLLECTION>
                                                <SEARCH>
                                                    <TARGETOBJECT>USER</TARGETOBJECT>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <SEARCHSTRING/>
		                                            <SEARCHALLFACETS>false</SEARCHALLFACETS>
                                                    <FILTERLIST>			                                            
                                                        <FILTER>
	                                                        <FILTERID>1</FILTERID>
	                                                        <FIELDNAME>STATUS</FIELDNAME>
	                                                        <OPERATOR>EQUALTO</OPERATOR>
	                                                        <FIELDVALUE>ACTIVE</FIELDVALUE>
	                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                        <FILTER>
	                                                        <FILTERID>2</FILTERID>
	                                                        <FIELDNAME>STATUS</FIELDNAME>
	                                                        <OPERATOR>EQUALTO</OPERATOR>
	                                                        <FIELDVALUE>LOCKED</FIELDVALUE>
	                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    <FIELDCOLLECTION>
                                                        <TARGETENTITYFIELDS>
                                                            <FIELD>FIRSTNAME</FIELD>
                                                            <FIELD>LASTNAME</FIELD>
                                                            <FIELD>LOGINNAME</FIELD>
                                                        </TARGETENTITYFIELDS>
                                                    </FIELDCOLLECTION>
                                                </SEARCH>
                                            </SEARCHCOLLECTION>
                                        </INPUTXML>", CurrentLanguage, TenantName, UserID, SessionID);
            return stb_SearchXML.ToString();
        }
        #endregion GetUserList

        #region GenerateGroupList
        /// <summary>
        /// Generate the grouplist string from the xml 
        /// </summary>
        /// <param name="str_XML">xml</param>
        /// <returns>GroupList</returns>
        private string GenerateGroupList(string str_XML)
        {
            // Converts the RestrictedGroupList of a FilterCollection document into a bare
            // GROUPLIST; with no groups it returns "<GROUPLIST></GROUPLIST>", which GetUserList
            // treats as empty.
            StringBuilder stb_GroupList = null;
            XPathDocument doc = null;
            XPathNavigator nv = null;
            XPathNodeIterator itr_Groups = null;

            stb_GroupList = new StringBuilder(100);
            // The input must be well-formed XML and not null, since the reader is built straight
            // from it.
            doc = new XPathDocument(new StringReader(str_XML));
            nv = doc.CreateNavigator();
            stb_GroupList.Append(@"<GROUPLIST>");
            if (nv != null)
            {
                // The path is relative to the document root, so FilterCollection must be the
                // document element.
                itr_Groups = nv.Select("FilterCollection/RestrictedGroupList/GROUPID");
                foreach (XPathNavigator nav in itr_Groups)
                {
                    // InnerXml keeps the ID in its escaped form, so it can be written back into
                    // markup without escaping again.
                    stb_GroupList.AppendFormat("<GROUPID>{0}</GROUPID>", nav.InnerXml);

                }
            }
            stb_GroupList.Append("</GROUPLIST>");
            return stb_GroupList.ToString(); 
        }
        #endregion GenerateGroupList

        #region Clone/Replace user

        /// <summary>
        /// This function generates the SearchXML for CloneReplaceUser on Plan search 
        /// Depending upon budget manager selection type and planid and operation type(clone/replace user) generate the complete SearchXML
        /// </summary>
        /// <param name="str_OldUserID">To be cloned/replaced userid</param>
        /// <param name="str_NewUserID">To be replaced userid</param>
        /// <param name="str_PlanID">For a given plan</param>
        /// <param name="str_BMSelectionType">Depending upon type the Operator part for budget manager would be different </param>
        /// <param name="str_OperationType">either clone or replace user </param>
        /// <returns>str_SearchXML</returns>
        public string GetSearchXMLForCloneReplaceUser(string str_OldUserID, string str_NewUserID, string str_PlanID, string str_BMSelectionType, string str_OperationType)
        {
            // Builds a search XML for the roles an old or new user holds on one plan, picking the
            // tenant template by operation type and filling in user filters, plan ID and session
            // details; it returns null for an operation type other than REPLACEUSER or CLONEUSER.
            StringBuilder stbUserFilterList = null;
            string str_SearchXML = null;
            // Filter IDs are numbered from 1 in the order the filters are written.
            int int_FilterID = 1;

            stbUserFilterList = new StringBuilder(50);
            stbUserFilterList.Append(@"<FILTERLIST>");
            // An empty or null old user ID adds no filter, so the list may hold zero, one or two
            // filters.
            if (!string.IsNullOrEmpty(str_OldUserID))
            {
                stbUserFilterList.AppendFormat(@"<FILTER>
				                            <FILTERID>{0}</FILTERID>
				                            <EXPRESSION>USERID</EXPRESSION>
				                            <OPERATOR>EQUALTO</OPERATOR>
				                            <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
				                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                            </FILTER>", int_FilterID, SecurityElement.Escape(str_OldUserID));
                // The counter only moves on after the old user filter, so the new user gets
                // FILTERID 2 when both IDs are given and 1 when only the new one is.
                int_FilterID++;
            }
            // The new user filter uses the same USERID expression, so with both IDs the template's
            // filter logic decides how the two are combined.
            if (!string.IsNullOrEmpty(str_NewUserID))
            {
                stbUserFilterList.AppendFormat(@"<FILTER>
				                            <FILTERID>{0}</FILTERID>
				                            <EXPRESSION>USERID</EXPRESSION>
				                            <OPERATOR>EQUALTO</OPERATOR>
				                            <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
				                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                            </FILTER>", int_FilterID, SecurityElement.Escape(str_NewUserID));
            }
            stbUserFilterList.Append(@"</FILTERLIST>");

            // The operation type is compared case-sensitively and must not be null, since Equals
            // is called on it.
            if (str_OperationType.Equals("REPLACEUSER"))
            {
                str_SearchXML = System.IO.File.ReadAllText(ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GetUserRolesOfUserForPlan_ReplaceUser_SearchConfiguration"));
            }
            else if (str_OperationType.Equals("CLONEUSER"))
            {
                // Only cloning depends on the budget manager selection: SINGLESELECT picks its own
                // template, and any other value, including null or empty, takes the multi-select
                // one.
                if (!string.IsNullOrEmpty(str_BMSelectionType) && str_BMSelectionType.Equals("SINGLESELECT"))
                {
                    str_SearchXML = System.IO.File.ReadAllText(ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GetUserRolesOfUserForPlan_SingleSelectBudgetManager_SearchConfiguration"));
                }
                else
                {
                    str_SearchXML = System.IO.File.ReadAllText(ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GetUserRolesOfUserForPlan_MultiSelectBudgetManager_SearchConfiguration"));
                }
            }

            // Skipping replacement when no template was loaded lets an unknown operation type come
            // back as null rather than fail.
            if (!string.IsNullOrEmpty(str_SearchXML))
            {
                // Replace is case-sensitive, so the template must use these exact tokens; they
                // differ in case from the ones in GetUserList's template.
                str_SearchXML = str_SearchXML.Replace("$AL$USERFILTERLIST$AL$", stbUserFilterList.ToString());
                // The plan ID is escaped before going into the template, while the session values
                // are inserted as they are.
                str_SearchXML = str_SearchXML.Replace("$AL$PLANID$AL$", SecurityElement.Escape(str_PlanID));
                str_SearchXML = str_SearchXML.Replace("$AL$Language$AL$", CurrentLanguage);
                str_SearchXML = str_SearchXML.Replace("$AL$TenantName$AL$", TenantName);
                str_SearchXML = str_SearchXML.Replace("$AL$UserID$AL$", UserID);
                str_SearchXML = str_SearchXML.Replace("$AL$SessionID$AL$", SessionID);
            }

            // The returned search XML is the input FetchUserRolesOfUserOnPlan and CloneUser or
            // ReplaceUser expect.
            return str_SearchXML;
        }

        public string FetchUserRolesOfUserOnPlan(string str_SearchXML, ref string str_OutputXML)
        {
            // Runs the role search on the planner service and returns its error string, with the
            // roles written to str_OutputXML.
            string str_errorMessage = null;
            
            try
            {
                // The timeout is set on the shared service object before the call and stays set
                // for any later call made through it.
                PlannerServiceObj.Timeout = 900000;
                str_errorMessage = PlannerServiceObj.FetchUserRolesOfUserOnPlan(str_SearchXML, ref str_OutputXML);
                return str_errorMessage;
            }
            catch (Exception ex)
            {
                // Any exception is passed on to the caller, so a service failure is not turned
                // into an error string here.
                throw ex;
            }
        }

        /// <summary>
        /// This function checks whether userroles defined For any plan hierarchy
        /// </summary>
        /// <param name="str_UserRolesXML"></param>
        /// <returns></returns>
        public bool CheckUserRolesDefinedForPlanHierachy(string str_UserRolesXML)
        {
            // Returns true as soon as any role node is found: author, reader or budget manager on
            // a PLAN, or coordinator, readers, budget manager or owner on any MARKETINGACTIVITY at
            // any depth; it returns false only when none are present.
            XPathDocument doc = null;
            XPathNavigator nv = null;
            XPathNavigator nv_Node = null;
            XPathNodeIterator itr_MA = null;
            XPathNavigator nv_MA = null;

            // The reply must be well-formed XML with PLANCOLLECTION as its document element for
            // the plan checks to match.
            doc = new XPathDocument(new StringReader(str_UserRolesXML));
            nv = doc.CreateNavigator();
            //plan authors
            nv_Node = nv.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_AUTHORS");
            // SelectSingleNode matches across all PLAN elements, so a role on any plan in the
            // collection gives true.
            if (nv_Node != null)
            {
                return true;
            }
            //plan readers
            nv_Node = nv.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_READERS");
            if (nv_Node != null)
            {
                return true;
            }
            //budgetmanager
            nv_Node = nv.SelectSingleNode("PLANCOLLECTION/PLAN/PLAN_BUDGETMANAGER");
            if (nv_Node != null)
            {
                return true;
            }
            // The descendant search finds activities wherever they sit in the tree, and each is
            // checked only for direct role children.
            itr_MA = nv.Select("//MARKETINGACTIVITY");
            foreach (XPathNavigator nv_MAList in itr_MA)
            {
                //coordinator
                nv_MA = nv_MAList.SelectSingleNode("MARKETING_ACTIVITY_COORDINATOR");
                if (nv_MA != null)
                {
                    return true;
                }
                //readers
                nv_MA = nv_MAList.SelectSingleNode("MARKETING_ACTIVITY_READERS");
                if (nv_MA != null)
                {
                    return true;
                }
                //budgetmanager
                nv_MA = nv_MAList.SelectSingleNode("BUDGETMANAGER");
                if (nv_MA != null)
                {
                    return true;
                }
                //owner group
                nv_MA = nv_MAList.SelectSingleNode("MARKETING_ACTIVITY_OWNER");
                if (nv_MA != null)
                {
                    return true;
                }
            }

            // Reached only when no plan or activity role node exists, so cloning or replacing
            // would have nothing to change.
            return false;
        }

        /// <summary>
        /// This function clones user for plan hierarchy
        /// </summary>
        /// <param name="str_OldUserID"></param>
        /// <param name="str_NewUserID"></param>
        /// <param name="str_SearchXML"></param>
        /// <param name="str_AuditInfoCloneUser"></param>
        /// <returns></returns>
        public string CloneUser(string str_OldUserID, string str_NewUserID, string str_SearchXML,ref string str_AuditInfoCloneUser)
        {
            // Passes the clone request to the planner service and returns its error string; the
            // service fills str_AuditInfoCloneUser by reference.
            string str_errorMessage = null;

            try
            {
                // The same timeout as the role fetch is set before each call because the service
                // object is shared.
                PlannerServiceObj.Timeout = 900000;
                str_errorMessage = PlannerServiceObj.CloneUser(str_OldUserID, str_NewUserID, str_SearchXML, ref str_AuditInfoCloneUser);
                return str_errorMessage;
            }
            catch (Exception ex)
            {
                // Exceptions reach the caller, so only errors the service reports come back as the
                // return value.
                throw ex;
            }
        }

        /// <summary>
        /// This function replaces user for plan hierarchy
        /// </summary>
        /// <param name="str_OldUserID"></param>
        /// <param name="str_NewUserID"></param>
        /// <param name="str_SearchXML"></param>
        /// <param name="str_AuditInfoReplaceUser"></param>
        /// <returns></returns>
        public string ReplaceUser(string str_OldUserID, string str_NewUserID, string str_SearchXML, ref string str_AuditInfoReplaceUser)
        {
            // Passes the replace request to the planner service in the same way as CloneUser, with
            // audit details returned through str_AuditInfoReplaceUser.
            string str_errorMessage = null;

            try
            {
                PlannerServiceObj.Timeout = 900000;
                str_errorMessage = PlannerServiceObj.ReplaceUser(str_OldUserID, str_NewUserID, str_SearchXML, ref str_AuditInfoReplaceUser);
                return str_errorMessage;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion Clone/Replace user

        #region CommonFunctions

        /// <summary>
        /// Applying XSLT with only string and XSLT path as parameters
        /// </summary>
        /// <param name="str_XML"></param>
        /// <param name="str_XSLTPath"></param>
        /// <returns></returns>
        public string ApplyXSLT(string str_XML, string str_XSLTPath)
        {
            StringBuilder stbxsltResult;
            XslCompiledTransform xsltTransform;
            XPathDocument docXml;
            XPathNavigator navXml;
            XmlWriter xmlwXsltWriter;

            // The stylesheet is loaded and compiled again on each call, so one path can be changed
            // between calls without a stale transform.
            xsltTransform = new XslCompiledTransform();
            // The XSLT is read from the given file path; a missing or invalid file throws and is
            // not caught here.
            xsltTransform.Load(str_XSLTPath);
            docXml = new XPathDocument(new StringReader(str_XML));
            navXml = docXml.CreateNavigator();
            stbxsltResult = new StringBuilder(100);
            // The writer sends the transform output into the StringBuilder, whose text becomes the
            // return value.
            xmlwXsltWriter = XmlWriter.Create(stbxsltResult);
            xsltTransform.Transform(navXml, xmlwXsltWriter);
            
            return stbxsltResult.ToString();
        }


        /// <summary>
        /// Applying XSLT with String,XSLT path and argument list as parameters
        /// </summary>
        /// <param name="str_XML"></param>
        /// <param name="str_XSLTPath"></param>
        /// <param name="XsltArgumentListObj"></param>
        /// <returns></returns>
        public string ApplyXSLT(string str_XML, string str_XSLTPath,XsltArgumentList XsltArgumentListObj)
        {
            StringBuilder stbxsltResult;
            XslCompiledTransform xsltTransform;
            XPathDocument docXml;
            XPathNavigator navXml;
            XmlWriter xmlwXsltWriter;

            // Works like the overload above but passes an argument list, so the stylesheet can get
            // parameter values and extension objects.
            xsltTransform = new XslCompiledTransform();
            xsltTransform.Load(str_XSLTPath);
            docXml = new XPathDocument(new StringReader(str_XML));
            navXml = docXml.CreateNavigator();
            stbxsltResult = new StringBuilder(100);
            xmlwXsltWriter = XmlWriter.Create(stbxsltResult);
            // The argument list is handed straight to Transform for this one run.
            xsltTransform.Transform(navXml, XsltArgumentListObj, xmlwXsltWriter);

            return stbxsltResult.ToString();
        }



        #endregion CommonFunctions
    }
}
