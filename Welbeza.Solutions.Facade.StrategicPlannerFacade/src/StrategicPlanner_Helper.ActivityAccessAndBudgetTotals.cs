/*
 * Builds relationship and filter XML for hierarchical searches, works out which roles a user holds
 * on a marketing activity, and produces budget total rows for plans and activities. Role
 * propagation and access checks load a named CONFIGURATION from the tenant's search configuration
 * file, replace its $...$ placeholders with session values, run it through
 * SearchConfiguration.GetHierarchialData and then read the returned XML. AddUserRelations is
 * shared by the propagation routines: it appends role elements to a StringBuilder the caller owns
 * and keeps a $id$ token list so that each user is written once per list. The budget routines go
 * down a plan or activity financial summary to BUDGETED and UNALLOCATED and wrap those values in a
 * fixed total row, which DisableTotalRow can later mark as disabled and bold inside list XML.
 */
#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

using System.Xml.XPath;

using Welbeza.Solutions.Facade.CommonFacade;

#endregion

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// Takes plan readers from xpNav_Data when they are there, and otherwise asks the search to
        /// fetch them. When a PLAN_READERS node exists, its USER/USERID values go straight into
        /// sb_ActivityRoles as relation elements named MARKETING_ACTIVITY_COORDINATOR, checked for
        /// duplicates against ActCoList. When the node is missing, a PLAN_READERS relationship that
        /// selects USERID is appended to sb_SearchInput instead. The reader group relationship is
        /// appended in both cases.
        /// </summary>
        private void ReaderPropogation_Plan_Cache(StringBuilder sb_ActivityRoles, StringBuilder sb_SearchInput,
                                           XPathNavigator xpNav_Data, StringBuilder ActCoList)
        {
            XPathNavigator xpNav_Tmp = null;
            XPathNodeIterator xpItr_UserID = null;

            xpNav_Tmp = xpNav_Data.SelectSingleNode("PLAN_READERS");

            if (xpNav_Tmp != null)
            {
                xpItr_UserID = xpNav_Tmp.Select(@"USER/USERID");

                // ActCoList belongs to the caller, so a user id that an earlier call already
                // recorded in it is not written again.
                AddUserRelations("MARKETING_ACTIVITY_COORDINATOR", sb_ActivityRoles, xpItr_UserID, ActCoList);
            }
            else
            {
                // The fragment is raw relationship XML meant to sit inside a larger search input,
                // and the whitespace inside the verbatim string goes into the output as it is.
                sb_SearchInput.Append(@"<RELATIONSHIP NAME='PLAN_READERS'>                                                       
                                                         <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>	                                                        		                                            
                                                        </SELECTLIST>
                                                     </RELATIONSHIP>");
            }

            // Group readers are always requested, even when individual readers were found, because
            // group membership is never read from xpNav_Data. The nested GROUP_MEMBERUSER
            // relationship expands each group into its member USERIDs and keeps only members whose
            // STATUS equals ACTIVE, compared without regard to case.
            sb_SearchInput.Append(@"<RELATIONSHIP NAME='PLAN_READER_GROUP'>                                                       
                                         <SELECTLIST>
                                            <EXPRESSION>
                                                <FIELDNAME>GROUPID</FIELDNAME>
                                                <ALIAS>GROUPID</ALIAS>
                                            </EXPRESSION>                                                           	                                                        		                                            
                                        </SELECTLIST>
                                        <RELATIONSHIP NAME='GROUP_MEMBERUSER'>                                                       
                                             <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>USERID</FIELDNAME>
                                                    <ALIAS>USERID</ALIAS>
                                                </EXPRESSION>	                                                        		                                            
                                            </SELECTLIST>
                                            <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>STATUS</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                            </FILTERLIST>
                                        </RELATIONSHIP>
                                     </RELATIONSHIP>");
        }

        /// <summary>
        /// Follows the same pattern as the reader method, but for plan authors. PLAN_AUTHORS users
        /// found in xpNav_Data are written as MARKETING_ACTIVITY_COORDINATOR relations; otherwise a
        /// PLAN_AUTHORS relationship is requested. The PLAN_AUTHOR_GROUP relationship with active
        /// members is appended either way. Unlike the reader method it is static, since it touches
        /// no instance state.
        /// </summary>
        private static void AuthorPropogation_Plan_Cache(StringBuilder sb_ActivityRoles, StringBuilder sb_SearchInput,
                                           XPathNavigator xpNav_Data, StringBuilder ActCoList)
        {
            XPathNavigator xpNav_Tmp = null;
            XPathNodeIterator xpItr_UserID = null;

            xpNav_Tmp = xpNav_Data.SelectSingleNode("PLAN_AUTHORS");

            if (xpNav_Tmp != null)
            {
                xpItr_UserID = xpNav_Tmp.Select(@"USER/USERID");

                AddUserRelations("MARKETING_ACTIVITY_COORDINATOR", sb_ActivityRoles, xpItr_UserID, ActCoList);
            }
            else
            {
                sb_SearchInput.Append(@"<RELATIONSHIP NAME='PLAN_AUTHORS'>                                                       
                                             <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>USERID</FIELDNAME>
                                                    <ALIAS>USERID</ALIAS>
                                                </EXPRESSION>	                                                        		                                            
                                            </SELECTLIST>
                                         </RELATIONSHIP>");
            }

            // This block is appended whether or not PLAN_AUTHORS was present, so sb_SearchInput
            // gains it on every call.
            sb_SearchInput.Append(@"<RELATIONSHIP NAME='PLAN_AUTHOR_GROUP'>                                                       
                                         <SELECTLIST>
                                            <EXPRESSION>
                                                <FIELDNAME>GROUPID</FIELDNAME>
                                                <ALIAS>GROUPID</ALIAS>
                                            </EXPRESSION>                                                            	                                                        		                                            
                                        </SELECTLIST>
                                        <RELATIONSHIP NAME='GROUP_MEMBERUSER'>                                                       
                                             <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>USERID</FIELDNAME>
                                                    <ALIAS>USERID</ALIAS>
                                                </EXPRESSION>	                                                        		                                            
                                            </SELECTLIST>
                                            <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>STATUS</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                            </FILTERLIST>
                                        </RELATIONSHIP> 
                                     </RELATIONSHIP>");
        }
        /// <summary>
        /// Retrieves the marketing activity users for which called 
        /// </summary>
        /// <param name="ActivityID"></param>
        /// <param name="sb_ActivityRoles"></param>
        /// <returns></returns>
        public string FetchActivityRolesToPropogate(string ActivityID, bool Flag_Coordinator_PropagationReq,
                                                    bool Flag_BM_PropagationReq, bool Flag_Rdr_PropagationReq,
                                                    StringBuilder sb_ActivityRoles)
        {
            // Returns the status text from the search: null or empty when the search succeeded,
            // null when no flag is set, and otherwise the non-empty text from GetHierarchialData,
            // in which case sb_ActivityRoles is left untouched. User elements are appended to the
            // caller's sb_ActivityRoles, which this method never clears.
            string strPathSearchConfig = null;
            XPathDocument xmldoc_SearchConfig = null;
            XPathNavigator xNav_SearchConfig = null;
            string strResult = null;
            XPathDocument xmldoc_SearchData = null;
            XPathNavigator xNav_SearchData = null, xPNav_Tmp = null;
            SearchConfiguration oSearchConfig = null;
            string strSearchOutput = null;
            XPathNodeIterator xpItr_UserID = null;
            StringBuilder strUserIDList = null;
            string strSearchInput = null;
            XPathNavigator xPNav_SearchInput;
            // With no flag set, no configuration file is read and no search runs; one search
            // covers every requested role.
            if (Flag_Coordinator_PropagationReq || Flag_BM_PropagationReq || Flag_Rdr_PropagationReq)
            {
                strUserIDList = new StringBuilder(100);
                // The ACTIVITYUSERROLES_PROPOGATION configuration must exist in this file. Without
                // it SelectSingleNode returns null, and reading InnerXml on the next line would
                // throw.
                strPathSearchConfig = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "NSearchConfiguration");
                xmldoc_SearchConfig = new XPathDocument(strPathSearchConfig);
                xNav_SearchConfig = xmldoc_SearchConfig.CreateNavigator();
                xPNav_SearchInput = xNav_SearchConfig.SelectSingleNode(@"SEARCHCOLLECTION/CONFIGURATION[@Name='ACTIVITYUSERROLES_PROPOGATION']");
                // The placeholders are plain text replacements on the configuration's inner XML,
                // so every occurrence of each $NAME$ is replaced. User, session, tenant and
                // language come from the helper instance; the activity id comes from the argument.
                strSearchInput = xPNav_SearchInput.InnerXml.Replace("$USERID$", UserID);
                strSearchInput = strSearchInput.Replace("$SESSIONID$", SessionID);
                strSearchInput = strSearchInput.Replace("$TENANTNAME$", TenantName);
                strSearchInput = strSearchInput.Replace("$LANGUAGE$", CurrentLanguage);
                strSearchInput = strSearchInput.Replace("$MARKETINGACTIVITYID$", ActivityID);
                oSearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // strSearchOutput receives the result XML through the ref parameter, and the
                // returned string is used only as a status.
                strResult = oSearchConfig.GetHierarchialData(strSearchInput, ref strSearchOutput);
                // The output is parsed only when the status is null or empty; any other status
                // goes back to the caller unchanged.
                if (string.IsNullOrEmpty(strResult))
                {

                    xmldoc_SearchData = new XPathDocument(new System.IO.StringReader(strSearchOutput));
                    xNav_SearchData = xmldoc_SearchData.CreateNavigator();
                    // If there is no MARKETINGACTIVITY node, sb_ActivityRoles is left unchanged
                    // while the successful status is still returned.
                    xNav_SearchData = xNav_SearchData.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY");

                    if (xNav_SearchData != null)
                    {
                        if (Flag_Coordinator_PropagationReq)
                        {
                            xPNav_Tmp = xNav_SearchData.SelectSingleNode("MARKETING_ACTIVITY_COORDINATOR");

                            if (xPNav_Tmp != null)
                            {
                                xpItr_UserID = xPNav_Tmp.Select(@"USER/USERID");

                                // strUserIDList is still empty at this point, so the coordinator
                                // role never skips a user.
                                AddUserRelations("MARKETING_ACTIVITY_COORDINATOR", sb_ActivityRoles, xpItr_UserID, strUserIDList);
                            }
                        }

                        if (Flag_BM_PropagationReq)
                        {
                            // Clearing the token list before each later role keeps the duplicate
                            // check per role. A user who is both coordinator and budget manager
                            // gets one element under each name, while a user listed twice as
                            // budget manager gets only one.
                            strUserIDList.Remove(0, strUserIDList.Length);
                            xPNav_Tmp = xNav_SearchData.SelectSingleNode("BUDGETMANAGER");

                            if (xPNav_Tmp != null)
                            {
                                xpItr_UserID = xPNav_Tmp.Select(@"USER/USERID");

                                AddUserRelations("BUDGETMANAGER", sb_ActivityRoles, xpItr_UserID, strUserIDList);
                            }
                        }

                        if (Flag_Rdr_PropagationReq)
                        {
                            strUserIDList.Remove(0, strUserIDList.Length);
                            xPNav_Tmp = xNav_SearchData.SelectSingleNode("MARKETING_ACTIVITY_READERS");

                            if (xPNav_Tmp != null)
                            {
                                xpItr_UserID = xPNav_Tmp.Select(@"USER/USERID");

                                AddUserRelations("MARKETING_ACTIVITY_READERS", sb_ActivityRoles, xpItr_UserID, strUserIDList);
                            }
                        }
                    }
                }
            }

            return strResult;
        }

        /// <summary>
        /// Appends one &lt;UserRole TYPE = 'RELATION'&gt;id&lt;/UserRole&gt; element for each
        /// distinct USERID in the iterator and records each written id as $id$ in strUserIDList.
        /// Example: ids 12, 3, 12 with an empty list produce two elements, one for 12 and one for
        /// 3, and leave the list as $12$$3$.
        /// </summary>
        private static void AddUserRelations(string UserRole, StringBuilder sb_ActivityRoles, XPathNodeIterator xpItr_UserID, StringBuilder strUserIDList)
        {
            while (xpItr_UserID.MoveNext())
            {
                // The dollar signs make the Contains test match whole ids: with $12$ recorded, id
                // 1 searches for $1$ and is not treated as a duplicate. Ids are compared exactly
                // as text, so a difference in case or spacing counts as a different user.
                if (!strUserIDList.ToString().Contains("$" + xpItr_UserID.Current.Value + "$"))
                {
                    // Placeholder {1} appears twice, so the role name forms both the opening and
                    // the closing tag.
                    sb_ActivityRoles.AppendFormat("<{1} TYPE = 'RELATION'>{0}</{1}>", xpItr_UserID.Current.Value, UserRole);
                    strUserIDList.AppendFormat("${0}$", xpItr_UserID.Current.Value);
                }
            }
        }


        /// <summary>
        /// Returns XML for the activity, or a search status, and fills AccessRoles with the roles
        /// UserID holds on it. The copy cached under ActivityRO_&lt;ActivityID&gt; is tried first;
        /// a fresh search runs only when nothing is cached or when the cached copy grants none of
        /// owner, creator or coordinator. The possible results are the cached string, a status from
        /// the search, null when the search returns no MARKETINGACTIVITY, or that node's inner XML
        /// after a fresh fetch.
        /// </summary>
        public string CheckAcessForActivity(string ActivityID, string UserID,
                                      string[] UserRelationshipList, ref List<string> AccessRoles)
        {
            string strActivityRO = null;
            XPathNavigator xPNav_Activity = null;
            XPathDocument xmlDoc_ActivityRO = null;
            bool ToBeFetched = false;
            string strPathSearchConfig = null;
            XPathNavigator xPNav_SearchConfig = null;
            XPathDocument xmldoc_SearchConfig = null;
            string strResult = null;
            XPathNavigator xPNav_SearchInput = null;
            SearchConfiguration oSearchConfig = null;
            XPathNavigator xpNavROActivity = null;
            XPathNodeIterator xpItrKeyList = null;

            StringBuilder strPropagatedstatusIDList = null;
            string strSearchInput = null;

            // A cache miss leaves strActivityRO null or empty, which forces the search below.
            SyncCache("ActivityRO_" + ActivityID, "", SPCacheOperations.Get, ref strActivityRO);

            if (!string.IsNullOrEmpty(strActivityRO))
            {
                xmlDoc_ActivityRO = new XPathDocument(new System.IO.StringReader(strActivityRO));
                xPNav_Activity = xmlDoc_ActivityRO.CreateNavigator();
                xPNav_Activity = xPNav_Activity.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY");
                GetUserAccessRoles(UserID, xPNav_Activity, UserRelationshipList, ref AccessRoles);
                // The cached copy settles the result only when it yields one of these three roles.
                // For any other outcome, including no role at all, the activity is searched again
                // and the roles are worked out from the new data.
                if (!AccessRoles.Contains("MARKETING_ACTIVITY_OWNER") && !AccessRoles.Contains("MARKETING_ACTIVITY_CREATOR")
                    && !AccessRoles.Contains("MARKETING_ACTIVITY_COORDINATOR"))
                {
                    ToBeFetched = true;
                }
            }
            else
            {
                // When nothing is cached AccessRoles has not been filled yet, so the search below
                // is the only source of roles.
                ToBeFetched = true;
            }

            if (ToBeFetched)
            {
                strPathSearchConfig = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "NSearchConfiguration");
                xmldoc_SearchConfig = new XPathDocument(strPathSearchConfig);
                xPNav_SearchConfig = xmldoc_SearchConfig.CreateNavigator();
                xPNav_SearchConfig = xPNav_SearchConfig.SelectSingleNode(@"SEARCHCOLLECTION/CONFIGURATION[@Name='ACTIVITYACCESS']");

                if (xPNav_SearchConfig != null)
                {
                    // Unlike FetchActivityRolesToPropogate, $USERID$ and the SearchConfiguration
                    // below take the UserID parameter, which hides the member of the same name
                    // inside this method.
                    strSearchInput = xPNav_SearchConfig.InnerXml.Replace("$SESSIONID$", SessionID);
                    strSearchInput = strSearchInput.Replace("$USERID$", UserID);
                    strSearchInput = strSearchInput.Replace("$TENANTNAME$", TenantName);
                    strSearchInput = strSearchInput.Replace("$LANGUAGE$", CurrentLanguage);
                    strSearchInput = strSearchInput.Replace("$MARKETINGACTIVITYID$", ActivityID);
                    oSearchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                    // The search writes its XML into strActivityRO through ref, replacing any
                    // cached text read above.
                    strResult = oSearchConfig.GetHierarchialData(strSearchInput, ref strActivityRO);
                    // Any non-null status, even an empty string, ends the method here and is
                    // returned in place of activity XML. AccessRoles keeps whatever the cache path
                    // added to it.
                    if (strResult != null)
                    {
                        return strResult;
                    }
                    xmlDoc_ActivityRO = new XPathDocument(new System.IO.StringReader(strActivityRO));
                    xPNav_Activity = xmlDoc_ActivityRO.CreateNavigator();
                    xPNav_Activity = xPNav_Activity.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY");
                    if (xPNav_Activity == null)
                    {
                        return null;
                    }
                    // Only the inner XML of MARKETINGACTIVITY is kept. It is written to the cache
                    // with OverWrite, replacing any earlier copy, and the same string becomes the
                    // return value.
                    strActivityRO = xPNav_Activity.InnerXml;
                    SyncCache("ActivityRO_" + ActivityID, @"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY", SPCacheOperations.OverWrite, ref strActivityRO);
                    #region CheckInCase_File_SharedTo
                    // Roles are worked out from the navigator over the freshly parsed document,
                    // not from the text that was just cached.
                    GetUserAccessRoles(UserID, xPNav_Activity, UserRelationshipList, ref AccessRoles);

                    // Here only owner and creator skip the complete-access group check, so a
                    // coordinator is still checked. In the cache test above, being coordinator was
                    // enough to skip the search.
                    if (!AccessRoles.Contains("MARKETING_ACTIVITY_OWNER") && !AccessRoles.Contains("MARKETING_ACTIVITY_CREATOR"))
                    {
                        strPathSearchConfig = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "SolutionConfiguration");
                        xmldoc_SearchConfig = new XPathDocument(strPathSearchConfig);
                        xPNav_SearchConfig = xmldoc_SearchConfig.CreateNavigator();
                        xPNav_SearchConfig = xPNav_SearchConfig.SelectSingleNode(@"SolutionConfiguration");
                        xpNavROActivity = xPNav_SearchConfig.SelectSingleNode("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSREQUIRED");

                        // COMPLELETEACCESSREQUIRED is compared after ToUpper, so True, TRUE and
                        // true all turn on the group check; any other text, or a missing node,
                        // skips it. The SolutionConfiguration root must exist, or the
                        // SelectSingleNode call just above would be made on null.
                        if (xpNavROActivity != null && xpNavROActivity.Value.ToUpper().Equals("TRUE"))
                        {
                            xpItrKeyList = xPNav_SearchConfig.Select("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSGROUPLIST/FilterCollection/RestrictedGroupList/GROUPID");
                            strPropagatedstatusIDList = new StringBuilder(500);
                            // The configured GROUPID values are gathered into the builder before
                            // CheckForCompleteAccessGroup updates AccessRoles from them.
                            GetCompleteAccessGropuList(xpItrKeyList, strPropagatedstatusIDList);
                            CheckForCompleteAccessGroup(strPropagatedstatusIDList, UserID, ref AccessRoles);
                        }

                    }
                    #endregion CheckInCase_File_SharedTo
                }
            }
            return strActivityRO;
        }

        /// <summary>
        /// Filters the removed user from the User List
        /// </summary>
        /// <param name="SearchOutPutNavigator"></param>
        /// <param name="strFilterID"></param>
        /// <param name="strFilterUserID"></param>
        private void FilterSelectedUsers(XPathNavigator SearchOutPutNavigator, string strFilterID, ref string strFilterUserID)
        {

            // Builds one NOTIN filter on USERID from every user in SelectedUsersList, so the
            // search leaves out users already chosen. Example: ids 5 and 9 with strFilterID 3 give
            // FILTERID 3 and EXPRESSIONVALUE (5,9). With no selected users strFilterUserID keeps
            // its incoming value, which GetSearchInputXML uses to tell that no filter was made.
            XPathNodeIterator xpItr_UserID = null;
            StringBuilder strFilterBuilder = null;
            xpItr_UserID = SearchOutPutNavigator.Select(@"UserSelectionXML/SelectedUsersList/USER/USERID");
            if (xpItr_UserID.Count > 0)
            {
                strFilterBuilder = new StringBuilder(1000);
                if (xpItr_UserID.MoveNext())
                {
                    // The first id opens the value list without a comma in front; the loop below
                    // puts a comma before every later id.
                    strFilterBuilder.Append(@"<FILTER>
                                            <FILTERID>" + strFilterID + @"</FILTERID>
                                            <EXPRESSION>USERID</EXPRESSION>
                                            <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                            <OPERATOR>NOTIN</OPERATOR>
                                            <EXPRESSIONVALUE>(" + xpItr_UserID.Current.Value);
                }
                while (xpItr_UserID.MoveNext())
                {
                    strFilterBuilder.Append("," + xpItr_UserID.Current.Value);
                }
                strFilterBuilder.Append(@")</EXPRESSIONVALUE>
                                </FILTER>");
                strFilterUserID = strFilterBuilder.ToString();
            }
        }

        /// <summary>
        /// Get Search Input for GetFilteredUser Search
        /// </summary>
        /// <param name="SearchOutPutNavigator"></param>
        /// <param name="sb_UserIDList"></param>
        /// <param name="sb_GroupIDList"></param>
        /// <param name="SearchFor"></param>
        /// <param name="bFilterSelectedUser"></param>
        /// <param name="SearchInput"></param>
        public void GetSearchInputXML(XPathNavigator SearchOutPutNavigator, StringBuilder sb_UserIDList,
                                        StringBuilder sb_GroupIDList, string SearchFor, bool bFilterSelectedUser, string Status,
                                        ref string SearchInput)
        {
            // Builds the GETUSERSFORUSEROLES search input and returns it through SearchInput.
            // Filter 1 always limits STATUS to the Status list. SearchFor adds USERID and/or
            // GROUPID IN filters, an optional NOTIN filter drops users already selected, and a
            // FILTERCOMBINATION joins the filter ids with AND, with OR between the user and group
            // filters. The finished FILTERLIST replaces the $FILTERLIST$ placeholder in the
            // configuration text.
            XPathNavigator xPNav_SearchInput = null;
            XPathDocument xmldoc_SearchInput = null;
            string strSearchConfigPath = null;

            StringBuilder strSearchInput = null;
            // Filter ids are assigned by incrementing this counter before use, so they run 2, 3, 4
            // in the order the filters are appended and always match their ids in the combination
            // expression.
            int iFilterCount = 1;
            string strUserFilter = null;
            string strFilterCombination = null;
            StringBuilder strFilterList = null;

            strSearchConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, "StrategicPlanner", "", "NSearchConfiguration");
            xmldoc_SearchInput = new XPathDocument(strSearchConfigPath);
            xPNav_SearchInput = xmldoc_SearchInput.CreateNavigator();
            // The configuration must contain GETUSERSFORUSEROLES, because reading InnerXml from a
            // null navigator would throw.
            xPNav_SearchInput = xPNav_SearchInput.SelectSingleNode(@"SEARCHCOLLECTION/CONFIGURATION[@Name='GETUSERSFORUSEROLES']");

            strSearchInput = new StringBuilder(1000);
            strSearchInput.Append(xPNav_SearchInput.InnerXml);
            strSearchInput.Replace("$USERID$", UserID);
            strSearchInput.Replace("$LANGUAGE$", CurrentLanguage);
            strSearchInput.Replace("$TENANTNAME$", TenantName);
            strSearchInput.Replace("$SESSIONID$", SessionID);

            strFilterList = new StringBuilder(500);
            // Status is a comma-separated list that becomes a quoted IN list. &#39; is the XML
            // entity for an apostrophe, so "ACTIVE,INACTIVE" gives ('ACTIVE','INACTIVE').
            strFilterList.Append(@"<FILTERLIST>
                                    <FILTER>
                                        <FILTERID>1</FILTERID>
                                        <EXPRESSION>STATUS</EXPRESSION>
                                        <OPERATOR>IN</OPERATOR>
                                        <EXPRESSIONVALUE>(&#39;" + Status.Replace(",", "&#39;,&#39;") +
                @"&#39;)</EXPRESSIONVALUE>
                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                    </FILTER>");
            // The combination is opened here but written out only when more than one filter
            // exists; with the status filter alone, no FILTERCOMBINATION element is emitted.
            strFilterCombination = "<FILTERCOMBINATION>";
            switch (SearchFor)
            {
                case "USERS":
                    // The id list is put inside the parentheses as given, so the caller supplies
                    // it already separated by commas, as GetUserIDList produces it. An empty
                    // builder adds no filter and leaves the combination untouched.
                    if (sb_UserIDList != null && !string.IsNullOrEmpty(sb_UserIDList.ToString()))
                    {
                        strFilterList.AppendFormat(@"<FILTER>
		                                            <FILTERID>{0}</FILTERID>
		                                            <EXPRESSION>USERID</EXPRESSION>
		                                            <OPERATOR>IN</OPERATOR>
		                                            <EXPRESSIONVALUE>({1})</EXPRESSIONVALUE>
		                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>    		                                       
	                                            </FILTER>", ++iFilterCount, sb_UserIDList.ToString());
                        // Example: with ids present this gives FILTERID 2 and
                        // <FILTERCOMBINATION>((1)AND(2); the closing parenthesis is added at the
                        // end.
                        strFilterCombination += "((1)AND(" + iFilterCount + ")";
                    }
                    break;
                case "GROUPS":
                    if (sb_GroupIDList != null && !string.IsNullOrEmpty(sb_GroupIDList.ToString()))
                    {
                        // GROUPID is matched through the GROUP_MEMBERUSER relationship, which
                        // selects users who belong to one of the listed groups.
                        strFilterList.AppendFormat(@"<FILTER>
		                                            <FILTERID>{0}</FILTERID>
		                                            <EXPRESSION>GROUPID</EXPRESSION>
		                                            <OPERATOR>IN</OPERATOR>
		                                            <EXPRESSIONVALUE>({1})</EXPRESSIONVALUE>
		                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                            <RELATIONSHIPNAME>GROUP_MEMBERUSER</RELATIONSHIPNAME>
	                                            </FILTER>", ++iFilterCount, sb_GroupIDList.ToString());
                        strFilterCombination += "((1)AND(" + iFilterCount + ")";
                    }
                    break;
                // In BOTH, a filled user list always takes the lower id and a filled group list
                // the next one, so with both lists filled they are 2 and 3.
                case ("BOTH"):
                    if (sb_UserIDList != null && !string.IsNullOrEmpty(sb_UserIDList.ToString()))
                    {
                        strFilterList.AppendFormat(@"<FILTER>
		                                            <FILTERID>{0}</FILTERID>
		                                            <EXPRESSION>USERID</EXPRESSION>
		                                            <OPERATOR>IN</OPERATOR>
		                                            <EXPRESSIONVALUE>({1})</EXPRESSIONVALUE>
		                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>    		                                        
	                                            </FILTER>", ++iFilterCount, sb_UserIDList.ToString());

                    }
                    if (sb_GroupIDList != null && !string.IsNullOrEmpty(sb_GroupIDList.ToString()))
                    {
                        strFilterList.AppendFormat(@"<FILTER>
    		                                            <FILTERID>{0}</FILTERID>
    		                                            <EXPRESSION>GROUPID</EXPRESSION>
    		                                            <OPERATOR>IN</OPERATOR>
    		                                            <EXPRESSIONVALUE>({1})</EXPRESSIONVALUE>
    		                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
    		                                            <RELATIONSHIPNAME>GROUP_MEMBERUSER</RELATIONSHIPNAME>
    	                                            </FILTER>", ++iFilterCount, sb_GroupIDList.ToString());
                    }

                    // Both builders must be non-null in the BOTH case, because this test reads
                    // them directly. With both lists filled, iFilterCount is 3 and the result is
                    // ((1)AND((2)OR(3)). With only one list filled the counter is 2, and the else
                    // branch gives ((1)AND(2).
                    if (!string.IsNullOrEmpty(sb_GroupIDList.ToString()) && !string.IsNullOrEmpty(sb_UserIDList.ToString()))
                    {
                        strFilterCombination += "((1)AND((" + (iFilterCount - 1) + ")OR(" + iFilterCount + "))";
                    }
                    else
                    {
                        // With neither list filled the counter is still 1, so this writes
                        // ((1)AND(1). That text is emitted only if the selected-user filter later
                        // raises the counter, giving for example ((1)AND(1)AND(2)).
                        strFilterCombination += "((1)AND(" + iFilterCount + ")";
                    }

                    break;


            }

            if (bFilterSelectedUser)
            {
                if (SearchOutPutNavigator != null)
                {
                    // The id is taken before the call. If no users are selected, iFilterCount is
                    // stepped back again below.
                    FilterSelectedUsers(SearchOutPutNavigator, (++iFilterCount).ToString(), ref strUserFilter);
                    if (!string.IsNullOrEmpty(strUserFilter))
                    {
                        strFilterList.Append(strUserFilter);
                        // When no earlier filter opened the expression, ((1) is started here so
                        // that the NOTIN filter is still joined to the status filter with AND.
                        // Example: SearchFor USERS with ids plus selected users gives
                        // ((1)AND(2)AND(3)), and with no SearchFor filter it gives ((1)AND(2)).
                        if (strFilterCombination == "<FILTERCOMBINATION>")
                        {
                            strFilterCombination += "((1)";
                        }
                        strFilterCombination += "AND(" + iFilterCount + ")";
                    }
                    else
                    {
                        --iFilterCount;
                    }
                }
            }

            // A single filter needs no combination, since the status filter then applies on its
            // own.
            if (iFilterCount > 1)
            {
                strFilterCombination += ")</FILTERCOMBINATION>";
                strFilterList.Append(strFilterCombination);
            }

            strFilterList.Append("</FILTERLIST>");

            // The template must contain $FILTERLIST$ for the filters to take effect, because
            // StringBuilder.Replace does nothing when the placeholder is absent.
            strSearchInput.Replace("$FILTERLIST$", strFilterList.ToString());

            SearchInput = strSearchInput.ToString();
        }

        /// <summary>
        /// Get NodeList of UserID
        /// </summary>
        /// <param name="sb_UserIds">UserId's String</param>
        /// <param name="SearchOutPutNavigator">Navigator for reader,coordintor or author list</param>
        public static void GetUserIDList(StringBuilder sb_UserIds, XPathNavigator SearchOutPutNavigator)
        {
            // Appends every USERID under PermittedUsers/Users, found anywhere in the document
            // because of the leading //, as a list separated by commas. Content already in
            // sb_UserIds is kept and no comma goes before the first new id, so an empty builder
            // gives a clean list. Example: ids 4, 7 and 9 append 4,7,9, and no matches append
            // nothing.
            XPathNodeIterator xpItr_UserIDList = null;

            xpItr_UserIDList = SearchOutPutNavigator.Select(@"//PermittedUsers/Users/USERID");
            if (xpItr_UserIDList.Count > 0)
            {
                if (xpItr_UserIDList.MoveNext())
                {
                    sb_UserIds.Append(xpItr_UserIDList.Current.Value);
                }
                while (xpItr_UserIDList.MoveNext())
                {
                    sb_UserIds.AppendFormat(",{0}", xpItr_UserIDList.Current.Value);
                }
            }
        }

        /// <summary>
        /// Get NodeList of GroupID
        /// </summary>
        /// <param name="SearchOutPutNavigator">Navigator for read_edit,read_only,Created_By</param>
        /// <param name="sb_GroupIDs">GroupId's String</param>
        public static void GetGroupIDList(XPathNavigator SearchOutPutNavigator, StringBuilder sb_GroupIDs)
        {
            XPathNodeIterator xpItrGroup = null;

            // Gathers every GROUPID under any RestrictedGroupList in the document into a
            // comma-separated list appended to sb_GroupIDs, in the form the GROUPID IN filter of
            // GetSearchInputXML takes.
            xpItrGroup = SearchOutPutNavigator.Select("//RestrictedGroupList/GROUPID");

            if (xpItrGroup.Count > 0)
            {
                while (xpItrGroup.MoveNext())
                {
                    // CurrentPosition counts from 1 and equals 1 after the first MoveNext, so only
                    // the first id is written without a comma in front. Example: groups 10 and 20
                    // append 10,20.
                    if (xpItrGroup.CurrentPosition == 1)
                    {
                        sb_GroupIDs.Append(xpItrGroup.Current.Value);
                    }
                    else
                    {
                        sb_GroupIDs.AppendFormat(",{0}", xpItrGroup.Current.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Get The Currency , Budgeted And Unallocated Amount For Marketing Activity
        /// </summary>
        /// <param name="ROActivityXML"></param>
        /// <param name="strBudgeted"></param>
        /// <param name="strUnalloacted"></param>
        public void GetBudgeted_And_Unallocated_WithCurrency_Activity(string ROActivityXML, ref string strBudgeted, ref string strUnalloacted)
        {
            XPathDocument xmldoc_SearchOutput = null;
            XPathNavigator xPNav_OutputRoot = null;

            // XPathDocument(string) treats its argument as a URI or file path and loads the
            // document from there, so ROActivityXML names a location rather than holding XML text.
            xmldoc_SearchOutput = new XPathDocument(ROActivityXML);
            xPNav_OutputRoot = xmldoc_SearchOutput.CreateNavigator();
            // The document must contain MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY; otherwise a
            // null navigator is passed on, and the overload below would throw when selecting from
            // it.
            xPNav_OutputRoot = xPNav_OutputRoot.SelectSingleNode("MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY");
            GetBudgeted_And_Unallocated_WithCurrency_Activity(xPNav_OutputRoot, ref strBudgeted, ref strUnalloacted);
        }

        /// <summary>
        /// Get The Currency , Budgeted And Unallocated Amount For Marketing Activity
        /// </summary>
        /// <param name="xpNav_RoActivity"></param>
        /// <param name="strBudgeted"></param>
        /// <param name="strUnalloacted"></param>
        public void GetBudgeted_And_Unallocated_WithCurrency_Activity(XPathNavigator xpNav_RoActivity, ref string strBudgeted, ref string strUnalloacted)
        {
            // The full path read is MARKETINGACTIVITY_FINANCIALSUMMARY/FINANCIALSUMMARY/BUDGETED
            // and UNALLOCATED. The first step happens here and the rest in the shared helper.
            xpNav_RoActivity = xpNav_RoActivity.SelectSingleNode("MARKETINGACTIVITY_FINANCIALSUMMARY");
            GetBudgeted_And_Unallocated_WithCurrency(xpNav_RoActivity, ref strBudgeted, ref strUnalloacted);
        }

        /// <summary>
        /// Get The Currency , Budgeted And Unallocated Amount For Marketing Plan
        /// </summary>
        /// <param name="ROPlanXML"></param>
        /// <param name="strBudgeted"></param>
        /// <param name="strUnalloacted"></param>
        public void GetBudgeted_And_Unallocated_WithCurrency_Plan(string ROPlanXML, ref string strBudgeted, ref string strUnalloacted)
        {
            XPathDocument xmldoc_SearchOutput = null;
            XPathNavigator xPNav_OutputRoot = null;

            // The plan is loaded from a URI or path as in the activity overload, and its root must
            // contain PLANCOLLECTION/PLAN.
            xmldoc_SearchOutput = new XPathDocument(ROPlanXML);
            xPNav_OutputRoot = xmldoc_SearchOutput.CreateNavigator();
            xPNav_OutputRoot = xPNav_OutputRoot.SelectSingleNode("PLANCOLLECTION/PLAN");
            GetBudgeted_And_Unallocated_WithCurrency_Plan(xPNav_OutputRoot, ref strBudgeted, ref strUnalloacted);
        }

        /// <summary>
        /// Get The Currency , Budgeted And Unallocated Amount For Marketing Plan
        /// </summary>
        /// <param name="xpNav_RoPlan"></param>
        /// <param name="strBudgeted"></param>
        /// <param name="strUnalloacted"></param>
        public void GetBudgeted_And_Unallocated_WithCurrency_Plan(XPathNavigator xpNav_RoPlan, ref string strBudgeted, ref string strUnalloacted)
        {
            // Plans differ from activities only in this wrapper element; everything below it is
            // read by the shared helper.
            xpNav_RoPlan = xpNav_RoPlan.SelectSingleNode("PLAN_FINANCIALSUMMARY");
            GetBudgeted_And_Unallocated_WithCurrency(xpNav_RoPlan, ref strBudgeted, ref strUnalloacted);
        }

        /// <summary>
        /// Get Total Row of Budget allocation For PanelBar
        /// </summary>
        /// <param name="strPath"></param>
        /// <param name="strBudgetallocation"></param>
        public void GetTotalRow(string strPath, string strBudgetallocationFor, ref string strBudgetallocation)
        {
            // strPath is a location that XPathDocument loads in the chosen overload, not XML text.
            // An unknown strBudgetallocationFor matches neither case and leaves both amounts null;
            // string concatenation in FormBudgetAllocationNode treats null as empty, so the total
            // row is still built, with empty amounts.
            string strBudgeted = null, strUnalloacted = null;
            switch (strBudgetallocationFor)
            {
                case "PLAN":
                    GetBudgeted_And_Unallocated_WithCurrency_Plan(strPath, ref strBudgeted, ref strUnalloacted);
                    break;
                case "MARKETINGACTIVITY":
                    GetBudgeted_And_Unallocated_WithCurrency_Activity(strPath, ref strBudgeted, ref strUnalloacted);
                    break;
            }
            FormBudgetAllocationNode(strBudgeted, strUnalloacted, ref strBudgetallocation);
        }

        /// <summary>
        /// Build Budget Allocation Node
        /// </summary>
        /// <param name="strBudgeted"></param>
        /// <param name="strUnallocated"></param>
        /// <param name="strBudgetallocation"></param>
        private void FormBudgetAllocationNode(string strBudgeted, string strUnallocated, ref string strBudgetallocation)
        {
            // The row carries the fixed id CostCenterTotalRow, which lets list XML find it through
            // its BUDGETALLOCATIONID column, as DisableTotalRow does. The label comes from the
            // tenant's localized resources, and the amounts are inserted as given, so they keep
            // the format of the source summary.
            strBudgetallocation = @"<BUDGETALLOCATION>
                                        <BUDGETALLOCATIONID>CostCenterTotalRow</BUDGETALLOCATIONID>
                                        <COSTCENTERNAME>" + Welbeza.Localization.GetString("ALResource", TenantName, "SP_Total_Label_Shared") + @"</COSTCENTERNAME>
                                        <ALLOCATEDAMOUNT>" + strBudgeted + @"</ALLOCATEDAMOUNT>
                                        <UNUTILISEDAMOUNT>" + strUnallocated + @"</UNUTILISEDAMOUNT>
                                     </BUDGETALLOCATION>";
        }

        /// <summary>
        /// Get Total Row of Budget allocation For Pagination
        /// </summary>
        /// <param name="xpNav_Plan"></param>
        /// <param name="strBudgetallocation"></param>
        public void GetTotalRow(XPathNavigator xpNav_Entity, string strBudgetallocationFor, ref string strBudgetallocation)
        {
            // Works like the path overload, but on a navigator already positioned at the PLAN or
            // MARKETINGACTIVITY node, so no document is loaded.
            string strBudgeted = null, strUnalloacted = null;
            switch (strBudgetallocationFor)
            {
                case "PLAN":
                    this.GetBudgeted_And_Unallocated_WithCurrency_Plan(xpNav_Entity, ref strBudgeted, ref strUnalloacted);
                    break;
                case "MARKETINGACTIVITY":
                    this.GetBudgeted_And_Unallocated_WithCurrency_Activity(xpNav_Entity, ref strBudgeted, ref strUnalloacted);
                    break;
            }
            FormBudgetAllocationNode(strBudgeted, strUnalloacted, ref strBudgetallocation);
        }

        /// <summary>
        /// Get The Currency , Budgeted And Unallocated Amount For Marketing Plan or MarketingActivity
        /// </summary>
        /// <param name="xpNav_FS"></param>
        /// <param name="strBudgeted"></param>
        /// <param name="strUnalloacted"></param>
        private void GetBudgeted_And_Unallocated_WithCurrency(XPathNavigator xpNav_FS, ref string strBudgeted, ref string strUnalloacted)
        {
            XPathNavigator xPNav_Tmp = null;
            // Every node on the way must exist: a missing FINANCIALSUMMARY, BUDGETED or
            // UNALLOCATED leaves a null navigator, and the next call throws.
            xpNav_FS = xpNav_FS.SelectSingleNode("FINANCIALSUMMARY");
            xPNav_Tmp = xpNav_FS.SelectSingleNode("BUDGETED");
            // InnerXml returns the element's content including any child markup; for a plain
            // amount that is just its text.
            strBudgeted = xPNav_Tmp.InnerXml;
            xPNav_Tmp = xpNav_FS.SelectSingleNode("UNALLOCATED");
            strUnalloacted = xPNav_Tmp.InnerXml;
        }

        /// <summary>
        /// Get Total Row For CostCenter Picker
        /// </summary>
        /// <param name="strCostCenter"></param>
        public void GetTotalCostCenter(ref string strCostCenter)
        {
            // Passing null means this total row never gets a PARENTAVAILABLEAMOUNT element.
            GetTotalCostCenter(null, ref strCostCenter);
        }

        /// <summary>
        /// Get Total Row For CostCenter Picker
        /// </summary>
        /// <param name="strCostCenter"></param>
        public void GetTotalCostCenter(string strParentAvailableAmount, ref string strCostCenter)
        {
            // Appends with +=, so cost center XML already in strCostCenter is kept and the total
            // row goes after it; a null starting value simply yields the row alone. The row has
            // the fixed id TotalEditableCostCenter, a budgeted amount of 0.00, empty dates and
            // amounts, and the localized total label.
            strCostCenter += @"<COSTCENTERS>
                                    <COSTCENTERSID>TotalEditableCostCenter</COSTCENTERSID>
                                    <FROMDATE/>
                                    <TODATE/>
                                    <AMOUNTBUDGETED>0.00</AMOUNTBUDGETED>
                                    <AMOUNTALLOCATED/>
                                    <AMOUNTUNUTILIZED/>
                                    <ISOBSOLETE>0</ISOBSOLETE>
                                    <NAME>" + Welbeza.Localization.GetString("ALResource", TenantName, "SP_Total_Label_Shared") + @"</NAME>";
            // Null and empty strings both leave the element out.
            if (!string.IsNullOrEmpty(strParentAvailableAmount))
            {
                strCostCenter += "<PARENTAVAILABLEAMOUNT>" + strParentAvailableAmount + "</PARENTAVAILABLEAMOUNT>";
            }
            strCostCenter += "</COSTCENTERS>";
        }
        /// <summary>
        /// Make Total Row balck For Pagination
        /// </summary>
        /// <param name="strListXML"></param>
        /// <param name="ColumnValue"></param>
        public void DisableTotalRow(ref string strListXML, string ColumnValue)
        {
            XmlDocument xmldoc = null;
            XPathNavigator xpNav_List = null;
            XPathNavigator xpNav_ListColumn = null;

            // Marks the list row whose BUDGETALLOCATIONID column equals ColumnValue as disabled,
            // gives each of its columns the TextBoldBlack style, and returns the edited XML
            // through strListXML. XmlDocument is used because its navigator can be edited with
            // SetValue and CreateAttribute.
            xmldoc = new XmlDocument();
            xmldoc.LoadXml(strListXML);
            xpNav_List = xmldoc.CreateNavigator();
            // The matching row must exist: if none matches, SelectSingleNode returns null and the
            // next call throws. Only the first matching row is changed.
            xpNav_List = xpNav_List.SelectSingleNode(@"List/Data/Group/Row[Column[@Name='BUDGETALLOCATIONID' and text()='" + ColumnValue + @"']]");
            // When the attribute exists, MoveToAttribute moves the navigator onto it, so the value
            // is set and the navigator moves back to the row. When the attribute is absent, the
            // navigator stays on the row and the attribute is created there. Either way the
            // navigator ends on the row for the column search below.
            if (xpNav_List.MoveToAttribute("IsDisabled", ""))
            {
                xpNav_List.SetValue("True");
                xpNav_List.MoveToParent();
            }
            else
            {
                xpNav_List.CreateAttribute("", "IsDisabled", "", "True");
            }
            // The query picks columns that are not styled yet, and each pass styles one, so the
            // loop ends once every column has cssColumnData equal to TextBoldBlack. A column with
            // another cssColumnData value has it overwritten, not extended.
            xpNav_ListColumn = xpNav_List.SelectSingleNode(@"Column[not(@cssColumnData) or @cssColumnData != 'TextBoldBlack']");
            while (xpNav_ListColumn != null)
            {
                if (xpNav_ListColumn.MoveToAttribute("cssColumnData", ""))
                {
                    xpNav_ListColumn.SetValue("TextBoldBlack");
                }
                else
                {
                    xpNav_ListColumn.CreateAttribute("", "cssColumnData", "", "TextBoldBlack");
                }
                xpNav_ListColumn = xpNav_List.SelectSingleNode(@"Column[not(@cssColumnData) or @cssColumnData != 'TextBoldBlack']");
            }
            // InnerXml serializes the whole edited document, new attributes included, back into
            // the ref string.
            strListXML = xmldoc.InnerXml;
        }
    }
}
