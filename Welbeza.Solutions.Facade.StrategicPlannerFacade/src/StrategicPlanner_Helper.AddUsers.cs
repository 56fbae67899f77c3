/*
 * Builds XML search requests used when adding users to roles on a plan or a marketing activity,
 * and forwards batch role updates to the planner web service. The first method reads a search
 * template from a configuration file chosen by entity level and fills its placeholders: a
 * relationship fragment picked by operation name, the escaped entity ID, and the session values
 * from the base facade. The second takes a user-choice XML document and a map of user IDs to lists
 * of activity IDs, and adds to each matching USER node a SEARCHXML child. That child holds a
 * MARKETINGACTIVITY search filtered to those IDs and joined to the same kind of relationship
 * fragment. The third sets a timeout on PlannerServiceObj and passes all of its arguments to that
 * object's UserRolesBatchUpdates. None of the three calls another here, and the only state they
 * share is the base session properties and PlannerServiceObj.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using System.Collections;
using System.Security;
using System.Xml.Serialization;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.CurrencyConversionFacade;

using Welbeza.WebServices.ALStrategicPlannerWS;
namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        #region Public Methods

        /// <summary>
        /// Returns the filled template text, or null when the configuration file does not exist.
        /// Level 0 uses the plan template and fills $AL$PLANID$AL$. Every other level, including
        /// negative ones, uses the marketing activity template and fills
        /// $AL$MARKETINGACTIVITYID$AL$. The operation names recognised depend on the level: the
        /// ADD_PLAN_ names only at level 0 and the ADD_MA_ names only at other levels. Any other
        /// name leaves $AL$MARELATIONS$AL$ in the output unchanged.
        /// </summary>
        public string CreateSearchXMLForAddUsers_ForAllLevels(string str_EntityID, int i_EntityLevel, string str_OperationName, string str_BMSelectionType)
        {
            string str_ConfigFilePath = null;
            StringBuilder sb_MA_Relations = null;
            StringBuilder sb_BudgetManagerSelect = null;
            StringBuilder sb_MA_OwnerSelect = null;
            string str_SearchXML = null;
         
            // Only an exact 0 selects the plan configuration. For example, a level of 1 or 2 falls
            // through to the marketing activity configuration, as does -1.
            if (i_EntityLevel == 0)
            {
                str_ConfigFilePath = ALSolutionCommon.GetConfigurationXMLPath(base.TenantName, base.SolutionName, "", "GetUser_ForAddUser_ForPlan_SearchConfiguration");
            }
            else
            {
                str_ConfigFilePath = ALSolutionCommon.GetConfigurationXMLPath(base.TenantName, base.SolutionName, "", "GetUser_ForAddUser_ForMarketingActivity_SearchConfiguration");
            }

            // When the file is missing, str_SearchXML stays null and every later substitution is
            // skipped, so the caller receives null. Exceptions raised while reading an existing
            // file propagate to the caller.
            if (File.Exists(str_ConfigFilePath))
            {
                str_SearchXML = File.ReadAllText(str_ConfigFilePath);
            }

            // An empty operation name skips both the relationship and the entity ID substitution.
            // The session placeholders below are still filled, because that block only checks for
            // null. An empty template passes through as an empty string.
            if (!string.IsNullOrEmpty(str_SearchXML) && !string.IsNullOrEmpty(str_OperationName))
            {
                if (i_EntityLevel == 0)
                {
                    switch (str_OperationName)
                    {
                        case "ADD_PLAN_AUTHOR":
                            {
                                // The fragment carries its own uppercase $AL$USERID$AL$ token.
                                // string.Replace is case-sensitive, so the $AL$UserID$AL$
                                // substitution at the end does not touch it, and the token stays
                                // in the returned XML.
                                sb_MA_Relations = new StringBuilder();
                                sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>USERID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                    </FILTER>
                                                        </FILTERLIST>
		                                            </RELATIONSHIP>");

                                // Replace substitutes every occurrence of the token. If the
                                // template does not contain it, the string is returned unchanged
                                // and the fragment is dropped.
                                str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", sb_MA_Relations.ToString());

                            }
                            break;

                        case "ADD_PLAN_READER":
                            {
                                // The capacity of 100 is only an initial size. The builder grows
                                // to hold the longer literal.
                                sb_MA_Relations = new StringBuilder(100);
                                // This appends the same MARKETING_ACTIVITY_COORDINATOR
                                // relationship, with the same USERID filter, as the
                                // ADD_PLAN_AUTHOR case.
                                sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>USERID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                    </FILTER>
                                                        </FILTERLIST>
		                                            </RELATIONSHIP>");
                                str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", sb_MA_Relations.ToString());
                            }
                            break;
                        case "ADD_PLAN_BUDGETMANAGER":
                            {
                                sb_BudgetManagerSelect = new StringBuilder();
                                // The comparison ignores case through ToUpper. For example,
                                // "singleselect" takes the unfiltered branch. Null, empty or any
                                // other value such as "MULTISELECT" takes the USERID-filtered
                                // branch.
                                if (!string.IsNullOrEmpty(str_BMSelectionType) && str_BMSelectionType.ToUpper().Equals("SINGLESELECT"))
                                {
                                    // Without a FILTERLIST, the relationship selects the user IDs
                                    // of every budget manager on the entity rather than matching
                                    // one user.
                                    sb_BudgetManagerSelect.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
		                                            </RELATIONSHIP>");

                                }
                                else
                                {
                                    // The filtered form restricts the budget manager relationship
                                    // to the user whose ID later replaces $AL$USERID$AL$.
                                    sb_BudgetManagerSelect.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                        <SELECTLIST>
					                                        <EXPRESSION>
						                                        <FIELDNAME>USERID</FIELDNAME>
						                                        <ALIAS>USERID</ALIAS>
					                                        </EXPRESSION>
				                                        </SELECTLIST>
				                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>USERID</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                    </FILTER>
                                                        </FILTERLIST>
		                                            </RELATIONSHIP>");
                                }
                                // The budget manager fragment goes into the same
                                // $AL$MARELATIONS$AL$ slot as the other roles, so a template holds
                                // exactly one role's relationship at a time.
                                str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", sb_BudgetManagerSelect.ToString());
                            }
                            break;

                    }

                    // This runs after the switch, so the plan ID is filled even when the operation
                    // name matched no case. Escape turns XML-special characters into entities; for
                    // example, "A&B" becomes "A&amp;B". This keeps the ID from breaking the
                    // surrounding markup.
                    str_SearchXML = str_SearchXML.Replace("$AL$PLANID$AL$", SecurityElement.Escape(str_EntityID));
                }
                else
                {
                    switch (str_OperationName)
                    {
                        case "ADD_MA_COORDINATOR":
                            {
                                sb_MA_Relations = new StringBuilder();
                                // The coordinator fragment for marketing activities filters on
                                // USERID in the same way as the plan-level author fragment.
                                sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
				                                            <FILTERLIST>
                                                                <FILTER>
			                                                        <FILTERID>1</FILTERID>
			                                                        <EXPRESSION>USERID</EXPRESSION>
			                                                        <OPERATOR>EQUALTO</OPERATOR>
			                                                        <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                        </FILTER>
                                                            </FILTERLIST>
		                                                </RELATIONSHIP>");

                                str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", sb_MA_Relations.ToString());

                            }
                            break;

                        case "ADD_MA_READER":
                            {
                                sb_MA_Relations = new StringBuilder(100);
                                // Readers use the MARKETING_ACTIVITY_READERS relationship, unlike
                                // the plan-level reader case, which uses the coordinator
                                // relationship.
                                sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_READERS'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
				                                            <FILTERLIST>
                                                                <FILTER>
			                                                        <FILTERID>1</FILTERID>
			                                                        <EXPRESSION>USERID</EXPRESSION>
			                                                        <OPERATOR>EQUALTO</OPERATOR>
			                                                        <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                        </FILTER>
                                                            </FILTERLIST>
		                                                </RELATIONSHIP>");


                                str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", sb_MA_Relations.ToString());

                            }
                            break;

                        case "ADD_MA_BUDGETMANAGER":
                            {
                                sb_BudgetManagerSelect = new StringBuilder();
                                // This follows the same case-insensitive SINGLESELECT test as the
                                // plan branch, with the same fallback to the filtered form.
                                if (!string.IsNullOrEmpty(str_BMSelectionType) && str_BMSelectionType.ToUpper().Equals("SINGLESELECT"))
                                {
                                    sb_BudgetManagerSelect.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
		                                                </RELATIONSHIP>");
                                }
                                else
                                {
                                    sb_BudgetManagerSelect.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
				                                            <FILTERLIST>
                                                                <FILTER>
			                                                        <FILTERID>1</FILTERID>
			                                                        <EXPRESSION>USERID</EXPRESSION>
			                                                        <OPERATOR>EQUALTO</OPERATOR>
			                                                        <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                        </FILTER>
                                                            </FILTERLIST>
		                                                </RELATIONSHIP>");
                                }

                                str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", sb_BudgetManagerSelect.ToString());
                            }
                            break;

                        case "ADD_MA_MARKETINGOWNER":
                            {
                                sb_MA_OwnerSelect = new StringBuilder();
                                // The owner relationship has no FILTERLIST and ignores
                                // str_BMSelectionType, so it selects all owner user IDs.
                                sb_MA_OwnerSelect.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
		                                                </RELATIONSHIP>");

                                str_SearchXML = str_SearchXML.Replace("$AL$MARELATIONS$AL$", sb_MA_OwnerSelect.ToString());
                            }
                            break;

                    }
                    // As at the plan level, the escaped ID is filled after the switch, whether or
                    // not a case matched.
                    str_SearchXML = str_SearchXML.Replace("$AL$MARKETINGACTIVITYID$AL$", SecurityElement.Escape(str_EntityID));

                }
            }

            // Session values are inserted without escaping. These four tokens use mixed case, so
            // they do not collide with the uppercase $AL$USERID$AL$ left by the relationship
            // fragments.
            if (str_SearchXML != null)
            {
                str_SearchXML = str_SearchXML.Replace("$AL$Language$AL$", base.CurrentLanguage);
                str_SearchXML = str_SearchXML.Replace("$AL$TenantName$AL$", base.TenantName);
                str_SearchXML = str_SearchXML.Replace("$AL$UserID$AL$", base.UserID);
                str_SearchXML = str_SearchXML.Replace("$AL$SessionID$AL$", base.SessionID);
            }
           
            return str_SearchXML;
        }


        /// <summary>
        /// The hashtable maps user ID strings to activity IDs joined by "$AL$". str_User_Choice_XML
        /// must parse as a document whose root is USERCOLLECTION, with USER elements that each
        /// carry a USERID child. Users with no matching node are skipped. Nodes with no map entry
        /// are returned unchanged, and the whole document is returned as a string.
        /// </summary>
        public string CreateUserID_MAIDs_SearchXMLForAddUsers_SelectedLevels(Hashtable ht_UserID_MAIDs, string str_User_Choice_XML, string str_OperationName, string str_BMSelectionType)
        {
            StringBuilder sb_MA_Relations = null;
            StringBuilder sb_MA_MA_Selection_SearchList = null;
            StringBuilder sb_MA_MA_Selection_FilterList = null;
            StringBuilder sb_SearchXML = null;
            string[] ary_Separator = null;            
            string str_MAIDs = null;
            string[] ary_MAIDs = null;
            string str_SearchXML = null;
            // loading the string into the dom.
            XmlDocument xmlDoc_GetUsers_SearchXML_For_AddUsers = null;

            xmlDoc_GetUsers_SearchXML_For_AddUsers = new XmlDocument();
            // LoadXml throws on malformed input before any node is touched, so nothing is returned
            // in that case.
            xmlDoc_GetUsers_SearchXML_For_AddUsers.LoadXml(str_User_Choice_XML);

            // Hashtable order is unspecified, but each user's search goes into that user's own
            // node, so the order does not affect the result. A non-string key makes the foreach
            // cast throw, and a null value makes ToString throw.
            foreach (string str_Key in ht_UserID_MAIDs.Keys)
            {
                ary_Separator = new string[] { "$AL$" };
                str_MAIDs = ht_UserID_MAIDs[str_Key].ToString();
                // For example, "$AL$M1$AL$M2" splits into ["M1", "M2"]. RemoveEmptyEntries drops
                // the empty pieces that leading or doubled separators would create. An empty value
                // yields no IDs and therefore an empty FILTERLIST.
                ary_MAIDs = str_MAIDs.Split(ary_Separator, StringSplitOptions.RemoveEmptyEntries);

                // The path starts from the document node, so USERCOLLECTION must be the root
                // element. Only the first USER whose USERID text equals the key is used. The key
                // is placed inside single quotes in the XPath.
                XmlElement xmlElement_OneUser_SearchNode = (XmlElement)xmlDoc_GetUsers_SearchXML_For_AddUsers.SelectSingleNode("USERCOLLECTION/USER[USERID='" + str_Key + "']");

                if (xmlElement_OneUser_SearchNode != null)
                {
                    sb_SearchXML = new StringBuilder(200);

                    // AppendFormat fills {0} to {3} with the session values, unescaped. Any
                    // literal brace added to this template would need doubling, or the format call
                    // throws. The template is left open here, and the closing tags are appended
                    // after the relationship and the filters.
                    sb_SearchXML.AppendFormat(@"<SEARCH>
	                                <TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>
	                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
	                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
	                                <TARGETENTITY>
		                                <PRIVILEGENAME>READ</PRIVILEGENAME>
		                                <SELECTLIST>
			                                <EXPRESSION>
				                                <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
				                                <ALIAS>MARKETINGACTIVITYID</ALIAS>
			                                </EXPRESSION>
			                                <EXPRESSION>
				                                <FIELDNAME>NAME</FIELDNAME>
				                                <ALIAS>NAME</ALIAS>
			                                </EXPRESSION>
		                                </SELECTLIST>", base.CurrentLanguage, base.TenantName, base.UserID, base.SessionID);

                    // One FILTER is added per activity ID, with FILTERID counting from 1. For
                    // example, IDs M1 and M2 give filters 1 and 2, each matching
                    // MARKETINGACTIVITYID.
                    sb_MA_MA_Selection_FilterList = new StringBuilder(100);

                    sb_MA_MA_Selection_FilterList.Append("<FILTERLIST>");
                    for (int int_Index = 0; int_Index < ary_MAIDs.Length; int_Index++)
                    {
                        // Each activity ID is escaped before insertion, just as the entity ID is
                        // in the first method.
                        sb_MA_MA_Selection_FilterList.AppendFormat(@"<FILTER>
				                                <FILTERID>{0}</FILTERID>
				                                <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
				                                <OPERATOR>EQUALTO</OPERATOR>
				                                <EXPRESSIONVALUE>{1}</EXPRESSIONVALUE>
				                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                </FILTER>", (int_Index + 1), SecurityElement.Escape(ary_MAIDs[int_Index]));
                    }
                    sb_MA_MA_Selection_FilterList.Append("</FILTERLIST>");


                    // The operation name is the same for every user, so each iteration rebuilds
                    // the same fragment. With an empty or unmatched name, sb_MA_Relations stays
                    // null for the whole loop and no relationship is appended.
                    if (!string.IsNullOrEmpty(str_OperationName))
                    {
                        // Unlike the first method, this switch accepts plan and marketing activity
                        // operation names together. Every search built here targets
                        // MARKETINGACTIVITY, whichever prefix the operation name has.
                        switch (str_OperationName)
                        {
                            case "ADD_PLAN_AUTHOR":
                                {
                                    sb_MA_Relations = new StringBuilder();
                                    sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
			                                        <SELECTLIST>
				                                        <EXPRESSION>
					                                        <FIELDNAME>USERID</FIELDNAME>
					                                        <ALIAS>USERID</ALIAS>
				                                        </EXPRESSION>
			                                        </SELECTLIST>
			                                        <FILTERLIST>
                                                        <FILTER>
		                                                    <FILTERID>1</FILTERID>
		                                                    <EXPRESSION>USERID</EXPRESSION>
		                                                    <OPERATOR>EQUALTO</OPERATOR>
		                                                    <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
		                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                    </FILTER>
                                                    </FILTERLIST>
	                                            </RELATIONSHIP>");
                                }
                                break;

                            case "ADD_PLAN_READER":
                                {
                                    sb_MA_Relations = new StringBuilder(100);
                                    // This is the same coordinator relationship and USERID filter
                                    // as the ADD_PLAN_AUTHOR case just above.
                                    sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
			                                        <SELECTLIST>
				                                        <EXPRESSION>
					                                        <FIELDNAME>USERID</FIELDNAME>
					                                        <ALIAS>USERID</ALIAS>
				                                        </EXPRESSION>
			                                        </SELECTLIST>
			                                        <FILTERLIST>
                                                        <FILTER>
		                                                    <FILTERID>1</FILTERID>
		                                                    <EXPRESSION>USERID</EXPRESSION>
		                                                    <OPERATOR>EQUALTO</OPERATOR>
		                                                    <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
		                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                    </FILTER>
                                                    </FILTERLIST>
	                                            </RELATIONSHIP>");

                                }
                                break;

                            case "ADD_PLAN_BUDGETMANAGER":
                                {
                                    sb_MA_Relations = new StringBuilder(100);
                                    // As in the first method, only a case-insensitive SINGLESELECT
                                    // drops the USERID filter.
                                    if (!string.IsNullOrEmpty(str_BMSelectionType) && str_BMSelectionType.ToUpper().Equals("SINGLESELECT"))
                                    {
                                        sb_MA_Relations.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
		                                                </RELATIONSHIP>");
                                    }
                                    else
                                    {
                                        sb_MA_Relations.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
				                                            <FILTERLIST>
                                                                <FILTER>
			                                                        <FILTERID>1</FILTERID>
			                                                        <EXPRESSION>USERID</EXPRESSION>
			                                                        <OPERATOR>EQUALTO</OPERATOR>
			                                                        <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                        </FILTER>
                                                            </FILTERLIST>
		                                                </RELATIONSHIP>");
                                    }
                                }
                                break;

                            case "ADD_MA_COORDINATOR":
                                {
                                    sb_MA_Relations = new StringBuilder();
                                    sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_COORDINATOR'>
			                                            <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>USERID</FIELDNAME>
					                                            <ALIAS>USERID</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>
			                                            <FILTERLIST>
                                                            <FILTER>
		                                                        <FILTERID>1</FILTERID>
		                                                        <EXPRESSION>USERID</EXPRESSION>
		                                                        <OPERATOR>EQUALTO</OPERATOR>
		                                                        <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
		                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                        </FILTER>
                                                        </FILTERLIST>
	                                                </RELATIONSHIP>");

                                }
                                break;
                            case "ADD_MA_READER":
                                {
                                    sb_MA_Relations = new StringBuilder(100);
                                    // Readers again map to MARKETING_ACTIVITY_READERS, in line
                                    // with the ADD_MA_READER case of the first method.
                                    sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_READERS'>
			                                            <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>USERID</FIELDNAME>
					                                            <ALIAS>USERID</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>
			                                            <FILTERLIST>
                                                            <FILTER>
		                                                        <FILTERID>1</FILTERID>
		                                                        <EXPRESSION>USERID</EXPRESSION>
		                                                        <OPERATOR>EQUALTO</OPERATOR>
		                                                        <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
		                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                        </FILTER>
                                                        </FILTERLIST>
	                                                </RELATIONSHIP>");

                                }
                                break;

                            case "ADD_MA_BUDGETMANAGER":
                                {
                                    sb_MA_Relations = new StringBuilder(100);
                                    if (!string.IsNullOrEmpty(str_BMSelectionType) && str_BMSelectionType.ToUpper().Equals("SINGLESELECT"))
                                    {
                                        sb_MA_Relations.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
		                                                </RELATIONSHIP>");


                                    }
                                    else
                                    {
                                        sb_MA_Relations.Append(@"<RELATIONSHIP NAME='BUDGETMANAGER'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>USERID</FIELDNAME>
						                                            <ALIAS>USERID</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
				                                            <FILTERLIST>
                                                                <FILTER>
			                                                        <FILTERID>1</FILTERID>
			                                                        <EXPRESSION>USERID</EXPRESSION>
			                                                        <OPERATOR>EQUALTO</OPERATOR>
			                                                        <EXPRESSIONVALUE>$AL$USERID$AL$</EXPRESSIONVALUE>
			                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                        </FILTER>
                                                            </FILTERLIST>
		                                                </RELATIONSHIP>");
                                    }
                                }
                                break;

                            case "ADD_MA_MARKETINGOWNER":
                                {
                                    sb_MA_Relations = new StringBuilder();
                                    // The owner relationship is unfiltered here as well, so
                                    // str_BMSelectionType has no effect on it.
                                    sb_MA_Relations.Append(@"<RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
			                                            <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>USERID</FIELDNAME>
					                                            <ALIAS>USERID</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>
	                                                </RELATIONSHIP>");
                                }
                                break;

                        }
                    }


                    // The element order after SELECTLIST is relationship, then activity
                    // FILTERLIST, then the closing tags. A null relationship contributes an empty
                    // string, so the search stays well formed without it.
                    sb_SearchXML.Append(sb_MA_Relations != null ? sb_MA_Relations.ToString() : string.Empty);
                    sb_SearchXML.Append(sb_MA_MA_Selection_FilterList.ToString());
                    sb_SearchXML.Append(@"</TARGETENTITY>
                                </SEARCH>");

                    if (sb_SearchXML != null)
                    {
                        sb_MA_MA_Selection_SearchList = new StringBuilder(200);
                        // The finished search is wrapped in a SEARCHXML element so it can sit as a
                        // single child of the user node.
                        sb_MA_MA_Selection_SearchList.AppendFormat(@"<SEARCHXML>{0}</SEARCHXML>", sb_SearchXML.ToString());
                        // Assigning InnerXml re-parses the node's existing content plus the new
                        // markup. Existing children are kept, and a fragment that is not well
                        // formed throws here. If the same user is processed twice against one
                        // document, that user ends up with two SEARCHXML children.
                        xmlElement_OneUser_SearchNode.InnerXml += sb_MA_MA_Selection_SearchList.ToString();
                    }

                }


            }

            // The string is read from the document after the loop, so it includes every modified
            // user node and every untouched one.
            str_SearchXML = xmlDoc_GetUsers_SearchXML_For_AddUsers.InnerXml;

            return str_SearchXML;
        }

        #endregion

        /// <summary>
        /// The result is whatever XML PlannerServiceObj.UserRolesBatchUpdates returns.
        /// str_AuditInfo is passed by reference to that call, so any value the service assigns
        /// comes back to the caller.
        /// </summary>
        public string UserRolesBatchUpdates(string str_UserID_Choice_MAIDs, string str_EntityID,  int i_EntityLevel,
                                            string str_OperationName, string str_SearchXML, string str_BMSelectionType,
                                            ref string str_AuditInfo, string str_GroupInfo)
        {
            string str_XML = null;

            // Any exception from the timeout assignment or the service call reaches the caller,
            // because the catch block only rethrows it.
            try
            {
                // 15 * 60 * 1000 evaluates to 900000. It is assigned before every call, so each
                // batch update gets that limit.
                PlannerServiceObj.Timeout = 15 * 60 * 1000;

                str_XML = PlannerServiceObj.UserRolesBatchUpdates(str_UserID_Choice_MAIDs,
                    str_EntityID, i_EntityLevel, str_OperationName, str_SearchXML, str_BMSelectionType,
                    ref str_AuditInfo, str_GroupInfo);
                return str_XML;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }

        }

    }
}
