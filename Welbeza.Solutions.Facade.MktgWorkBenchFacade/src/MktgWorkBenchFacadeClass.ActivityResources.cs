/*
 * Builds XML search requests for the workbench tab and runs them through
 * SearchConfiguration.GetHierarchialData, returning the hierarchical result as a string.
 * getActivityResources fetches one activity with its resources and contributors. When asked, it
 * also fetches the owning workflow process and related task data, with extra initiator,
 * deliverable and project-manager details when the activity status is ACTIVE. getResourceGroups
 * fetches non-deleted groups with their subgroups and active member users, and turns an EVERYONE
 * request into a list of first-level groups from GroupFacade. Both methods take session values
 * from the base facade, build the request in a StringBuilder, and return the service's error text
 * through the out parameter when the result is empty. Neither method keeps state between calls.
 */
#region NameSpaces
using System;
using System.Linq;
using System.Security;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;
#endregion NameSpaces
namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// This Class is used as facade to do all the functionality in the workbench tab
    /// This is enhaced from the Marketing workbench facade. 
    /// </summary>    
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        #region private Methods

        /// <summary>
        /// This method retrieves the activity resources for a particular activity
        /// </summary>
        /// <param name="str_ActivityID">THis parameter contains the activity id</param>
        /// <param name="str_ActivityResource">THis parameter is used to return the data fro those specific search</param>
        /// <param name="b_GetTask">This parameter is used to check whether to retrieve the activity data</param>
        /// <param name="str_NewContributorID">This parameter is used to retrieve the details of the new contributor added </param>
        /// <param name="str_ActivityStatus">This parameter contains the ACTIVITY Status</param>
        /// <returns></returns>
        private string getActivityResources(string str_ActivityID, out string str_ActivityResource, bool b_GetTask, string str_NewContributorID, string str_ActivityStatus)
        {
            // Holds the raw string returned by the search service; this string is the method's
            // return value, and it may be null or empty when the search fails.
            string str_SearchResult = null;
            SearchConfiguration searchConfig = null;
            string str_ResponseError = null;
            // The request is built step by step in this builder, because several blocks are added
            // only for certain flag and status values. Every RELATIONSHIP opened in any branch
            // must be closed in that same branch, or the XML request is malformed.
            System.Text.StringBuilder str_XMLString = null;
            try
            {
                // The out parameter is set at the start so that a successful search leaves it
                // empty. Callers can then read a non-empty value as the error text from the search
                // service.
                str_ActivityResource = "";
                // The search service gets the same session, user, tenant and language values that
                // are written into the SESSIONINFO element below, so the request and the service
                // use one context.
                searchConfig = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                // The initial capacity of 500 characters is only a starting size; the builder
                // grows as the large fixed blocks are added.
                str_XMLString = new System.Text.StringBuilder(500);
                // The root request targets the ACTIVITY entity, filtered to the single activity
                // whose ACTIVITYID equals the given id, and selects its id, status and name.
                // SecurityElement.Escape replaces XML special characters in the id, so a value
                // containing < or & cannot break the element structure. TARGETENTITY is left open
                // here because the optional relationships must be nested inside it.
                str_XMLString.Append(@"<SEARCH>
                                                <SESSIONINFO SessionID='" + base.SessionID + @"' UserID='" + base.UserID + @"' TenantName='" + base.TenantName + @"' Language='" + base.CurrentLanguage + @"'/>
                                                <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                                <TARGETENTITY>
	                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
	                                                <FILTERLIST>
		                                                <FILTER>
			                                                <EXPRESSION>ACTIVITYID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>" + SecurityElement.Escape(str_ActivityID) + @"</EXPRESSIONVALUE>
			                                                <FILTERID>1</FILTERID>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>
	                                                </FILTERLIST>
	                                                <SELECTLIST>
		                                                <EXPRESSION>
			                                                <FIELDNAME>ACTIVITYID</FIELDNAME>
			                                                <ALIAS>ACTIVITYID</ALIAS>
		                                                </EXPRESSION>
                                                        <EXPRESSION>
			                                                <FIELDNAME>STATUS</FIELDNAME>
			                                                <ALIAS>STATUS</ALIAS>
		                                                </EXPRESSION>
                                                        <EXPRESSION>
			                                                <FIELDNAME>ACTIVITYNAME</FIELDNAME>
			                                                <ALIAS>ACTIVITYNAME</ALIAS>
		                                                </EXPRESSION>
	                                                </SELECTLIST>");
                // Only when b_GetTask is true is the PROCESS_ACTIVITY branch added, which fetches
                // the workflow process that owns the activity, along with its related data. When
                // the flag is false, the request goes straight to the resource and contributor
                // relationships.
                if (b_GetTask)
                {
                    // This opens the outer PROCESS_ACTIVITY relationship, walking bottom-up from
                    // the activity to its workflow process. Its SELECTLIST is left open so that
                    // more fields can be added, and the relationship itself is closed only at the
                    // final append of this branch.
                    str_XMLString.Append(@"<RELATIONSHIP NAME='PROCESS_ACTIVITY' HIERARCHY='BOTTOMUP'>
	                                                            <SELECTLIST>
		                                                            <EXPRESSION>
			                                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
			                                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
		                                                            </EXPRESSION>
	                                                            ");
                    // The status test ignores case because the value is upper-cased before the
                    // comparison: "active" and "Active" both match, while a null or empty status
                    // never does. The same test is repeated at each point where the request
                    // differs for ACTIVE activities.
                    if (!string.IsNullOrEmpty(str_ActivityStatus) && str_ActivityStatus.ToUpper() == "ACTIVE")
                    {
                        // For an ACTIVE activity, the process name, description, start date and
                        // due date are added to the process SELECTLIST. These fields are omitted
                        // for any other status.
                        str_XMLString.Append(@" <EXPRESSION>
			                                                            <FIELDNAME>PROCESSNAME</FIELDNAME>
			                                                            <ALIAS>PROCESSNAME</ALIAS>
		                                                            </EXPRESSION>
                                                                    <EXPRESSION>
			                                                            <FIELDNAME>DESCRIPTION</FIELDNAME>
			                                                            <ALIAS>DESCRIPTION</ALIAS>
		                                                            </EXPRESSION>
                                                                    <EXPRESSION>
			                                                            <FIELDNAME>STARTDATE</FIELDNAME>
			                                                            <ALIAS>STARTDATE</ALIAS>
		                                                            </EXPRESSION>
                                                                    <EXPRESSION>
			                                                            <FIELDNAME>DUEDATE</FIELDNAME>
			                                                            <ALIAS>DUEDATE</ALIAS>
		                                                            </EXPRESSION>");
                    }
                    // This closes the process SELECTLIST opened in the PROCESS_ACTIVITY block,
                    // whether or not the extra ACTIVE fields were added. It must come before any
                    // child RELATIONSHIP element.
                    str_XMLString.Append(@"</SELECTLIST>");
                    // For an ACTIVE activity only, the login and name fields of the task initiator
                    // are fetched through a self-contained TASKINITIATOR relationship under the
                    // process.
                    if (!string.IsNullOrEmpty(str_ActivityStatus) && str_ActivityStatus.ToUpper() == "ACTIVE")
                    {
                            // This block opens and closes its own RELATIONSHIP, so leaving it out
                            // for a non-active status does not change how the rest of the request
                            // nests.
                            str_XMLString.Append(@"<RELATIONSHIP NAME='TASKINITIATOR' HIERARCHY='BOTTOMUP'>
                                                                        <SELECTLIST>
					                                                        <EXPRESSION>
						                                                        <FIELDNAME>LOGINNAME</FIELDNAME>
						                                                        <ALIAS>LOGINNAME</ALIAS>
					                                                        </EXPRESSION>
					                                                        <EXPRESSION>
						                                                        <FIELDNAME>FIRSTNAME</FIELDNAME>
						                                                        <ALIAS>FIRSTNAME</ALIAS>
					                                                        </EXPRESSION>
					                                                        <EXPRESSION>
						                                                        <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
						                                                        <ALIAS>MIDDLEINITIAL</ALIAS>
					                                                        </EXPRESSION>
					                                                        <EXPRESSION>
						                                                        <FIELDNAME>LASTNAME</FIELDNAME>
						                                                        <ALIAS>LASTNAME</ALIAS>
					                                                        </EXPRESSION>
				                                                        </SELECTLIST>
                                                                    </RELATIONSHIP>");
                        }
                    // This adds the workflow subcategory and route method as a closed sibling
                    // relationship. It then opens a second, nested PROCESS_ACTIVITY relationship
                    // that lists the process's activities with their status and name. That nested
                    // relationship and its FILTERLIST are left open for the status-dependent
                    // filter that follows.
                    str_XMLString.Append(@"<RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION' HIERARCHY='BOTTOMUP'>
	                                                                <SELECTLIST>
		                                                                <EXPRESSION>
			                                                                <FIELDNAME>WORKFLOWSUBCATEGORY</FIELDNAME>
			                                                                <ALIAS>WORKFLOWSUBCATEGORY</ALIAS>
		                                                                </EXPRESSION>
                                                                        <EXPRESSION>
			                                                                <FIELDNAME>ROUTEMETHOD</FIELDNAME>
			                                                                <ALIAS>ROUTEMETHOD</ALIAS>
		                                                                </EXPRESSION>
	                                                                </SELECTLIST>
                                                                </RELATIONSHIP>
                                                                <RELATIONSHIP NAME='PROCESS_ACTIVITY' HIERARCHY='BOTTOMUP'>
                                                                    <SELECTLIST>
                                                                        <EXPRESSION>
                                                                            <FIELDNAME>STATUS</FIELDNAME>
                                                                            <ALIAS>STATUS</ALIAS>
                                                                        </EXPRESSION>
                                                                        <EXPRESSION>
                                                                            <FIELDNAME>ACTIVITYNAME</FIELDNAME>
                                                                            <ALIAS>ACTIVITYNAME</ALIAS>
                                                                        </EXPRESSION>
                                                                    </SELECTLIST>
                                                                    <FILTERLIST>");
                            // The filter on the nested activity list depends on status. An ACTIVE
                            // activity narrows the list to the same ACTIVITYID as the root filter.
                            // Any other status, including null or empty, keeps only activities
                            // whose ACTIVITY_CONTRIBUTOR has the given str_NewContributorID as
                            // USERID.
                            if (!string.IsNullOrEmpty(str_ActivityStatus) && str_ActivityStatus.ToUpper() == "ACTIVE")
                            {
                                // The filter id is 2 here, and the same escaped activity id as the
                                // root filter is used as the value.
                                str_XMLString.Append(@"<FILTER>
                                                                        <FILTERID>2</FILTERID>
		                                                                <EXPRESSION>ACTIVITYID</EXPRESSION>
		                                                                <OPERATOR>EQUALTO</OPERATOR>
		                                                                <EXPRESSIONVALUE>" + SecurityElement.Escape(str_ActivityID) + @"</EXPRESSIONVALUE>
		                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                                </FILTER>");
                            }
                            else
                            {
                                // The RELATIONSHIPNAME element applies the USERID comparison to
                                // the contributor linked to each activity, not to the activity
                                // itself. When str_NewContributorID is null, the escaped value is
                                // inserted as an empty string.
                                str_XMLString.Append(@"<FILTER>
                                                                        <FILTERID>1</FILTERID>
		                                                                <EXPRESSION>USERID</EXPRESSION>
		                                                                <OPERATOR>EQUALTO</OPERATOR>
		                                                                <EXPRESSIONVALUE>" + SecurityElement.Escape(str_NewContributorID) + @"</EXPRESSIONVALUE>
                                                                        <RELATIONSHIPNAME>ACTIVITY_CONTRIBUTOR</RELATIONSHIPNAME>
		                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                                </FILTER>");
                            }
                     // This closes the FILTERLIST, adds the contributor names for each activity in
                     // the nested list, and then closes the nested PROCESS_ACTIVITY relationship
                     // opened in the earlier block. After this append, the outer PROCESS_ACTIVITY
                     // relationship is the only one left open in this branch.
                     str_XMLString.Append(@"</FILTERLIST>                                                                   
                                                                    <RELATIONSHIP NAME='ACTIVITY_CONTRIBUTOR'>
                                                                            <SELECTLIST>
                                                                                <EXPRESSION>
			                                                                        <FIELDNAME>LOGINNAME</FIELDNAME>
			                                                                        <ALIAS>LOGINNAME</ALIAS>
		                                                                        </EXPRESSION>
		                                                                        <EXPRESSION>
			                                                                        <FIELDNAME>FIRSTNAME</FIELDNAME>
			                                                                        <ALIAS>FIRSTNAME</ALIAS>
		                                                                        </EXPRESSION>
		                                                                        <EXPRESSION>
			                                                                        <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
			                                                                        <ALIAS>MIDDLEINITIAL</ALIAS>
		                                                                        </EXPRESSION>
		                                                                        <EXPRESSION>
			                                                                        <FIELDNAME>LASTNAME</FIELDNAME>
			                                                                        <ALIAS>LASTNAME</ALIAS>
		                                                                        </EXPRESSION>
                                                                            </SELECTLIST>
                                                                    </RELATIONSHIP>
                                                                </RELATIONSHIP>
                                                            ");
                   // For an ACTIVE activity only, the deliverable and project chain above the
                   // process is added as a child of the outer PROCESS_ACTIVITY relationship.
                   if (!string.IsNullOrEmpty(str_ActivityStatus) && str_ActivityStatus.ToUpper() == "ACTIVE")
                   {
                       // This walks bottom-up from the task to its deliverable (DELIVERABLE_TASK)
                       // and from the deliverable to its project (PROJECT_DELIVERABLE). At each
                       // level it fetches the login and name fields of the deliverable manager,
                       // the project manager and the acting project manager. All three opened
                       // RELATIONSHIP elements are closed inside this block.
                       str_XMLString.Append(@"<RELATIONSHIP NAME='DELIVERABLE_TASK' HIERARCHY='BOTTOMUP'>
	                                                                <SELECTLIST>
		                                                                <EXPRESSION>
			                                                                <FIELDNAME>PROCESSNAME</FIELDNAME>
			                                                                <ALIAS>PROCESSNAME</ALIAS>
		                                                                </EXPRESSION>
                                                                    </SELECTLIST>
                                                                    <RELATIONSHIP NAME='DELIVERABLEMANAGER'>
                                                                        <SELECTLIST>
		                                                                    <EXPRESSION>
			                                                                    <FIELDNAME>LOGINNAME</FIELDNAME>
			                                                                    <ALIAS>LOGINNAME</ALIAS>
		                                                                    </EXPRESSION>
		                                                                    <EXPRESSION>
			                                                                    <FIELDNAME>FIRSTNAME</FIELDNAME>
			                                                                    <ALIAS>FIRSTNAME</ALIAS>
		                                                                    </EXPRESSION>
		                                                                    <EXPRESSION>
			                                                                    <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
			                                                                    <ALIAS>MIDDLEINITIAL</ALIAS>
		                                                                    </EXPRESSION>
		                                                                    <EXPRESSION>
			                                                                    <FIELDNAME>LASTNAME</FIELDNAME>
			                                                                    <ALIAS>LASTNAME</ALIAS>
		                                                                    </EXPRESSION>
	                                                                    </SELECTLIST>
                                                                    </RELATIONSHIP>
                                                                    <RELATIONSHIP NAME='PROJECT_DELIVERABLE' HIERARCHY='BOTTOMUP'>
	                                                                    <SELECTLIST>
		                                                                    <EXPRESSION>
			                                                                    <FIELDNAME>PROCESSNAME</FIELDNAME>
			                                                                    <ALIAS>PROCESSNAME</ALIAS>
		                                                                    </EXPRESSION>
                                                                        </SELECTLIST>
                                                                        <RELATIONSHIP NAME='PROJECTMANAGER'>
                                                                            <SELECTLIST>
		                                                                        <EXPRESSION>
			                                                                        <FIELDNAME>LOGINNAME</FIELDNAME>
			                                                                        <ALIAS>LOGINNAME</ALIAS>
		                                                                        </EXPRESSION>
		                                                                        <EXPRESSION>
			                                                                        <FIELDNAME>FIRSTNAME</FIELDNAME>
			                                                                        <ALIAS>FIRSTNAME</ALIAS>
		                                                                        </EXPRESSION>
		                                                                        <EXPRESSION>
			                                                                        <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
			                                                                        <ALIAS>MIDDLEINITIAL</ALIAS>
		                                                                        </EXPRESSION>
		                                                                        <EXPRESSION>
			                                                                        <FIELDNAME>LASTNAME</FIELDNAME>
			                                                                        <ALIAS>LASTNAME</ALIAS>
		                                                                        </EXPRESSION>
	                                                                        </SELECTLIST>
                                                                        </RELATIONSHIP>
                                                                        <RELATIONSHIP NAME='ACTINGPROJECTMANAGER'>
                                                                                <SELECTLIST>
			                                                                        <EXPRESSION>
				                                                                        <FIELDNAME>LOGINNAME</FIELDNAME>
				                                                                        <ALIAS>LOGINNAME</ALIAS>
			                                                                        </EXPRESSION>
			                                                                        <EXPRESSION>
				                                                                        <FIELDNAME>FIRSTNAME</FIELDNAME>
				                                                                        <ALIAS>FIRSTNAME</ALIAS>
			                                                                        </EXPRESSION>
			                                                                        <EXPRESSION>
				                                                                        <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
				                                                                        <ALIAS>MIDDLEINITIAL</ALIAS>
			                                                                        </EXPRESSION>
			                                                                        <EXPRESSION>
				                                                                        <FIELDNAME>LASTNAME</FIELDNAME>
				                                                                        <ALIAS>LASTNAME</ALIAS>
			                                                                        </EXPRESSION>
		                                                                        </SELECTLIST>
                                                                            </RELATIONSHIP>
                                                                    </RELATIONSHIP>
                                                                </RELATIONSHIP>");
                   }
                   // This closes the outer PROCESS_ACTIVITY relationship opened when b_GetTask is
                   // true. It must stay after the ACTIVE deliverable block so that block nests
                   // under the process.
                   str_XMLString.Append(@"</RELATIONSHIP>");
                }
                // These parts are always added. The activity's resources come sorted by
                // RESOURCETYPE in ascending order, each with the type of its actual resource, and
                // the activity's contributors come with login and name fields. The append then
                // closes TARGETENTITY and SEARCH, which completes the request for every
                // combination of flag and status.
                str_XMLString.Append(@" <RELATIONSHIP NAME='ACTIVITY_RESOURCE'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>RESOURCETYPE</FIELDNAME>
                                                                <ALIAS>RESOURCETYPE</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <SORTLIST>
                                                            <SORTEXPRESSION>
                                                                <SORTORDER>ASC</SORTORDER>
                                                                <COLUMNNAME>RESOURCETYPE</COLUMNNAME>
                                                            </SORTEXPRESSION>
                                                        </SORTLIST>
                                                        <RELATIONSHIP NAME='ACTUAL_RESOURCE'>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
                                                                    <FIELDNAME>RESOURCETYPE</FIELDNAME>
                                                                    <ALIAS>RESOURCETYPE</ALIAS>
                                                                </EXPRESSION>
                                                            </SELECTLIST>
	                                                    </RELATIONSHIP>
	                                                </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='ACTIVITY_CONTRIBUTOR'>
                                                            <SELECTLIST>
				                                                <EXPRESSION>
					                                                <FIELDNAME>LOGINNAME</FIELDNAME>
					                                                <ALIAS>LOGINNAME</ALIAS>
				                                                </EXPRESSION>
				                                                <EXPRESSION>
					                                                <FIELDNAME>FIRSTNAME</FIELDNAME>
					                                                <ALIAS>FIRSTNAME</ALIAS>
				                                                </EXPRESSION>
				                                                <EXPRESSION>
					                                                <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
					                                                <ALIAS>MIDDLEINITIAL</ALIAS>
				                                                </EXPRESSION>
				                                                <EXPRESSION>
					                                                <FIELDNAME>LASTNAME</FIELDNAME>
					                                                <ALIAS>LASTNAME</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
                                                    </RELATIONSHIP>
                                                </TARGETENTITY>
                                            </SEARCH>");
                // The completed XML goes to the search service, which returns the hierarchical
                // result and writes any error message into str_ResponseError through the ref
                // parameter.
                str_SearchResult = searchConfig.GetHierarchialData(str_XMLString.ToString(), ref str_ResponseError);
                // A null or empty result is treated as a failure; no other check is made on the
                // content of the result.
                if (string.IsNullOrEmpty(str_SearchResult))
                {
                    // The service's error text is passed back through the out parameter, and the
                    // empty or null result is still returned, so callers must check both values.
                    str_ActivityResource = str_ResponseError;
                }
                // On success, the out parameter keeps the empty string assigned at the start of
                // the method.
                return str_SearchResult;
            }
            catch (Exception objException)
            {
                // Any exception from building the request or calling the service goes to the
                // caller, and no result or error text is returned.
                throw objException;
            }
        }


        /// <summary>
        /// This method is used to get the resource Group names based on the roles specified
        /// </summary>
        /// <param name="str_Groups"></param>
        /// <param name="str_ResourceGroup"></param>
        /// <returns></returns>
        private string getResourceGroups(string str_Groups, out string str_ResourceGroup)
        {
            // As in getActivityResources, this search client is built from the session values of
            // the base facade.
            SearchConfiguration searchConfig = null;
            string str_ResponseError = null;
            System.Text.StringBuilder str_XMLString = null;
            // Holds the first-level group response at first, then is reused for the search result
            // that the method returns.
            string str_Response;
            GroupFacade objGroupFacade = null;
            // Filled by GroupFacade.GetFirstLevelgroups through its ref parameter, and used only
            // when the requested groups include EVERYONE.
            string str_AllRoleXml = null;
            System.Text.StringBuilder str_AllRolesrtBulder = null;
            // Records whether str_Groups has been replaced by the first-level group list. This
            // choice decides whether the later filter matches on GROUPID or on GROUPNAME.
            bool b_IsEverryone = false;
            try
            {
                // The out parameter starts empty, so a successful search returns it unchanged.
                str_ResourceGroup = "";
                searchConfig = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                // The group facade is needed only for the EVERYONE case, but it is created for
                // every call.
                objGroupFacade = new GroupFacade(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);

                // The request builder starts at a capacity of 500 characters and grows as blocks
                // are added.
                str_XMLString = new System.Text.StringBuilder(500);
                // The check is a case-sensitive substring test, so any list whose text contains
                // EVERYONE takes this branch, while a lowercase "everyone" does not. A null or
                // empty str_Groups skips the branch and leaves no name filter.
                if (!string.IsNullOrEmpty(str_Groups) && str_Groups.Contains("EVERYONE"))
                {
                    // This fetches the first-level groups; the value needed here comes back
                    // through str_AllRoleXml.
                    str_Response = objGroupFacade.GetFirstLevelgroups(ref str_AllRoleXml);
                    // When no first-level groups come back, the branch falls through to set
                    // str_Groups to null, which removes the group filter entirely.
                    if (!string.IsNullOrEmpty(str_AllRoleXml))
                    {
                        str_AllRolesrtBulder = new System.Text.StringBuilder(100);
                        // The fetched value is wrapped in parentheses to form the IN list for the
                        // GROUPID filter; for example, a fetched value X becomes (X).
                        str_AllRolesrtBulder.Append("(" + str_AllRoleXml + ")");
                        str_Groups = str_AllRolesrtBulder.ToString();
                        // This flag makes the filter below compare GROUPID instead of GROUPNAME,
                        // since the list now holds values from the group facade and not the names
                        // the caller gave.
                        b_IsEverryone = true;
                    }
                    else
                    {
                        // With str_Groups set to null, no group filter is added, so the search
                        // returns every group that passes the ISDELETED filter.
                        str_Groups = null;
                    }
                }
                // The search targets the GROUP entity and selects the group id and name, sorted by
                // GROUPNAME in ascending order. The FILTERLIST is left open so that the optional
                // group filter can come before the fixed ISDELETED filter.
                str_XMLString.Append(@"<SEARCH>
                                                <SESSIONINFO SessionID='" + base.SessionID + @"' UserID='" + base.UserID + @"' TenantName='" + base.TenantName + @"' Language='" + base.CurrentLanguage + @"'/>
                                                <TARGETOBJECT>GROUP</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                                <TARGETENTITY>
	                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>GROUPID</FIELDNAME>
	                                                        <ALIAS>GROUPID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>GROUPNAME</FIELDNAME>
	                                                        <ALIAS>GROUPNAME</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <SORTLIST>
                                                        <SORTEXPRESSION>
                                                            <SORTORDER>ASC</SORTORDER>
                                                            <COLUMNNAME>GROUPNAME</COLUMNNAME>
                                                        </SORTEXPRESSION>
                                                    </SORTLIST>                                                       
	                                                <FILTERLIST>");
                // A group filter is added only when str_Groups is not empty. This covers both a
                // caller-supplied list and a first-level list that was found.
                if (!string.IsNullOrEmpty(str_Groups))
                {
                    // A caller-supplied list is matched against GROUPNAME using the IN operator
                    // and is XML-escaped first.
                    if (!b_IsEverryone)
                    {
                        // The caller's string, escaped, becomes the IN value unchanged, so it must
                        // already be in the list form the search service accepts for IN.
                        str_XMLString.Append(@"<FILTER>
			                                                <EXPRESSION>GROUPNAME</EXPRESSION>
			                                                <OPERATOR>IN</OPERATOR>
			                                                <EXPRESSIONVALUE>" + SecurityElement.Escape(str_Groups) + @"</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>");
                    }
                    else
                    {
                        // The parenthesised first-level group list goes into the GROUPID IN filter
                        // as it is, without escaping.
                        str_XMLString.Append(@"<FILTER>
			                                                <EXPRESSION>GROUPID</EXPRESSION>
			                                                <OPERATOR>IN</OPERATOR>
			                                                <EXPRESSIONVALUE>" + str_Groups + @"</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>");
                    }
                }
                // This filter is always added, so deleted groups are excluded in every case. The
                // block then closes the FILTERLIST and adds two relationships: subgroups, also
                // limited to ISDELETED 0, and member users with id, login and name fields, limited
                // to STATUS ACTIVE. Finally it closes TARGETENTITY and SEARCH.
                str_XMLString.Append(@"<FILTER>
							                            <EXPRESSION>ISDELETED</EXPRESSION>
							                            <OPERATOR>EQUALTO</OPERATOR>
							                            <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
							                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
						                            </FILTER>
	                                                </FILTERLIST>
                                                    <RELATIONSHIP NAME='GROUP_SUBGROUP'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>GROUPID</FIELDNAME>
	                                                            <ALIAS>GROUPID</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>GROUPNAME</FIELDNAME>
	                                                            <ALIAS>GROUPNAME</ALIAS>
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
                                                    <RELATIONSHIP NAME='GROUP_MEMBERUSER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>USERID</FIELDNAME>
	                                                            <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>LOGINNAME</FIELDNAME>
	                                                            <ALIAS>LOGINNAME</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>FIRSTNAME</FIELDNAME>
	                                                            <ALIAS>FIRSTNAME</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
	                                                            <ALIAS>MIDDLEINITIAL</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>LASTNAME</FIELDNAME>
	                                                            <ALIAS>LASTNAME</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
	                                                            <EXPRESSION>STATUS</EXPRESSION>
	                                                            <OPERATOR>EQUALTO</OPERATOR>
	                                                            <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>
	                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>		                                                        
                                                            </FILTER>
                                                        </FILTERLIST>
                                                    </RELATIONSHIP>
                                                </TARGETENTITY>
                                            </SEARCH>");
                // The completed request goes to the search service. The result replaces the
                // first-level group response held in the same variable, and any error text comes
                // back through str_ResponseError.
                str_Response = searchConfig.GetHierarchialData(str_XMLString.ToString(), ref str_ResponseError);
                // As with the activity search, a null or empty result is read as a failure.
                if (string.IsNullOrEmpty(str_Response))
                {
                    // The service's error text is passed back through the out parameter, together
                    // with the empty or null return value.
                    str_ResourceGroup = str_ResponseError;
                }
                // The hierarchical group data is returned; the out parameter stays empty when the
                // search gave a result.
                return str_Response;
            }
            catch (Exception objException)
            {
                // Failures from the group facade, from building the request or from the search
                // call go to the caller.
                throw objException;
            }
        }
        #endregion private Methods
    }
}
