/*
 * Helper routines for the marketing workbench facade that turn XML inputs and tenant configuration
 * files into XML fragments, URLs and HTML for list, search and contributor-assignment screens.
 * PrepareFilterCombination folds the FILTERID values of a filter document into one AND/OR
 * expression. GetGroupIDAndUserXML extracts member USER elements in a shape GetContributorXML
 * accepts, and InsertHTMLForAssignContributor uses getColumnHTMLForContributor to put a link cell
 * into each list row. Activity resource state is written with Selected attributes by
 * GetActivityResourceXML, read by GetSelectedActivityResourceID and cleared by
 * UpdateStateXMLForResourceType, while GetAssociatedAdditionalFacets builds relation fragments
 * that ConvertRelatedFacetsToGetHierarchialData rewrites. Several methods read the session, user,
 * tenant, language and theme properties inherited from BaseFacade, and every try block rethrows
 * what it catches.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using Welbeza;
using System.Web;
using System.IO;
using System.Data;
using System.Resources;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.PMFacade;


namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MWB_Helper : BaseFacade
    {
        /// <summary>
        /// This method will add new node to filter xml document in collection filter node 
        /// </summary>
        /// <param name="Ps_InputXML"></param>
        /// <param name="ListScreenName"></param>

        public void PrepareFilterCombination(ref string Ps_InputXML, string ListScreenName)
        {
            // Builds a boolean expression over the FILTERID values of the root's FILTER children
            // and appends it as a FILTERCOMBINATION element, then writes the whole document back
            // into Ps_InputXML. SB_FilterExpr collects filters joined by AND, and
            // StrBuilder_GrpUserExpr collects group or user filters joined by OR, so that matching
            // any one of those is enough while all the others must match. str_DelManagerExp holds
            // the FILTERID of a deliverable-manager filter on the DELIVERABLELIST screen until a
            // workflow filter can use it.
            XmlDocument XMLDoc_Input = null;
            XmlNode XmlNode_DocElement = null;
            XmlNode XmlNode_FilterComb = null;
            XmlNodeList XNodeList_FilterID = null;
            StringBuilder SB_FilterExpr = null;
            StringBuilder StrBuilder_GrpUserExpr = null;
            string str_DelManagerExp = null;

            try
            {
                SB_FilterExpr = new StringBuilder();
                StrBuilder_GrpUserExpr = new StringBuilder();

                XMLDoc_Input = new XmlDocument();
                XMLDoc_Input.LoadXml(Ps_InputXML);
                XmlNode_DocElement = XMLDoc_Input.DocumentElement;
                XNodeList_FilterID = XmlNode_DocElement.SelectNodes("FILTER");
                // With zero or one FILTER node no combination is built; the document is still
                // reserialized into Ps_InputXML below, so it comes back without a
                // FILTERCOMBINATION element.
                if (XNodeList_FilterID.Count > 1)
                {
                    foreach (XmlNode Xmlnode_FilterID in XNodeList_FilterID)
                    {
                        // The screen name is compared upper-cased, so "ProjectList" and
                        // "PROJECTLIST" take the same branch; it must not be null once two or more
                        // FILTER nodes exist. Every branch reads FILTERID and most also read
                        // EXPRESSION, so a FILTER lacking one of them makes SelectSingleNode
                        // return null and the property access throw.
                        if (ListScreenName.ToUpper() == "PROJECTLIST" ||
                            ListScreenName.ToUpper() == "REQUESTLIST" ||
                            ListScreenName.ToUpper() == "TASKLIST")
                        {
                            // Filters whose EXPRESSION is neither GROUPID nor USERID are ANDed;
                            // the first one opens two parentheses, "((id)", and the outer one is
                            // closed at the end. Example on PROJECTLIST with FILTERIDs 1 (STATUS),
                            // 2 (GROUPID) and 3 (USERID): SB_FilterExpr becomes "((1)" and
                            // StrBuilder_GrpUserExpr becomes "((2)OR(3)", which the closing steps
                            // below turn into "((1)AND((2)OR(3)))".
                            if (Xmlnode_FilterID.SelectSingleNode("EXPRESSION").InnerText.ToUpper() != "GROUPID" &&
                                Xmlnode_FilterID.SelectSingleNode("EXPRESSION").InnerText.ToUpper() != "USERID")
                            {
                                if (SB_FilterExpr.Length > 0)
                                {
                                    SB_FilterExpr.AppendFormat("AND({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                                else
                                {
                                    SB_FilterExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                            }
                            else
                            {
                                // Group and user filters form their own OR list with the same
                                // "((id)" opening; its outer parenthesis is closed once after the
                                // loop.
                                if (StrBuilder_GrpUserExpr.Length > 0)
                                {
                                    StrBuilder_GrpUserExpr.AppendFormat("OR({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                                else
                                {
                                    StrBuilder_GrpUserExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                            }
                        }
                        else if (ListScreenName.ToUpper() == "SEARCH_AND_COPY_DELIVERABLE")
                        {
                            // On this screen only USERID filters go into the OR list; a GROUPID
                            // filter is treated like any other filter and ANDed.
                            if (Xmlnode_FilterID.SelectSingleNode("EXPRESSION").InnerText.ToUpper() != "USERID")
                            {
                                if (SB_FilterExpr.Length > 0)
                                {
                                    SB_FilterExpr.AppendFormat("AND({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                                else
                                {
                                    SB_FilterExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                            }
                            else
                            {
                                if (StrBuilder_GrpUserExpr.Length > 0)
                                {
                                    StrBuilder_GrpUserExpr.AppendFormat("OR({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                                else
                                {
                                    StrBuilder_GrpUserExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                            }
                        }
                        else if (ListScreenName.ToUpper() == "DELIVERABLELIST")
                        {


                            // The deliverable-manager filter is not appended on its own. Its
                            // FILTERID is held and used only when a later WORKFLOWPROCESSID filter
                            // is reached while SB_FilterExpr is already non-empty. If no such
                            // filter follows, or the workflow filter came first, the manager id
                            // never appears in the combination. A second manager filter replaces
                            // the first.
                            if (Xmlnode_FilterID.SelectSingleNode("RELATIONSHIPNAME") != null && Xmlnode_FilterID.SelectSingleNode("RELATIONSHIPNAME").InnerText.ToUpper() == "DELIVERABLEMANAGER")
                            {
                                str_DelManagerExp = Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText;
                            }
                            else if (Xmlnode_FilterID.SelectSingleNode("EXPRESSION").InnerText.ToUpper() == "WORKFLOWPROCESSID")
                            {

                                // A workflow filter closes the AND group built so far and opens a
                                // new group, ORed with the held manager id if there is one.
                                // Example: FILTERIDs 1 (STATUS), 5 (manager) and 7
                                // (WORKFLOWPROCESSID) give "((1)", then "((1))AND((5)OR(7)", and
                                // the final ")" below makes "((1))AND((5)OR(7))". Without the
                                // manager filter the same input gives "((1))AND((7))".
                                if (SB_FilterExpr.Length > 0)
                                {
                                    if (!string.IsNullOrEmpty(str_DelManagerExp))
                                    {
                                        SB_FilterExpr.AppendFormat(")AND((" + str_DelManagerExp + ")OR({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                    }
                                    else
                                    {
                                        SB_FilterExpr.AppendFormat(")AND(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                    }
                                }
                                else
                                {
                                    // When the workflow filter is the first filter added, it
                                    // simply opens the expression, and any manager id held at this
                                    // point is not used.
                                    SB_FilterExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                            }
                            else
                            {

                                // Any other filter on DELIVERABLELIST is ANDed into the current
                                // group, which may be the group a workflow filter opened.
                                if (SB_FilterExpr.Length > 0)
                                {
                                    SB_FilterExpr.AppendFormat("AND({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                                else
                                {
                                    SB_FilterExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                            }
                        }
                        else if (ListScreenName.ToUpper() == "DELIVERABLELIST_NO_DEL_ID")
                        {
                            // On this screen WORKFLOWPROCESSID filters are dropped entirely, and
                            // every other filter is ANDed, group and user filters included.
                            if (Xmlnode_FilterID.SelectSingleNode("EXPRESSION").InnerText.ToUpper() != "WORKFLOWPROCESSID")
                            {
                                if (SB_FilterExpr.Length > 0)
                                {
                                    SB_FilterExpr.AppendFormat("AND({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                                else
                                {
                                    SB_FilterExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                                }
                            }
                        }
                        else
                        {
                            // Screen names not listed above treat every filter alike and AND all
                            // of them.
                            if (SB_FilterExpr.Length > 0)
                            {
                                SB_FilterExpr.AppendFormat("AND({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                            }
                            else
                            {
                                SB_FilterExpr.AppendFormat("(({0})", Xmlnode_FilterID.SelectSingleNode("FILTERID").InnerText);
                            }
                        }

                    }
                    // Closes the OR list's outer parenthesis, turning "((2)OR(3)" into
                    // "((2)OR(3))".
                    if (StrBuilder_GrpUserExpr.Length > 0)
                    {
                        StrBuilder_GrpUserExpr.Append(")");
                    }

                    // When ordinary filters exist, the closed OR list is ANDed inside the outer
                    // parenthesis and that parenthesis is then closed. When only group or user
                    // filters exist, the OR list alone is used. If neither builder received text,
                    // for example because every filter was a dropped workflow filter, no
                    // FILTERCOMBINATION element is added.
                    if (SB_FilterExpr.Length > 0)
                    {
                        if (StrBuilder_GrpUserExpr.Length > 0)
                        {
                            SB_FilterExpr.AppendFormat("AND{0}",StrBuilder_GrpUserExpr.ToString());
                        }
                        SB_FilterExpr.Append(")");
                        // The element is created by the input document and appended as the root's
                        // last child; its InnerText is escaped when the document is serialized.
                        XmlNode_FilterComb = XMLDoc_Input.CreateElement("FILTERCOMBINATION");
                        XmlNode_FilterComb.InnerText = SB_FilterExpr.ToString();
                        XmlNode_DocElement.AppendChild(XmlNode_FilterComb);
                    }
                    else if (StrBuilder_GrpUserExpr.Length > 0)
                    {
                        SB_FilterExpr.AppendFormat("{0}", StrBuilder_GrpUserExpr.ToString());
                        XmlNode_FilterComb = XMLDoc_Input.CreateElement("FILTERCOMBINATION");
                        XmlNode_FilterComb.InnerText = SB_FilterExpr.ToString();
                        XmlNode_DocElement.AppendChild(XmlNode_FilterComb);
                    }

                }
                // Ps_InputXML is replaced on every successful call, even when nothing was added,
                // so the caller gets the document as XmlDocument serializes it.
                Ps_InputXML = XMLDoc_Input.OuterXml;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Create backURL to be used for redirecting to Dashboard or Project List page from search screens
        /// </summary>
        /// <param name="GoToDashBoardPage">GoToDashBoardPage</param>
        /// <returns>BackURLForPredefinedSearch</returns>
        public string PrepareBackURLforPredefinedSearch(bool GoToDashBoardPage)
        {
            // Builds a root-relative URL to the dashboard page when GoToDashBoardPage is true and
            // to the project list page otherwise. Both carry the tenant, language, session and
            // user from the base facade, and TenantName fills {0} twice: once as the first path
            // segment and once as the TenantName query value.
            StringBuilder StrBld_BackURL = null;
            try
            {
                StrBld_BackURL = new StringBuilder();
                if (GoToDashBoardPage)
                {
                    StrBld_BackURL.AppendFormat("/{0}/Common/ASPX/DefaultScene_DefaultPage.aspx?TenantName={0}&Language={1}&SessionID={2}&UserID={3}", base.TenantName, base.CurrentLanguage, base.SessionID, base.UserID);
                }
                else
                {
                    StrBld_BackURL.AppendFormat("/{0}/MarketingWorkBench/ASPX/Manage_ProjectList.aspx?TenantName={0}&Language={1}&SessionID={2}&UserID={3}", base.TenantName, base.CurrentLanguage, base.SessionID, base.UserID);
                }
                return StrBld_BackURL.ToString();
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }


        /// <summary>
        /// Get the ActivityResource Data in XMLFormat based on the the ActivityNode
        /// </summary>
        /// <param name="ActivityNode">ActivityNode</param>
        /// <returns>ActivityXML</returns>
        public string GetActivityResourceXML(XmlNode ActivityNode)
        {

            // Serializes one activity's resources into an ACTIVITY fragment. A RESOURCE that has
            // an ACTUAL_RESOURCE/RESOURCE child is written with Selected='True' and with
            // SelectedGroupName taken from the actual resource's RESOURCETYPE. These are the
            // attributes GetSelectedActivityResourceID reads and UpdateStateXMLForResourceType
            // removes under ACTIVITYCOLLECTION/ACTIVITY. A null ActivityNode yields an empty
            // string rather than an empty ACTIVITY element.
            StringBuilder strBuilder_ActivityResXML = null;
            XmlNodeList Xnodelist_ActResourceNodes = null;
            XmlNode Xnode_ActualResource = null;
            string ResourceType = null;
            string DummyResourceType = null;

            try
            {
                strBuilder_ActivityResXML = new StringBuilder();
                if (ActivityNode != null)
                {
                    // ACTIVITYID is required; its text and each RESOURCEID are written into
                    // single-quoted attributes exactly as read.
                    strBuilder_ActivityResXML.AppendFormat("<ACTIVITY ActivityID='{0}'>", ActivityNode.SelectSingleNode("ACTIVITYID").InnerText);

                    Xnodelist_ActResourceNodes = ActivityNode.SelectNodes("ACTIVITY_RESOURCE/RESOURCE");

                    foreach (XmlNode Xnode_ActRes in Xnodelist_ActResourceNodes)
                    {
                        // Example: a RESOURCE with RESOURCEID 4 and RESOURCETYPE "Designer" whose
                        // ACTUAL_RESOURCE/RESOURCE has RESOURCETYPE "Studio" is written as
                        // ResourceID='4' Selected='True' SelectedGroupName='Studio'. Its
                        // RESOURCETYPE element holds "Designer", and both types pass through
                        // TrimAndReplaceSpecialChars.
                        if (Xnode_ActRes.SelectSingleNode("ACTUAL_RESOURCE/RESOURCE") != null)
                        {
                            Xnode_ActualResource = Xnode_ActRes.SelectSingleNode("ACTUAL_RESOURCE/RESOURCE");
                            ResourceType = Xnode_ActualResource.SelectSingleNode("RESOURCETYPE").InnerText;
                            DummyResourceType = Xnode_ActRes.SelectSingleNode("RESOURCETYPE").InnerText;

                            // The verbatim literal keeps its line break and indentation as
                            // whitespace inside the RESOURCE element.
                            strBuilder_ActivityResXML.AppendFormat(@"<RESOURCE ResourceID='{0}'  Selected='True' SelectedGroupName='{1}'>
										<RESOURCETYPE>{2}</RESOURCETYPE>
									", Xnode_ActRes.SelectSingleNode("RESOURCEID").InnerText, ResourceType.TrimAndReplaceSpecialChars(), DummyResourceType.TrimAndReplaceSpecialChars());
                            strBuilder_ActivityResXML.Append("</RESOURCE>");
                        }
                        else
                        {
                            // Resources without an actual resource get only the ResourceID
                            // attribute and their own RESOURCETYPE, so they are never found as the
                            // selected resource.
                            strBuilder_ActivityResXML.AppendFormat(@"<RESOURCE ResourceID='{0}'>
										<RESOURCETYPE>{1}</RESOURCETYPE>
									", Xnode_ActRes.SelectSingleNode("RESOURCEID").InnerText, Xnode_ActRes.SelectSingleNode("RESOURCETYPE").InnerText.TrimAndReplaceSpecialChars());
                            strBuilder_ActivityResXML.Append("</RESOURCE>");
                        }
                    }

                    strBuilder_ActivityResXML.AppendFormat("</ACTIVITY>");
                }
                return strBuilder_ActivityResXML.ToString();
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Add All Node (representing ResourceID, ResourceName, ResourceType, Selected) to ItemList XML 
        /// </summary>
        /// <param name="UserDoc">UserDoc (User XML)</param>
        /// <returns>UserXML (BindXMLToControl expects filter combos to be XML with Root as ItemList => Item)</returns>
        public string GetContributorXML(XPathDocument UserDoc)
        {

            // Turns every USER element found at any depth in UserDoc into an Item whose
            // DisplayValue is the name ALCommon.FormatUserName builds and whose Value is USERID,
            // then sorts those items by display name. A localized "select contributor" Item with
            // Value None and Selected='Yes' is placed in front. The returned string is a sequence
            // of Item elements with no ItemList root. Example: users named Zoe and Adam come back
            // as the placeholder item, then Adam, then Zoe.
            StringBuilder strBuilder_UserXML = null;
            XPathNavigator UserDocNavigator = null;
            XPathNodeIterator UserIterator = null;
            string UserID = null;
            string LoginName = null;
            string FirstName = null;
            string MiddleInitial = null;
            string LastName = null;
            string strUserName = null;
            string ContributorXML = null; ;
            string ContributorItemList = null;
            string ResursionContributor = null;
            XPathDocument sortedUserDocument = null;
            XPathExpression sortExpr=null;
            XPathNodeIterator sortedUserIterator =null;

            try
            {
                //Intialize Objects
                strBuilder_UserXML = new StringBuilder();
                XmlDocument UserXMLDoc = new XmlDocument();

                //Load the UserXML and INtialiaze 
                UserDocNavigator = UserDoc.CreateNavigator();
                // descendant::USER matches USER elements under any parent, so both a plain user
                // list and the SEARCHOUTPUTXML/USERCOLLECTION built by GetGroupIDAndUserXML can be
                // passed once loaded into an XPathDocument.
                UserIterator = UserDocNavigator.Select("descendant::USER");
                //Check if Any User Found
                if (UserIterator.Count > 0)
                {
                    strBuilder_UserXML.AppendFormat("<ItemList>");
                    while (UserIterator.MoveNext())
                    {
                        // Every USER must have USERID, LOGINNAME, FIRSTNAME, MIDDLEINITIAL and
                        // LASTNAME children; if one is missing, SelectSingleNode returns null and
                        // .Value throws.
                        UserID = UserIterator.Current.SelectSingleNode("USERID").Value;
                        LoginName = UserIterator.Current.SelectSingleNode("LOGINNAME").Value;
                        FirstName = UserIterator.Current.SelectSingleNode("FIRSTNAME").Value;
                        MiddleInitial = UserIterator.Current.SelectSingleNode("MIDDLEINITIAL").Value;
                        LastName = UserIterator.Current.SelectSingleNode("LASTNAME").Value;

                        strUserName = ALCommon.FormatUserName(FirstName, LastName, MiddleInitial, LoginName, ALCommon.GetUserNameFormat());
                        // Items are written as Selected='No' so that only the leading placeholder
                        // is preselected.
                        strBuilder_UserXML.AppendFormat("<Item Selected='No'><DisplayValue>{0}</DisplayValue><Value>{1}</Value></Item>"
                            , strUserName.TrimAndReplaceSpecialChars(), UserID);

                    }
                    // The ItemList wrapper exists only so the items can be parsed back and sorted;
                    // it is dropped when the sorted items are concatenated.
                    strBuilder_UserXML.AppendFormat("</ItemList>");

                    sortedUserDocument = new XPathDocument(new StringReader(strBuilder_UserXML.ToString()));
                    sortExpr = XPathExpression.Compile("ItemList/Item");
                    // The compiled ItemList/Item expression gets an ascending text sort key on
                    // DisplayValue, with no case order and no language given.
                    sortExpr.AddSort("DisplayValue", XmlSortOrder.Ascending, XmlCaseOrder.None, "", XmlDataType.Text);
                    sortedUserIterator = sortedUserDocument.CreateNavigator().Select(sortExpr);

                    while (sortedUserIterator.MoveNext())
                    {
                        // ResursionContributor starts null, and C# string concatenation treats
                        // null as empty, so the first item is appended without any leading text.
                        ResursionContributor += sortedUserIterator.Current.OuterXml;
                    }
                    ContributorXML = "<Item Selected='Yes'><DisplayValue>" + Localization.GetString("ALResource", base.TenantName, "MWB_Manage_AssignContributor_SelectContributor_Shared") + "</DisplayValue><Value>None</Value></Item>" + ResursionContributor;
                
                }
                else
                {
                    // With no users, only the placeholder item is returned.
                    ContributorXML = "<Item Selected='Yes'><DisplayValue>" + Localization.GetString("ALResource", base.TenantName, "MWB_Manage_AssignContributor_SelectContributor_Shared") + "</DisplayValue><Value>None</Value></Item>";
                }
                return ContributorXML;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Separates GroupID and from GroupXML. UserCollection for selected group is derived using GroupID
        /// </summary>
        /// <param name="GroupXML">GroupXML</param>
        /// <param name="UserCollectionXML">UserCollectionXml</param>
        /// <param name="GroupID">GroupID</param>
        public void GetGroupIDAndUserXML(string GroupXML, out string UserCollectionXML, out string GroupID)
        {

            // Splits a group search result into two parts: the GROUPID of the first GROUP (null if
            // there is none) and a SEARCHOUTPUTXML/USERCOLLECTION document holding copies of the
            // member USER elements. Members of every GROUP in the collection are copied, not only
            // those of the first group. If GroupXML is null, GroupID stays null and
            // UserCollectionXML is an empty string. A non-null input with no members still yields
            // the empty wrapper element pair.
            XPathDocument GroupDocument = null ;
            XPathNavigator GroupDocNavigator = null ;
            StringBuilder strBuilder_UserXML = new StringBuilder();
            XPathNodeIterator GroupIterator ;
            try
            {
                GroupID = null;
                if (GroupXML != null)
                {
                    GroupDocument = new XPathDocument(new StringReader(GroupXML));
                    GroupDocNavigator= GroupDocument.CreateNavigator();
                    if (GroupDocNavigator.SelectSingleNode("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUPID") != null)
                    {
                        GroupID = GroupDocNavigator.SelectSingleNode("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUPID").Value;
                    }
                    GroupIterator = GroupDocNavigator.Select("SEARCHOUTPUTXML/GROUPCOLLECTION/GROUP/GROUP_MEMBERUSER/USER");
                    strBuilder_UserXML.Append("<SEARCHOUTPUTXML><USERCOLLECTION>");
                    while (GroupIterator.MoveNext())
                    {
                        // OuterXml copies each USER element together with all its children, so the
                        // name fields stay available to GetContributorXML.
                        strBuilder_UserXML.Append(GroupIterator.Current.OuterXml);
                    }
                    strBuilder_UserXML.Append("</USERCOLLECTION></SEARCHOUTPUTXML>");
                }
                UserCollectionXML = strBuilder_UserXML.ToString();
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// get selected ActivityResourceID(GroupName/UserID) 
        /// </summary>

        ///<remarks>
        /// This function returns the selected resource id 
        ///(If no resources are selected it returns "NONE")
        /// </remarks>

        /// <param name="ActResDoc">The Activity resource document</param>
        /// <param name="StepID">The current Step ID</param>
        ///<returns>
        ///Returns resource id or "NONE" if no resources are selected
        ///</returns>
        public string GetSelectedActivityResourceID(XPathDocument ActResDoc, string StepID, out string SelectedResName)
        {
            // Looks in an ACTIVITYCOLLECTION document for the first RESOURCE marked
            // Selected='True' under the ACTIVITY whose ActivityID equals StepID. It returns that
            // ResourceID and sets SelectedResName from SelectedGroupName, which is empty if the
            // attribute is absent because GetAttribute returns an empty string for a missing
            // attribute. When the document is null or no selected resource exists, it returns the
            // literal "NONE" and leaves SelectedResName null.
            XPathNavigator ActResDocNavigator = null;
            StringBuilder strBld_Query = null;

            try
            {
                strBld_Query = new StringBuilder();
                SelectedResName = null;
                if (ActResDoc != null)
                {
                    // StepID is inserted without quotes, so the predicate compares @ActivityID as
                    // a number: StepID "7" matches ActivityID='7' and also ActivityID='07'.
                    // UpdateStateXMLForResourceType quotes its id and compares strings instead.
                    strBld_Query.AppendFormat("ACTIVITYCOLLECTION/ACTIVITY[@ActivityID={0}]/RESOURCE[@Selected='True']", StepID);
                    ActResDocNavigator = ActResDoc.CreateNavigator();
                    ActResDocNavigator = ActResDocNavigator.SelectSingleNode(strBld_Query.ToString());

                    if (ActResDocNavigator != null)
                    {
                        SelectedResName = ActResDocNavigator.GetAttribute("SelectedGroupName", "");
                        return ActResDocNavigator.GetAttribute("ResourceID", "");
                    }
                }
                return "NONE";
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// For adding the contributor column HTML in ListSourceXML. 
        /// </summary>
        /// <param name="HiddenBtnID">HiddenBtnID</param>
        /// <param name="ModContList">ModContList</param>
        /// <param name="ListSourceXML">ListSourceXML</param>
        /// <returns>ModifiedListSourceXML</returns>
        public string InsertHTMLForAssignContributor(string HiddenBtnID, List<ModifyContributor> ModContList, string ListSourceXML)
        {
            // Rewrites each Data/Group/Row of the list source, replacing the RESOURCETYPES
            // column's text with the cell HTML getColumnHTMLForContributor builds from that row's
            // RESOURCEID and a display name. The name is the row's RESOURCENAME, unless
            // ModContList has an entry accepted by ContributorFilter.CompareDummyResourceName for
            // that name with a non-empty ActualResourceName; in that case the actual name is used.
            // The modified document is returned as a string.
            XmlDocument xmlDoc = null;
            XmlNodeList xmlNode_RowsList = null;
            XmlNode xmlNode_TableColumn = null;
            string strResourceName = null;
            string strResourceID = null;
            ModifyContributor modItem = null;
            Predicate<ModifyContributor> pred = null;
            ContributorFilter cf = null;


            try
            {
                xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(ListSourceXML);
                xmlNode_RowsList = xmlDoc.DocumentElement.SelectNodes("Data/Group/Row");

                foreach (XmlNode xmlNode_Row in xmlNode_RowsList)
                {

                    // Each row must contain RESOURCETYPES, RESOURCENAME and RESOURCEID columns; if
                    // one is missing, a null node is dereferenced and an exception is thrown.
                    xmlNode_TableColumn = xmlNode_Row.SelectSingleNode("Column[@Name='RESOURCETYPES']");
                    strResourceName = xmlNode_Row.SelectSingleNode("Column[@Name='RESOURCENAME']").InnerText;

                    ModifyContributor test = new ModifyContributor("", strResourceName);
                    if (ModContList != null)
                    {
                        cf = new ContributorFilter("", strResourceName);
                        pred = cf.CompareDummyResourceName;
                        // List.Find returns the first entry the predicate accepts, or null, so
                        // with several matches only the first is used. A null ModContList skips
                        // the lookup and keeps the row's own name.
                        modItem = ModContList.Find(pred);
                        if (modItem != null)
                        {
                            if (!string.IsNullOrEmpty(modItem.ActualResourceName))
                            {
                                strResourceName = modItem.ActualResourceName;
                            }
                        }


                    }

                    strResourceID = xmlNode_Row.SelectSingleNode("Column[@Name='RESOURCEID']").InnerText;

                    // Assigning InnerText stores the HTML as escaped text rather than as child
                    // elements, so the list control receives it as the column's string value.
                    xmlNode_TableColumn.InnerText = getColumnHTMLForContributor(strResourceID, strResourceName, HiddenBtnID);
                }
                return xmlDoc.OuterXml;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        ///<summary>
        /// Prepare the Column HTML to be displayed in ListControl 
        /// </summary>

        public string getColumnHTMLForContributor(string ResourceID, string ResourceName, string HiddenBtnID)
        {
            // Returns a one-row, three-cell table: the resource name, a spacer image, and an add
            // icon linked to a script call that opens SelectResourceType.aspx in a 500 by 500
            // window. The page's query string is sent as a single Param value produced by
            // ALSolutionCommon.EncryptURL over the session, user, tenant, solution, language,
            // ResourceID and HiddenBtnID values, with FromScreen fixed to AssignContributor. The
            // capacities given to the builders are only starting sizes, since a StringBuilder
            // grows as needed.
            StringBuilder strBuilder_ColumnHTML = null;
            StringBuilder strBuilder_ImgString = null;
            StringBuilder strBuilder_URL = null;
            StringBuilder strBuilder_ParamStringForAspxUrl = null;
            StringBuilder strBuilder_AspxUrl = null;
            ALSolutionCommon ALSolutionCommonClassObj = null;
            try
            {
                //Initailize Objects
                strBuilder_ColumnHTML = null;
                strBuilder_URL = null;
                strBuilder_ParamStringForAspxUrl = null;
                strBuilder_ColumnHTML = new StringBuilder(200);
                strBuilder_URL = new StringBuilder(100);
                strBuilder_ParamStringForAspxUrl = new StringBuilder(80);
                strBuilder_AspxUrl = new StringBuilder(50);
                strBuilder_ImgString = new StringBuilder(50);
                ALSolutionCommonClassObj = new ALSolutionCommon();

                //Prepare Url to the image
                strBuilder_ImgString.AppendFormat(@"/{0}/App_Themes/{1}/images/icon_Large_Add_Values.gif", base.TenantName, base.ThemeName);

                // Prepare URL for the hyperlink
                strBuilder_ParamStringForAspxUrl.AppendFormat("SessionID={0}&UserID={1}&TenantName={2}&SolutionName={3}&Language={4}&ResourceID={5}&HiddenBtnID={6}&FromScreen=AssignContributor"
                    , base.SessionID, base.UserID, base.TenantName, base.SolutionName, base.CurrentLanguage, ResourceID, HiddenBtnID);
                // Every parameter travels inside the encrypted Param value rather than as a
                // separate query value.
                strBuilder_AspxUrl.AppendFormat("SelectResourceType.aspx?Param={0}", ALSolutionCommonClassObj.EncryptURL(strBuilder_ParamStringForAspxUrl.ToString()));
                // OpenNewWindow is a client-side function called by name with the relative page
                // URL, the target "_new" and the window feature string.
                strBuilder_URL.AppendFormat("javascript:OpenNewWindow('{0}','_new','left=150,top=150,width=500,height=500,scrollbars=yes')", strBuilder_AspxUrl.ToString());

                //Add HTML
                strBuilder_ColumnHTML.Append("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" style=\"width:100%;\">");
                strBuilder_ColumnHTML.Append("<tr><td class=\"Text\" style=\"width:90%;\">");
                // The name passes through TrimAndReplaceSpecialChars before it is placed in the
                // cell markup.
                strBuilder_ColumnHTML.Append(ResourceName.TrimAndReplaceSpecialChars());
                strBuilder_ColumnHTML.Append("</td><td class=\"Text\">");
               
                
                strBuilder_ColumnHTML.AppendFormat("<img src=\"/{0}/App_Themes/{1}/Images/spacer.gif\" alt=\"\" height=\"1px\"/></td><td>", base.TenantName, base.ThemeName);
                strBuilder_ColumnHTML.AppendFormat("<a href=\"{0}\"><img src=\"{1}\" alt=\"\" style='border: 0;'></img></a>", strBuilder_URL.ToString(), strBuilder_ImgString.ToString());
                strBuilder_ColumnHTML.Append("</td></tr></table>");
                return strBuilder_ColumnHTML.ToString();
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// For getting the formconfigurationXMLPath for built-in screens based on whether xml file is modified or not.
        /// Default file used to render control has been renamed as _backup.xml. So method can now identify modified xml file
        /// </summary>
        /// <param name="BuiltInFormName">BuiltInFormName</param>
        /// <param name="DynamicFormName">DynamicFormName</param>
        /// <param name="strSelectedFormName">Out: SelectedFormName</param>
        /// <returns>FormConfigurationXMLPath</returns>
        public string GetFormConfigXMLPath(string BuiltInFormName, string DynamicFormName, out string strSelectedFormName)
        {
            // Chooses between a dynamic form configuration and the built-in one. Both names get
            // the "_FormConfiguration" suffix and are resolved through
            // ALSolutionCommon.GetFormConfigurationXMLPath under MarketingWorkBench for the
            // current tenant. The dynamic path wins only if DynamicFormName is non-empty and a
            // file exists at that path; otherwise the built-in path is returned without any
            // existence check. strSelectedFormName receives the unsuffixed name of the form
            // chosen. Example: BuiltInFormName "Brief" with no file for "BriefCustom" returns the
            // path for "Brief_FormConfiguration" and sets "Brief".
            StringBuilder strBuilder_FormConfigPath = null;
            StringBuilder strBuilder_BuiltInFormNamePath = null;
            string Str_BuiltInFormName = null;
            string Str_DynamicFormName = null;

            try
            {
                strBuilder_FormConfigPath = new StringBuilder();
                strBuilder_BuiltInFormNamePath = new StringBuilder();
                ALSolutionCommon.GetInstallationDir();

                //Now get the BuiltIn page as a default value
                Str_BuiltInFormName = BuiltInFormName + "_FormConfiguration";
                strBuilder_BuiltInFormNamePath.Append(ALSolutionCommon.GetFormConfigurationXMLPath(base.TenantName, "MarketingWorkBench", Str_BuiltInFormName));

                if (DynamicFormName != null && DynamicFormName != "")
                {
                    Str_DynamicFormName = DynamicFormName + "_FormConfiguration";
                    strBuilder_FormConfigPath.Append(ALSolutionCommon.GetFormConfigurationXMLPath(base.TenantName, "MarketingWorkBench", Str_DynamicFormName));
                    // File.Exists returns false rather than throwing for an invalid or
                    // inaccessible path, so such cases fall back to the built-in form.
                    if (File.Exists(strBuilder_FormConfigPath.ToString()))
                    {
                        strSelectedFormName = DynamicFormName;
                        return strBuilder_FormConfigPath.ToString();
                    }
                }
                strSelectedFormName = BuiltInFormName;
                return strBuilder_BuiltInFormNamePath.ToString();
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Gets the Additional Facets
        /// </summary>
        /// <param name="str_PackageDefinitionID"></param>
        /// <param name="str_ProcessDefinitionID"></param>
        /// <param name="str_ActivityDefinitionID"></param>
        /// <param name="bool_ActivityFacetsReq"></param>
        /// <param name="str_ProcessAssocatedFacets"></param>
        /// <param name="str_ActivityAssociatedFacets"></param>
        /// <returns></returns>
        public string GetAssociatedAdditionalFacets(string str_PackageDefinitionID, string str_ProcessDefinitionID, string str_ActivityDefinitionID ,bool bool_ActivityFacetsReq, out string str_ProcessAssocatedFacets, out string str_ActivityAssociatedFacets)
        {
            // Fetches a process definition through PMFacadeClass and returns it unchanged, and
            // also builds relation fragments for a facet request. str_ProcessAssocatedFacets lists
            // the process's related facets, and str_ActivityAssociatedFacets lists activity facets
            // when bool_ActivityFacetsReq is true. Each fragment is a run of self-closing elements
            // named after a relationship with Type='RELATION', the form
            // ConvertRelatedFacetsToGetHierarchialData reads. Both out values are null when no
            // definition comes back, and the process fragment is also null when the definition
            // lacks a WORKFLOWPROCESS root.
            try
            {
                str_ProcessAssocatedFacets = null;
                str_ActivityAssociatedFacets = null;
                string str_ProcessDefXML = null;
                string str_ProcessDef = null;
                XPathDocument xPathDoc_ProcessDef = null;
                XPathNavigator xpathNav_ProcessNode = null;
                XPathNavigator xpathNav_ActivityNode = null;
                XPathNodeIterator xpathnd_Iterator = null;
                XPathNodeIterator xpathnd_FacetIterator = null;
                XPathNodeIterator xpathnd_ActivityDefIte = null;
                StringBuilder strProcessRelations = new StringBuilder(100);
                StringBuilder strActivityRelations = new StringBuilder(100); 
                string error = null;
                XPathDocument xPathDocerr = null;
                XPathNavigator xPathNavErr = null;

                PMFacadeClass pmFacadeObject = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);

                str_ProcessDef = pmFacadeObject.GetProcessDefinitionByID(str_PackageDefinitionID, str_ProcessDefinitionID, out error);
                // An empty definition that comes with an error XML is parsed for ERROR/MESSAGE,
                // and the "not found" text is compared case-insensitively by upper-casing both
                // sides. When the error parses, this branch always ends with the empty or null
                // definition returned and both out values null. An empty definition with no error
                // skips both branches and returns the same way.
                if (string.IsNullOrEmpty(str_ProcessDef) && !string.IsNullOrEmpty(error))
                {
                    xPathDocerr = new XPathDocument(new StringReader(error));
                    xPathNavErr = xPathDocerr.CreateNavigator().SelectSingleNode("ERROR/MESSAGE");
                    if (xPathNavErr != null && xPathNavErr.Value.ToUpper() == "Process node with the given process id not found.".ToUpper())
                    {
                        str_ProcessDef = null;
                    }
                }
                else if (!string.IsNullOrEmpty(str_ProcessDef))
                {
                    // The definition is parsed from a MemoryStream over the bytes ALCommon.RetByte
                    // returns for the string, and only a WORKFLOWPROCESS root element is used.
                    xPathDoc_ProcessDef = new XPathDocument(new MemoryStream(ALCommon.RetByte(str_ProcessDef)));
                    xpathNav_ProcessNode = xPathDoc_ProcessDef.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");
                    if (xpathNav_ProcessNode != null)
                    {

                        // The process fragment always starts with PROCESS_INFORMATION and
                        // WORKFLOWPROCESS_WORKFLOWINFORMATION relations, which carry no
                        // GetAllFacets attribute. It is followed by one element for each
                        // PROCESS_RELATEDFACETS/FACET whose RELATIONSHIPNAME is present and
                        // non-empty, with duplicates kept. Example: facets BUDGET and OWNER add
                        // "<BUDGET Type='RELATION' GetAllFacets='FALSE' /><OWNER Type='RELATION'
                        // GetAllFacets='FALSE' />".
                        strProcessRelations.Append(@"<PROCESS_INFORMATION Type='RELATION' />
                                                                <WORKFLOWPROCESS_WORKFLOWINFORMATION Type='RELATION' />");
                        xpathnd_Iterator = xpathNav_ProcessNode.Select("PROCESS_RELATEDFACETS/FACET");

                        while (xpathnd_Iterator.MoveNext())
                        {
                            if (xpathnd_Iterator.Current.SelectSingleNode("RELATIONSHIPNAME") != null
                                && !string.IsNullOrEmpty(xpathnd_Iterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value))
                            {
                                strProcessRelations.Append("<" + xpathnd_Iterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value + " Type='RELATION' GetAllFacets='FALSE' />");
                            }
                        }
                        str_ProcessAssocatedFacets = strProcessRelations.ToString();
                    }
                    // The activity branch reads through xpathNav_ProcessNode, so it relies on the
                    // WORKFLOWPROCESS root found above. Its fragment always starts with
                    // ACTIVITY_INFORMATION and ACTIVITY_WEBSERVICE relations.
                    if (bool_ActivityFacetsReq)
                    {
                        strActivityRelations.Append(@"<ACTIVITY_INFORMATION Type='RELATION' />
                                                             <ACTIVITY_WEBSERVICE Type='RELATION' />");
                        if (!string.IsNullOrEmpty(str_ActivityDefinitionID))
                        {
                            // The activity id is inserted unquoted, so ACTIVITYID is compared as a
                            // number. The facets of that activity are appended in order without
                            // the emptiness or duplicate checks used elsewhere, so each FACET here
                            // must have a RELATIONSHIPNAME.
                            xpathNav_ActivityNode = xpathNav_ProcessNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID = " + str_ActivityDefinitionID + "]");
                            if (xpathNav_ActivityNode != null)
                            {
                                xpathnd_FacetIterator = xpathNav_ActivityNode.Select("ACTIVITY_RELATEDFACETS/FACET");
                                while (xpathnd_FacetIterator.MoveNext())
                                {
                                    strActivityRelations.Append("<" + xpathnd_FacetIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value + " Type='RELATION' GetAllFacets='FALSE' />");
                                }
                            }
                        }
                        else 
                        {   
                            // Without an activity id, the facets of every activity whose
                            // IMPLEMENTATIONTYPE is 'Task' are merged into one list.
                            xpathnd_ActivityDefIte = xpathNav_ProcessNode.Select("PROCESS_ACTIVITY/ACTIVITY[IMPLEMENTATIONTYPE = 'Task']");
                            while (xpathnd_ActivityDefIte.MoveNext())
                            {
                                xpathNav_ActivityNode = xpathnd_ActivityDefIte.Current;
                                xpathnd_FacetIterator = xpathNav_ActivityNode.Select("ACTIVITY_RELATEDFACETS/FACET");

                                while (xpathnd_FacetIterator.MoveNext())
                                {
                                    // A relation is added only if the text "<NAME Type='RELATION'"
                                    // is not already present, and the space after the name keeps
                                    // OWNER from matching OWNER2. Example: task A with BUDGET and
                                    // OWNER plus task B with OWNER yield BUDGET and OWNER once
                                    // each, after the two fixed relations.
                                    if (!strActivityRelations.ToString().Contains("<" + xpathnd_FacetIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value + " Type='RELATION'"))
                                    {
                                        strActivityRelations.Append("<" + xpathnd_FacetIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value + " Type='RELATION' GetAllFacets='FALSE' />");
                                    }
                                }  
                            }    
                        }
                        str_ActivityAssociatedFacets = strActivityRelations.ToString();
                    }
                    
                }
                return str_ProcessDef;

            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// This function is used for converting the Relations obetained in deliverable drapper info into format used for the hierarchial search 
        /// (<RELATIONSHIP NAME="PARTICIPANT"><SEARCHALLFACETS>TRUE</SEARCHALLFACETS></RELATIONSHIP>)
        /// </summary>
        /// <param name="str_ProcessAssociatedFacets">This variable conatin the original relation at process level , and will be over written by the new converted relations</param>
        public void ConvertRelatedFacetsToGetHierarchialData (ref string str_ProcessAssociatedFacets)
        {
            // Rewrites a relation fragment from GetAssociatedAdditionalFacets in place into
            // RELATIONSHIP elements. The fragment is wrapped in a Root element so that several
            // top-level elements can be parsed as one document. Each child becomes RELATIONSHIP
            // NAME='name', and it gets a SEARCHALLFACETS TRUE child only when its GetAllFacets
            // attribute is exactly "TRUE", compared case-sensitively.
            XPathDocument xPathDoc_ProcessDef = null;
            XPathNodeIterator xpathnd_ProcessFacetIte = null;
            StringBuilder strBldProcessRelations = new StringBuilder();

            try
            {
                str_ProcessAssociatedFacets = "<Root>" + str_ProcessAssociatedFacets + "</Root>";

                xPathDoc_ProcessDef = new XPathDocument(new StringReader(str_ProcessAssociatedFacets));

                // Example: "<PROCESS_INFORMATION Type='RELATION' /><BUDGET Type='RELATION'
                // GetAllFacets='FALSE' />" becomes "<RELATIONSHIP
                // NAME='PROCESS_INFORMATION'></RELATIONSHIP><RELATIONSHIP
                // NAME='BUDGET'></RELATIONSHIP>". Because GetAssociatedAdditionalFacets writes
                // only 'FALSE' or no attribute, its output never gains SEARCHALLFACETS here.
                xpathnd_ProcessFacetIte = xPathDoc_ProcessDef.CreateNavigator().Select("Root/child::node()");

                while (xpathnd_ProcessFacetIte.MoveNext())
                {
                    strBldProcessRelations.Append("<RELATIONSHIP NAME='" + xpathnd_ProcessFacetIte.Current.Name + "'>");
                    if (xpathnd_ProcessFacetIte.Current.GetAttribute("GetAllFacets","").Equals("TRUE")) {
                    strBldProcessRelations.Append(@"<SEARCHALLFACETS>TRUE</SEARCHALLFACETS>
                                                        </RELATIONSHIP>");
                    } else
                    {
                        strBldProcessRelations.Append("</RELATIONSHIP>");
                    }
                }

                // If the fragment has no child nodes, the parameter keeps the wrapped value, so a
                // null or empty input comes back as "<Root></Root>".
                if (strBldProcessRelations.Length > 0)
                {
                    str_ProcessAssociatedFacets = strBldProcessRelations.ToString();
                }
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Update the State XML file for the Resource Type. This is added at the end as the final user contributer 
        /// is not defined for all Resource Type 
        /// </summary>
        /// <param name="StepResourceFileName">StepResourceFileName</param>
        /// <param name="ActivityID">ActivityID</param>
        public void UpdateStateXMLForResourceType(string StepResourceFileName, string ActivityID)
        {
            // Clears the selection mark from an activity's resource in a state file in the
            // session's temp folder, located by appending StepResourceFileName to
            // ALSolutionCommon.GetTempPath for the current SessionID. If the file, the ACTIVITY
            // with the given ActivityID or a selected RESOURCE is missing, nothing is written.
            // After a save, GetSelectedActivityResourceID no longer finds that resource as
            // selected for the activity.
            string str_FileName = null;
            XmlDocument xmlDoc = null;
            XmlNode xmlNode_Activity = null;
            XmlNode xmlNode_Resource = null;


            try
            {
                //Get the path of the file that we need to update
                str_FileName = ALSolutionCommon.GetTempPath(base.SessionID.ToString()) + StepResourceFileName;

                if (File.Exists(str_FileName))
                {
                    xmlDoc = new XmlDocument();
                    xmlDoc.Load(str_FileName);

                    // ActivityID is quoted here, so ActivityID attributes are matched as exact
                    // strings: "7" matches '7' but not '07'.
                    xmlNode_Activity = xmlDoc.SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY[@ActivityID='" + ActivityID + "']");
                    if (xmlNode_Activity != null)
                    {
                        // Only the first RESOURCE with Selected='True' is cleared, and both
                        // attributes GetActivityResourceXML wrote for it, Selected and
                        // SelectedGroupName, are removed.
                        xmlNode_Resource = xmlNode_Activity.SelectSingleNode("RESOURCE[@Selected='True']");
                        if (xmlNode_Resource != null)
                        {
                            ((XmlElement)xmlNode_Resource).RemoveAttribute("Selected");
                            ((XmlElement)xmlNode_Resource).RemoveAttribute("SelectedGroupName");

                            // The document is saved back over the same file only after a change
                            // has been made.
                            xmlDoc.Save(str_FileName);
                        }
                    }
                }
            }
            catch (Exception Err)
            {
                throw Err;
            }

        }

        /// <summary>
        /// Method to display the value of he Brief Library Info panel
        /// </summary>
        /// <param name="xmlNode_FieldNode">FieldNode</param>
        /// <param name="str_BriefInitiator">Briefinitiator</param>
        /// <param name="str_BriefInitiatorID">BriefInitiatorID</param>
        public void ShowBriefInitiator(ref XmlNode xmlNode_FieldNode, string str_BriefInitiator, string str_BriefInitiatorID)
        {
            // Replaces the field node's contents with a Value element holding a link whose onclick
            // script opens the ROUserDetails page for str_BriefInitiatorID. The page opens in a
            // 700 by 300 popup centred on the parent window's screen. A null node is left alone,
            // and only the node's contents change, never the reference itself.
            StringBuilder strBuilder_BriefInit = null;
            ALSolutionCommon ALSolutionCommonClassObj = null;
            try
            {
                if (xmlNode_FieldNode != null)
                {
                    ALSolutionCommonClassObj = new ALSolutionCommon();
                    strBuilder_BriefInit = new StringBuilder(200);
                    // The details URL carries the language, tenant, user and session from the base
                    // facade plus RequestedUserID, and it passes through
                    // EncodeURLForResponseRedirects before it is placed in the script.
                    strBuilder_BriefInit.Append("/" + base.TenantName + "/Common/ASPX/ROUserDetails.aspx?Language=" + base.CurrentLanguage + "&TenantName=" + base.TenantName + "&UserID=" + base.UserID + "&SessionID=" + base.SessionID + "&RequestedUserID=" + str_BriefInitiatorID);

                    // Setting InnerXml parses the string as markup, so the link becomes real child
                    // elements. The display name is HTML-encoded first so that characters such as
                    // < or & in it are written as entities. Centring example: on a screen 1080
                    // pixels high, the top offset is (1080 - 300) / 2 = 390.
                    xmlNode_FieldNode.InnerXml = "<Value><a href='#' onclick=\"javascript:var windowtop = (window.parent.screen.height - 300)/2; var windowleft = (window.parent.screen.width - 700) /2; window.open('" + ALSolutionCommonClassObj.EncodeURLForResponseRedirects(strBuilder_BriefInit.ToString()) + "','_blank','menubar=0,toolbar=0,height=300,width=700,resizable=1,top=' + windowtop + ',left=' + windowleft);\" Class='TextLink'>" + HttpUtility.HtmlEncode(str_BriefInitiator) + "</a></Value>";
                }
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// returns a string value which is returned by the method as a date stamp. This is returned so that the minions can 
        /// be differentiated from each other specially when someone wants to add a minion after deleting the deliverable for which the minion was created
        /// </summary>
        /// <returns></returns>
        public string GetTimeStamp()
        { 
            // Concatenates the local time's day, month, year, hour, minute, second and millisecond
            // with no padding or separators. For example, day 3 and month 11 start the string with
            // "311". Because each part's width varies, the length varies too, and the parts cannot
            // be split apart again.
            string Timestamp = null;
            System.DateTime Time;
            Time = new DateTime();
            
            try
            {
                Time = System.DateTime.Now;
                Timestamp = Time.Day.ToString() + Time.Month.ToString() + Time.Year.ToString() + Time.Hour.ToString() + Time.Minute.ToString() + Time.Second.ToString() + Time.Millisecond.ToString();
                return (Timestamp);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// This method gets the activity path seperator for Strategy Planner, and replaces the $ALP$ string with the defined separator.
        /// </summary>
        /// <param name="ActivityPath"></param>
        public void GetActivityPathSeparator(ref string ActivityPath)
        {
            // Reads the StrategicPlanner SolutionConfiguration file for the tenant on each call
            // and replaces every "$ALP$" marker in ActivityPath. The replacement is the configured
            // ACTIVITYPATHCONFIGURATION/SEPARATOR padded by single spaces, or " >> " when no
            // separator is configured. Example: "Plan$ALP$Launch" becomes "Plan >> Launch" by
            // default, or "Plan / Launch" with separator "/". The file must have a
            // SolutionConfiguration root element, and ActivityPath must not be null.
            XPathDocument xpathDoc_Solution = null;
            XPathNavigator xpathNav_XML = null;
            XPathNavigator xpathNav_XMLNode = null;
            XPathNavigator xpathNav_Sep = null;
            string str_SepValue = null;
            string str_sucInPath = null;

            try
            {
                str_sucInPath = ALSolutionCommon.GetConfigurationXMLPath(base.TenantName, "StrategicPlanner", "", "SolutionConfiguration");
                xpathDoc_Solution = new XPathDocument(str_sucInPath);
                xpathNav_XML = xpathDoc_Solution.CreateNavigator();
                xpathNav_XMLNode = xpathNav_XML.SelectSingleNode("SolutionConfiguration");

                xpathNav_Sep = xpathNav_XMLNode.SelectSingleNode("ACTIVITYPATHCONFIGURATION/SEPARATOR");
                if (xpathNav_Sep != null)
                {
                    str_SepValue = xpathNav_Sep.Value;
                    ActivityPath = ActivityPath.Replace("$ALP$", " " + str_SepValue + " ");
                }
                else
                {
                    ActivityPath = ActivityPath.Replace("$ALP$", " >> ");
                }
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// This method gets the activity nomenclature based on the activity level to display on the html
        /// </summary>
        /// <param name="ActivityLevel">Activity Level of the Activity</param>
        /// <returns>string</returns>
        public string GetActivityNomenclature(string ActivityLevel)
        {
            // Looks up the singular display name for an activity level in the same configuration
            // file. If the file has no ACTIVITYLEVEL_NOMENCLATURE section, the name is "Marketing
            // Activity". If the section exists but has no ACTIVITYLEVEL with a matching Level
            // attribute, null is returned. Level is matched as a quoted string, so "1" does not
            // match "01", and a matching entry must have a SINGULARNAME child.
            XPathDocument xpathDoc_Solution = null;
            XPathNavigator xpathNav_XML = null;
            XPathNavigator xpathNav_XMLNode = null;
            XPathNavigator xpathNav_ActLevel = null;
            XPathNavigator xpathNav_ActNode = null;
            string str_sucInPath = null;
            string str_ActivityNomenSing = null;

            try
            {
                str_sucInPath = ALSolutionCommon.GetConfigurationXMLPath(base.TenantName, "StrategicPlanner", "", "SolutionConfiguration");
                xpathDoc_Solution = new XPathDocument(str_sucInPath);
                xpathNav_XML = xpathDoc_Solution.CreateNavigator();
                xpathNav_XMLNode = xpathNav_XML.SelectSingleNode("SolutionConfiguration");

                xpathNav_ActLevel = xpathNav_XMLNode.SelectSingleNode("ACTIVITYLEVEL_NOMENCLATURE");
                if (xpathNav_ActLevel != null)
                {
                    xpathNav_ActNode = xpathNav_ActLevel.SelectSingleNode("ACTIVITYLEVEL[@Level='" + ActivityLevel + "']");
                    if (xpathNav_ActNode != null)
                    {
                        str_ActivityNomenSing = xpathNav_ActNode.SelectSingleNode("SINGULARNAME").Value;
                    }
                }
                else
                {
                    str_ActivityNomenSing = "Marketing Activity";
                }
                return str_ActivityNomenSing;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        /// <summary>
        /// This method gets the activity nomenclature based on the activity level and set the html
        /// This method gets the activity path seperator for Strategy Planner
        /// </summary>
        /// <param name="ActivityLevel">Activity Level of the Activity</param>
        /// <param name="ActivityID">ActivityID of Activity</param>
        /// <param name="ActivityPath">ActivityPath of Activity</param>
        /// <param name="bAccessPresent">Is Access Present for MarketingActivity Config XML(false if Access string is not matched with user roles)</param>
        public string GetMarketingActivityInfo(string ActivityLevel, string ActivityID, ref string ActivityPath, ref bool bAccessPresent)
        {
            // Does the work of GetActivityPathSeparator and GetActivityNomenclature with one load
            // of the configuration file, then sets bAccessPresent from CheckForMAAccess for
            // ActivityID. The incoming value of bAccessPresent is ignored. Because ActivityPath is
            // a ref parameter, the caller's path has already been rewritten if a later step, such
            // as the nomenclature lookup, throws.
            XPathDocument xpathDoc_Solution = null;
            XPathNavigator xpathNav_XML = null;
            XPathNavigator xpathNav_XMLNode = null;
            XPathNavigator xpathNav_ActLevel = null;
            XPathNavigator xpathNav_ActNode = null;
            XPathNavigator xpathNav_Sep = null;
            string str_SepValue = null;
            string str_sucInPath = null;
            string str_ActivityNomenSing = null;

            try
            {
                str_sucInPath = ALSolutionCommon.GetConfigurationXMLPath(base.TenantName, "StrategicPlanner", "", "SolutionConfiguration");
                xpathDoc_Solution = new XPathDocument(str_sucInPath);
                xpathNav_XML = xpathDoc_Solution.CreateNavigator();
                xpathNav_XMLNode = xpathNav_XML.SelectSingleNode("SolutionConfiguration");

                xpathNav_Sep = xpathNav_XMLNode.SelectSingleNode("ACTIVITYPATHCONFIGURATION/SEPARATOR");
                if (xpathNav_Sep != null)
                {
                    str_SepValue = xpathNav_Sep.Value;
                    ActivityPath = ActivityPath.Replace("$ALP$", " " + str_SepValue + " ");
                }
                else
                {
                    ActivityPath = ActivityPath.Replace("$ALP$", " >> ");
                }

                xpathNav_ActLevel = xpathNav_XMLNode.SelectSingleNode("ACTIVITYLEVEL_NOMENCLATURE");
                if (xpathNav_ActLevel != null)
                {
                    xpathNav_ActNode = xpathNav_ActLevel.SelectSingleNode("ACTIVITYLEVEL[@Level='" + ActivityLevel + "']");
                    if (xpathNav_ActNode != null)
                    {
                        str_ActivityNomenSing = xpathNav_ActNode.SelectSingleNode("SINGULARNAME").Value;
                    }
                }
                else
                {
                    str_ActivityNomenSing = "Marketing Activity";
                }

                // The access check runs last and receives the SolutionConfiguration navigator
                // selected above, so it can read the same loaded configuration.
                bAccessPresent = CheckForMAAccess(ActivityID, xpathNav_XMLNode);

                return str_ActivityNomenSing;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// Set Field Visible false if there is Error Occurs in Activity/Access XML 
        /// </summary>
        /// <param name="xmlNode_Field"></param>
        public void hideMarketingActivity(ref XmlNode xmlNode_Field)
        {
            // Marks a field hidden by setting its FieldVisible attribute to "False", overwriting
            // any existing value. A null node is ignored, and a non-null node must be an element
            // because it is cast to XmlElement.
            if (xmlNode_Field != null)
            {
                ((XmlElement)xmlNode_Field).SetAttribute("FieldVisible", "False");
            }
        }       
    }
}
