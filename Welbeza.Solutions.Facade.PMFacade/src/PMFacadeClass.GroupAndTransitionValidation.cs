/*
 * Checks which user or group IDs exist by sending XML search requests, resolves group names to
 * group IDs, writes each group's users to a per-activity XML file in the session's temp folder,
 * and validates the transitions of a process definition. CheckUsersGroupsExists calls
 * GetUsersDetails or GetGroupsDetails, which build a SEARCH document and hand it to
 * SearchConfiguration.GetHierarchialData, then splits the input list by looking up each ID in the
 * returned XML. GetGroupsIDsByResourceName runs a similar group search, asks the user facade for
 * each group's users, and uses IsPathInFolder to keep its output file inside the temp folder.
 * ValidateTransitions edits a process node in place, removing broken transitions and reporting
 * problems through FoundWarning and FoundError.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CommonFacade;
using UGM = Welbeza.Solutions.Facade.UGMFacade;

namespace Welbeza.Solutions.Facade.PMFacade
{
    #region Class

    public partial class PMFacadeClass : BaseFacade
    {
        #region User Group Validations

        /// <summary>
        /// Splits the comma-separated ID list into IDs the search returns and IDs it does not. The
        /// found IDs are written back into str_IDList through ref, and the missing ones go to
        /// str_NonExistIDList. For example, with "u1,u2,u3" and only u1 and u3 returned, str_IDList
        /// becomes "u1,u3" and str_NonExistIDList becomes "u2". An empty input, or a type other
        /// than USER or GROUP, leaves str_IDList as "" and str_NonExistIDList as null.
        /// </summary>
        private void CheckUsersGroupsExists(ref string str_IDList, string str_UserOrGroup, out string str_NonExistIDList)
        {
            string[] arrayIDList = null;
            string xmlError = null;
            string userResult = null;
            XPathDocument xmlUserDoc = null;
            XPathNavigator xPathNavigator = null;
            StringBuilder stringBuilderNonExistIds = null;
            StringBuilder stringBuilderExistIds = null;
            try
            {
                // The out parameter is set first so it has a value on every path, including when
                // nothing is missing, in which case it stays null.
                str_NonExistIDList = null;
                stringBuilderNonExistIds = new StringBuilder(100);
                stringBuilderExistIds = new StringBuilder(100);

                if (!string.IsNullOrEmpty(str_IDList))
                {

                    // The type is compared after ToUpper, so "user", "User" and "USER" all select
                    // the user search.
                    if (!string.IsNullOrEmpty(str_UserOrGroup) && str_UserOrGroup.ToUpper() == "USER")
                    {
                        xmlError = GetUsersDetails(str_IDList, out userResult);
                    }
                    else if (!string.IsNullOrEmpty(str_UserOrGroup) && str_UserOrGroup.ToUpper() == "GROUP")
                    {
                        xmlError = GetGroupsDetails(str_IDList, out userResult);
                    }

                    // A non-empty error text from the search is turned into an exception, so
                    // callers never get a partial split built from a failed lookup.
                    if (!string.IsNullOrEmpty(xmlError))
                        throw new Exception(xmlError);

                    if (string.IsNullOrEmpty(xmlError) && !string.IsNullOrEmpty(userResult))
                    {
                        xmlUserDoc = new XPathDocument(new System.IO.StringReader(userResult));

                        // IDs are not trimmed after the split, so a space after a comma becomes
                        // part of the ID that is looked up in the result.
                        arrayIDList = str_IDList.Split(',');

                        for (int iCount = 0; iCount < arrayIDList.Length; iCount++)
                        {
                            if (!string.IsNullOrEmpty(str_UserOrGroup) && str_UserOrGroup.ToUpper() == "USER")
                            {
                                // The ID is matched with an exact XPath string comparison against
                                // the USERID child of each USER under USERCOLLECTION. An ID the
                                // search matched case-insensitively but whose stored form differs
                                // in case is therefore counted as missing.
                                xPathNavigator = xmlUserDoc.CreateNavigator().SelectSingleNode("USERCOLLECTION/USER[USERID='" + arrayIDList[iCount] + "']");
                            }
                            else if (!string.IsNullOrEmpty(str_UserOrGroup) && str_UserOrGroup.ToUpper() == "GROUP")
                            {
                                // Groups are matched in the same way, on the GROUPID child of each
                                // GROUP under GROUPCOLLECTION.
                                xPathNavigator = xmlUserDoc.CreateNavigator().SelectSingleNode("GROUPCOLLECTION/GROUP[GROUPID='" + arrayIDList[iCount] + "']");
                            }

                            // A null navigator means no matching node, so the ID goes to the
                            // missing list. Each ID is followed by a comma, and the last comma is
                            // stripped after the loop.
                            if (xPathNavigator == null)
                                stringBuilderNonExistIds.Append(arrayIDList[iCount] + ",");
                            else
                                stringBuilderExistIds.Append(arrayIDList[iCount] + ",");
                        }
                    }
                }

                // When no ID was found, str_IDList is set to an empty string rather than null, so
                // callers can still test it with IsNullOrEmpty.
                if (stringBuilderExistIds.Length > 0)
                {
                    str_IDList = stringBuilderExistIds.ToString();
                    // Only the final trailing comma is removed. For example, "u1,u3," becomes
                    // "u1,u3".
                    str_IDList = str_IDList.Remove(str_IDList.LastIndexOf(","), 1);
                }
                else
                    str_IDList = "";


                if (stringBuilderNonExistIds.Length > 0)
                {
                    str_NonExistIDList = stringBuilderNonExistIds.ToString();
                    // The missing list is trimmed the same way, and is left null when every ID was
                    // found.
                    str_NonExistIDList = str_NonExistIDList.Remove(str_NonExistIDList.LastIndexOf(","), 1);
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }
        /// <summary>
        /// Builds a SEARCH request for active users whose USERID is in the given list and returns
        /// the search's error text. The matching users come back as XML through XML_UserDetails. A
        /// null or empty return is treated by callers as success.
        /// </summary>
        public string GetUsersDetails(string str_UserIDList, out string XML_UserDetails)
        {
            string strXMLErrDesc = null;
            StringBuilder strb_SearchXML = null;
            SearchConfiguration updatesFacadeObj = null;
            try
            {
                XML_UserDetails = null;
                // The search object is created with this facade's session, user, tenant and
                // language, and the same values are repeated in the SESSIONINFO element of the
                // request.
                updatesFacadeObj = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                strb_SearchXML = new StringBuilder(250);
                // The ID list is wrapped in parentheses as the IN value. The STATUS filter drops
                // users that are not ACTIVE, so an inactive user reads as nonexistent to
                // CheckUsersGroupsExists. Only USERID is selected, which is all the existence
                // check needs.
                strb_SearchXML.Append(@"<SEARCH>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETOBJECT>USER</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SESSIONINFO Language='" + base.CurrentLanguage + @"' TenantName='" + base.TenantName + @"' UserID='" + base.UserID + @"' SessionID='" + base.SessionID + @"'/><TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
		                                                    <EXPRESSION>USERID</EXPRESSION>
		                                                    <OPERATOR>IN</OPERATOR>
		                                                    <EXPRESSIONVALUE>(" + str_UserIDList + @")</EXPRESSIONVALUE><ISCASESENSITIVE>False</ISCASESENSITIVE>				                                        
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
                                                    </SELECTLIST>
                                                </TARGETENTITY>                                                    
                                             </SEARCH>");
                // GetHierarchialData fills the result through ref and returns the error
                // description, which is passed on unchanged.
                strXMLErrDesc = updatesFacadeObj.GetHierarchialData(strb_SearchXML.ToString(), ref XML_UserDetails);
                return strXMLErrDesc;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Builds the group counterpart of GetUsersDetails. It filters on GROUPID in the given list
        /// and ISDELETED equal to 0, so a deleted group counts as missing, and returns only GROUPID
        /// values.
        /// </summary>
        public string GetGroupsDetails(string str_GroupIDList, out string XML_GroupDetails)
        {
            string strXMLErrDesc = null;
            StringBuilder strb_SearchXML = null;
            SearchConfiguration updatesFacadeObj = null;
            try
            {
                XML_GroupDetails = null;
                updatesFacadeObj = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                strb_SearchXML = new StringBuilder(250);
                strb_SearchXML.Append(@"<SEARCH>
                                                <SESSIONINFO SessionID='" + base.SessionID + @"' UserID='" + base.UserID + @"' TenantName='" + base.TenantName + @"' Language='" + base.CurrentLanguage + @"'/>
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
			                                                <EXPRESSIONVALUE>(" + str_GroupIDList + @")</EXPRESSIONVALUE>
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
                                                    </SELECTLIST>
                                                </TARGETENTITY>
                                            </SEARCH>");
                // The returned string is error text. Callers read the group XML from
                // XML_GroupDetails only when this text is empty.
                strXMLErrDesc = updatesFacadeObj.GetHierarchialData(strb_SearchXML.ToString(), ref XML_GroupDetails);
                return strXMLErrDesc;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        #endregion

        #region GetGroupsIDsByResourceName

        /// <summary>
        /// Looks up the IDs of the groups with the given names and writes the users of each group
        /// to a temporary route file of the activity.
        /// </summary>
        /// <returns>Returns string with errors.</returns>
        public string GetGroupsIDsByResourceName(string str_ResourceNameList, string str_ActivityID, out string str_GroupIDList)
        {
            // strError carries either the group search's error or, once groups are processed, the
            // result of the last per-group user lookup.
            string strError = null;
            StringBuilder strInputXML = null;
            StringBuilder strActUserGroupXML = null;
            SearchConfiguration objSearchConfiguration = null;
            string strUserGrpsResult = null;
            string strResourceGrpsResult = null;
            XPathDocument xmlDoc = null;
            XPathNodeIterator xmlActUserGroupNodeIter = null;
            UGM.UserFacade objUserFacade = null;

            try
            {
                str_GroupIDList = null;
                // Both facades share the caller's session context. The user facade is used only to
                // expand each found group into its users.
                objSearchConfiguration = new SearchConfiguration(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                objUserFacade = new UGM.UserFacade(base.SessionID, base.UserID, base.TenantName, base.CurrentLanguage);
                strInputXML = new StringBuilder(250);
                // With an empty name list, no search runs, no file is written, str_GroupIDList
                // stays null and null is returned.
                if (!string.IsNullOrEmpty(str_ResourceNameList))
                {
                    // Unlike GetGroupsDetails, no parentheses are added around the IN value here,
                    // so str_ResourceNameList is inserted exactly as given. Both GROUPID and
                    // GROUPNAME are selected because the loop below needs the ID for lookups and
                    // the name for the output attribute.
                    strInputXML.Append(@"<SEARCH>
                                                <SESSIONINFO SessionID='" + base.SessionID + @"' UserID='" + base.UserID + @"' TenantName='" + base.TenantName + @"' Language='" + base.CurrentLanguage + @"'/>
                                                <TARGETOBJECT>GROUP</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                                <TARGETENTITY>
	                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
	                                                <FILTERLIST>
                                                        <FILTER>
			                                                <EXPRESSION>GROUPNAME</EXPRESSION>
			                                                <OPERATOR>IN</OPERATOR>
			                                                <EXPRESSIONVALUE>" + str_ResourceNameList + @"</EXPRESSIONVALUE>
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
                    strError = objSearchConfiguration.GetHierarchialData(strInputXML.ToString(), ref strResourceGrpsResult);


                    // The group-users file is built and written only when the search succeeded and
                    // returned data. A search error is returned without touching any existing
                    // file.
                    if (string.IsNullOrEmpty(strError) && !string.IsNullOrEmpty(strResourceGrpsResult))
                    {
                        strActUserGroupXML = new StringBuilder(500);
                        strActUserGroupXML.Append("<ACTIVITYGROUPUSERS>");
                        xmlDoc = new XPathDocument(new System.IO.StringReader(strResourceGrpsResult));
                        // The loop runs once for each GROUP element under GROUPCOLLECTION, in
                        // document order.
                        xmlActUserGroupNodeIter = xmlDoc.CreateNavigator().Select("GROUPCOLLECTION/GROUP");
                        foreach (XPathNavigator xmlElementResourceNavig in xmlActUserGroupNodeIter)
                        {
                            // The request builder is cleared and reused to hold a single-group
                            // GROUPLIST request.
                            strInputXML.Remove(0, strInputXML.Length);
                            strInputXML.Append("<GROUPLIST><GROUPID>" + xmlElementResourceNavig.SelectSingleNode("GROUPID").Value + "</GROUPID></GROUPLIST>");
                            // The boolean argument is passed as true for every group. strError is
                            // overwritten on each pass, so only the last group's error text
                            // reaches the caller.
                            strError = objUserFacade.GetAllUsersFromGroupHierarchyByGroupID(strInputXML.ToString(), true, ref strUserGrpsResult);

                            if (!string.IsNullOrEmpty(strUserGrpsResult))
                            {
                                // The USERCOLLECTION wrapper is stripped so the USER elements
                                // become direct children of GROUPUSERCOLLECTION. When the wrapper
                                // declared the xsi namespace, that declaration is copied onto
                                // every USER start tag, so any xsi-prefixed content inside a USER
                                // stays bound after the wrapper is gone.
                                if (strUserGrpsResult.Contains(@"<USERCOLLECTION xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">"))
                                {
                                    strUserGrpsResult = strUserGrpsResult.Replace(@"<USERCOLLECTION xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">", "");
                                    strUserGrpsResult = strUserGrpsResult.Replace("<USER>", "<USER xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">");
                                }
                                else
                                {
                                    // Without the namespace declaration, only the plain opening
                                    // tag is removed. The closing tag is removed in both cases
                                    // just below.
                                    strUserGrpsResult = strUserGrpsResult.Replace(@"<USERCOLLECTION>", "");
                                }
                                strUserGrpsResult = strUserGrpsResult.Replace(@"</USERCOLLECTION>", "");
                                // The group name goes through
                                // ALSpecialCharHandling.TrimAndReplaceSpecialChars before it is
                                // placed inside the single-quoted GroupName attribute. A group
                                // whose user lookup returned nothing gets no GROUPUSERCOLLECTION
                                // element.
                                strActUserGroupXML.Append(@"<GROUPUSERCOLLECTION GroupName='" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(xmlElementResourceNavig.SelectSingleNode("GROUPNAME").Value) + "'>" + strUserGrpsResult + @"</GROUPUSERCOLLECTION>");
                            }
                            // Every found group's ID is added, even when it has no users. For
                            // example, groups 5 and 9 give "5,9," before trimming.
                            str_GroupIDList = str_GroupIDList + xmlElementResourceNavig.SelectSingleNode("GROUPID").Value + ",";
                        }
                        strActUserGroupXML.Append("</ACTIVITYGROUPUSERS>");

                        if (!string.IsNullOrEmpty(str_GroupIDList))
                        {
                            // The trailing comma is removed, so "5,9," becomes "5,9".
                            str_GroupIDList = str_GroupIDList.Remove(str_GroupIDList.LastIndexOf(","), 1);
                        }

                        strInputXML.Remove(0, strInputXML.Length);
                        string strTempPath = ALSolutionCommon.GetTempPath(base.SessionID);
                        // The file path is the session temp path followed directly by the activity
                        // ID and "_RouteGroupUsers.xml". For example, a temp path of "C:\Temp\S1\"
                        // and activity "A7" give "C:\Temp\S1\A7_RouteGroupUsers.xml".
                        strInputXML.Append(strTempPath + str_ActivityID + "_RouteGroupUsers.xml");
                        // An activity ID that resolves outside the temp folder, such as one
                        // containing "..\", makes the check fail. An ArgumentException is then
                        // thrown before any file is deleted or written.
                        if (!IsPathInFolder(strTempPath, strInputXML.ToString()))
                            throw new ArgumentException("Invalid activity ID.", "str_ActivityID");
                        // An existing file for the same activity is deleted first, and the new
                        // content replaces it. When no GROUP nodes were returned, the file holds
                        // just an empty ACTIVITYGROUPUSERS element.
                        if (System.IO.File.Exists(strInputXML.ToString()))
                            System.IO.File.Delete(strInputXML.ToString());
                        System.IO.File.WriteAllText(strInputXML.ToString(), strActUserGroupXML.ToString());
                    }
                }
                return strError;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// Reports whether str_FilePath, once fully resolved, lies inside the folder part of
        /// str_BasePath. The comparison is case-insensitive.
        /// </summary>
        private static bool IsPathInFolder(string str_BasePath, string str_FilePath)
        {
            // Appending "_" makes GetDirectoryName return the folder whether or not the base path
            // ends with a separator. "C:\Temp\" becomes "C:\Temp\_", giving "C:\Temp". "C:\Temp\x"
            // becomes "C:\Temp\x_", also giving "C:\Temp". A null base resolves "_" against the
            // current directory.
            string strFolder = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath((str_BasePath ?? string.Empty) + "_"));
            // GetFullPath collapses ".." segments. For example, "C:\Temp\..\A_RouteGroupUsers.xml"
            // resolves to "C:\A_RouteGroupUsers.xml", which fails the prefix test against
            // "C:\Temp\".
            string strFullPath = System.IO.Path.GetFullPath(str_FilePath);
            // A single trailing separator is forced onto the folder, so a sibling such as
            // "C:\Temp2\f.xml" does not match "C:\Temp\".
            string strPrefix = strFolder.TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            return strFullPath.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase);
        }
        #endregion GetGroupsIDsByResourceName

        #region Validation
        /// <summary>
        /// Validates the transitions of a process: transitions with a missing or unknown From/To activity
        /// are removed with a warning, coordinates are checked and default connector coordinates are added
        /// where none are given.
        /// </summary>
        private void ValidateTransitions(ref bool IsError, ref bool IsWarning, ref XmlNode InputXPDLProcNode, string ProcessName, ref bool IsCurrentProcError, ref bool IsCurrentProcWarning)
        {
            // The four flags passed by ref are only ever set to true here and never cleared.
            // Whatever values the caller passed in are therefore kept and accumulate across calls.
            XmlNode xmlTransitionsNode = null;
            XmlNode xmlTransitionAttrFrom = null;
            XmlNode xmlTransitionAttrTo = null;
            XmlNode xmlTransitionAttrName = null;
            XmlNodeList xmlActivityNodeList = null;
            XmlNodeList xmlCoordinatesNodeList = null;
            StringBuilder strErrDesc = null;
            StringBuilder strSearchPath = null;
            XmlDocument OwnerDocument = null;
            string strFromID = null;
            string strToID = null;
            string strTransitionName = null;
            XmlNode xmlChildNode = null;
            XmlNode xmlParentNode = null;
            string xmlChildNodeStartActivity = null;
            string xmlParentEndActivity = null;
            StringDictionary sdic_TransitionName = null;

            try
            {
                // The owner document is kept so new graphics elements are created in the same
                // document as the process node before they are appended.
                OwnerDocument = InputXPDLProcNode.OwnerDocument;
                // The dictionary holds the TRANSITIONNAME argument for each localized message. It
                // is cleared after every use because StringDictionary.Add throws on a duplicate
                // key.
                sdic_TransitionName = new StringDictionary();
                // Only a Transitions element that is a direct child of the process node is
                // checked. Without one, the method does nothing.
                xmlTransitionsNode = InputXPDLProcNode.SelectSingleNode("Transitions");
                if (xmlTransitionsNode != null)
                {
                    //validation for Activity existance.
                    XmlNodeList nodeLst = xmlTransitionsNode.SelectNodes("Transition");
                    foreach (XmlNode childTransitionNode in nodeLst)
                    {
                        // A transition without a Name attribute is reported under a fixed
                        // placeholder text instead.
                        xmlTransitionAttrName = childTransitionNode.Attributes.GetNamedItem("Name");

                        if (xmlTransitionAttrName != null)
                            strTransitionName = childTransitionNode.Attributes.GetNamedItem("Name").Value;
                        else
                            strTransitionName = "No name for Transition";

                        xmlTransitionAttrFrom = childTransitionNode.Attributes.GetNamedItem("From");
                        if (xmlTransitionAttrFrom != null)
                        {
                            strFromID = childTransitionNode.Attributes.GetNamedItem("From").Value;
                            strSearchPath = new StringBuilder();
                            // The From activity may sit anywhere below the process node, because
                            // the search uses the descendant axis.
                            strSearchPath.AppendFormat("descendant::Activity[@Id = '{0}']", strFromID);
                            xmlActivityNodeList = InputXPDLProcNode.SelectNodes(strSearchPath.ToString());
                            strSearchPath = null;
                            // A transition whose From activity is not found is removed from the
                            // document and reported as a warning, not an error.
                            if (xmlActivityNodeList.Count == 0)
                            {
                                //Error
                                xmlTransitionsNode.RemoveChild(childTransitionNode);
                                strErrDesc = new StringBuilder();
                                sdic_TransitionName.Add("TRANSITIONNAME", strTransitionName);
                                strErrDesc.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_FromActivityForTransitionNotFound", sdic_TransitionName));
                                sdic_TransitionName.Clear();
                                FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ActivityForTransitionNotFound"), strErrDesc.ToString(), ProcessName);
                                strErrDesc = null;
                                IsWarning = true;
                                IsCurrentProcWarning = true;
                            }
                        }
                        else
                        {
                            //Error
                            xmlTransitionsNode.RemoveChild(childTransitionNode);
                            strErrDesc = new StringBuilder();
                            sdic_TransitionName.Add("TRANSITIONNAME", strTransitionName);
                            strErrDesc.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_FromActivityForTransitionNotGiven", sdic_TransitionName));
                            sdic_TransitionName.Clear();
                            FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_FromActivityIsNotGivenForTransition"), strErrDesc.ToString(), ProcessName);
                            strErrDesc = null;
                            IsWarning = true;
                            IsCurrentProcWarning = true;
                        }

                        // The To check runs even when the From check has already removed the
                        // transition, so a transition broken at both ends raises two warnings.
                        xmlTransitionAttrTo = childTransitionNode.Attributes.GetNamedItem("To");
                        if (xmlTransitionAttrTo != null)
                        {
                            strToID = childTransitionNode.Attributes.GetNamedItem("To").Value;
                            strSearchPath = new StringBuilder();
                            strSearchPath.AppendFormat("descendant::Activity[@Id = '{0}']", strToID);
                            xmlActivityNodeList = InputXPDLProcNode.SelectNodes(strSearchPath.ToString());
                            strSearchPath = null;
                            if (xmlActivityNodeList.Count == 0)
                            {
                                //error

                                if (childTransitionNode.ParentNode == xmlTransitionsNode)
                                    xmlTransitionsNode.RemoveChild(childTransitionNode);
                                strErrDesc = new StringBuilder();
                                sdic_TransitionName.Add("TRANSITIONNAME", strTransitionName);
                                strErrDesc.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ToActivityForTransitionNotFound", sdic_TransitionName));
                                sdic_TransitionName.Clear();
                                FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ActivityForTransitionNotFound"), strErrDesc.ToString(), ProcessName);
                                strErrDesc = null;
                                IsWarning = true;
                                IsCurrentProcWarning = true;
                            }
                        }
                        else
                        {
                            //error

                            if (childTransitionNode.ParentNode == xmlTransitionsNode)
                                xmlTransitionsNode.RemoveChild(childTransitionNode);
                            strErrDesc = new StringBuilder();
                            sdic_TransitionName.Add("TRANSITIONNAME", strTransitionName);
                            strErrDesc.Append(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ToActivityForTransitionNotGiven", sdic_TransitionName));
                            sdic_TransitionName.Clear();

                            FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_ToActivityIsNotGivenForTransition"), strErrDesc.ToString(), ProcessName);

                            strErrDesc = null;
                            IsWarning = true;
                            IsCurrentProcWarning = true;
                        }
                        if (childTransitionNode != null)
                        {
                            xmlChildNode = childTransitionNode.SelectSingleNode("ConnectorGraphicsInfos/ConnectorGraphicsInfo");
                            if (xmlChildNode != null)
                            {
                                xmlCoordinatesNodeList = xmlChildNode.SelectNodes("Coordinates");
                                foreach (XmlNode childNode in xmlCoordinatesNodeList)
                                {
                                    // For connector graphics given in the input, each Coordinates
                                    // element missing X or Y is an error. This check also runs for
                                    // transitions removed above.
                                    if (childNode.Attributes["XCoordinate"] == null || childNode.Attributes["YCoordinate"] == null)
                                    {
                                        FoundError(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_XYCoordinatesForActivityNotProvided"), strTransitionName);
                                        IsError = true;
                                        IsCurrentProcError = true;
                                    }
                                    else
                                    {
                                        // TryParse is used only as a test here. Values that do not
                                        // parse as int, such as "12.5" or "", raise a warning
                                        // naming the transition.
                                        int iCorrdinate = 0;
                                        if (childNode.Attributes["XCoordinate"] != null && !int.TryParse((childNode.Attributes["XCoordinate"]).Value, out iCorrdinate))
                                        {
                                            FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_XCoordinateShouldBeAnInteger"), string.Empty, strTransitionName);
                                            strErrDesc = null;
                                            IsWarning = true;
                                            IsCurrentProcWarning = true;
                                        }

                                        if (childNode.Attributes["YCoordinate"] != null && !int.TryParse((childNode.Attributes["YCoordinate"]).Value, out iCorrdinate))
                                        {
                                            FoundWarning(Localization.GetString("ALErrorResource", base.TenantName, "ERR_PD_ValidateXPDL_YCoordinateShouldBeAnInteger"), string.Empty, strTransitionName);
                                            strErrDesc = null;
                                            IsWarning = true;
                                            IsCurrentProcWarning = true;
                                        }
                                    }
                                }
                            }
                            else if (childTransitionNode.ParentNode == xmlTransitionsNode)
                            {
                                xmlParentNode = OwnerDocument.CreateElement("ConnectorGraphicsInfos");
                                childTransitionNode.AppendChild(xmlParentNode);
                                xmlChildNode = OwnerDocument.CreateElement("ConnectorGraphicsInfo");
                                xmlParentNode.AppendChild(xmlChildNode);

                                // ParentNode.ParentNode is the process node, and the activities
                                // are looked up only as direct Activity children of its Activities
                                // element.
                                xmlTransitionAttrFrom = childTransitionNode.ParentNode.ParentNode.SelectSingleNode("Activities/Activity[@Id='" + strFromID + "']");
                                xmlTransitionAttrTo = childTransitionNode.ParentNode.ParentNode.SelectSingleNode("Activities/Activity[@Id='" + strToID + "']");
                                if (xmlTransitionAttrFrom != null)
                                {
                                    // GetAttribute returns an empty string when the attribute is
                                    // absent. In that case none of the TRUE/FALSE branches below
                                    // match, and ConnectorGraphicsInfo is left with no
                                    // Coordinates.
                                    xmlChildNodeStartActivity = ((XmlElement)xmlTransitionAttrFrom).GetAttribute("StartActivity");
                                }
                                if (xmlTransitionAttrTo != null)
                                {
                                    xmlParentEndActivity = ((XmlElement)xmlTransitionAttrTo).GetAttribute("EndActivity");
                                }
                                // The start flag of the From activity picks the first point,
                                // (40,20) if TRUE and (160,45) if FALSE. The end flag of the To
                                // activity picks the second point's Y, 20 if TRUE and 45 if FALSE,
                                // with X always 10. For example, a start activity linked to an end
                                // activity gets (40,20) then (10,20).
                                if (xmlChildNodeStartActivity.ToUpper() == "TRUE" && xmlParentEndActivity.ToUpper() == "TRUE")
                                {
                                    xmlChildNode.InnerXml = "<Coordinates XCoordinate='40' YCoordinate='20'></Coordinates>" +
                                                            "<Coordinates XCoordinate='10' YCoordinate='20'></Coordinates>";
                                }
                                else
                                    if (xmlChildNodeStartActivity.ToUpper() == "TRUE" && xmlParentEndActivity.ToUpper() == "FALSE")
                                    {
                                        // A start activity linked to an activity that is not an
                                        // end activity gets (40,20) then (10,45).
                                        xmlChildNode.InnerXml = "<Coordinates XCoordinate='40' YCoordinate='20'></Coordinates>" +
                                                                "<Coordinates XCoordinate='10' YCoordinate='45'></Coordinates>";
                                    }
                                    else if (xmlChildNodeStartActivity.ToUpper() == "FALSE" && xmlParentEndActivity.ToUpper() == "TRUE")
                                    {
                                        // A non-start activity linked to an end activity gets
                                        // (160,45) then (10,20).
                                        xmlChildNode.InnerXml = "<Coordinates XCoordinate='160' YCoordinate='45'></Coordinates>" +
                                                                "<Coordinates XCoordinate='10' YCoordinate='20'></Coordinates>";
                                    }
                                    else if (xmlChildNodeStartActivity.ToUpper() == "FALSE" && xmlParentEndActivity.ToUpper() == "FALSE")
                                    {
                                        // When neither flag is set, the connector gets (160,45)
                                        // then (10,45).
                                        xmlChildNode.InnerXml = "<Coordinates XCoordinate='160' YCoordinate='45'></Coordinates>" +
                                                                "<Coordinates XCoordinate='10' YCoordinate='45'></Coordinates>";
                                    }
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        #endregion Validation
    }
    #endregion
}
