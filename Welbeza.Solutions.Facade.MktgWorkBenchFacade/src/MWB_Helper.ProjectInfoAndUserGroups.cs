/*
 * Builds and edits XML strings for a read-only project information form and for a combined list of
 * selected users and groups. GetProjectInfo resolves the project's form configuration and adds
 * session data, a project filter and name fields to the form's search XML. It then runs the search
 * and adjusts the resulting field list: percent-done class, end-date visibility, manager names,
 * activity labels and the activity path. The user and group methods share one USERGROUPCOLLECTION
 * format in which each USERGROUP row carries USER_GROUP_ID, USER_GROUP_NAME and a USER_GROUP
 * marker of "User" or "Group". The two Add methods replace the rows of one kind,
 * GetUserGroupIDList turns the rows back into comma-separated ID lists, GetUsersGroupsXML runs the
 * detail searches and merges their results, and RemoveSelectedUserGroups deletes rows together
 * with their selection entries. The last two methods build selection-page addresses that point at
 * a file in the session's temp path.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Xml.XPath;
using Welbeza;
using Common;
using Welbeza.Solutions.Facade.CommonFacade;


namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MWB_Helper : BaseFacade
    {
        /// <summary>
        /// Get the project Object Info.
        /// </summary>
        /// <param name="FormFacadeObject"></param>
        /// <param name="ObjectID"></param>
        /// <param name="ObjectType"></param>
        /// <param name="ProjectFormConfigPath"></param>
        /// <param name="ProjectFormInputXML"></param>
        /// <returns></returns>
        public string GetProjectInfo(FormFacade FormFacadeObject, string ObjectID, string ObjectType, ref string ProjectFormConfigPath, ref string ProjectFormInputXML)
        {
            // Returns the error string of the last facade or search step, where null or empty
            // means success. ProjectFormConfigPath is always overwritten with the resolved
            // configuration path. ProjectFormInputXML is written only when every step succeeds,
            // and neither ref is read on the way in.
            string strFormName = null;
            string strFormInstanceID = null;
            string FormConfigurationFilePath = null;
            string strFormNameToLoad = null;
            string strResult = null;
            string strWorkflowStatus = null;
            string PercentDoneClass = null;
            string strActivityName = null;
            string strActivityLevel = null;
            string strPath = null;
            string strProjectID = null;
            string strProjectFormName = null;
            StringBuilder sbProjectIdXML = null;
            StringBuilder sbFilterXML = null;
            string strProjectInfoInputXML = null;
            string strHierarchicalXML = null;
            List<ObjectInfo> objInfoList = null;
            string strSearchInputXML = null;
            XmlDocument xmldocProjectInfoInputXML = null;
            XmlDocument xmldocSearchInputXML = null;
            XmlNode xmlnodeSearch = null;
            XmlNode xmlnodeTargetEntity = null;
            XmlNode xmlnodeField = null;

            XPathDocument xpathdocProjectInfo = null;
            XPathNavigator xpathNavProjectInfo = null;
            XPathNavigator xpathNavStatus = null;
            XPathNavigator xpathNavPrimaryUser = null;
            XPathNavigator xpathNavActivityLevel = null;
            XPathNavigator xpathNavActivityField = null;
            XPathNavigator xpathNavDueDate = null;

            string _str_PrimaryUserDisplayName = null;
            string _str_ActingUserDisplayName = null;
            StringDictionary stringDictionary = null;
            // Assigned only when the workflow status is non-empty and the DUEDATE node has
            // children; it is read only inside that same branch.
            DateTime dueDate;
            string strReturn;
            MktgWorkBenchFacadeClass mktgWorkBenchFacadeObject = null;

            try
            {
                // The fixed form name is joined with the project form name to make the instance
                // ID. For example, a project form name "P1" gives "P1_Project_Info".
                strFormName = "Project_Info";

                // The project ID feeds the WORKFLOWPROCESSID filter below, and the project form
                // name feeds the instance ID on the next line.
                getProjectID(ObjectID, ObjectType, out strProjectID, out strProjectFormName);
                strFormInstanceID = strProjectFormName + "_" + strFormName;
                // GetFormConfigXMLPath returns the configuration path and, through the out
                // parameter, the form name to load. Both are placed on the facade before its
                // search XML is requested on the next call.
                FormConfigurationFilePath = GetFormConfigXMLPath(strFormName, strFormInstanceID, out strFormNameToLoad);
                FormFacadeObject.FormName = strFormNameToLoad;
                // The chained assignment configures the facade and hands the same path back to the
                // caller through the ref parameter.
                FormFacadeObject.ConfigurationXML = ProjectFormConfigPath = FormConfigurationFilePath;//Return to UI

                // The facade is asked for READONLY search XML. Its skeleton comes back in
                // strProjectInfoInputXML, and an empty result string means it succeeded.
                strResult = FormFacadeObject.GetHierarchicalSearchXML("READONLY", ref strProjectInfoInputXML);

                // On an error string, no search runs and that string is returned as it is, leaving
                // ProjectFormInputXML untouched.
                if (string.IsNullOrEmpty(strResult))
                {
                    xmldocProjectInfoInputXML = new XmlDocument();
                    // A null XmlResolver keeps LoadXml from fetching external DTDs or entities
                    // while it parses.
                    xmldocProjectInfoInputXML.XmlResolver = null;
                    xmldocProjectInfoInputXML.LoadXml(strProjectInfoInputXML);
                    // SEARCH must be the root element. If it is not, the document is sent to the
                    // search below without any of the additions.
                    xmlnodeSearch = xmldocProjectInfoInputXML.SelectSingleNode("SEARCH");
                    if (xmlnodeSearch != null)
                    {
                        sbProjectIdXML = new StringBuilder(50);
                        // The session block and AUTHORIZATIONREQUIRED False are appended as
                        // further children of SEARCH. The session values are put into the markup
                        // as they are.
                        sbProjectIdXML.Append(@"<AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                                    <SESSIONINFO UserID='" + base.UserID + "' Language='" + base.CurrentLanguage + "' TenantName='" + base.TenantName + "' SessionID='" + base.SessionID + "'/>");
                        // InnerXml += serializes the current children, appends the text and parses
                        // the whole string again. Every existing child therefore becomes a new
                        // node object.
                        xmlnodeSearch.InnerXml += sbProjectIdXML.ToString();
                        // TARGETENTITY is selected only after the rewrite above, because a
                        // reference taken before it would point at a node no longer in the
                        // document.
                        xmlnodeTargetEntity = xmlnodeSearch.SelectSingleNode("TARGETENTITY");
                        if (xmlnodeTargetEntity != null)
                        {
                            sbFilterXML = new StringBuilder(100);
                            // The filter limits the search to the workflow process whose
                            // WORKFLOWPROCESSID equals the project ID. SecurityElement.Escape
                            // turns <, >, &, quotes and apostrophes into entities so the ID stays
                            // plain element text.
                            sbFilterXML.Append(@"<FILTERLIST>
					                                    <FILTER>
                                                            <FILTERID>1</FILTERID>
						                                    <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
						                                    <OPERATOR>EQUALTO</OPERATOR>
						                                    <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(strProjectID) + @"</EXPRESSIONVALUE>
						                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                                    </FILTER>
					                                 </FILTERLIST>
                                                     <PRIVILEGENAME>READ</PRIVILEGENAME>");
                            // This rewrite also rebuilds TARGETENTITY's children, so the
                            // RELATIONSHIP lookups that follow must come after it.
                            xmlnodeTargetEntity.InnerXml += sbFilterXML.ToString();

                            //Add Acting User name fields
                            xmlnodeField = xmlnodeTargetEntity.SelectSingleNode("RELATIONSHIP[@NAME = 'ACTINGPROJECTMANAGER']/SELECTLIST");
                            // Extra fields are appended only when the form's search XML already
                            // has a SELECTLIST under the ACTINGPROJECTMANAGER relationship;
                            // otherwise that relationship is left as configured.
                            if (xmlnodeField != null)
                            {
                                xmlnodeField.InnerXml += @"<EXPRESSION>
					                                                <FIELDNAME>LASTNAME</FIELDNAME>
					                                                <ALIAS>LASTNAME</ALIAS>
				                                                </EXPRESSION>
				                                                <EXPRESSION>
					                                                <FIELDNAME>LOGINNAME</FIELDNAME>
					                                                <ALIAS>LOGINNAME</ALIAS>
				                                                </EXPRESSION>
                                                                <EXPRESSION>
					                                                <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
					                                                <ALIAS>MIDDLEINITIAL</ALIAS>
				                                                </EXPRESSION>";
                            }

                            //Add Primary User name fields
                            xmlnodeField = xmlnodeTargetEntity.SelectSingleNode("RELATIONSHIP[@NAME = 'PROJECTMANAGER']/SELECTLIST");
                            // The same three fields are added to the PROJECTMANAGER relationship,
                            // under the same condition that its SELECTLIST exists.
                            if (xmlnodeField != null)
                            {
                                xmlnodeField.InnerXml += @"<EXPRESSION>
					                                                <FIELDNAME>LASTNAME</FIELDNAME>
					                                                <ALIAS>LASTNAME</ALIAS>
				                                                </EXPRESSION>
				                                                <EXPRESSION>
					                                                <FIELDNAME>LOGINNAME</FIELDNAME>
					                                                <ALIAS>LOGINNAME</ALIAS>
				                                                </EXPRESSION>
                                                                <EXPRESSION>
					                                                <FIELDNAME>MIDDLEINITIAL</FIELDNAME>
					                                                <ALIAS>MIDDLEINITIAL</ALIAS>
				                                                </EXPRESSION>";
                            }
                        }
                    }

                    // The edited request is serialized. When SEARCH was missing, this is the
                    // facade's original XML.
                    strProjectInfoInputXML = xmldocProjectInfoInputXML.OuterXml;
                    // A search configuration is built from the current session values, the same
                    // ones written into SESSIONINFO above.
                    SearchConfiguration SearchConfigurationObject = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                    // The hierarchical result comes back in strHierarchicalXML. It is used twice
                    // below: once to build the form input and once for direct XPath reads.
                    strResult = SearchConfigurationObject.GetHierarchialData(strProjectInfoInputXML, ref strHierarchicalXML);

                    // The hierarchical data is mapped into the READONLY field-list XML, which the
                    // later selects address as FieldList/Field elements keyed by @Name.
                    strResult = FormFacadeObject.GetFormInputXML("READONLY", strHierarchicalXML, ref strSearchInputXML, ref objInfoList);

                    // The field adjustments below run only when the mapping succeeded. Otherwise
                    // its error string is returned.
                    if (string.IsNullOrEmpty(strResult))
                    {
                        xmldocSearchInputXML = new XmlDocument();
                        xmldocSearchInputXML.XmlResolver = null;
                        // The field list is loaded into an editable XmlDocument because attributes
                        // and contents are changed. The search result goes into a read-only
                        // XPathDocument because it is only queried.
                        xmldocSearchInputXML.LoadXml(strSearchInputXML);
                        xpathdocProjectInfo = new XPathDocument(new System.IO.StringReader(strHierarchicalXML));
                        xpathNavProjectInfo = xpathdocProjectInfo.CreateNavigator();

                        if (xpathNavProjectInfo != null)
                        {
                            // Status and due date are read from the first WORKFLOWPROCESS under
                            // the collection root.
                            xpathNavStatus = xpathNavProjectInfo.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/STATUS");
                            if (xpathNavStatus != null)
                            {
                                strWorkflowStatus = xpathNavStatus.InnerXml.ToString();
                            }
                            // fetch project duedate to set percent done class
                            xpathNavDueDate = xpathNavProjectInfo.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/DUEDATE");

                            // The percent-done class needs both a non-empty status and a DUEDATE
                            // that has child elements. If either is missing, the field keeps its
                            // configured attributes.
                            if (!string.IsNullOrEmpty(strWorkflowStatus) && xpathNavDueDate != null && xpathNavDueDate.HasChildren)
                            {
                                // The date is built from the YEAR, MONTH and DAY child values. A
                                // missing child throws NullReferenceException, non-numeric text
                                // throws FormatException, and an impossible day or month throws
                                // ArgumentOutOfRangeException. All of these reach the caller
                                // through the catch below.
                                dueDate = new DateTime(Convert.ToInt32(xpathNavDueDate.SelectSingleNode("YEAR").Value), Convert.ToInt32(xpathNavDueDate.SelectSingleNode("MONTH").Value), Convert.ToInt32(xpathNavDueDate.SelectSingleNode("DAY").Value));
                                xmlnodeField = xmldocSearchInputXML.SelectSingleNode("FieldList/Field[@Name='WORKFLOWPROCESSINFO_PERCENTDONE_PROCESS_INFORMATION']");
                                if (xmlnodeField != null)
                                {
                                    mktgWorkBenchFacadeObject = new MktgWorkBenchFacadeClass(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                                    // The class name comes from the status and due date, and it is
                                    // stored as the PercentDoneClass attribute of the percent-done
                                    // field.
                                    PercentDoneClass = mktgWorkBenchFacadeObject.GetPercentDoneClass(strWorkflowStatus, dueDate);
                                    ((XmlElement)xmlnodeField).SetAttribute("PercentDoneClass", PercentDoneClass);
                                }
                            }
                        } // setting percentdone ends

                        // set actualenddate visible for completed or cancelled projects
                        if (!string.IsNullOrEmpty(strWorkflowStatus))
                        {
                            // The comparison ignores case under the current culture, so
                            // "COMPLETED" or "cancelled" also shows the actual end date.
                            if (strWorkflowStatus.Equals("Completed", StringComparison.CurrentCultureIgnoreCase) || strWorkflowStatus.Equals("Cancelled", StringComparison.CurrentCultureIgnoreCase))
                            {
                                // For any other status the field's FieldVisible attribute stays as
                                // the form configuration set it.
                                xmlnodeField = xmldocSearchInputXML.SelectSingleNode("FieldList/Field[@Name='WORKFLOWPROCESS_ACTUALENDDATE']");
                                if (xmlnodeField != null)
                                {
                                    ((XmlElement)xmlnodeField).SetAttribute("FieldVisible", "True");
                                }
                            }
                        } // setting actualenddate ends

                        //Loads Primary user's Firstname + Middleinitial + Lastname + Display Name(Loginname) from xml(facade graph) and sets to input xml            
                        xpathNavPrimaryUser = xpathNavProjectInfo.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROJECTMANAGER");
                        // When the project has no PROJECTMANAGER node, the manager name field
                        // keeps whatever GetFormInputXML put there.
                        if (xpathNavPrimaryUser != null)
                        {
                            // The name is built by getUserName from the manager node and then run
                            // through TrimAndReplaceSpecialChars before it is placed into markup.
                            _str_PrimaryUserDisplayName = ALSolutionCommon.TrimAndReplaceSpecialChars(getUserName(xpathNavPrimaryUser));
                            xmlnodeField = xmldocSearchInputXML.SelectSingleNode("FieldList/Field[@Name='USER_FIRSTNAME_PROJECTMANAGER']");
                            if (xmlnodeField != null)
                            {
                                // Assigning InnerXml replaces all of the field's content with one
                                // Value element holding the built name.
                                xmlnodeField.InnerXml = "<Value>" + _str_PrimaryUserDisplayName + "</Value>";
                            }
                        }// setting Primary User firstname ends

                        //Loads Acting user's firstname + Middleinitial + Lastname + Display Name(Loginname) from xml(facade graph) and sets to input xml
                        xpathNavPrimaryUser = xpathNavProjectInfo.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/ACTINGPROJECTMANAGER");
                        // The navigator variable is reused for the acting manager, and the name is
                        // built and written the same way into the acting manager's field.
                        if (xpathNavPrimaryUser != null)
                        {
                            _str_ActingUserDisplayName = ALSolutionCommon.TrimAndReplaceSpecialChars(getUserName(xpathNavPrimaryUser));
                            xmlnodeField = xmldocSearchInputXML.SelectSingleNode("FieldList/Field[@Name='USER_FIRSTNAME_ACTINGPROJECTMANAGER']");
                            if (xmlnodeField != null)
                            {
                                xmlnodeField.InnerXml = "<Value>" + _str_ActingUserDisplayName + "</Value>";
                            }
                        }// setting Acting User firstname ends

                        //Loads ActivityLevel from xml(facade graph) and sets to input xml            
                        xpathNavActivityLevel = xpathNavProjectInfo.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/MARKETINGACTIVITY_PROJECT/MARKETINGACTIVITY/ACTIVITYLEVEL");
                        if (xpathNavActivityLevel != null)
                        {
                            // The activity level text is mapped to a display name.
                            // stringDictionary is created only when that name is non-empty, so it
                            // stays null otherwise.
                            strActivityLevel = xpathNavActivityLevel.InnerXml;
                            if (!string.IsNullOrEmpty(strActivityLevel))
                            {
                                //GEtActivity Name                
                                strActivityName = GetActivityNomenclature(strActivityLevel);
                                // The dictionary key MARKETINGACTIVITYNAME supplies the
                                // substitution value for the localized labels set below.
                                if (!string.IsNullOrEmpty(strActivityName))
                                {
                                    stringDictionary = new StringDictionary();
                                    stringDictionary.Add("MARKETINGACTIVITYNAME", strActivityName);
                                }                               

                            }//if (!string.IsNullOrEmpty(strActivityLevel))
                        }//if (xpathNavActivityLevel != null)

                        //Sets the marketing activity name field label or hides it
                        xmlnodeField = xmldocSearchInputXML.SelectSingleNode("FieldList/Field[@Name='MARKETINGACTIVITY_NAME_MARKETINGACTIVITY_PROJECT']");
                        // The name field is hidden when the project has no linked activity NAME.
                        // When a NAME exists, the label is localized only if an activity name was
                        // resolved; otherwise it keeps its configured label.
                        if (xmlnodeField != null)
                        {
                            xpathNavActivityField = xpathNavProjectInfo.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/MARKETINGACTIVITY_PROJECT/MARKETINGACTIVITY/NAME");
                            if (xpathNavActivityField == null)
                            {
                                ((XmlElement)xmlnodeField).SetAttribute("FieldVisible", "False");
                            }
                            else if (!string.IsNullOrEmpty(strActivityName))
                            {
                                ((XmlElement)xmlnodeField).SetAttribute("Label", Welbeza.Localization.GetString("ALResource", base.TenantName, "MWB_MarketingActivity_Shared", stringDictionary));
                            }
                        }

                        //Sets the activity path field label and separator or hides it
                        xmlnodeField = xmldocSearchInputXML.SelectSingleNode("FieldList/Field[@Name='MARKETINGACTIVITY_ACTIVITYPATH_MARKETINGACTIVITY_PROJECT']");
                        // The activity path field follows the same hide-or-relabel rule, and it
                        // also has its content rewritten whenever an ACTIVITYPATH exists.
                        if (xmlnodeField != null)
                        {
                            xpathNavActivityField = xpathNavProjectInfo.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/MARKETINGACTIVITY_PROJECT/MARKETINGACTIVITY/ACTIVITYPATH");
                            if (xpathNavActivityField == null)
                            {
                                ((XmlElement)xmlnodeField).SetAttribute("FieldVisible", "False");
                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(strActivityName))
                                {
                                    ((XmlElement)xmlnodeField).SetAttribute("Label", Welbeza.Localization.GetString("ALResource", base.TenantName, "MWB_ActivityPath_Shared", stringDictionary));
                                }
                                // The field's serialized inner markup is passed by ref to
                                // GetActivityPathSeparator and written back. Whatever that method
                                // returns must therefore be well-formed XML.
                                strPath = xmlnodeField.InnerXml;
                                GetActivityPathSeparator(ref strPath);
                                xmlnodeField.InnerXml = strPath;
                            }
                        }

                        // This is the only place the form input XML reaches the caller, after
                        // every field adjustment above.
                        ProjectFormInputXML = xmldocSearchInputXML.OuterXml;
                    }
                }
                // Returns null or empty on success, or the error string from
                // GetHierarchicalSearchXML or GetFormInputXML.
                return strReturn = strResult;
            }
            catch (Exception ex)
            {
                // Every exception, including XML parse and date conversion errors, propagates to
                // the caller.
                throw ex;
            }
        }

        /// <summary>
        /// This method accepts the group xml and inner appends the same to the XML_ListDataXML . XML_ListDataXML is used to build the group grid datasource
        /// </summary>
        /// <param name="XML_GroupXML"></param>
        /// <param name="XML_ListDataXML"></param>
        public void AddGroupsToUserGroupsListXML(string XML_GroupXML, ref string XML_ListDataXML)
        {
            // Turns group XML into USERGROUP rows marked "Group" and puts them into the list XML
            // in place of any existing Group rows. User rows are kept. When XML_GroupXML is null
            // or empty, the list is left exactly as passed in.
            XmlDocument xmldocListDataXML = null;
            XmlNode xmlnodeUserGroupCollection = null;
            XmlNodeList xmlnodelistUserGroups = null;
            XPathDocument xpathdocUserGroups = null;
            XPathNodeIterator xpathiteratorGroup = null;
            StringBuilder sbGroupList = null;
            StringBuilder sbUserGroupXMLFinal = null;

            try
            {
                sbGroupList = new StringBuilder(100);
                sbUserGroupXMLFinal = new StringBuilder(150);

                if (!string.IsNullOrEmpty(XML_GroupXML))
                {
                    xpathdocUserGroups = new XPathDocument(new System.IO.StringReader(XML_GroupXML));
                    // Two input shapes are accepted: a saved selection under
                    // GroupSelectionXML/SelectedGroupsList, or a plain GROUPCOLLECTION.
                    xpathiteratorGroup = xpathdocUserGroups.CreateNavigator().Select("GroupSelectionXML/SelectedGroupsList/GROUP");// XML  stored in Groups Grid XML - Single lines

                    // The second path is tried only when the first finds no nodes. If neither
                    // matches, no rows are built, and an existing list then loses all its Group
                    // rows with nothing added.
                    if (xpathiteratorGroup.Count == 0)
                    {
                        xpathiteratorGroup = xpathdocUserGroups.CreateNavigator().Select("GROUPCOLLECTION/GROUP"); // Group Select Window XML - Multiple Lines
                    }

                    while (xpathiteratorGroup.MoveNext())
                    {
                        // Each GROUP becomes one row. A missing GROUPID or GROUPNAME just leaves
                        // that element out, but the "Group" marker is always written.
                        sbGroupList.Append("<USERGROUP>");
                        if (xpathiteratorGroup.Current.SelectSingleNode("GROUPID") != null)
                        {
                            // Value is the node's full text, and it is inserted into the row
                            // markup as it is.
                            sbGroupList.Append("<USER_GROUP_ID>" + xpathiteratorGroup.Current.SelectSingleNode("GROUPID").Value + "</USER_GROUP_ID>");
                        }
                        if (xpathiteratorGroup.Current.SelectSingleNode("GROUPNAME") != null)
                        {
                            // The group name passes through TrimAndReplaceSpecialChars before it
                            // is placed as element text.
                            sbGroupList.Append("<USER_GROUP_NAME>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpathiteratorGroup.Current.SelectSingleNode("GROUPNAME").Value) + "</USER_GROUP_NAME>");
                        }
                        sbGroupList.Append("<USER_GROUP>Group</USER_GROUP></USERGROUP>");
                    }

                    // With no existing list, a new root wraps the rows. For example, two groups
                    // give a USERGROUPCOLLECTION with two USERGROUP children, each ending in
                    // USER_GROUP Group.
                    if (string.IsNullOrEmpty(XML_ListDataXML))
                    {
                        sbUserGroupXMLFinal.Append("<USERGROUPCOLLECTION>" + sbGroupList.ToString() + "</USERGROUPCOLLECTION>");
                        XML_ListDataXML = sbUserGroupXMLFinal.ToString();
                    }
                    else
                    {
                        xmldocListDataXML = new XmlDocument();
                        xmldocListDataXML.XmlResolver = null;
                        xmldocListDataXML.LoadXml(XML_ListDataXML);
                        // When the existing list has no USERGROUPCOLLECTION root, nothing is
                        // added. The document is only serialized again.
                        xmlnodeUserGroupCollection = xmldocListDataXML.SelectSingleNode("USERGROUPCOLLECTION");

                        if (xmlnodeUserGroupCollection != null)
                        {
                            // before appending removes all the GROUP records from XML structure 
                            xmlnodelistUserGroups = xmlnodeUserGroupCollection.SelectNodes("USERGROUP[USER_GROUP = 'Group']");
                            // Removing the earlier Group rows first means that calling this again
                            // with the same groups replaces them instead of duplicating them.
                            foreach (XmlNode xmlnodeUserGroup in xmlnodelistUserGroups)
                            {
                                xmlnodeUserGroupCollection.RemoveChild(xmlnodeUserGroup);
                            }
                            // New Group rows go after the remaining User rows. As above, InnerXml
                            // += parses all of the collection's children again.
                            xmlnodeUserGroupCollection.InnerXml += sbGroupList.ToString();
                        }

                        // The ref parameter receives the rebuilt list, or the original document
                        // serialized again when no root was found.
                        XML_ListDataXML = xmldocListDataXML.OuterXml;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method accep the users xml and inner appends the same to the XML_ListDataXML . XML_ListDataXML is used to build the group grid datasource
        /// </summary>
        /// <param name="XML_UserXML"></param>
        /// <param name="XML_ListDataXML"></param>
        public void AddUsersToUserGroupsListXML(string XML_UserXML, ref string XML_ListDataXML)
        {
            // Mirrors the group method for users. IDs come from USERID, names from getUserName,
            // and rows are marked "User". Existing User rows are replaced and Group rows are kept,
            // and an empty XML_UserXML leaves the list unchanged.
            XmlDocument xmldocListDataXML = null;
            XmlNode xmlnodeUserGroupCollection = null;
            XmlNodeList xmlnodelistUserGroups = null;
            XPathDocument xpathdocUserGroups = null;
            XPathNodeIterator xpathiteratorUser = null;
            string userName = null;
            StringBuilder sbUserList = null;
            StringBuilder sbUserGroupXMLFinal = null;
            try
            {
                sbUserList = new StringBuilder(100);
                sbUserGroupXMLFinal = new StringBuilder(150);

                if (!string.IsNullOrEmpty(XML_UserXML))
                {
                    xpathdocUserGroups = new XPathDocument(new System.IO.StringReader(XML_UserXML));

                    // The saved selection shape under UserSelectionXML/SelectedUsersList is tried
                    // first.
                    xpathiteratorUser = xpathdocUserGroups.CreateNavigator().Select("UserSelectionXML/SelectedUsersList/USER");// XML  stored in users Grid XML - Single lines

                    if (xpathiteratorUser.Count == 0)
                    {
                        // USERCOLLECTION/USER is used only when the first path finds nothing. With
                        // no matches at all, an existing list loses its User rows.
                        xpathiteratorUser = xpathdocUserGroups.CreateNavigator().Select("USERCOLLECTION/USER"); // XML from the User Select Window XML - Multiple Lines
                    }

                    while (xpathiteratorUser.MoveNext())
                    {
                        sbUserList.Append("<USERGROUP>");
                        if (xpathiteratorUser.Current.SelectSingleNode("USERID") != null)
                        {
                            sbUserList.Append("<USER_GROUP_ID>" + xpathiteratorUser.Current.SelectSingleNode("USERID").Value + "</USER_GROUP_ID>");
                        }
                        // The name element is added only when LOGINNAME exists, but the name
                        // itself is built by getUserName from the whole USER node.
                        if (xpathiteratorUser.Current.SelectSingleNode("LOGINNAME") != null)
                        {
                            userName = getUserName(xpathiteratorUser.Current);
                            sbUserList.Append("<USER_GROUP_NAME>" + Welbeza.ALSpecialCharHandling.TrimAndReplaceSpecialChars(userName) + "</USER_GROUP_NAME>");
                        }
                        sbUserList.Append("<USER_GROUP>User</USER_GROUP></USERGROUP>");
                    }

                    // A new collection root is created when there is no existing list to merge
                    // into.
                    if (string.IsNullOrEmpty(XML_ListDataXML))
                    {
                        sbUserGroupXMLFinal.Append("<USERGROUPCOLLECTION>" + sbUserList.ToString() + "</USERGROUPCOLLECTION>");
                        XML_ListDataXML = sbUserGroupXMLFinal.ToString();
                    }
                    else
                    {
                        xmldocListDataXML = new XmlDocument();
                        xmldocListDataXML.XmlResolver = null;
                        xmldocListDataXML.LoadXml(XML_ListDataXML);
                        xmlnodeUserGroupCollection = xmldocListDataXML.SelectSingleNode("USERGROUPCOLLECTION");
                        if (xmlnodeUserGroupCollection != null)
                        {
                            // before appending removes all the USER records from XML structure 
                            xmlnodelistUserGroups = xmlnodeUserGroupCollection.SelectNodes("USERGROUP[USER_GROUP = 'User']");
                            // Dropping the old User rows first makes repeated calls replace the
                            // user part of the list instead of growing it.
                            foreach (XmlNode xmlnodeUserGroup in xmlnodelistUserGroups)
                            {
                                xmlnodeUserGroupCollection.RemoveChild(xmlnodeUserGroup);
                            }
                            // New User rows are appended after the Group rows that remain.
                            xmlnodeUserGroupCollection.InnerXml += sbUserList.ToString();
                        }
                        XML_ListDataXML = xmldocListDataXML.OuterXml;
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This method accepts the UserGroup XML whose values are grid rows.
        /// Returns the User and Group IDs in XML form to request MA for the respective details
        /// </summary>
        /// <param name="XML_UserGroupCollection"></param>
        /// <param name="str_UserIDList"></param>
        /// <param name="str_GroupIDList"></param>
        public void GetUserGroupIDList(string XML_UserGroupCollection, out string str_UserIDList, out string str_GroupIDList)
        {
            // Splits the list rows into two comma-separated ID strings, one for users and one for
            // groups. For example, rows User 5, Group 9, User 7 give "5,7" and "9". Rows without
            // USER_GROUP_ID are skipped.
            XPathDocument xpathdocUserGroups = null;
            XPathNodeIterator xpathiteratorUserGroup = null;
            StringBuilder sbUserGroupIDs = null;

            try
            {
                // Both outputs start as null, so either stays null when the input is empty or has
                // no rows of that kind.
                str_GroupIDList = null;
                str_UserIDList = null;
                sbUserGroupIDs = new StringBuilder(100);

                if (!string.IsNullOrEmpty(XML_UserGroupCollection))
                {
                    xpathdocUserGroups = new XPathDocument(new System.IO.StringReader(XML_UserGroupCollection));
                    xpathiteratorUserGroup = xpathdocUserGroups.CreateNavigator().Select("USERGROUPCOLLECTION/USERGROUP[USER_GROUP = 'User']");
                    while (xpathiteratorUserGroup.MoveNext())
                    {
                        if (xpathiteratorUserGroup.Current.SelectSingleNode("USER_GROUP_ID") != null)
                        {
                            // Every ID is followed by a comma. With IDs 5 and 7, the builder holds
                            // "5,7,".
                            sbUserGroupIDs.Append(xpathiteratorUserGroup.Current.SelectSingleNode("USER_GROUP_ID").Value + ",");
                        }

                    }

                    if (sbUserGroupIDs.Length > 0)
                    {
                        str_UserIDList = sbUserGroupIDs.ToString();
                        // Removing the last comma turns "5,7," into "5,7".
                        str_UserIDList = str_UserIDList.Remove(str_UserIDList.LastIndexOf(","), 1);
                        // Clearing the builder is needed because the group pass reuses it. Without
                        // this, the group list would begin with the user IDs.
                        sbUserGroupIDs.Remove(0, sbUserGroupIDs.Length);
                    }

                    // The second pass collects only rows marked Group, in document order.
                    xpathiteratorUserGroup = xpathdocUserGroups.CreateNavigator().Select("USERGROUPCOLLECTION/USERGROUP[USER_GROUP = 'Group']");
                    while (xpathiteratorUserGroup.MoveNext())
                    {
                        if (xpathiteratorUserGroup.Current.SelectSingleNode("USER_GROUP_ID") != null)
                        {
                            sbUserGroupIDs.Append(xpathiteratorUserGroup.Current.SelectSingleNode("USER_GROUP_ID").Value + ",");
                        }
                    }
                    if (sbUserGroupIDs.Length > 0)
                    {
                        str_GroupIDList = sbUserGroupIDs.ToString();
                        // Trimmed the same way as the user list, so a single group 9 gives "9".
                        str_GroupIDList = str_GroupIDList.Remove(str_GroupIDList.LastIndexOf(","), 1);
                        sbUserGroupIDs.Remove(0, sbUserGroupIDs.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// This fn returns details of all the selected users and users from the groups selected in the User and Group grids
        /// </summary>
        /// <param name="str_UserIDList"></param>
        /// <param name="str_GroupIDList"></param>
        /// <param name="XML_UsersGroupsListData"></param>
        /// <param name="XML_UserDetails"></param>
        /// <param name="XML_GroupDetails"></param>
        /// <returns></returns>
        public string GetUsersGroupsXML(string str_UserIDList, string str_GroupIDList, out string XML_UsersGroupsListData, out string XML_UserDetails, out string XML_GroupDetails)
        {

            // Fetches user details and then group details and merges both into one
            // USERGROUPCOLLECTION. Users come first and groups are appended after them. The raw
            // detail XML is also returned through the out parameters.
            string strResult = null;

            try
            {
                // All three outputs start as null, so they stay null for any lookup that is
                // skipped or fails.
                XML_UsersGroupsListData = null;
                XML_UserDetails = null;
                XML_GroupDetails = null;

                if (!string.IsNullOrEmpty(str_UserIDList))
                {
                    // Runs only for a non-empty user ID list. Success with empty XML adds no rows
                    // and moves on to groups.
                    strResult = GetUsersDetails(str_UserIDList, out XML_UserDetails);
                    if (string.IsNullOrEmpty(strResult) && !string.IsNullOrEmpty(XML_UserDetails))
                    {
                        AddUsersToUserGroupsListXML(XML_UserDetails, ref XML_UsersGroupsListData);
                    }
                    else if (!string.IsNullOrEmpty(strResult))
                    {
                        // A failed user lookup returns at once, so groups are not fetched and the
                        // merged list stays null.
                        return strResult;
                    }
                }
                if (!string.IsNullOrEmpty(str_GroupIDList))
                {
                    // The group lookup's result replaces strResult. When both lookups run and the
                    // user one succeeded, the group result is what gets returned.
                    strResult = GetGroupsDetails(str_GroupIDList, out XML_GroupDetails);
                    if (string.IsNullOrEmpty(strResult) && !string.IsNullOrEmpty(XML_GroupDetails))
                    {
                        // AddGroupsToUserGroupsListXML removes only Group rows, so the user rows
                        // added above are kept.
                        AddGroupsToUserGroupsListXML(XML_GroupDetails, ref XML_UsersGroupsListData);
                    }
                }
                // Returns null when both ID lists are empty. Otherwise it returns the result of
                // the last lookup that ran.
                return strResult;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public void RemoveSelectedUserGroups(string str_SelectedUserGroupIDs, ref string XML_UserGroups, ref string XML_SelectedUsers, ref string XML_SelectedGroups)
        {
            // Removes the rows with the comma-separated IDs from the list XML. For each removed
            // row, the matching USER or GROUP entry is also deleted from the saved user or group
            // selection XML. Nothing happens unless both the IDs and the list XML are non-empty.
            XmlDocument xmldocUserGroups = null;
            XmlDocument xmldocUsers = null;
            XmlDocument xmldocGroups = null;
            XmlNode xmlnodeUser = null;
            XmlNode xmlnodeGroup = null;
            XmlNode xmlnodeUserGroup = null;
            string[] str_SplitUserGroupIDs = null;
            try
            {
                if (!string.IsNullOrEmpty(str_SelectedUserGroupIDs) && !string.IsNullOrEmpty(XML_UserGroups))
                {
                    xmldocUserGroups = new XmlDocument();
                    xmldocUserGroups.XmlResolver = null;
                    xmldocUserGroups.LoadXml(XML_UserGroups);
                    // Split does not trim, so an entry like " 7" in "5, 7" does not match
                    // USER_GROUP_ID 7.
                    str_SplitUserGroupIDs = str_SelectedUserGroupIDs.Split(',');

                    for (int i = 0; i < str_SplitUserGroupIDs.Length; i++)
                    {
                        // Only the first row with that ID is taken, whatever its kind. If a user
                        // and a group share an ID value, the one earlier in the list is removed.
                        xmlnodeUserGroup = xmldocUserGroups.SelectSingleNode("USERGROUPCOLLECTION/USERGROUP[USER_GROUP_ID = '" + str_SplitUserGroupIDs[i] + "']");

                        if (xmlnodeUserGroup != null)
                        {
                            // ToUpper makes the marker check case-insensitive. A row without a
                            // USER_GROUP child throws here, and the exception reaches the caller.
                            if (xmlnodeUserGroup.SelectSingleNode("USER_GROUP").InnerText.ToUpper() == "USER")
                            {
                                // The user selection XML is parsed only once, on the first user
                                // removal, and only when it is non-empty.
                                if (xmldocUsers == null && !string.IsNullOrEmpty(XML_SelectedUsers))
                                {
                                    xmldocUsers = new XmlDocument();
                                    xmldocUsers.XmlResolver = null;
                                    xmldocUsers.LoadXml(XML_SelectedUsers);
                                }
                                if (xmldocUsers != null)
                                {
                                    // The matching USER entry is deleted, and a missing entry is
                                    // silently skipped.
                                    xmlnodeUser = xmldocUsers.SelectSingleNode("UserSelectionXML/SelectedUsersList/USER[USERID = '" + str_SplitUserGroupIDs[i] + "']");
                                    if (xmlnodeUser != null) xmlnodeUser.ParentNode.RemoveChild(xmlnodeUser);
                                }
                            }
                            else if (xmlnodeUserGroup.SelectSingleNode("USER_GROUP").InnerText.ToUpper() == "GROUP")
                            {
                                // The group selection XML is likewise loaded once, on the first
                                // group removal.
                                if (xmldocGroups == null && !string.IsNullOrEmpty(XML_SelectedGroups))
                                {
                                    xmldocGroups = new XmlDocument();
                                    xmldocGroups.XmlResolver = null;
                                    xmldocGroups.LoadXml(XML_SelectedGroups);
                                }
                                if (xmldocGroups != null)
                                {
                                    xmlnodeGroup = xmldocGroups.SelectSingleNode("GroupSelectionXML/SelectedGroupsList/GROUP[GROUPID = '" + str_SplitUserGroupIDs[i] + "']");
                                    if (xmlnodeGroup != null) xmlnodeGroup.ParentNode.RemoveChild(xmlnodeGroup);
                                }
                            }
                            // The list row is removed whatever its marker, even when neither
                            // selection document could be updated.
                            xmlnodeUserGroup.ParentNode.RemoveChild(xmlnodeUserGroup);
                        }
                    }
                    // Only documents that were actually loaded are written back. Selection XML
                    // never touched keeps its original string.
                    XML_UserGroups = xmldocUserGroups.OuterXml;
                    if (xmldocUsers != null) XML_SelectedUsers = xmldocUsers.OuterXml;
                    if (xmldocGroups != null) XML_SelectedGroups = xmldocGroups.OuterXml;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the users details from MA
        /// </summary>
        /// <param name="str_UserIDList"></param>
        /// <param name="XML_UserDetails"></param>
        /// <returns></returns>
        public string GetUsersDetails(string str_UserIDList, out string XML_UserDetails)
        {
            // Searches the USER entity for the given IDs. The list is wrapped in parentheses for
            // the IN operator, so "5,7" becomes "(5,7)". The STATUS filter leaves inactive users
            // out of the result.
            string strResult = null;
            StringBuilder sbSearchXML = null;
            SearchConfiguration SearchConfigurationObject = null;

            try
            {
                XML_UserDetails = null;
                // Each call builds its own search configuration from the session values, which are
                // also written into SESSIONINFO below.
                SearchConfigurationObject = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                sbSearchXML = new StringBuilder(250);

                // USERID and LOGINNAME are among the selected fields. AddUsersToUserGroupsListXML
                // reads those two to build its rows.
                sbSearchXML.Append(@"<SEARCH>
                                                    <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <TARGETOBJECT>USER</TARGETOBJECT>
                                                    <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                    <SESSIONINFO Language='" + CurrentLanguage + "' TenantName='" + TenantName + "' UserID='" + UserID + "' SessionID='" + SessionID + @"'/><TARGETENTITY>
                                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <EXPRESSION>USERID</EXPRESSION>
			                                                    <OPERATOR>IN</OPERATOR>
			                                                    <EXPRESSIONVALUE>(" + System.Security.SecurityElement.Escape(str_UserIDList) + @")</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
		                                                    </FILTER>
                                                            <FILTER>
							                                            <EXPRESSION>STATUS</EXPRESSION>
							                                            <OPERATOR>EQUALTO</OPERATOR>
							                                            <EXPRESSIONVALUE>ACTIVE</EXPRESSIONVALUE>							
							                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
							                                            </FILTER>
                                                        </FILTERLIST> 
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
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
                                                                <FIELDNAME>LOGINNAME</FIELDNAME>
                                                                <ALIAS>LOGINNAME</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
                                                                <FIELDNAME>EMAILID</FIELDNAME>
                                                                <ALIAS>EMAILID</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                    </TARGETENTITY>                                                    
                                                 </SEARCH>");

                // The search's error string is returned, and its result XML comes back through
                // XML_UserDetails.
                strResult = SearchConfigurationObject.GetHierarchialData(sbSearchXML.ToString(), ref XML_UserDetails);
                return strResult;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Gets the groups details from MA
        /// </summary>
        /// <param name="str_GroupIDList"></param>
        /// <param name="XML_GroupDetails"></param>
        /// <returns></returns>
        public string GetGroupsDetails(string str_GroupIDList, out string XML_GroupDetails)
        {
            // Searches the GROUP entity with an IN filter on the wrapped ID list. ISDELETED equal
            // to 0 keeps deleted groups out.
            string strResult = null;
            StringBuilder sbSearchXML = null;
            SearchConfiguration SearchConfigurationObject = null;

            try
            {
                XML_GroupDetails = null;
                SearchConfigurationObject = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                sbSearchXML = new StringBuilder(250);

                // Only GROUPID and GROUPNAME are selected, which are the two children
                // AddGroupsToUserGroupsListXML reads from each GROUP.
                sbSearchXML.Append(@"<SEARCH>
	                                                <SESSIONINFO SessionID='" + SessionID + "' UserID='" + UserID + "' TenantName='" + TenantName + "' Language='" + CurrentLanguage + @"'/>
	                                                <TARGETOBJECT>GROUP</TARGETOBJECT>
	                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
	                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                    <SEARCHALLFACETS>False</SEARCHALLFACETS>
	                                                <TARGETENTITY>
		                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
		                                                <FILTERLIST>
                                                            <FILTER>
				                                                <EXPRESSION>GROUPID</EXPRESSION>
				                                                <OPERATOR>IN</OPERATOR>
				                                                <EXPRESSIONVALUE>(" + System.Security.SecurityElement.Escape(str_GroupIDList) + @")</EXPRESSIONVALUE>
				                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                                </FILTER>
			                                                <FILTER>
														                <EXPRESSION>ISDELETED</EXPRESSION>
														                <OPERATOR>EQUALTO</OPERATOR>
														                <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
														                <ISCASESENSITIVE>False</ISCASESENSITIVE>
													                </FILTER>
		                                                </FILTERLIST>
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
	                                                </TARGETENTITY>
                                                </SEARCH>");

                // Returns the search's error string and hands the result XML back through
                // XML_GroupDetails.
                strResult = SearchConfigurationObject.GetHierarchialData(sbSearchXML.ToString(), ref XML_GroupDetails);
                return strResult;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Builds the user selection page address under the tenant's path. The query string carries
        /// the session values, the temp-file path of the input XML, the return target ID,
        /// DoSubmit=True and the theme. The whole address is passed through
        /// EncodeURLForResponseRedirects.
        /// </summary>
        public string GetUserSelectionPageUrl(string NTFSFileName, string PostBackID, string Theme)
        {
            string TempFilePath = null;
            StringBuilder sbURL = null;
            // An instance is needed because EncodeURLForResponseRedirects is called on an object,
            // while GetTempPath is called statically.
            ALSolutionCommon objALSolutionCommon = new ALSolutionCommon();

            // No separator is inserted here, so the file name is appended directly to whatever
            // GetTempPath returns for the session.
            TempFilePath = ALSolutionCommon.GetTempPath(SessionID) + NTFSFileName;

            sbURL = new StringBuilder(50);
            sbURL.Append("/" + TenantName + "/Common/ASPX/UserSelection.aspx?");
            sbURL.Append("TenantName=" + TenantName + "&Language=" + CurrentLanguage + "&SessionID=" + SessionID + "&UserID=" + UserID);
            sbURL.Append("&InputXMLPath=" + TempFilePath + "&ReturnTargetID=" + PostBackID + "&DoSubmit=True&ThemeName=" + Theme);

            return objALSolutionCommon.EncodeURLForResponseRedirects(sbURL.ToString());
        }

        /// <summary>
        /// Same as the user page address but for GroupSelection.aspx, with IsPopUp=TRUE in place of
        /// DoSubmit=True.
        /// </summary>
        public string GetGroupSelectionPageUrl(string NTFSFileName, string PostBackID, string Theme)
        {
            string TempFilePath = null;
            StringBuilder sbURL = null;
            ALSolutionCommon objALSolutionCommon = new ALSolutionCommon();

            TempFilePath = ALSolutionCommon.GetTempPath(SessionID) + NTFSFileName;

            sbURL = new StringBuilder(50);
            sbURL.Append("/" + TenantName + "/Common/ASPX/GroupSelection.aspx?");
            sbURL.Append("TenantName=" + TenantName + "&Language=" + CurrentLanguage + "&SessionID=" + SessionID + "&UserID=" + UserID);
            // The input XML path and return target are passed the same way, so the selection page
            // reads its input from the session's temp path.
            sbURL.Append("&InputXMLPath=" + TempFilePath + "&ReturnTargetID=" + PostBackID + "&IsPopUp=TRUE&ThemeName=" + Theme);

            return objALSolutionCommon.EncodeURLForResponseRedirects(sbURL.ToString());
        }
    }
}
