/*
 * Builds the user and group restriction XML for a plan, choosing between a budget manager list, a
 * plan universe, a business unit universe or a configured group list. Universe data comes from
 * hierarchical searches through SearchConfiguration, cached as one file per session and ID under
 * the session temp path. Other members copy marketing unit child values both ways between a value
 * list file and personalized preference XML, and add relationship entries to the version
 * configuration file. Measurement searches are built from ICM configuration activity types. A
 * comma-separated ACTIVITYNUMBER filter can be split into one filter per value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.IO;
using System.Xml;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza;
using Welbeza.WebServices.ALStrategicPlannerWS;

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade
{
    /// <summary>
    /// Contains methods used by the ALStrategicPlanner Application 
    /// </summary>
    public partial class StrategicPlanner_Helper : BaseFacade
    {
        ///<summary>
        ////Returns XML containg list of User and Group permitted on current Plan
        /// </summary>
        /// <param name="str_PlanID">
        ///<param name="str_BuID">
        /// Active Plan ID
        /// </param>
        /// <param name="str_ConfigPermittedGrpList">
        /// Plan Universe will not be set, configured permitted GRoup List
        /// </param>
        /// </param>
        /// <param name="b_PlanUniverseReq">
        /// Flag to get plan universe 
        /// </param>
        /// </param>
        /// <param name="b_PermissiongrpReq">
        /// Flag to Permitted group Universe
        /// </param>
        /// </param>
        /// <param name="b_BMSelection">
        /// Flag to get indication of Whether Grp or Users allowed to BM configured
        /// </param>
        /// </param>
        /// <returns>XML indicating Plan Universe,Group Universe and Permitted Group List</returns>
        /// 
        public string GetAllPermittedUserAndGroupXML(string str_PlanID, string str_BuID, string str_ConfigPermittedGrpList, bool b_PlanUniverseReq, bool b_BuUniverseReq, bool b_PermittedGrpReq, out bool IsPlanUniverseSet, out bool IsBUUniverseSet, bool b_BMSelection, string str_BudgetManagerGrpList, bool b_BudgetManagerGrpReq,bool b_IsUpdate)
        {
            // Returns at most one of four sources, checked in a fixed order. The budget manager
            // group list comes first when both b_BMSelection and b_BudgetManagerGrpReq are true,
            // then the plan universe, then the business unit universe, then the configured
            // permitted group list. Only the first requested branch runs, so a plan universe
            // request with an empty str_PlanID yields null even when b_BuUniverseReq is also true.
            // b_IsUpdate is used only by the plan universe fetch.
            string str_ReturnXml = null;
            string str_BU_DETAILS = null;
            // Holds the raw plan universe search result that PrepareReturnXml parses into a
            // FilterCollection.
            string str_BM_DETAILS = null;
            try
            {
                // Both out flags are assigned before any return, as C# requires for out
                // parameters. The early budget manager return below therefore leaves them false.
                IsBUUniverseSet = false;
                IsPlanUniverseSet = false;

                // The budget manager list is returned as given. When b_BMSelection is true but
                // b_BudgetManagerGrpReq is false, control falls through to the universe checks.
                if (b_BMSelection)                                                            //3
                {
                    if (b_BudgetManagerGrpReq)
                    {
                        return str_BudgetManagerGrpList;
                    }
                }
                if (b_PlanUniverseReq)                                                      //1
                {
                    if (!string.IsNullOrEmpty(str_PlanID))
                    {
                        // Served from the session temp cache unless b_IsUpdate is true.
                        // FetchPlanUniverseForPlan returns null when the search reports an error,
                        // and that leaves str_ReturnXml null and IsPlanUniverseSet false.
                        str_BM_DETAILS = FetchPlanUniverseForPlan(str_PlanID,b_IsUpdate);

                        if (!string.IsNullOrEmpty(str_BM_DETAILS))
                        {
                            // The prefix PLAN_PLANUNIVERSE matches the relationship names in the
                            // plan search, so PrepareReturnXml looks for PLAN_PLANUNIVERSE_GROUP
                            // and PLAN_PLANUNIVERSE_USER elements. The flag turns true only if one
                            // of them has children. An empty universe still returns an empty
                            // FilterCollection element, not null.
                            str_ReturnXml = PrepareReturnXml(str_BM_DETAILS, out IsPlanUniverseSet, "PLAN_PLANUNIVERSE");
                        }
                    }
                }
                else if (b_BuUniverseReq)                                                  //2
                {
                    if (!string.IsNullOrEmpty(str_BuID))
                    {
                        // The plan ID only helps form the cache file name. The search itself
                        // filters on the business unit ID alone.
                        str_BU_DETAILS =
                                FetchBusinessUnitUniverseForPlan(str_BuID, str_PlanID);

                        if (!string.IsNullOrEmpty(str_BU_DETAILS))
                        {
                            // The prefix BUUNIVERSE pairs with the BUUNIVERSE_GROUP and
                            // BUUNIVERSE_USER relationships requested by the business unit search.
                            str_ReturnXml = PrepareReturnXml(str_BU_DETAILS, out IsBUUniverseSet, "BUUNIVERSE");
                        }
                    }
                }
                else if (b_PermittedGrpReq)                                                     //3
                {
                    // Returned as given, without parsing, and neither out flag is set on this
                    // path.
                    str_ReturnXml = str_ConfigPermittedGrpList;
                }
              

                // Null when no branch was requested, a required ID was empty, or the chosen fetch
                // returned nothing.
                return str_ReturnXml;
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Walks a facet iterator depth first and writes one RELATIONSHIP element per facet, named
        /// from its RELATIONSHIPNAME attribute. Each element wraps the elements written for that
        /// facet's RELATEDFACETS/FACET children. For a facet A with children B and C, it writes A's
        /// opening tag, then the complete elements for B and C, then A's closing tag. A null
        /// iterator appends nothing.
        /// </summary>
        private void FormRelationshipNodes(StringBuilder sbAssociationXML, XPathNodeIterator RelatedFacetEntityList)
        {
            XPathNodeIterator xpNodeIterator_RelatedFacetEntityList = null;
            if (RelatedFacetEntityList != null)
            {
                while (RelatedFacetEntityList.MoveNext())
                {
                    // GetAttribute returns an empty string when RELATIONSHIPNAME is absent, which
                    // produces an empty NAME value.
                    sbAssociationXML.AppendFormat("<RELATIONSHIP NAME=\"{0}\">", RelatedFacetEntityList.Current.GetAttribute("RELATIONSHIPNAME", ""));
                    xpNodeIterator_RelatedFacetEntityList = RelatedFacetEntityList.Current.Select("RELATEDFACETS/FACET");
                    if (xpNodeIterator_RelatedFacetEntityList != null)
                    {
                        // Recursion depth follows the nesting depth of RELATEDFACETS in the source
                        // XML. The closing tag below is written only after all descendants have
                        // been written.
                        FormRelationshipNodes(sbAssociationXML, xpNodeIterator_RelatedFacetEntityList);
                    }

                    sbAssociationXML.Append("</RELATIONSHIP>");
                }
            }
        }

        /// <summary>
        /// Reads the XML Containg User and Group information
        /// </summary>
        /// <param name="str_UserGroupDetails">
        /// XML containing user and group details
        /// </param>
        /// <param name="IsSet">
        /// Indicates whether into or not
        /// </param>
        /// <param name="str_RelationName">
        /// Name of relation entity
        /// </param>
        /// <returns> 
        /// XMl containg details of group/user
        /// </returns>
        private string PrepareReturnXml(string str_UserGroupDetails, out bool IsSet, string str_RelationName)
        {
            // Turns a hierarchical search result into a FilterCollection element, with groups
            // first and then users. The inner XML of each GROUP node is copied into one
            // RestrictedGroupList that has IncludeSubGroups set to TRUE. Each USER node's inner
            // XML becomes its own Users element inside PermittedUsers. If neither section has
            // children, the result is an empty FilterCollection and IsSet stays false.
            XPathDocument xpathdocUserGroup = null;
            XPathNavigator xpathNavUserGroup = null;

            XPathNavigator xpathnavUser = null;
            XPathNavigator xpathnavGroup = null;

            XPathNodeIterator xpNodIterUsers = null;
            XPathNodeIterator xpNodIterGroups = null;

            StringBuilder sb_Return = null;
            try
            {
                sb_Return = new StringBuilder(100);
                IsSet = false;
                // The input must be well-formed XML. A parse failure throws, and the catch below
                // throws it on to the caller.
                xpathdocUserGroup = new XPathDocument(new StringReader(str_UserGroupDetails));
                xpathNavUserGroup = xpathdocUserGroup.CreateNavigator();

                if (xpathNavUserGroup != null)
                {
                    //Process and get Group Universe/Permitted Group
                    xpathnavGroup = xpathNavUserGroup.SelectSingleNode("//" + str_RelationName + "_GROUP");
                    // The descendant search takes the first element anywhere in the document named
                    // after the relation prefix plus _GROUP, e.g. BUUNIVERSE_GROUP. The
                    // FilterCollection opening tag is written whether or not that element is
                    // found.
                    sb_Return.Append("<FilterCollection>");
                    // A group section with no children adds nothing, so an empty universe produces
                    // no RestrictedGroupList at all.
                    if (xpathnavGroup != null && xpathnavGroup.HasChildren)
                    {
                        IsSet = true;
                        sb_Return.Append("<RestrictedGroupList IncludeSubGroups = 'TRUE'>");
                        xpNodIterGroups = xpathnavGroup.Select("GROUP");
                        while (xpNodIterGroups.MoveNext())
                        {
                            // InnerXml drops the GROUP wrapper, so each group's field elements sit
                            // directly inside RestrictedGroupList. With two groups, their fields
                            // follow one another in a single sequence.
                            sb_Return.Append(xpNodIterGroups.Current.InnerXml);
                        }
                        sb_Return.Append("</RestrictedGroupList>");
                    }

                    // Users are checked independently of groups, so IsSet ends true if either
                    // section has children.
                    xpathnavUser = xpathNavUserGroup.SelectSingleNode("//" + str_RelationName + "_USER");
                    if (xpathnavUser != null && xpathnavUser.HasChildren)
                    {
                        IsSet = true;
                        sb_Return.Append("<PermittedUsers>");
                        xpNodIterUsers = xpathnavUser.Select("USER");
                        while (xpNodIterUsers.MoveNext())
                        {
                            // Unlike groups, each user's fields are wrapped in their own Users
                            // element, keeping one record per user.
                            sb_Return.Append("<Users>");
                            sb_Return.Append(xpNodIterUsers.Current.InnerXml);
                            sb_Return.Append("</Users>");
                        }
                        sb_Return.Append("</PermittedUsers>");
                    }
                    sb_Return.Append("</FilterCollection>");
                  
                }

                return sb_Return.ToString();
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        /// <summary>
        /// Fetches Plan Universe for an active Plan Id
        /// </summary>
        /// <param name="str_PlanID">
        /// Active Plan Id
        /// </param>
        /// <returns>
        /// XML containging User and Group information
        /// </returns>
        public string FetchPlanUniverseForPlan(string str_PlanID,bool b_IsUpdate)
        {

            // Reads the plan's users and groups from the session temp cache, or runs a
            // hierarchical search on the plan entity and refreshes the cache. Returns the raw
            // search XML, or null when GetHierarchialData reports an error.
            SearchConfiguration searchConfig = null;
            string str_SearchResult = null;
            StringBuilder sbSearchXML = null;
            string strRes = null;
            string strRelativeFilePath = null;
            
            try
            {
                // Path characters are rejected before the ID becomes part of the file name, so the
                // cache file stays inside the session temp directory. A null ID passes this check.
                EnsureFileNamePart(str_PlanID, "str_PlanID");
                // There is one cache file per session and plan. For example, plan ID 42 gives
                // PlanUniverse_UserGroup_42.xml under the directory GetTempPath returns for
                // SessionID.
                strRelativeFilePath = ALSolutionCommon.GetTempPath(SessionID) + "PlanUniverse_UserGroup_" + str_PlanID + ".xml";

                // An existing cache file is returned unless b_IsUpdate is true. A caller that has
                // changed the universe must pass true to see the change within the same session.
                if (File.Exists(strRelativeFilePath) && !b_IsUpdate)    //false represents to keep cached data
                {
                    return str_SearchResult = File.ReadAllText(strRelativeFilePath);
                }
                sbSearchXML = new StringBuilder(50);
                searchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);

                // AppendFormat fills the placeholders in order: {0} language, {1} tenant, {2}
                // user, {3} session and {4} the plan ID used in the PLANID filter. Any literal
                // brace added to this template must be doubled. The relationship names must keep
                // the PLAN_PLANUNIVERSE prefix, because PrepareReturnXml finds the user and group
                // sections by those names.
                sbSearchXML.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>PLAN</TARGETOBJECT>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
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
                                                            <RELATIONSHIP NAME='PLAN_PLANUNIVERSE_USER'>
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
                                                                    <EXPRESSION>
                                                                        <FIELDNAME>EMAILID</FIELDNAME>
                                                                        <ALIAS>EMAILID</ALIAS>
                                                                    </EXPRESSION>                                                    	                                            
                                                                </SELECTLIST> 
                                                            </RELATIONSHIP>
                                                            <RELATIONSHIP NAME='PLAN_PLANUNIVERSE_GROUP'>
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
                                                            </RELATIONSHIP>
                                                      </TARGETENTITY>
                                            </SEARCH>"
                                               , CurrentLanguage , TenantName , UserID , SessionID , str_PlanID);

                //Sets the authorization required to false since group for the plan is not defined initially.
                strRes = searchConfig.GetHierarchialData(sbSearchXML.ToString(), ref str_SearchResult);

                // An empty return from GetHierarchialData is taken as success, with the XML
                // delivered through str_SearchResult. Any other return makes this method return
                // null and leaves an existing cache file as it was.
                if (string.IsNullOrEmpty(strRes))
                {
                    // Any existing cache file is replaced by the new result, so the next call
                    // without b_IsUpdate reads this result.
                    if (File.Exists(strRelativeFilePath))
                        File.Delete(strRelativeFilePath);
                    File.WriteAllText(strRelativeFilePath, str_SearchResult);

                    return str_SearchResult;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Ensures a value used inside a temp file name holds no path characters
        /// </summary>
        private static void EnsureFileNamePart(string str_Value, string str_ParamName)
        {
            // Throws ArgumentException, naming str_ParamName, if the value holds any character
            // listed by Path.GetInvalidFileNameChars, a list that includes the forward slash. Null
            // and empty values pass, and the file name is then built without that part.
            if (str_Value != null && str_Value.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new ArgumentException("Value contains characters not allowed in a file name.", str_ParamName);
            }
        }

        /// <summary>
        /// Method to get the Business Unit Universe for a plan
        /// </summary>
        /// <param name="str_BuID">Selected Business Unit ID </param>
        /// <param name="str_PlanID">Active Plan ID</param>
        /// <returns></returns>
        private string FetchBusinessUnitUniverseForPlan(string str_BuID, string str_PlanID)
        {

            // Follows the same cache-or-search pattern as FetchPlanUniverseForPlan, but for the
            // business unit entity and with no update flag. Once a file exists for this business
            // unit, plan and session, it is returned without searching.
            SearchConfiguration searchConfig = null;
            string str_SearchResult = null;
            StringBuilder sbSearchXML = null;
            string strRes = null;
            string strRelativeFilePath = null;
            try
            {
                // Both IDs become part of the cache file name, so both are checked. For example,
                // business unit 5 and plan 42 give PlanBusinessUnitUniverse_5_42.xml.
                EnsureFileNamePart(str_BuID, "str_BuID");
                EnsureFileNamePart(str_PlanID, "str_PlanID");
                strRelativeFilePath = ALSolutionCommon.GetTempPath(SessionID) + "PlanBusinessUnitUniverse_" + str_BuID + "_" + str_PlanID + ".xml";

                if (File.Exists(strRelativeFilePath))
                {
                    return str_SearchResult = File.ReadAllText(strRelativeFilePath);
                }
                sbSearchXML = new StringBuilder(50);
                searchConfig = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);

                // Only {4}, the business unit ID, filters the search, and the plan ID does not
                // appear in the query. The group relationship selects GROUPID alone, unlike the
                // plan search, which also selects GROUPNAME. Groups taken from this path therefore
                // bring only their ID into RestrictedGroupList.
                sbSearchXML.AppendFormat(@"<SEARCH>
                                                    <TARGETOBJECT>BUSINESSUNIT</TARGETOBJECT>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>
                                                    <TARGETENTITY>
                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
				                                                    <FIELDNAME>BUSINESSUNITID</FIELDNAME>
				                                                    <ALIAS>BUSINESSUNITID</ALIAS>
			                                                    </EXPRESSION>
                                                            </SELECTLIST>
                                                            <FILTERLIST>
                                                                <FILTER>
                                                                    <FILTERID>1</FILTERID>
                                                                    <EXPRESSION>BUSINESSUNITID</EXPRESSION>
                                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                                    <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
                                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                </FILTER>
                                                            </FILTERLIST>
                                                            <RELATIONSHIP NAME='BUUNIVERSE_USER'>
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
				                                                        <FIELDNAME>LASTNAME</FIELDNAME>
				                                                        <ALIAS>LASTNAME</ALIAS>
			                                                        </EXPRESSION>
                                                                    <EXPRESSION>   
				                                                        <FIELDNAME>EMAILID</FIELDNAME>
				                                                        <ALIAS>EMAILID</ALIAS>
			                                                        </EXPRESSION>
                                                                </SELECTLIST>
                                                            </RELATIONSHIP>
                                                            <RELATIONSHIP NAME='BUUNIVERSE_GROUP'>
                                                                <SELECTLIST>
                                                                    <EXPRESSION>
				                                                        <FIELDNAME>GROUPID</FIELDNAME>
				                                                        <ALIAS>GROUPID</ALIAS>
			                                                        </EXPRESSION>
                                                                </SELECTLIST>
                                                            </RELATIONSHIP>
                                                        </TARGETENTITY>
                                            </SEARCH>"
                                               , CurrentLanguage, TenantName, UserID, SessionID, str_BuID);

                strRes = searchConfig.GetHierarchialData(sbSearchXML.ToString(), ref str_SearchResult);

                // On success the result is written to the cache file. On an error return no file
                // is written and null is returned.
                if (string.IsNullOrEmpty(strRes))
                {
                    File.WriteAllText(strRelativeFilePath, str_SearchResult);

                    return str_SearchResult;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Updates the personalized XMl with all the values of Marketing Unit 
        /// </summary>
        /// <param name="str_PersonalizedXML">User Prefrences</param>
        /// <param name="str_BUFilePath">Marketing Unit XMl file location</param>
        /// <returns>User prefrences updated with BU values</returns>
        public string UpdatePersonalizedXMLFromBusinessUnitValueList(string str_PersonalizedXML, string str_BUFilePath)
        {
            // Copies each marketing unit's child values from the value list file into the user's
            // preferences. For every Value in the file with non-empty content, the FilterValue
            // with the same ID under the MARKETUNIT filter gets a ChildValues element holding that
            // content. UpdateBusinessUnitValueListFromPersonalizedXML does the reverse. If the
            // file does not exist, the preferences are returned unchanged. If the MARKETUNIT
            // FilterValueList is absent, they are returned reserialized but with the same content.
            XPathDocument xpathdocBUValue = null;

            XPathNavigator xpNavBU = null;
            XmlElement xmlele_FilterValues = null;

            XmlDocument xmldocPersonalized = null;
            XmlElement xmlele = null;
            
            XPathNodeIterator xpNodIterLevelValues = null;

            if (File.Exists(str_BUFilePath))
            {
                xmldocPersonalized = new XmlDocument();
                xmldocPersonalized.LoadXml(str_PersonalizedXML);

                // The value list file is read as a ValueList root whose Value children carry an ID
                // attribute.
                xpathdocBUValue = new XPathDocument(str_BUFilePath);

                xpNavBU = xpathdocBUValue.CreateNavigator();

                xmlele_FilterValues = (XmlElement)xmldocPersonalized.SelectSingleNode("CONFIGURATION/PredefinedSearch/PredefinedFilters/PredefinedFilter/Filter[@Name='MARKETUNIT']/FilterValueList");

                if (xmlele_FilterValues != null)
                {
                    xpNodIterLevelValues = xpNavBU.Select("ValueList/Value");

                    foreach (XPathNavigator navTempCurr in xpNodIterLevelValues)
                    {
                        if (!string.IsNullOrEmpty(navTempCurr.InnerXml))
                        {
                            // Values whose ID matches no FilterValue are skipped, and only the
                            // first matching FilterValue for an ID is updated.
                            xmlele = (XmlElement)xmlele_FilterValues.SelectSingleNode("FilterValue[@ID='" + navTempCurr.GetAttribute("ID", "") + "']");

                            if (xmlele != null)
                            {
                                // The FilterValue keeps its existing content, and the ChildValues
                                // block is added after it. For example, a file Value with ID 7
                                // holding A and B makes FilterValue ID 7 end with a ChildValues
                                // element that wraps A and B.
                                xmlele.InnerXml = xmlele.InnerXml + "<ChildValues>" + navTempCurr.InnerXml + "</ChildValues>";
                            }
                        }
                    }
                }

                // The document's InnerXml returns its full markup, including any XML declaration
                // present in the input string.
                return xmldocPersonalized.InnerXml;
            }
            else
            {
                return str_PersonalizedXML;
            }
           


        }

        /// <summary>
        /// Updates the Marketing Unit XML from personalized XML with the 
        /// data personalized by user 
        /// </summary>
        /// <param name="str_PersonalizedXML">User Prefrences</param>
        /// <param name="str_BUFilePath">Location of Marketing unit XML</param>
        public  void UpdateBusinessUnitValueListFromPersonalizedXML(string str_PersonalizedXML, string str_BUFilePath)
        {
            // Writes the user's personalized child values back into the marketing unit file. Each
            // FilterValue under the MARKETUNIT filter that has a ChildValues child replaces the
            // content of the file's Value with the same ID. Nothing happens when the file does not
            // exist; otherwise the file is saved even if no value matched.
            XmlDocument xmlDocBUValue = null;
            XPathNodeIterator xpNodIterLevelValues = null;

            XmlElement xmlelePrefBUValue = null;
            XmlElement xmlele_BUValueList = null;

            XPathDocument xpathdocPref = null;
            XPathNavigator xpNavPrefBU = null;
            if (File.Exists(str_BUFilePath))
            {
                ///Loading marketing Unit XML values
                xmlDocBUValue = new XmlDocument();
                xmlDocBUValue.Load(str_BUFilePath);

                ///LOading personalized xml
                xpathdocPref = new XPathDocument(new StringReader(str_PersonalizedXML));
                xpNavPrefBU = xpathdocPref.CreateNavigator();

                //Selecting base element
                xmlele_BUValueList = (XmlElement)xmlDocBUValue.SelectSingleNode("ValueList");

                //Selecting personalized values for marketing unit filter
                if (xmlele_BUValueList != null)
                {
                    // The ChildValues predicate limits the loop to filter values that hold that
                    // child, so the SelectSingleNode call below finds it for each matched entry.
                    xpNodIterLevelValues = xpNavPrefBU.Select("CONFIGURATION/PredefinedSearch/PredefinedFilters/PredefinedFilter/Filter[@Name='MARKETUNIT']/FilterValueList/FilterValue[ChildValues]");

                    foreach (XPathNavigator navTempCurr in xpNodIterLevelValues)
                    {
                        xmlelePrefBUValue = (XmlElement)xmlele_BUValueList.SelectSingleNode("Value[@ID='" + navTempCurr.GetAttribute("ID", "") + "']");

                        if (xmlelePrefBUValue != null)
                        {
                            // The Value's previous content is replaced by the ChildValues content,
                            // not merged with it. Values whose ID has no personalized entry keep
                            // their content.
                            xmlelePrefBUValue.InnerXml = navTempCurr.SelectSingleNode("ChildValues").InnerXml;
                        }
                    }
                }

                //Saving Document
                xmlDocBUValue.Save(str_BUFilePath);
               
            }
        }

       

        /// <summary>
        /// Method to form filter values
        /// </summary>
        /// <param name="str_ID"></param>
        /// <param name="xpNav_NamedHierarchyValueList"></param>
        /// <param name="str_FilterXml"></param>
        private void AddChildFilterValues(string str_ID, XPathNavigator xpNav_NamedHierarchyValueList, ref StringBuilder str_FilterXml)
        {
            // Appends a comma followed by the content of the ValueList Value whose ID equals
            // str_ID. For example, a builder holding X and a Value with ID 3 containing Y becomes
            // X,Y. If no such Value exists or its content is empty, nothing is appended.
            XPathNavigator xpNavSelectedNode = null;

            xpNavSelectedNode = xpNav_NamedHierarchyValueList.SelectSingleNode("ValueList/Value[@ID='" + str_ID + "']");
            if (xpNavSelectedNode != null && !string.IsNullOrEmpty(xpNavSelectedNode.InnerXml))
            {
                str_FilterXml.AppendFormat(",{0}", xpNavSelectedNode.InnerXml);
            }
        }

        /// <summary>
        /// Updates entities through the planner web service
        /// </summary>
        /// <param name="EntityCollectionXML"></param>
        /// <returns></returns>
        public string UpdateEntities(ref string EntityCollectionXML)
        {
            // Passes the entity collection XML directly to PlannerServiceObj.UpdateEntities.
            // Because the XML is passed by ref, the caller sees any change the service makes to
            // it, and the service's result string is returned as is.
            string strResult = null;
            strResult = PlannerServiceObj.UpdateEntities(ref EntityCollectionXML);
            return strResult;
        }

        /// <summary>
        /// Method to update Version Configuration Xml.
        /// </summary>
        /// <param name="xpNav_ICMConfig"></param>
        public void UpdateSolutionConfiguration(XPathNavigator xpNav_ICMConfig)
        {
            // Adds a RELATIONSHIP entry under the MARKETINGACTIVITY entity of the
            // VersionConfiguration file for each facet type in the given configuration that has no
            // entry yet. Each new entry holds one empty nested RELATIONSHIP per child facet type.
            // The navigator passed in is expected to sit on a node with FACETTYPES/FACETTYPE
            // children.
            XPathNodeIterator xpNodIter_FacetType = null;
            XPathNodeIterator xpNodIter_RelatedFacetTypes = null;
            XPathNodeIterator xpNodeIterATValues = null;
            string strVersionConfig = null;
            XmlDocument xmlVersionConfig = null;
            XPathNavigator xpNav_VersionConfig = null;
            XPathNavigator xpNav_Facet = null;
            StringBuilder sbRelation = null;

            xpNodeIterATValues = xpNav_ICMConfig.Select("ACTIVITYTYPES/ACTIVITYTYPE/NHVALUE");
            sbRelation = new StringBuilder(100);
            sbRelation.Remove(0, sbRelation.Length);
            strVersionConfig = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "VersionConfiguration");
            xmlVersionConfig = new XmlDocument();
            xmlVersionConfig.Load(strVersionConfig);
            xpNav_VersionConfig = xmlVersionConfig.CreateNavigator();
            xpNodIter_FacetType = xpNav_ICMConfig.Select("FACETTYPES/FACETTYPE");
            // From here on, xpNav_VersionConfig points at the RELATIONSHIPLIST element, which both
            // the existence checks and the final AppendChild use.
            xpNav_VersionConfig = xpNav_VersionConfig.SelectSingleNode("VERSIONCONFIGURATION/ENTITYNAME[@name='MARKETINGACTIVITY']/RELATIONSHIPLIST");
            while (xpNodIter_FacetType.MoveNext())
            {
                // GetXpathValueString turns the relationship name into an XPath literal for the
                // predicate comparison. New entries are collected in sbRelation and written only
                // after the loop, so these checks see only entries already in the file. Two facet
                // types with the same name in one call therefore both produce entries.
                xpNav_Facet = xpNav_VersionConfig.SelectSingleNode("RELATIONSHIP[@NAME = " + ALXmlUtil.GetXpathValueString(xpNodIter_FacetType.Current.SelectSingleNode("RELATIONSHIPNAME").Value) + "]");
                if (xpNav_Facet == null)
                {
                    // Each new outer entry wraps one self-closing RELATIONSHIP per child facet
                    // type. For example, facet type A with child types B and C adds entry A
                    // holding empty entries B and C.
                    sbRelation.Append("<RELATIONSHIP NAME='"+ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodIter_FacetType.Current.SelectSingleNode("RELATIONSHIPNAME").Value) + "'>");
                    xpNodIter_RelatedFacetTypes = xpNodIter_FacetType.Current.Select("FACETTYPES/FACETTYPE");
                    foreach (XPathNavigator xpNav_RelatedFacet in xpNodIter_RelatedFacetTypes)
                    {
                        sbRelation.Append("<RELATIONSHIP NAME='"+ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNav_RelatedFacet.SelectSingleNode("RELATIONSHIPNAME").Value) + "'/>");

                    }
                    sbRelation.Append("</RELATIONSHIP>");

                }

            }
            // AppendChild parses the collected string and adds the resulting nodes as children of
            // RELATIONSHIPLIST. The whole document is then saved back to the path it was loaded
            // from.
            xpNav_VersionConfig.AppendChild(sbRelation.ToString());
            xmlVersionConfig.Save(strVersionConfig);


        }
        /// <summary>
        /// Method to get the measurements on the basis of the activities configured/filter applied.
        /// </summary>
        /// <param name="strGetfor"></param>
        /// <param name="ICMConfigID"></param>
        /// <param name="strSearchResult"></param>
        /// <returns></returns>
        public string GetMeasurements(string strGetfor, string ICMConfigID, ref string strSearchResult)
        {
            // Builds a measurement search from the ICM_SearcnMeasurementConfig template in the
            // NSearchConfiguration file. It fills the template's session placeholders, fills its
            // two filter placeholders according to strGetfor, and runs the search with
            // GetHierarchialData. The search XML comes back through strSearchResult. The method
            // returns whatever GetHierarchialData returns, or null with strSearchResult untouched
            // when the template is not found.
            string strSearchString = null;
            string strSearchXML = null;
            XPathDocument xpathdocSearchConfig = null;
            XPathNavigator xpNav_SearchConfig = null;
            XPathNavigator xpNav_SearchString = null;
            string Result = null;
            string searchFlag = "$FILTERLIST$";
            string searchFlagRel = "$FILTERLISTREL$";
            SearchConfiguration clsSC = null;
            string strResult = null;
            strSearchXML = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "NSearchConfiguration");
            xpathdocSearchConfig = new XPathDocument(strSearchXML);
            xpNav_SearchConfig = xpathdocSearchConfig.CreateNavigator();
            xpNav_SearchString = xpNav_SearchConfig.SelectSingleNode("SEARCHCOLLECTION/CONFIGURATION[@Name='ICM_SearcnMeasurementConfig']");
            if (xpNav_SearchString != null)
            {
                // The template's inner XML is used, so the CONFIGURATION wrapper itself is not
                // part of the search.
                strSearchString = xpNav_SearchString.InnerXml;
                strSearchString = strSearchString.Replace("$USERID$", UserID);
                strSearchString = strSearchString.Replace("$SESSIONID$", SessionID);
                strSearchString = strSearchString.Replace("$LANGUAGE$", CurrentLanguage);
                strSearchString = strSearchString.Replace("$TENANTNAME$", TenantName);
                // Modes are compared case-insensitively through ToUpper. CONFIGURED filters on the
                // activity types of ICMConfigID both directly and through the measurement
                // relationship, and ADDNEW filters only through the relationship. Any other value
                // only excludes deleted and obsolete measurements.
                if (strGetfor.ToUpper().Equals("CONFIGURED"))
                {
                    strResult = GetConfiguredActivityList(strGetfor, ICMConfigID);
                    // GetConfiguredActivityList returns null when the configuration lists no
                    // activity types, and $FILTERLIST$ is then removed. Its $FILTEROP$ markers
                    // become OR, so an item matching any one configured type passes.
                    strSearchString = strSearchString.Replace(searchFlag, strResult == null ? "" : strResult.Replace("$RELNAME$", "").Replace("$FILTEROP$", "OR"));
                    strResult = GetConfiguredActivityList_Relations(strGetfor, ICMConfigID);
                    // In the relationship filter the markers become AND, joining the category
                    // value filters with AND.
                    strSearchString = strSearchString.Replace(searchFlagRel, strResult.Replace("$FILTEROP$", "AND"));
                }
                else if (strGetfor.ToUpper().Equals("ADDNEW"))
                {
                    strSearchString = strSearchString.Replace(searchFlag, "");
                    strResult = GetConfiguredActivityList_Relations(strGetfor, ICMConfigID);
                    strSearchString = strSearchString.Replace(searchFlagRel, strResult.Replace("$FILTEROP$", "AND"));
                }
                else
                {
                    strSearchString = strSearchString.Replace(searchFlag, "");
                    strResult = GetConfiguredActivityList_Relations(strGetfor, ICMConfigID);
                    // In this mode GetConfiguredActivityList_Relations emits no $FILTEROP$ marker,
                    // so its result is inserted without replacement.
                    strSearchString = strSearchString.Replace(searchFlagRel, strResult);
                }
                clsSC = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                Result = clsSC.GetHierarchialData(strSearchString, ref strSearchResult);
            }
            return Result;
        }

        /// <summary>
        /// method to get the filter based on configured activity types.
        /// </summary>
        /// <param name="strGetfor"></param>
        /// <param name="ICMConfigID"></param>
        /// <returns></returns>
        private string GetConfiguredActivityList(string strGetfor, string ICMConfigID)
        {
            // Builds a FILTERLIST in which filter 1 requires CATEGORYTYPE to be ACTIVITYTYPE and
            // filters 2 onwards each match CATEGORYVALUE to one NHVALUE of the configuration. It
            // returns null when there are no NHVALUEs. The combination joins the value filters
            // with a $FILTEROP$ marker that the caller replaces. Trace for three values:
            // ((1)AND((2)$FILTEROP$ (3)$FILTEROP$ (4))); for one value: ((1)AND(2)).
            StringBuilder strResult = null;
            StringBuilder strFilterCom = null;
            string strICMConfigPath = null;
            XPathDocument xpDoc = null;
            XPathNavigator xpNav = null;
            XPathNodeIterator xpNodeIter = null;
            int count = 1;
            string strOperator = null;
            string strFilterOper = null;
            strOperator = "EQUALTO";
            strFilterOper = "$FILTEROP$";
            strICMConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "ICMConfiguration");
            xpDoc = new XPathDocument(@strICMConfigPath);
            xpNav = xpDoc.CreateNavigator();
            // The configuration is chosen by a CONFIGURATIONID child equal to ICMConfigID, and
            // only the first match is used.
            xpNav = xpNav.SelectSingleNode("ICMCONFIGURATION/CONFIGURATION[CONFIGURATIONID='" + ICMConfigID + "']");
            xpNodeIter = xpNav.Select("ACTIVITYTYPES/ACTIVITYTYPE/NHVALUE");
            if (xpNodeIter.Count > 0)
            {
                strFilterCom = new StringBuilder(100);
                strResult = new StringBuilder(1000);
                strResult.Append(@"<FILTERLIST>                                       
                                        <FILTER>
                                            <EXPRESSION>CATEGORYTYPE</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>ACTIVITYTYPE</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            <FILTERID>1</FILTERID>                                           
                                        </FILTER>");
                // count starts at 1, the ID of the fixed filter, and is pre-incremented for each
                // value. Value filters therefore get IDs 2, 3 and so on, in document order.
                strFilterCom.Append("<FILTERCOMBINATION>((1)AND(");
                while (xpNodeIter.MoveNext())
                {
                    strResult.AppendFormat(@"
                                            <FILTER>
                                                <FILTERID>{0}</FILTERID>
                                                <OPERATOR>{1}</OPERATOR>
                                                <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                <EXPRESSION>CATEGORYVALUE</EXPRESSION>", ++count, strOperator);
                    // Each NHVALUE goes through TrimAndReplaceSpecialChars before it becomes the
                    // expression value.
                    strResult.Append("<EXPRESSIONVALUE>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodeIter.Current.Value) + "</EXPRESSIONVALUE>");
                    strResult.Append("</FILTER>");
                    //Form the filter combination string
                    if (xpNodeIter.CurrentPosition > 1)
                    {
                        // CurrentPosition is 1-based, so every value after the first is prefixed
                        // with the marker. The first value is wrapped in parentheses unless it is
                        // the only one, in which case the bare ID sits inside the already open
                        // group.
                        strFilterCom.AppendFormat("{0} ({1})", strFilterOper, count);
                    }
                    else if (xpNodeIter.Count == 1)
                    {
                        strFilterCom.AppendFormat("{0}", count);
                    }
                    else
                    {
                        strFilterCom.AppendFormat("({0})", count);
                    }
                }
                strFilterCom.Append("))</FILTERCOMBINATION>");
                strResult.Append(strFilterCom.ToString());
                strResult.Append("</FILTERLIST>");
                return strResult.ToString();
            }
            else
                return null;
        }

        /// <summary>
        /// method to get the filter based on the relations to be atleast one measurement should be configured.
        /// </summary>
        /// <param name="strGetfor"></param>
        /// <param name="ICMConfigID"></param>
        /// <returns></returns>
        private string GetConfiguredActivityList_Relations(string strGetfor, string ICMConfigID)
        {
            // Builds the FILTERLIST for the measurement entity itself, where filters 1 and 2
            // exclude measurements whose MARKEDDELETED is 1 or whose ISOBSOLETE is Yes. For
            // CONFIGURED and ADDNEW with at least one activity type, filter 3 tests CATEGORYTYPE
            // and filters 4 onwards test CATEGORYVALUE, both across the MEASUREMENTTYPE_CATEGORIES
            // relationship. Unlike GetConfiguredActivityList, it never returns null.
            StringBuilder strResult = null;
            StringBuilder strFilterCom = null;
            string strICMConfigPath = null;
            XPathDocument xpDoc = null;
            XPathNavigator xpNav = null;
            XPathNodeIterator xpNodeIter = null;
            // count starts at 3, so the first value filter gets ID 4, after the two fixed filters
            // and the category type filter.
            int count = 3;
            string strOperator = null;
            string strFilterOper = null;
            strOperator = "EQUALTO";
            strFilterOper = "$FILTEROP$";
            strICMConfigPath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "ICMConfiguration");
            xpDoc = new XPathDocument(@strICMConfigPath);
            xpNav = xpDoc.CreateNavigator();
            xpNav = xpNav.SelectSingleNode("ICMCONFIGURATION/CONFIGURATION[CONFIGURATIONID='" + ICMConfigID + "']");
            xpNodeIter = xpNav.Select("ACTIVITYTYPES/ACTIVITYTYPE/NHVALUE");
            strFilterCom = new StringBuilder(100);
            strResult = new StringBuilder(1000);
            strResult.Append(@"<FILTERLIST>                                       
                                     <FILTER>
                                        <EXPRESSION>MARKEDDELETED</EXPRESSION>
                                        <OPERATOR>NOTEQUALTO</OPERATOR>
                                        <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        <FILTERID>1</FILTERID>                                          
                                    </FILTER>
                                     <FILTER>
                                        <EXPRESSION>ISOBSOLETE</EXPRESSION>
                                        <OPERATOR>NOTEQUALTO</OPERATOR>
                                        <EXPRESSIONVALUE>Yes</EXPRESSIONVALUE>
                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        <FILTERID>2</FILTERID>                                            
                                    </FILTER>");
            strFilterCom.Append("<FILTERCOMBINATION>((1)AND(2)");
            if (strGetfor.ToUpper().Equals("CONFIGURED") || strGetfor.ToUpper().Equals("ADDNEW"))
            {
                if (xpNodeIter.Count > 0)
                {
                    strResult.Append(@"<FILTER>
                                            <EXPRESSION>CATEGORYTYPE</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>ACTIVITYTYPE</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                            <FILTERID>3</FILTERID>
                                            <RELATIONSHIPNAME>MEASUREMENTTYPE_CATEGORIES</RELATIONSHIPNAME>
                                        </FILTER>");
                    // Trace for two values: ((1)AND(2)AND(3)AND((4)$FILTEROP$ (5))); for one
                    // value: ((1)AND(2)AND(3)AND(4)); in any other mode or with no values:
                    // ((1)AND(2)).
                    strFilterCom.Append("AND(3)AND(");
                    while (xpNodeIter.MoveNext())
                    {
                        strResult.AppendFormat(@"
                                                <FILTER>
                                                    <FILTERID>{0}</FILTERID>
                                                    <OPERATOR>{1}</OPERATOR>
                                                    <ISCASESENSITIVE>FALSE</ISCASESENSITIVE>
                                                    <EXPRESSION>CATEGORYVALUE</EXPRESSION>
                                                    <RELATIONSHIPNAME>MEASUREMENTTYPE_CATEGORIES</RELATIONSHIPNAME>", ++count, strOperator);
                        strResult.Append("<EXPRESSIONVALUE>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNodeIter.Current.Value) + "</EXPRESSIONVALUE>");
                        strResult.Append("</FILTER>");
                        //Form the filter combination string
                        if (xpNodeIter.CurrentPosition > 1)
                        {
                            strFilterCom.AppendFormat("{0} ({1})", strFilterOper, count);
                        }
                        else if (xpNodeIter.Count == 1)
                        {
                            strFilterCom.AppendFormat("{0}", count);
                        }
                        else
                        {
                            strFilterCom.AppendFormat("({0})", count);
                        }
                    }
                    // Closes the group opened by AND( above. The outer parenthesis is closed
                    // afterwards in every mode.
                    strFilterCom.Append(")");
                }
            }
            strFilterCom.Append(")</FILTERCOMBINATION>");
            strResult.Append(strFilterCom.ToString());
            strResult.Append("</FILTERLIST>");
            return strResult.ToString();
        }

        /// <summary>
        /// For new activity favourites will not be configured. Changing the filter accordingly.
        /// </summary>
        /// <param name="FilterXML"></param>
        /// <returns></returns>
        private string UpdateFilterXML_AddActivityNoFilters(string FilterXML)
        {
            // Splits the first FILTER whose EXPRESSION is ACTIVITYNUMBER into one FILTER per
            // comma-separated value. The copies go to the end of the root, with IDs starting two
            // above the matched filter's FILTERID, and the matched filter is then removed. A
            // single value keeps that filter as it is, though the returned text is reserialized.
            // Trace: FILTERID 3 with value A,B,C gives filters 5, 6 and 7 holding A, B and C.
            System.Xml.Linq.XElement XmlRoot=null;
            System.Xml.Linq.XElement XmlFilter = null;
            System.Xml.Linq.XElement XmlEle_Expr = null;
            string ExprValue = null;
            string[] ExprValueArray = null;
            System.Xml.Linq.XElement XmlFilter_New = null;
            bool bCreate = true;
            int FilterID = 0;
            System.Xml.Linq.XElement XEle_FilterID = null;

            XmlRoot = System.Xml.Linq.XElement.Load(System.Xml.XmlReader.Create(new System.IO.StringReader(FilterXML)));
            if (XmlRoot != null)
            {
                XmlEle_Expr = XmlRoot.XPathSelectElement("FILTER/EXPRESSION[text()='ACTIVITYNUMBER']");
                if (XmlEle_Expr != null)
                {
                    XmlFilter = XmlEle_Expr.Parent;
                    XmlFilter_New = XmlFilter;
                    XEle_FilterID = XmlFilter.Element("FILTERID");
                    if (XEle_FilterID != null)
                    {
                        // The FILTERID text must parse as an integer; Convert.ToInt32 throws
                        // otherwise.
                        FilterID = Convert.ToInt32(XEle_FilterID.Value) + 2;
                    }
                    XmlEle_Expr = XmlFilter.Element("EXPRESSIONVALUE");
                    if (XmlEle_Expr != null)
                    {
                        ExprValue = XmlEle_Expr.Value;
                        // Split keeps empty entries, so a trailing comma yields one more filter
                        // with an empty value.
                        ExprValueArray = ExprValue.Split(',');
                        if (ExprValueArray.Length == 1)
                        { bCreate = false; }
                        if (bCreate)
                        {
                            foreach (string exprVal in ExprValueArray)
                            {
                                // XmlFilter_New refers to the same element as XmlFilter.
                                // XContainer.Add clones an element that already has a parent, so
                                // each pass edits the matched filter and adds a snapshot holding
                                // the current value and ID.
                                XmlFilter_New.Element("EXPRESSIONVALUE").Value = exprVal;
                                XmlFilter_New.Element("FILTERID").Value = FilterID.ToString();
                                XmlRoot.Add(XmlFilter_New); FilterID++;
                            }
                        }
                    }
                    // At this point the matched filter holds the last value and ID, both of which
                    // are already present in the final copy.
                    if (bCreate)
                        XmlFilter.Remove();
                }
                // XElement.ToString returns the element indented and without an XML declaration.
                FilterXML = XmlRoot.ToString();
            }

            return FilterXML;
          
        }
            
    }
}
