/*
 * Builds search-configuration XML that selects the given users in plan or marketing-activity
 * relationships, and forwards user-deletion requests to the planner web service. Each Create
 * method reads a tenant/solution template file and parses the caller's user list. It turns every
 * USERID into one escaped FILTER and wraps copies of those filters in RELATIONSHIP fragments
 * picked by the operation name. The fragments replace the template's relation placeholders, and
 * then the ID, language, tenant, user and session placeholders are filled. The delete methods take
 * such a search XML string, call the shared PlannerServiceObj proxy, and on an empty status drop
 * each returned activity's entry from the persistent cache.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALStrategicPlannerWS;
using System.Xml.XPath;
using System.Web;
using System.Security;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        #region Create search XML

        /// <summary>
        /// Returns the plan-deletion search XML: the template's $AL$PLANRELATIONS$AL$ slot gets
        /// plan-side relationships and $AL$MARELATIONS$AL$ gets marketing-activity relationships,
        /// both filtered by the same user IDs. Work happens in two passes: the switch opens the
        /// relationships and builds the filter text, and the if-chain after it closes each
        /// FILTERLIST and RELATIONSHIP and substitutes them.
        /// </summary>
        public string CreateSearchXMLForDeleteUsers_ForPlan(string str_UserList, string str_OperationName, string str_PlanID)
        {
            #region Variables
            string str_SearchXMLPath = "";
            string str_UserID = string.Empty;
            string str_SearchXML = null;
            // Holds the plan-side relationship that fills $AL$PLANRELATIONS$AL$; for
            // DELETE_PLAN_UNIVERSEUSER it also collects three further plan relationships.
            StringBuilder strBld_PlanRelations = null;
            // One block of FILTER elements per call, copied unchanged into every relationship
            // opened for the operation.
            StringBuilder strBld_Filters = null;
            // Despite the names, the Temp builders hold whichever second relationship the chosen
            // case opens; their relationship names differ between cases.
            StringBuilder strBld_TempAuthors = null;
            StringBuilder strBld_TempReaders = null;
            StringBuilder strBld_TempBM = null;
            // The four Activity builders are used only by DELETE_PLAN_UNIVERSEUSER, where the
            // readers builder collects the other three.
            StringBuilder strBld_ActivityCordinatorRelation = null;
            StringBuilder strBld_ActivityOwnerRelation = null;
            StringBuilder strBld_ActivityReadersRelation = null;
            StringBuilder strBld_ActivityBMRelation = null;
            // FILTERID numbering starts at 1 and rises by one per user, so n users give IDs 1 to
            // n.
            int i_FilterID = 1;
            XPathNodeIterator iter = null;

            #endregion

            #region Load xml
            // iter is set only for a non-empty list; the same condition guards the building block
            // at 54, so the loops never enumerate a null iterator.
            if (!string.IsNullOrEmpty(str_UserList))
            {
                // A user list that is not well-formed XML makes XPathDocument throw here, before
                // the template is read.
                XPathDocument doc = new XPathDocument(new StringReader(str_UserList));
                XPathNavigator nav = doc.CreateNavigator();
                // Relative to the root, this matches USERID children of a root element named USER;
                // a list of any other shape yields no nodes, and every FILTERLIST then comes out
                // empty.
                iter = nav.Select("USER/USERID");
            }

            // Resolves the template file for the current tenant and solution under this
            // configuration key.
            str_SearchXMLPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GetUser_ForDelete_ForPlan_SearchConfiguration");


            // A missing file leaves str_SearchXML null, and the check at 54 then skips all
            // relationship building.
            if (File.Exists(str_SearchXMLPath))
            {
                str_SearchXML = File.ReadAllText(str_SearchXMLPath);
            }

            // All three inputs must be non-empty before any relationship text is built or
            // substituted.
            if (!string.IsNullOrEmpty(str_SearchXML) && !string.IsNullOrEmpty(str_OperationName) && !string.IsNullOrEmpty(str_UserList))
            {
                // Names outside the four cases fall to default; no builders are made, none of the
                // later branches match, and both relation placeholders stay in the output.
                switch (str_OperationName)
                {
                    #region Author Deletion XML
                    // Author deletion: PLAN_AUTHORS goes to the plan slot and
                    // MARKETING_ACTIVITY_COORDINATOR to the activity slot.
                    case "DELETE_PLAN_AUTHOR":
                        strBld_PlanRelations = new StringBuilder();
                        // The FILTERLIST is left open on purpose; the filters and closing tags are
                        // appended in the second pass.
                        strBld_PlanRelations.Append(@"<RELATIONSHIP NAME='PLAN_AUTHORS'>
			                                                <SELECTLIST>
				                                                <EXPRESSION>
					                                                <FIELDNAME>USERID</FIELDNAME>
					                                                <ALIAS>USERID</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
			                                                <FILTERLIST>");
                        strBld_TempAuthors = new StringBuilder();
                        // This relationship is what ends up in $AL$MARELATIONS$AL$ for this
                        // operation.
                        strBld_TempAuthors.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        // 100 is only the starting capacity; the builder grows with the number of
                        // users.
                        strBld_Filters = new StringBuilder(100);
                        // The iterator is enumerated once per call, since only one case runs.
                        foreach (XPathNavigator nav_User in iter)
                        {
                            // SecurityElement.Escape turns <, >, &, " and ' into entities, so a
                            // user ID cannot break the XML it is placed into.
                            str_UserID = SecurityElement.Escape(nav_User.Value);
                            
                            // Each user yields one case-insensitive EQUALTO filter on USERID; for
                            // users "u1" and "u2" this gives FILTERID 1 with value u1, then
                            // FILTERID 2 with value u2.
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion

                    #region Reader Deletion XML
                    // Reader deletion: PLAN_READERS goes to the plan slot; the activity slot gets
                    // MARKETING_ACTIVITY_COORDINATOR, as in the author case.
                    case "DELETE_PLAN_READER":
                        strBld_PlanRelations = new StringBuilder(100);
                        strBld_PlanRelations.Append(@"<RELATIONSHIP NAME='PLAN_READERS'>
			                                                <SELECTLIST>
				                                                <EXPRESSION>
					                                                <FIELDNAME>USERID</FIELDNAME>
					                                                <ALIAS>USERID</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
			                                                <FILTERLIST>");
                        // Like the author case, this second relationship is closed and substituted
                        // at 282 and 285.
                        strBld_TempReaders = new StringBuilder(100);
                        strBld_TempReaders.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_Filters = new StringBuilder(100);
                        foreach (XPathNavigator nav_User in iter)
                        {
                            str_UserID = SecurityElement.Escape(nav_User.Value);
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion
                    
                    #region Budget Manager XML
                    // Budget-manager deletion pairs PLAN_BUDGETMANAGER for the plan slot with
                    // BUDGETMANAGER for the activity slot.
                    case "DELETE_PLAN_BUDGETMANAGER":
                        strBld_PlanRelations = new StringBuilder();
                        strBld_PlanRelations.Append(@"<RELATIONSHIP NAME='PLAN_BUDGETMANAGER'>
			                                                <SELECTLIST>
				                                                <EXPRESSION>
					                                                <FIELDNAME>USERID</FIELDNAME>
					                                                <ALIAS>USERID</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
			                                                <FILTERLIST>");
                        strBld_TempBM = new StringBuilder();
                        // Closed and placed into $AL$MARELATIONS$AL$ at 293 and 296.
                        strBld_TempBM.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_Filters = new StringBuilder(100);
                        foreach (XPathNavigator nav_User in iter)
                        {
                            str_UserID = SecurityElement.Escape(nav_User.Value);
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion

                    #region PlanUnivereUser Deletion XML
                    // Plan-universe user deletion is the widest case: eight relationships open
                    // here, four per slot, all filtered by the same users.
                    case "DELETE_PLAN_UNIVERSEUSER":
                        strBld_PlanRelations = new StringBuilder();
                        strBld_PlanRelations.Append(@"<RELATIONSHIP NAME='PLAN_PLANUNIVERSE_USER'>
			                                                <SELECTLIST>
				                                                <EXPRESSION>
					                                                <FIELDNAME>USERID</FIELDNAME>
					                                                <ALIAS>USERID</ALIAS>
				                                                </EXPRESSION>
			                                                </SELECTLIST>
			                                                <FILTERLIST>");
                        // In this case the Temp builders carry plan-side relationships (authors,
                        // readers, budget manager), which are later joined onto the plan slot.
                        strBld_TempAuthors = new StringBuilder(100);
                        strBld_TempAuthors.Append(@"<RELATIONSHIP NAME='PLAN_AUTHORS'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_TempReaders = new StringBuilder(100);
                        strBld_TempReaders.Append(@"<RELATIONSHIP NAME='PLAN_READERS'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_TempBM = new StringBuilder(100);
                        strBld_TempBM.Append(@"<RELATIONSHIP NAME='PLAN_BUDGETMANAGER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        // The four Activity builders open the marketing-activity relationships
                        // that are later joined into the activity slot.
                        strBld_ActivityCordinatorRelation = new StringBuilder(100);
                        strBld_ActivityCordinatorRelation.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");

                        strBld_ActivityOwnerRelation = new StringBuilder(100);
                        strBld_ActivityOwnerRelation.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        // This builder is both a relationship and the accumulator the other three
                        // activity relationships are appended to at 329 to 331.
                        strBld_ActivityReadersRelation = new StringBuilder(100);
                        strBld_ActivityReadersRelation.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_READERS'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_ActivityBMRelation = new StringBuilder(100);
                        strBld_ActivityBMRelation.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        // The filter block is built once here and copied into all eight
                        // relationships in the second pass.
                        strBld_Filters = new StringBuilder(100);
                        foreach (XPathNavigator nav_User in iter)
                        {
                            str_UserID = SecurityElement.Escape(nav_User.Value);
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion
                    
                    #region Deletion from plan table
                    // No builders are created, so the second pass finds no matching branch and
                    // touches nothing.
                    default:
                        break;
                    #endregion
                }

                // The branches repeat the operation test because the builders only exist for the
                // case that created them; each branch uses just those.
                if (str_OperationName == "DELETE_PLAN_AUTHOR")
                {
                    //Delete author from maketing activity cordinator
                    strBld_PlanRelations.Append(strBld_Filters.ToString());
                    // The same filter text is appended to both relationships, so each repeats
                    // FILTERID 1 to n on its own.
                    strBld_TempAuthors.Append(strBld_Filters.ToString());
                    // Closes the FILTERLIST and RELATIONSHIP opened in the switch; without this
                    // the substituted fragment is not well-formed.
                    strBld_PlanRelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_TempAuthors.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    // Replace swaps every occurrence, so a template that repeats the placeholder
                    // gets the fragment in each spot.
                    str_SearchXML = str_SearchXML.Replace("$AL$PLANRELATIONS$AL$", strBld_PlanRelations.ToString());
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_TempAuthors.ToString());
                }
                else if (str_OperationName == "DELETE_PLAN_READER")
                {
                    // Same steps as the author branch, applied to the reader builders.
                    strBld_PlanRelations.Append(strBld_Filters.ToString());
                    strBld_TempReaders.Append(strBld_Filters.ToString());
                    strBld_PlanRelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_TempReaders.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    // Plan slot gets PLAN_READERS, activity slot gets the coordinator relationship
                    // opened at 107.
                    str_SearchXML = str_SearchXML.Replace("$AL$PLANRELATIONS$AL$", strBld_PlanRelations.ToString());
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_TempReaders.ToString());
                }
                else if (str_OperationName == "DELETE_PLAN_BUDGETMANAGER")
                {
                    // Same steps as the author branch, applied to the budget-manager builders.
                    strBld_PlanRelations.Append(strBld_Filters.ToString());
                    strBld_TempBM.Append(strBld_Filters.ToString());
                    strBld_PlanRelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_TempBM.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    // Plan slot gets PLAN_BUDGETMANAGER and activity slot gets BUDGETMANAGER.
                    str_SearchXML = str_SearchXML.Replace("$AL$PLANRELATIONS$AL$", strBld_PlanRelations.ToString());
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_TempBM.ToString());
                }
                else if (str_OperationName == "DELETE_PLAN_UNIVERSEUSER")
                {
                    // All eight relationships receive an identical filter copy; with three users
                    // each one lists FILTERID 1, 2 and 3.
                    strBld_PlanRelations.Append(strBld_Filters.ToString());
                    strBld_TempAuthors.Append(strBld_Filters.ToString());
                    strBld_TempReaders.Append(strBld_Filters.ToString());
                    strBld_TempBM.Append(strBld_Filters.ToString());
                    strBld_ActivityCordinatorRelation.Append(strBld_Filters.ToString());
                    strBld_ActivityOwnerRelation.Append(strBld_Filters.ToString());
                    strBld_ActivityReadersRelation.Append(strBld_Filters.ToString());
                    strBld_ActivityBMRelation.Append(strBld_Filters.ToString());

                    // Each relationship must be closed on its own before the chaining below, or
                    // the joined fragments would nest inside each other.
                    strBld_PlanRelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_TempAuthors.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_TempReaders.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_TempBM.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_ActivityCordinatorRelation.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_ActivityOwnerRelation.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_ActivityReadersRelation.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    strBld_ActivityBMRelation.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");

                    // The plan slot receives, in this order, PLAN_PLANUNIVERSE_USER, PLAN_AUTHORS,
                    // PLAN_READERS and PLAN_BUDGETMANAGER, side by side.
                    strBld_PlanRelations.Append(strBld_TempAuthors.ToString());
                    strBld_PlanRelations.Append(strBld_TempReaders.ToString());
                    strBld_PlanRelations.Append(strBld_TempBM.ToString());
                    // The activity slot is built on the readers builder, so its order is
                    // MARKETING_ACTIVITY_READERS, then COORDINATOR, OWNER and BUDGETMANAGER.
                    strBld_ActivityReadersRelation.Append(strBld_ActivityCordinatorRelation.ToString());
                    strBld_ActivityReadersRelation.Append(strBld_ActivityOwnerRelation.ToString());
                    strBld_ActivityReadersRelation.Append(strBld_ActivityBMRelation.ToString());
                    // Both slots are filled only after all chaining is done; reading a builder
                    // earlier would miss the appended relationships.
                    str_SearchXML = str_SearchXML.Replace("$AL$PLANRELATIONS$AL$", strBld_PlanRelations.ToString());
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_ActivityReadersRelation.ToString());
                }
            }
            #endregion
            // These substitutions run whether or not the relationship block ran; the plan ID is
            // escaped like the user IDs, and a null ID makes Escape return null, which removes the
            // placeholder.
            str_SearchXML = str_SearchXML.Replace("$AL$PLANID$AL$", SecurityElement.Escape(str_PlanID));
            // Language, tenant, user and session values come from the facade's own state and are
            // inserted without escaping.
            str_SearchXML = str_SearchXML.Replace("$AL$Language$AL$", CurrentLanguage);
            str_SearchXML = str_SearchXML.Replace("$AL$TenantName$AL$", TenantName);
            str_SearchXML = str_SearchXML.Replace("$AL$UserID$AL$", UserID);
            str_SearchXML = str_SearchXML.Replace("$AL$SessionID$AL$", SessionID);
            // Returns the filled template; any placeholder the template lacks is simply not
            // replaced.
            return str_SearchXML;
        }

        /// <summary>
        /// Marketing-activity version of the plan builder: each operation opens exactly one
        /// relationship, and only $AL$MARELATIONS$AL$ and $AL$MARKETINGACTIVITYID$AL$ are filled
        /// beside the shared session placeholders.
        /// </summary>
        public string CreateSearchXMLForDeleteUsers_ForMarketingActivity(string str_UserList, string str_OperationName, string str_MarketingActivityID)
        {
            #region Variables
            string str_SearchXMLPath = "";
            string str_UserID = string.Empty;
            string str_SearchXML = null;
            // The single relationship for the chosen operation; it stays null for unknown
            // operation names.
            StringBuilder strBld_MARelations = null;
            StringBuilder strBld_Filters = null;
            int i_FilterID = 1;
            XPathNodeIterator iter = null;

            #endregion

            #region Load xml
            // As in the plan builder, iter stays null for an empty list, and the guard at 374
            // keeps the loops from running on it.
            if (!string.IsNullOrEmpty(str_UserList))
            {
                XPathDocument doc = new XPathDocument(new StringReader(str_UserList));
                XPathNavigator nav = doc.CreateNavigator();
                // Only USERID children of a root USER element are matched; other shapes produce an
                // empty FILTERLIST.
                iter = nav.Select("USER/USERID");
            }

            // Uses its own configuration key, so plan and marketing-activity deletion read
            // different template files.
            str_SearchXMLPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "GetUser_ForDelete_ForMarketingActivity_SearchConfiguration");


            // If the file is absent str_SearchXML stays null and the relationship step at 374 is
            // skipped.
            if (File.Exists(str_SearchXMLPath))
            {
                str_SearchXML = File.ReadAllText(str_SearchXMLPath);
            }

            // Relationship text is built only when template, operation name and user list are all
            // non-empty.
            if (!string.IsNullOrEmpty(str_SearchXML) && !string.IsNullOrEmpty(str_OperationName) && !string.IsNullOrEmpty(str_UserList))
            {
                switch (str_OperationName)
                {
                    #region MA Coordinator XML
                    // Coordinator deletion targets the MARKETING_ACTIVITY_COORDINATOR
                    // relationship.
                    case "DELETE_MA_COORDINATOR":
                        strBld_MARelations = new StringBuilder();
                        // Left open here; the filters and closing tags are appended in the second
                        // pass.
                        strBld_MARelations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        // Built per case because each case opens a single relationship and needs
                        // one filter block.
                        strBld_Filters = new StringBuilder(100);
                        foreach (XPathNavigator nav_User in iter)
                        {
                            // Escaping keeps characters such as & or < in an ID from corrupting
                            // the generated XML.
                            str_UserID = SecurityElement.Escape(nav_User.Value);

                            // One EQUALTO, case-insensitive USERID filter per user, numbered from
                            // i_FilterID.
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            // For two users the filters get FILTERID 1 and 2.
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion

                    #region MA Activity Reader XML
                    // Reader deletion targets MARKETING_ACTIVITY_READERS.
                    case "DELETE_MA_READER":
                        strBld_MARelations = new StringBuilder(100);
                        strBld_MARelations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_READERS'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_Filters = new StringBuilder(100);
                        foreach (XPathNavigator nav_User in iter)
                        {
                            str_UserID = SecurityElement.Escape(nav_User.Value);
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion

                    #region MA Budget Manager XML
                    // Budget-manager deletion targets the BUDGETMANAGER relationship.
                    case "DELETE_MA_BUDGETMANAGER":
                        strBld_MARelations = new StringBuilder();
                        strBld_MARelations.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_Filters = new StringBuilder(100);
                        foreach (XPathNavigator nav_User in iter)
                        {
                            str_UserID = SecurityElement.Escape(nav_User.Value);
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion

                    #region MA Marketing Owner XML
                    // Owner deletion targets MARKETING_ACTIVITY_OWNER.
                    case "DELETE_MA_MARKETINGOWNER":
                        strBld_MARelations = new StringBuilder();
                        strBld_MARelations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>");
                        strBld_Filters = new StringBuilder(100);
                        foreach (XPathNavigator nav_User in iter)
                        {
                            str_UserID = SecurityElement.Escape(nav_User.Value);
                            strBld_Filters.AppendFormat(@"<FILTER>
			                                                <FILTERID>{0}</FILTERID>
			                                                <EXPRESSION>USERID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>", i_FilterID, str_UserID);
                            i_FilterID = i_FilterID + 1;
                        }
                        break;
                    #endregion

                    #region Deletion from plan table
                    // Unknown operation names leave strBld_MARelations null, and the following
                    // if-chain then matches nothing.
                    default:
                        break;
                    #endregion
                }

                // The four branches do the same work; each closes the relationship its case opened
                // and fills the activity slot.
                if (str_OperationName == "DELETE_MA_COORDINATOR")
                {
                    strBld_MARelations.Append(strBld_Filters.ToString());
                    strBld_MARelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    // Replace swaps every occurrence of the placeholder in the template.
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_MARelations.ToString());
                }
                else if (str_OperationName == "DELETE_MA_READER")
                {
                    strBld_MARelations.Append(strBld_Filters.ToString());
                    strBld_MARelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_MARelations.ToString());
                }
                else if (str_OperationName == "DELETE_MA_BUDGETMANAGER")
                {
                    strBld_MARelations.Append(strBld_Filters.ToString());
                    strBld_MARelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_MARelations.ToString());
                }
                else if (str_OperationName == "DELETE_MA_MARKETINGOWNER")
                {
                    strBld_MARelations.Append(strBld_Filters.ToString());
                    strBld_MARelations.Append(@"</FILTERLIST>
		                                                </RELATIONSHIP>");
                    str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", strBld_MARelations.ToString());
                }
            }
            #endregion
            // The activity ID is escaped before insertion; a null ID gives a null replacement,
            // which removes the placeholder.
            str_SearchXML = str_SearchXML.Replace("$AL$MARKETINGACTIVITYID$AL$", SecurityElement.Escape(str_MarketingActivityID));
            // The remaining values come from facade state and are inserted without escaping.
            str_SearchXML = str_SearchXML.Replace("$AL$Language$AL$", CurrentLanguage);
            str_SearchXML = str_SearchXML.Replace("$AL$TenantName$AL$", TenantName);
            str_SearchXML = str_SearchXML.Replace("$AL$UserID$AL$", UserID);
            str_SearchXML = str_SearchXML.Replace("$AL$SessionID$AL$", SessionID);
            // Returns the filled template, with any unmatched placeholders still present.
            return str_SearchXML;
        }

        /// <summary>
        /// Method to delete Activity XMl form cache
        /// </summary>
        private void deleteActivityXMLFromCache(string[] arr_ActivityID)
        {            
            // Each ID maps to a cache key "ActivityRO_" plus the ID, scoped to the current tenant
            // and session.
            foreach (string strActivityId in arr_ActivityID)
            {
                // Only the current session's cached entry is removed; entries other sessions hold
                // under the same activity ID are left alone.
                ALPersistentCache.Remove(TenantName, SessionID.ToString(), "ActivityRO_" + strActivityId);
            }
        }
        #endregion

        #region Delete user Method
        /// <summary>
        /// Sends a plan-level user deletion to the planner service; the search XML is typically the
        /// one CreateSearchXMLForDeleteUsers_ForPlan returns. The ref strings pass through to the
        /// service, so what they hold afterwards is whatever it writes.
        /// </summary>
        public string DeleteUserAtLowerLevel_ForPlan(string str_UserList, string str_OperationName, string str_SearchXML, bool b_DeleteAccessPlan, string DefaultAuthorList, string DefaultReaderList, ref string str_NonDeletedUsers, ref string str_AuditInfo)
        {
            string retStat = null;
            String[] activityIDArray = new String[0];

            try
            {
                // The timeout is set right before the call because the proxy object is shared, and
                // the marketing-activity method sets a different value on it.
                PlannerServiceObj.Timeout = 1500000;
                // Besides the status and the ref values, the service returns through
                // activityIDArray the IDs of the activities whose cached copies this facade must
                // drop.
                retStat = PlannerServiceObj.DeleteUserAtLowerLevel_ForPlan(str_UserList, str_OperationName, str_SearchXML, b_DeleteAccessPlan, DefaultAuthorList, DefaultReaderList, ref str_NonDeletedUsers, ref str_AuditInfo, out activityIDArray);

                // An empty or null status is the condition for cache cleanup; a non-empty status
                // skips it even if IDs came back.
                if (String.IsNullOrEmpty(retStat) && activityIDArray.Length > 0)
                {
                    // Removing the entries after a successful call keeps this session from reading
                    // activity data cached before the deletion.
                    deleteActivityXMLFromCache(activityIDArray);
                }
                // The status is handed back unchanged to the caller.
                return retStat;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// Marketing-activity version of the delete call: same cache handling, fewer parameters and
        /// a shorter timeout.
        /// </summary>
        public string DeleteUserAtLowerLevel_ForMarketingActivity(string str_UserList, string str_OperationName, string str_SearchXML, ref string str_AuditInfo)
        {
            string retStat = null;
            String[] activityIDArray = new String[0];

            try
            {
                // Set before each call because the plan method assigns a different timeout to the
                // same proxy object.
                PlannerServiceObj.Timeout = 900000;
                // The audit text comes back through the ref parameter and the affected activity
                // IDs through the out array.
                retStat = PlannerServiceObj.DeleteUserAtLowerLevel_ForMarketingActivity(str_UserList, str_OperationName, str_SearchXML, ref str_AuditInfo, out activityIDArray);

                // Cache entries are cleared only when the service returns an empty status and at
                // least one activity ID.
                if (String.IsNullOrEmpty(retStat) && activityIDArray.Length > 0)
                {
                    deleteActivityXMLFromCache(activityIDArray);
                }

                // When the service throws, the exception reaches the caller and no cache entries
                // are removed.
                return retStat;
            }
            catch (Exception ex) { throw ex; }
        }
        #endregion
    }
}
