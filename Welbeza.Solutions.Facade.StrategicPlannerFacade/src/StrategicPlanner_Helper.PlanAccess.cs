/*
 * Works out which access roles a user holds on a strategic plan, and gathers the users whose plan
 * roles are passed on to other roles. It uses a persistent cache of plan XML keyed by tenant,
 * session and "PlanRO_" plus the plan ID. SyncCache reads that cache and can write XML into it at
 * a slash-separated element path. CheckAcessForPlan, GetPlanUniverse and FetchPlanRolesToPropogate
 * read the cache first and fall back to hierarchical searches. Those searches are XML request
 * strings sent through SearchConfiguration.GetHierarchialData, where a null return is treated as
 * success and the response arrives through a ref string. Roles are found by matching the user ID
 * with XPath against relationship elements under PLANCOLLECTION/PLAN. The solution configuration
 * file decides whether a further group-membership search may add COMPLETEACCESS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Data;
using System.Security;

using Welbeza.Solutions.Facade.CommonFacade; //for BaseFacade



namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        /// <summary>
        /// Reads the cached string for this tenant, session and key. For any operation other than
        /// Get, it places DataToCache at DataPath inside the cached XML, creating any missing
        /// elements, then writes the whole document back and returns it through DataToCache.
        /// Callers therefore get the full cached document back, not their fragment. When nothing is
        /// cached, it wraps DataToCache in one element per path segment instead. An empty DataPath
        /// then stores the data unchanged, which is how a whole plan response gets cached.
        /// </summary>
        public void SyncCache(string KeyName, string DataPath, SPCacheOperations OperationType, ref string DataToCache)
        {
            string strCachedData;
            XmlDocument xmlCachedDocument;
            XPathNavigator xpNav_CachedData;
            XPathNavigator xpNav_DataToCheck;
            Stack<string> stk_NodesToAdd;
            // Separator used to split DataPath into element names when nothing is cached yet;
            // empty entries are dropped, so a leading slash adds no element.
            string[] strNodes = { "/"};
            string strNodeToCheck;
            string strNodeToAdd;
            string[] arrNodestoAdd;


            // Read for every operation: Get returns it, and the other operations use it to decide
            // between editing an existing document and building a new one.
            strCachedData = Welbeza.ALPersistentCache.Get(this.TenantName, this.SessionID, KeyName);
            if (OperationType == SPCacheOperations.Get)
            {
                // Get hands back the raw cached string and never writes to the cache; callers test
                // the result with string.IsNullOrEmpty to detect a miss.
                DataToCache = strCachedData;
                return;
            }
            if (!string.IsNullOrEmpty(strCachedData))
            {
                xmlCachedDocument = new XmlDocument();
                // LoadXml throws if the cached string is not well-formed XML.
                xmlCachedDocument.LoadXml(strCachedData);
                xpNav_CachedData = xmlCachedDocument.CreateNavigator();
                // DataPath is evaluated as an XPath expression against the document root; null
                // here means the target element does not exist yet.
                xpNav_DataToCheck = xpNav_CachedData.SelectSingleNode(DataPath);
                if (xpNav_DataToCheck == null)
                {
                    //Navigate to the last node and get Hierarchy Nodes to be added
                    strNodeToCheck = DataPath;
                    stk_NodesToAdd = new Stack<string>();
                    // Each pass strips the last segment, pushes it, and tests the shorter path,
                    // stopping at the first ancestor that exists. For '/ROOT/A/B' when only ROOT
                    // exists: push B, test '/ROOT/A' (missing), push A, test '/ROOT' (found). The
                    // stack then pops A before B, so parents are created before their children.
                    while (!string.IsNullOrEmpty(strNodeToCheck) && xpNav_DataToCheck == null)
                    {
                        // The text after the final slash is the element name to create later; the
                        // next line keeps the text before that slash as the ancestor path to test.
                        strNodeToAdd = strNodeToCheck.Substring(strNodeToCheck.LastIndexOf("/") + 1);
                        strNodeToCheck = strNodeToCheck.Substring(0, strNodeToCheck.LastIndexOf("/"));
                        stk_NodesToAdd.Push(strNodeToAdd);
                        xpNav_DataToCheck = xpNav_CachedData.SelectSingleNode(strNodeToCheck);
                    }
                    //Adding up the missing nodes and then the data to be cached
                    while (stk_NodesToAdd.Count > 0)
                    {
                        strNodeToAdd = stk_NodesToAdd.Pop();
                        // Each missing segment becomes an empty element, appended as the last
                        // child of the current node.
                        xpNav_DataToCheck.AppendChild("<" + strNodeToAdd + "/>");
                        // Moves into the element just created so the next popped name nests
                        // beneath it; because the path to this child did not match, the name now
                        // selects the new element.
                        xpNav_DataToCheck = xpNav_DataToCheck.SelectSingleNode(strNodeToAdd);
                    }
                }
                if (xpNav_DataToCheck != null)
                {
                    // OverWrite replaces all children of the target with DataToCache parsed as
                    // XML, while Append adds it after the existing children. Any other operation
                    // changes nothing here, but the document is still serialized and stored below.
                    switch (OperationType)
                    {
                        case SPCacheOperations.OverWrite:
                            xpNav_DataToCheck.InnerXml = DataToCache;
                            break;
                        case SPCacheOperations.Append:
                            xpNav_DataToCheck.AppendChild(DataToCache);
                            break;
                    }

                }
                // The caller's DataToCache is replaced by the whole serialized document, which is
                // also what gets stored.
                DataToCache = xmlCachedDocument.OuterXml;
            }
            else
            {                
                // Nothing cached: the path segments become nested wrapper elements around the
                // data.
                arrNodestoAdd = DataPath.Split(strNodes, StringSplitOptions.RemoveEmptyEntries);
                strCachedData = "$PLACEHOLDER$";
                foreach (string strNode in arrNodestoAdd)
                {
                    // Each segment wraps the marker in a new innermost element. For DataPath
                    // '/ROOT/A' and data '<X/>', '$PLACEHOLDER$' becomes
                    // '<ROOT>$PLACEHOLDER$</ROOT>', then '<ROOT><A>$PLACEHOLDER$</A></ROOT>', and
                    // the replacement below gives '<ROOT><A><X/></A></ROOT>'.
                    strCachedData = strCachedData.Replace("$PLACEHOLDER$", "<" + strNode + ">$PLACEHOLDER$</" + strNode + ">");
                }
                // With an empty DataPath no wrapper is built, so the marker is swapped straight
                // for the data and the data is stored unchanged.
                DataToCache = strCachedData.Replace("$PLACEHOLDER$", DataToCache);
            }

            // Reached for every operation except Get, so both branches persist their result under
            // the same tenant, session and key.
            ALPersistentCache.Add(this.TenantName, this.SessionID, KeyName, DataToCache);
        }

        /// <summary>
        /// Fills AccessRoles with the relationship names under which the user is linked to the
        /// plan. It also adds COMPLETEACCESS when the configuration asks for it and the user
        /// belongs to a listed group. Cached plan data is used first. A search fetches the plan
        /// with the requested user and group relationships when the cache is empty, or when the
        /// cached roles include neither PLAN_AUTHORS nor PLAN_CREATOR. Role names come from the
        /// caller's relationship lists, so the checks for PLAN_AUTHORS, PLAN_AUTHOR_GROUP and
        /// PLAN_CREATOR only match when those names are in the lists.
        /// </summary>
        public void CheckAcessForPlan(string PlanID, string UserID, string[] UserRelationshipList, string[] GroupRelationshipList, ref List<string> AccessRoles)
        {

            string strCacheData;
            string strUnivDetailsPath;
            string strCacheKey;
            string strResponseString;
            string strSolutionPath;
            StringBuilder sb_UserFilters = null;
            StringBuilder sb_GroupFilters = null;
            XPathDocument xpdoc_UnivDetails;
            XPathNavigator xpNav_RequestNavigator;
            XPathNavigator xpNav_SolutionParamNav;
            XPathNavigator xpNav_Plan;
            bool bFetchData = true;

            XPathDocument xpdoc_SolConfig;
            XPathNavigator xpNav_SolConfig;
            XPathNavigator xpNav_Param;
            XPathNavigator xpNav_PlanAuthorAccess;
            XPathNodeIterator xpItr_CompleteAccessGrp;
            StringBuilder sb_CompleteAccessGroupList = null;
            string strPlanAuthorAccess = string.Empty;
            string strCompleteAccessRequired = string.Empty;
            // True only when the cache was empty on entry; it decides whether a fresh search
            // response is written back to the cache.
            bool bApplyCACheck = true;
            bool bCompleteAccessRequired = false;
            // AccessRoles is replaced rather than added to, so any list the caller passes in is
            // discarded.
            AccessRoles = new List<string>();


            sb_UserFilters = new StringBuilder(500);
            sb_GroupFilters = new StringBuilder(500);
            strCacheData = string.Empty;
            strUnivDetailsPath = string.Empty;
            // Same key as in GetPlanUniverse and FetchPlanRolesToPropogate, so all three share one
            // cached plan per tenant and session.
            strCacheKey = "PlanRO_" + PlanID;
            SyncCache(strCacheKey, strUnivDetailsPath, SPCacheOperations.Get, ref strCacheData);
            if (string.IsNullOrEmpty(strCacheData))
            {
                // Cache miss: both relationship lists become RELATIONSHIP fragments, inserted into
                // the search request below.
                GetGroupFilters(UserID, GroupRelationshipList, sb_GroupFilters);
                GetUserFilters(UserID, UserRelationshipList, sb_UserFilters);
            }
            else
            {
                // Once data came from the cache, nothing is written back to the cache from this
                // method, even if a search runs below.
                bApplyCACheck = false;
                xpdoc_UnivDetails = new XPathDocument(new StringReader(strCacheData));
                xpNav_RequestNavigator = xpdoc_UnivDetails.CreateNavigator();
                xpNav_Plan = xpNav_RequestNavigator.SelectSingleNode("PLANCOLLECTION/PLAN");
                // Only user relationships are checked against the cache; group roles are taken
                // from a search response alone.
                GetUserAccessRoles(UserID, xpNav_Plan, UserRelationshipList, ref AccessRoles);
                // An author or creator match from the cache is enough to skip the search.
                // Otherwise the plan is fetched again with every relationship, and the user roles
                // already found are evaluated again from the response. A name can therefore appear
                // twice in AccessRoles, but later code only tests it with Contains.
                if (!AccessRoles.Contains("PLAN_AUTHORS") && !AccessRoles.Contains("PLAN_CREATOR"))
                {
                    GetGroupFilters(UserID, GroupRelationshipList, sb_GroupFilters);
                    GetUserFilters(UserID, UserRelationshipList, sb_UserFilters);
                    bFetchData = true;
                }
                else
                {
                    bFetchData = false;
                }
            }

            //Is anyone one of the users in the UserRelationshipList
            if (bFetchData)
            {
                // Requests the single plan whose PLANID equals the plan ID, with the group
                // fragments at {5} and the user fragments at {6}; UserID and PlanID are
                // XML-escaped because they land inside attribute and element text.
                StringBuilder sb_SearchInput = new StringBuilder(1500);
                sb_SearchInput.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>PLAN</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                <TARGETENTITY>
                                                   <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>PLANID</FIELDNAME>
                                                            <ALIAS>PLANID</ALIAS>
                                                        </EXPRESSION>	                                                        		                                            
                                                    </SELECTLIST>                                                          
                                                    <FILTERLIST>			                                            
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>PLANID</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                            
                                                        </FILTER>
                                                    </FILTERLIST>  
                                                    {5}
                                                    {6}                                                                                                           
                                               </TARGETENTITY>
                                             </SEARCH>",
                                                                this.CurrentLanguage,
                                                                this.TenantName,
                                                                SecurityElement.Escape(UserID),
                                                                this.SessionID,
                                                                SecurityElement.Escape(PlanID),
                                                                sb_GroupFilters.ToString(),
                                                                sb_UserFilters.ToString());


                SearchConfiguration PlanAccessSrchObject = new SearchConfiguration(this.SessionID, UserID, this.TenantName, this.CurrentLanguage);
                // A null return is treated as success, with the response XML written into
                // strCacheData through the ref parameter; any other return leaves AccessRoles
                // holding only what the cache gave.
                strResponseString = PlanAccessSrchObject.GetHierarchialData(sb_SearchInput.ToString(), ref strCacheData);
                if (strResponseString == null)
                {
                    xpdoc_UnivDetails = new XPathDocument(new StringReader(strCacheData));
                    xpNav_RequestNavigator = xpdoc_UnivDetails.CreateNavigator();
                    // Both role helpers below match the user ID beneath this plan element.
                    xpNav_Plan = xpNav_RequestNavigator.SelectSingleNode("PLANCOLLECTION/PLAN");
                    GetUserAccessRoles(UserID, xpNav_Plan, UserRelationshipList, ref AccessRoles);
                    GetGroupAccessRoles(UserID, xpNav_Plan, GroupRelationshipList, ref AccessRoles);
                    if (bApplyCACheck)
                    {
                        // When the cache is still empty, the empty path makes SyncCache store the
                        // whole response unchanged.
                        SyncCache("PlanRO_" + PlanID, "", SPCacheOperations.OverWrite, ref strCacheData);
                    }
                }
                
            }

            

            // The solution configuration file is loaded on every call, whichever branch ran above.
            strSolutionPath = ALSolutionCommon.GetConfigurationXMLPath(this.TenantName, "StrategicPlanner", "", "Solutionconfiguration");
            xpdoc_SolConfig = new XPathDocument(strSolutionPath);
            xpNav_SolutionParamNav = xpdoc_SolConfig.CreateNavigator();
            // The paths read below are relative to the SolutionConfiguration element.
            xpNav_SolConfig = xpNav_SolutionParamNav.SelectSingleNode("SolutionConfiguration");
            // A user who is an author, directly or through a group, but not the creator needs the
            // complete-access check only when PLANAUTHORACCESS reads PARTIAL in any letter case.
            // Users with none of the three roles always need it, and the creator never does.
            if ((AccessRoles.Contains("PLAN_AUTHORS") || AccessRoles.Contains("PLAN_AUTHOR_GROUP")) && !AccessRoles.Contains("PLAN_CREATOR"))
            {
                xpNav_PlanAuthorAccess = xpNav_SolConfig.SelectSingleNode("PLANAUTHORACCESS");
                if (xpNav_PlanAuthorAccess != null)
                {
                    // If PLANAUTHORACCESS is missing, the empty default stays in place; it is not
                    // PARTIAL, so authors then skip the check.
                    strPlanAuthorAccess = xpNav_PlanAuthorAccess.Value;
                }
                if (strPlanAuthorAccess.ToUpper().Equals("PARTIAL"))
                {
                    bCompleteAccessRequired = true;
                }
            } 
            else if (!AccessRoles.Contains("PLAN_AUTHORS") && !AccessRoles.Contains("PLAN_AUTHOR_GROUP") && !AccessRoles.Contains("PLAN_CREATOR"))
            {
                bCompleteAccessRequired = true;
            }

            if (bCompleteAccessRequired)
            {
                // If this flag is missing, the empty default stays in place, so the group search
                // runs only when the value reads TRUE in any letter case.
                xpNav_Param = xpNav_SolConfig.SelectSingleNode("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSREQUIRED");
                if (xpNav_Param != null)
                {
                    strCompleteAccessRequired = xpNav_Param.Value;
                }
                if (strCompleteAccessRequired.ToUpper().Equals("TRUE"))
                {
                    // Each GROUPID under the restricted group list is joined into a parenthesized,
                    // comma-separated list for an IN filter.
                    xpItr_CompleteAccessGrp = xpNav_SolConfig.Select("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSGROUPLIST/FilterCollection/RestrictedGroupList/GROUPID");
                    sb_CompleteAccessGroupList = new StringBuilder(500);
                    // With no GROUPID nodes the builder stays empty and the membership search gets
                    // an empty IN value.
                    GetCompleteAccessGropuList(xpItr_CompleteAccessGrp, sb_CompleteAccessGroupList);

                    // Adds COMPLETEACCESS when the search finds one of those groups with this user
                    // as a member.
                    CheckForCompleteAccessGroup(sb_CompleteAccessGroupList, UserID, ref AccessRoles);
                }
            }
        }


        /// <summary>
        /// Returns the configured complete-access group IDs in the same '(G1,G2)' form used for the
        /// IN filter. It returns an empty string when the required flag is not TRUE or no GROUPID
        /// nodes exist. The configuration is reached through GetSolutionConfigNav, not by loading
        /// the file path as CheckAcessForPlan does.
        /// </summary>
        public string GetCompleteAccessGroupsList()
        {
            XPathNavigator xpNav_SolConfig;
            XPathNavigator xpNav_Param;
            string strCompleteAccessRequired = "";
            XPathNodeIterator xpItr_CompleteAccessGrp;
            StringBuilder sb_CompleteAccessGroupList = new StringBuilder();

            xpNav_SolConfig = GetSolutionConfigNav();
            // Moves to the SolutionConfiguration element so the relative paths below resolve the
            // same way as in CheckAcessForPlan.
            xpNav_SolConfig = xpNav_SolConfig.SelectSingleNode("SolutionConfiguration");

            xpNav_Param = xpNav_SolConfig.SelectSingleNode("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSREQUIRED");
            if (xpNav_Param != null)
            {
                strCompleteAccessRequired = xpNav_Param.Value;
            }
            if (strCompleteAccessRequired.ToUpper().Equals("TRUE"))
            {
                xpItr_CompleteAccessGrp = xpNav_SolConfig.Select("GROUPACCESS/COMPLELETEACCESS/COMPLELETEACCESSGROUPLIST/FilterCollection/RestrictedGroupList/GROUPID");
                
                GetCompleteAccessGropuList(xpItr_CompleteAccessGrp, sb_CompleteAccessGroupList);
            }

            return sb_CompleteAccessGroupList.ToString();
        }

        /// <summary>
        /// Runs a GROUP search restricted to the given group IDs and to groups whose
        /// GROUP_MEMBERUSER relationship holds this user. It adds COMPLETEACCESS once if a GROUPID
        /// comes back.
        /// </summary>
        private void CheckForCompleteAccessGroup(StringBuilder sb_CompleteAccessGroupList, string UserID, ref List<string> AccessRoles)
        {
            StringBuilder sb_InputRequestString;
            SearchConfiguration srchCompleteAccessGrp;            
            string strResponseString;
            string strResponseData = null;
            string strGroupId;

            sb_InputRequestString = new StringBuilder(500);
            // The group list is inserted in its '(G1,G2)' form as the IN value, and the escaped
            // user ID appears both in the session attributes and in the member filter.
            sb_InputRequestString.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>GROUP</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                <TARGETENTITY>
                                                   <PRIVILEGENAME>READ</PRIVILEGENAME>                                                                                                            
                                                    <FILTERLIST>			                                            
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>GROUPID</EXPRESSION>
                                                            <OPERATOR>IN</OPERATOR>
                                                            <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                            
                                                        </FILTER>
                                                        <FILTER>
                                                            <FILTERID>2</FILTERID>
                                                            <EXPRESSION>USERID</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>    
                                                            <RELATIONSHIPNAME>GROUP_MEMBERUSER</RELATIONSHIPNAME>                                                        
                                                        </FILTER>
                                                    </FILTERLIST>  
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>GROUPID</FIELDNAME>
                                                            <ALIAS>GROUPID</ALIAS>
                                                        </EXPRESSION>	                                                        		                                            
                                                    </SELECTLIST>                                                                                                                                                                    
                                               </TARGETENTITY>
                                             </SEARCH>",
                                                                this.CurrentLanguage,
                                                                this.TenantName,
                                                                SecurityElement.Escape(UserID),
                                                                this.SessionID,
                                                                sb_CompleteAccessGroupList.ToString(),
                                                                SecurityElement.Escape(UserID));


            srchCompleteAccessGrp = new SearchConfiguration(this.SessionID, UserID, this.TenantName, this.CurrentLanguage);
            strResponseString = srchCompleteAccessGrp.GetHierarchialData(sb_InputRequestString.ToString(), ref strResponseData);
            // A non-null return means the search did not succeed, and no role is added.
            if (strResponseString == null)
            {
                // A non-empty GROUPID value in the response is taken as proof of membership; no
                // further check of the value is made.
                strGroupId = ALCommon.GetInnerValue(ref strResponseData, "<GROUPID>", "</GROUPID>");
                if (!string.IsNullOrEmpty(strGroupId))
                {
                    AccessRoles.Add("COMPLETEACCESS");
                }
            }
        }

        /// <summary>
        /// Appends one RELATIONSHIP fragment per name, asking the search for the USERID of each
        /// user linked through it. GetUserAccessRoles later matches this as name/USER/USERID. An
        /// empty list appends nothing, leaving {6} of the plan request empty.
        /// </summary>
        private static void GetUserFilters(string UserID, string[] UserRelationshipList, StringBuilder sb_UserRelations)
        {
            foreach (string strRelationship in UserRelationshipList)
            {
                sb_UserRelations.AppendFormat(@"<RELATIONSHIP NAME='{0}'>                                                       
                                                         <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>	                                                        		                                            
                                                        </SELECTLIST>
                                                     </RELATIONSHIP>",
                                strRelationship, UserID);
            }
        }

        /// <summary>
        /// Appends one RELATIONSHIP fragment per group relationship name. Each fragment returns
        /// every linked GROUPID and, nested through GROUP_MEMBERUSER, the USERID of each member.
        /// GetGroupAccessRoles then looks for name/GROUP/GROUP_MEMBERUSER/USER/USERID. An empty
        /// list appends nothing.
        /// </summary>
        private static void GetGroupFilters(string UserID, string[] GroupRelationshipList, StringBuilder sb_GroupRelations)
        {
            foreach (string strRelationship in GroupRelationshipList)
            {
                sb_GroupRelations.AppendFormat(@"<RELATIONSHIP NAME='{0}'>                                                        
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
                                                         </RELATIONSHIP>
                                                     </RELATIONSHIP>",
                                strRelationship, UserID);
            }
        }

        /// <summary>
        /// Joins the node values as '(' plus the first value, ',' plus each later value, then ')'.
        /// GROUPID nodes G1, G2 and G3 give '(G1,G2,G3)'. With no nodes, nothing is appended, not
        /// even the parentheses.
        /// </summary>
        private void GetCompleteAccessGropuList(XPathNodeIterator xpItr_GroupList, StringBuilder sb_CompleteAccessGroupList)
        {
            // Count is checked before iterating; the first MoveNext then positions on the first
            // node so it can be written without a leading comma.
            if (xpItr_GroupList.Count > 0)
            {
                if (xpItr_GroupList.MoveNext())
                {
                    sb_CompleteAccessGroupList.AppendFormat("({0}", xpItr_GroupList.Current.Value);
                }
                while (xpItr_GroupList.MoveNext())
                {
                    sb_CompleteAccessGroupList.AppendFormat(",{0}", xpItr_GroupList.Current.Value);

                }
                sb_CompleteAccessGroupList.AppendFormat(")");
            }
        }

        /// <summary>
        /// Adds a group relationship name when any GROUP under that relationship has the user among
        /// its GROUP_MEMBERUSER users. Each name is added at most once per call, in list order.
        /// </summary>
        private void GetGroupAccessRoles(string UserID, XPathNavigator xpNav_Plan, string[] GroupRelationshipList, ref List<string> AccessRoles)
        {
            XPathNavigator xpNav_Node = null;
            foreach (string strRelationshipName in GroupRelationshipList)
            {
                // ToXPathLiteral quotes the user ID so that quote characters in it cannot end the
                // XPath string early.
                xpNav_Node = xpNav_Plan.SelectSingleNode(strRelationshipName + "/GROUP[GROUP_MEMBERUSER/USER/USERID = " + ToXPathLiteral(UserID) + "]");
                if (xpNav_Node != null)
                {
                    AccessRoles.Add(strRelationshipName);
                }
            }
        }

        /// <summary>
        /// Adds a user relationship name when a plan child element with that name has USER/USERID
        /// equal to the user ID; each relationship name is used directly as an XPath step.
        /// </summary>
        private void GetUserAccessRoles(string UserID, XPathNavigator xpNav_Plan, string[] UserRelationshipList, ref List<string> AccessRoles)
        {
            XPathNavigator xpNav_RowNav = null;
            foreach (string strRelationship in UserRelationshipList)
            {
                xpNav_RowNav = xpNav_Plan.SelectSingleNode(strRelationship + "[USER/USERID = " + ToXPathLiteral(UserID) + "]");
                if (xpNav_RowNav != null)
                {
                    AccessRoles.Add(strRelationship);
                }
            }
        }

        /// <summary>
        /// XPath 1.0 string literals have no escape character, so the value is wrapped in whichever
        /// quote it does not contain, and a value with both kinds is split up with concat. For x'y
        /// this gives "x'y"; for a'b"c it gives concat('a',"'",'b"c'). Null is treated as empty and
        /// gives ''.
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            value = value ?? string.Empty;
            if (value.IndexOf('\'') < 0)
            {
                return "'" + value + "'";
            }
            if (value.IndexOf('"') < 0)
            {
                return "\"" + value + "\"";
            }
            // Each apostrophe closes the current single-quoted piece, is emitted as a
            // double-quoted "'" piece, and opens a new single-quoted piece.
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Returns the plan XML in PlanData, from the shared cache when present, otherwise from a
        /// search built from the PLANUNIV configuration in the NSearchConfiguration file. The
        /// return value is null on a cache hit and otherwise whatever GetHierarchialData returns.
        /// Fetched data is not written to the cache here.
        /// </summary>
        public string GetPlanUniverse(string PlanID, ref string PlanData) 
        {
            string strInputRequestText;
            string strResponseString = null;
            string strCacheKey;
            string strContentPath;
            XPathDocument xpDocument;
            XPathNavigator xpNavigator;
            XPathNavigator xpContentNavigator;
            SearchConfiguration srchMarketingPlanAccess;

            strCacheKey = "PlanRO_" + PlanID;
            SyncCache(strCacheKey, "", SPCacheOperations.Get, ref PlanData);
            if (string.IsNullOrEmpty(PlanData))
            {
                strContentPath = ALSolutionCommon.GetConfigurationXMLPath(this.TenantName, "StrategicPlanner", "", "NSearchConfiguration");
                xpDocument = new XPathDocument(strContentPath);
                xpNavigator = xpDocument.CreateNavigator();
                // If no CONFIGURATION element has Name PLANUNIV, the navigator is null and the
                // next line throws.
                xpContentNavigator = xpNavigator.SelectSingleNode("SEARCHCOLLECTION/CONFIGURATION[@Name='PLANUNIV']");
                // The template's $-markers are filled with session values, with the user and plan
                // IDs passed through SecurityElement.Escape first.
                strInputRequestText = xpContentNavigator.InnerXml.Replace("$USERID$", SecurityElement.Escape(this.UserID));
                strInputRequestText = strInputRequestText.Replace("$SESSIONID$", this.SessionID);
                strInputRequestText = strInputRequestText.Replace("$TENANTNAME$", this.TenantName);
                strInputRequestText = strInputRequestText.Replace("$LANGUAGE$", this.CurrentLanguage);
                strInputRequestText = strInputRequestText.Replace("$PLANID$", SecurityElement.Escape(PlanID));


                srchMarketingPlanAccess = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                strResponseString = srchMarketingPlanAccess.GetHierarchialData(strInputRequestText, ref PlanData);
            }
            return strResponseString;
        }

        /// <summary>
        /// Builds '(U1,U2)' from the USERID values of the plan's PLAN_PLANUNIVERSE_USER users, in
        /// the same format as GetCompleteAccessGropuList; nothing is appended when there are no
        /// such users.
        /// </summary>
        private void GetUniverseUserFilter(XPathNavigator xpNav_Plan, StringBuilder sb_UserIds)
        {
            XPathNodeIterator xpItr_UserIds;
            xpItr_UserIds = xpNav_Plan.Select("PLAN_PLANUNIVERSE_USER/USER/USERID");
            if (xpItr_UserIds.Count > 0)
            {
                if (xpItr_UserIds.MoveNext())
                {
                    sb_UserIds.AppendFormat("({0}", xpItr_UserIds.Current.Value);
                }
                while (xpItr_UserIds.MoveNext())
                {
                    sb_UserIds.AppendFormat(",{0}", xpItr_UserIds.Current.Value);

                }
                sb_UserIds.Append(")");
            }            
        }

        /// <summary>
        /// Collects the users linked to a plan as authors, readers and budget managers, as the
        /// flags select. It hands them to AddUserRelations with the role each gets: authors and
        /// readers both as MARKETING_ACTIVITY_COORDINATOR, budget managers as BUDGETMANAGER.
        /// sb_ActivityRoles goes to every such call. Returns null on success or when nothing had to
        /// be fetched, and the search's own return value when a search fails.
        /// </summary>
        public string FetchPlanRolesToPropogate(string PlanID, bool Flag_Athr_PropagationReq, bool Flag_Rdr_PropagationReq, bool Flag_BM_PropagationReq, StringBuilder sb_ActivityRoles)
        {
            string strResponseString;
            
            StringBuilder sb_InputRequestString;
            XPathDocument xpDocRes;
            XPathNavigator xpNavResponse;
            XPathNodeIterator xpItrRelUser;
            XPathNavigator xpNav_Rel;

            SearchConfiguration PlanAccessSrchObject;
            bool bFetchData = false;
            string strCacheData;
            string strCacheKey;
            StringBuilder sb_Athorlist;
            StringBuilder sb_BMList;

            strResponseString = null;
            // Author and reader users share sb_Athorlist in every AddUserRelations call, while
            // budget managers use sb_BMList.
            sb_Athorlist = new StringBuilder(200);
            sb_BMList = new StringBuilder(200);
            sb_InputRequestString = new StringBuilder(2000);


            // Only the opening of the request is built here. TARGETENTITY and SEARCH stay open so
            // relationship fragments can be appended, and they are closed only if a search runs.
            sb_InputRequestString.AppendFormat(@"<SEARCH>
                                            <TARGETOBJECT>PLAN</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                            <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                            <TARGETENTITY>
                                               <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>PLANID</FIELDNAME>
                                                        <ALIAS>PLANID</ALIAS>
                                                    </EXPRESSION>	                                                        		                                            
                                                </SELECTLIST>                                                          
                                                <FILTERLIST>			                                            
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>PLANID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                            
                                                    </FILTER>
                                                </FILTERLIST>",
                                                  CurrentLanguage,
                                                  TenantName,
                                                  SecurityElement.Escape(UserID),
                                                  SessionID,
                                                  SecurityElement.Escape(PlanID)
                                                  );
            strCacheData = string.Empty;
            strCacheKey = "PlanRO_" + PlanID;
            // A cached plan lets some relationships be read without a search.
            SyncCache(strCacheKey, "", SPCacheOperations.Get, ref strCacheData);
            if (!string.IsNullOrEmpty(strCacheData))
            {
                xpDocRes = new XPathDocument(new StringReader(strCacheData));//response data
                xpNavResponse = xpDocRes.CreateNavigator();
                xpNavResponse = xpNavResponse.SelectSingleNode("PLANCOLLECTION/PLAN");
                // The author and reader flags set bFetchData whatever the cached plan holds, so
                // either one forces a search; only the budget manager flag can be served from the
                // cache alone.
                if (Flag_Athr_PropagationReq)
                {
                    bFetchData = true;
                    AuthorPropogation_Plan_Cache(sb_ActivityRoles, sb_InputRequestString, xpNavResponse, sb_Athorlist);
                }
                if (Flag_Rdr_PropagationReq)
                {
                    bFetchData = true;
                    // Readers are given sb_Athorlist, the same builder the authors use.
                    ReaderPropogation_Plan_Cache(sb_ActivityRoles, sb_InputRequestString, xpNavResponse, sb_Athorlist);
                }

                if (Flag_BM_PropagationReq)
                {
                    // BMPropogation_Plan_Cache sets bFetchData only when the cached plan has no
                    // PLAN_BUDGETMANAGER element.
                    BMPropogation_Plan_Cache(sb_ActivityRoles, sb_InputRequestString, xpNavResponse, sb_BMList, ref bFetchData);
                }

            }
            else
            {
                // Nothing cached: each requested relationship is appended to the request, and a
                // search is required.
                if (Flag_BM_PropagationReq)
                {
                    bFetchData = true;

                    sb_InputRequestString.Append(@"<RELATIONSHIP NAME='PLAN_BUDGETMANAGER'>                                                       
                                                         <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>	                                                        		                                            
                                                        </SELECTLIST>
                                                     </RELATIONSHIP>");
                }
                if (Flag_Rdr_PropagationReq)
                {
                    bFetchData = true;

                    // Reader groups return only members that pass the STATUS equal to ACTIVE
                    // filter, while direct readers are not filtered this way.
                    sb_InputRequestString.Append(@"<RELATIONSHIP NAME='PLAN_READERS'>                                                       
                                                         <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>	                                                        		                                            
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                    <RELATIONSHIP NAME='PLAN_READER_GROUP'>                                                       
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

                if (Flag_Athr_PropagationReq)
                {
                    bFetchData = true;
                    // As with readers, members of author groups are limited to STATUS ACTIVE,
                    // while direct authors are not.
                    sb_InputRequestString.Append(@"<RELATIONSHIP NAME='PLAN_AUTHORS'>                                                       
                                                     <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>	                                                        		                                            
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='PLAN_AUTHOR_GROUP'>                                                       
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
            }
            if (bFetchData)
            {
                // Closes the elements the opening format left open, so the request is well-formed
                // only once every fragment has been appended.
                sb_InputRequestString.Append("        </TARGETENTITY>\r\n                                             </SEARCH>");

                PlanAccessSrchObject = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // strCacheData is overwritten with the fresh response, which this method does not
                // store in the cache.
                strResponseString = PlanAccessSrchObject.GetHierarchialData(sb_InputRequestString.ToString(), ref strCacheData);
                if (strResponseString != null)
                {
                    // A non-null return is passed on to the caller unchanged as the failure
                    // result.
                    return strResponseString;
                }

                xpDocRes = new XPathDocument(new StringReader(strCacheData));//response data
                xpNavResponse = xpDocRes.CreateNavigator();
                xpNavResponse = xpNavResponse.SelectSingleNode("PLANCOLLECTION/PLAN");
                // Extraction mirrors the request: direct users sit at relationship/USER/USERID,
                // and group members at relationship/GROUP/GROUP_MEMBERUSER/USER/USERID.
                if (Flag_Athr_PropagationReq)
                {
                    xpNav_Rel = xpNavResponse.SelectSingleNode("PLAN_AUTHORS");
                    if (xpNav_Rel != null)
                    {
                        xpItrRelUser = xpNav_Rel.Select("USER/USERID");
                        AddUserRelations("MARKETING_ACTIVITY_COORDINATOR", sb_ActivityRoles, xpItrRelUser, sb_Athorlist);
                    }

                    xpNav_Rel = xpNavResponse.SelectSingleNode("PLAN_AUTHOR_GROUP");
                    if (xpNav_Rel != null)
                    {
                        xpItrRelUser = xpNav_Rel.Select("GROUP/GROUP_MEMBERUSER/USER/USERID");
                        AddUserRelations("MARKETING_ACTIVITY_COORDINATOR", sb_ActivityRoles, xpItrRelUser, sb_Athorlist);
                    }

                }

                if (Flag_Rdr_PropagationReq)
                {
                    xpNav_Rel = xpNavResponse.SelectSingleNode("PLAN_READERS");
                    if (xpNav_Rel != null)
                    {
                        xpItrRelUser = xpNav_Rel.Select("USER/USERID");
                        AddUserRelations("MARKETING_ACTIVITY_COORDINATOR", sb_ActivityRoles, xpItrRelUser, sb_Athorlist);
                    }

                    xpNav_Rel = xpNavResponse.SelectSingleNode("PLAN_READER_GROUP");
                    if (xpNav_Rel != null)
                    {
                        xpItrRelUser = xpNav_Rel.Select("GROUP/GROUP_MEMBERUSER/USER/USERID");
                        AddUserRelations("MARKETING_ACTIVITY_COORDINATOR", sb_ActivityRoles, xpItrRelUser, sb_Athorlist);
                    }
                }

                if (Flag_BM_PropagationReq)
                {
                    xpNav_Rel = xpNavResponse.SelectSingleNode("PLAN_BUDGETMANAGER");
                    if (xpNav_Rel != null)
                    {
                        xpItrRelUser = xpNav_Rel.Select("USER/USERID");
                        AddUserRelations("BUDGETMANAGER", sb_ActivityRoles, xpItrRelUser, sb_BMList);
                    }
                }
            }
            // Reached after a successful search or when no search was needed, so null means
            // success to the caller.
            return null;
        }

        /// <summary>
        /// Takes budget managers from the cached plan when it has a PLAN_BUDGETMANAGER element.
        /// Otherwise it appends that relationship to the request and sets bFetchData so the caller
        /// runs a search. bFetchData is only ever set to true here, never cleared, so a value set
        /// earlier by the caller survives.
        /// </summary>
        private void BMPropogation_Plan_Cache(StringBuilder sb_ActivityRoles, StringBuilder sb_SearchInput, XPathNavigator xpNav_Data, StringBuilder BMList, ref bool bFetchData)
        {
            XPathNavigator xpNav_Rel;
            XPathNodeIterator xpItrRelUser;
            xpNav_Rel = xpNav_Data.SelectSingleNode("PLAN_BUDGETMANAGER");//budgetmanger
            if (xpNav_Rel != null)
            {
                xpItrRelUser = xpNav_Rel.Select("USER/USERID");
                AddUserRelations("BUDGETMANAGER", sb_ActivityRoles, xpItrRelUser, BMList);
            }
            else
            {
                bFetchData = true;
                // Same fragment the uncached path appends, so the response is read the same way
                // afterwards.
                sb_SearchInput.Append(@"<RELATIONSHIP NAME='PLAN_BUDGETMANAGER'>                                                       
                                                         <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>	                                                        		                                            
                                                        </SELECTLIST>
                                                     </RELATIONSHIP>");
            }
        }
    }
}
