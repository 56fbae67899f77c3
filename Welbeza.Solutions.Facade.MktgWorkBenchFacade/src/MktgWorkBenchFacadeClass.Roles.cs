/*
 * Fills the contributor dropdowns of a roles list, reads the chosen contributors back into
 * workflow resource assignments, and collects the existing assignments of a deliverable.
 * AddUsersForRoles rewrites the CONTRIBUTOR column of each list row whose RESOURCENAME matches a
 * resource in a group-member search result, with a "None" item first and the users sorted by
 * display name. It can pre-select an entry from a list of ModifyContributor objects, which
 * GetRolesGroupSearchString_ModifyRoles builds from the new or draft subprocesses of a deliverable
 * XML. PrepareRolesXMLForDeliverable reads the SelectedValue attribute of each row's CONTRIBUTOR
 * column from a list XML and emits nested WORKFLOWPROCESS/ACTIVITY resource XML for every
 * subprocess that has performers. The three methods parse their XML inputs on every call and write
 * no fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.IO;
using System.Xml.XPath;
using Welbeza;

using Welbeza.Solutions.Facade.CommonFacade;



namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        /// <summary>
        /// Returns the list XML in ReturnListXML. A row whose RESOURCENAME matches a RESOURCE in
        /// GroupMemberXML gets new Item children in its CONTRIBUTOR column, and every other row
        /// comes back unchanged. ModContList may be null, and then the "None" item is the selected
        /// one in every rewritten row. Any exception is rethrown to the caller.
        /// </summary>
        public void AddUsersForRoles(string ListXML, string GroupMemberXML
            , List<ModifyContributor> ModContList
            , out string ReturnListXML)
        {
            string sQuery = null;
            string sOrgEntityID = null;
            string sUserID = null;
            string sFirstName = null;
            string sMiddleName = null;
            string sLastName = null;
            string sLoginName = null;
            string sUserName = null;
            string sResourceName = null;
            string sDefaultContributorID = null;
            // bFirstRow records that a user item has already been marked selected in the current
            // row, so later users in the same row are written unselected. It is set back to false
            // after the row's CONTRIBUTOR column is written.
            bool bFirstRow = false;
            StringBuilder sbUsers = null;
            StringReader rdrListXML = null;
            XmlDocument objListXML = null;
            XmlNode objColumn = null;
            XmlNodeList colRows = null;
            XPathDocument editableDoc = null;
            XPathNavigator editableNav = null;
            XPathNavigator objNavigator = null;
            XPathNavigator objNodeData = null;
            XPathNavigator objChildNavigator = null;
            XPathNodeIterator objUserItr = null;
            ContributorFilter filter = null;
            ModifyContributor modCont = null;
            Predicate<ModifyContributor> predSearch = null;

            try
            {
                // Append users(contributors) to the list based on the resource
                ReturnListXML = null;
                objListXML = new XmlDocument();
                // With the resolver set to null before loading, the parser does not fetch external
                // resources such as a DTD while reading the list XML.
                objListXML.XmlResolver = null;
                objListXML.LoadXml(ListXML);
                // Modify all the data rows in the list
                colRows = objListXML.SelectNodes(@"List/Data/Group/Row");
                // Create navigator for editable user roles XML
                rdrListXML = new StringReader(GroupMemberXML);
                // GroupMemberXML is loaded into a read-only XPathDocument because it is only
                // queried. The list XML needs an XmlDocument because its column contents are
                // replaced.
                editableDoc = new XPathDocument(rdrListXML);
                editableNav = editableDoc.CreateNavigator();
                // With no List/Data/Group/Row nodes the loop is skipped, and the list XML is
                // returned re-serialized but otherwise unchanged.
                if (colRows.Count > 0)
                {
                    // sSelValAll holds the localized text of the "None" item. It is fetched and
                    // encoded again for each row that matches a resource.
                    string sSelValAll;
                    // Default contributor format for a user
                    string sUserFormat = ALCommon.GetUserNameFormat();
                    // Loop to process the roles list
                    foreach (XmlNode row in colRows)
                    {
                        // A row without a RESOURCENAME column is left untouched.
                        objColumn = row.SelectSingleNode(@"Column[@Name='RESOURCENAME']");
                        // Check for null because we need to bind only for roles column
                        if (objColumn != null)
                        {
                            sResourceName = row.SelectSingleNode(@"Column[@Name='RESOURCENAME']").InnerText;
                            // Navigate to the resources user assigned list and append 
                            // all of them to the Contributor XML
                            objNavigator = editableNav.SelectSingleNode(@"SEARCHOUTPUTXML/RESOURCECOLLECTION/RESOURCE[RESOURCENAME = " + ALXmlUtil.GetXpathValueString(sResourceName) + "]");
                            // When no RESOURCE in the search output carries this name, the row
                            // keeps its existing CONTRIBUTOR content.
                            if (objNavigator != null)
                            {
                                objUserItr = objNavigator.Select(@"USER");
                                sSelValAll = Localization.GetString("ALResource", base.TenantName, "None_Shared");
                                // Replace special chars for the value All
                                ALSpecialCharHandling.EncodeSpecialCharacters(ref sSelValAll);
                                // A matching resource with no USER children takes the else branch,
                                // which writes only the selected "None" item.
                                if (objUserItr.Count > 0)
                                {
                                    // A fresh builder for each row keeps one row's items out of
                                    // the next row.
                                    sbUsers = new StringBuilder();
                                    // The lookup results are cleared for each row. The ModContList
                                    // search below is then repeated for each user until one user
                                    // is selected, and it always finds the same entry for this
                                    // row's resource name.
                                    predSearch = null;
                                    filter = null;
                                    modCont = null;
                                    while (objUserItr.MoveNext())
                                    {
                                        objChildNavigator = objUserItr.Current;
                                        // Each USER needs USERID, LOGINNAME, FIRSTNAME,
                                        // MIDDLEINITIAL and LASTNAME children. If one is missing,
                                        // SelectSingleNode returns null, reading Value throws, and
                                        // the whole call fails.
                                        sUserID = objChildNavigator.SelectSingleNode(@"USERID").Value;
                                        sLoginName = objChildNavigator.SelectSingleNode(@"LOGINNAME").Value;
                                        sFirstName = objChildNavigator.SelectSingleNode(@"FIRSTNAME").Value;
                                        sMiddleName = objChildNavigator.SelectSingleNode(@"MIDDLEINITIAL").Value;
                                        sLastName = objChildNavigator.SelectSingleNode(@"LASTNAME").Value;
                                        // Format the user display value for contributor
                                        sUserName = ALCommon.FormatUserName(sFirstName
                                            , sLastName
                                            , sMiddleName
                                            , sLoginName
                                            , sUserFormat);
                                        // Trim & remove special chars in user name
                                        sUserName = ALSolutionCommon.TrimAndReplaceSpecialChars(sUserName);
                                        // Once a user is marked selected, the remaining users of
                                        // the row skip the lookup and are written unselected, so
                                        // at most one user item per row carries Selected='True'.
                                        if (bFirstRow == false)
                                        {
                                            // Based on the modify contributor list, set the default users 
                                            // in the contributor dropdown
                                            if (ModContList != null)
                                            {
                                                // Find the instance if this resource present in the resource list
                                                filter = new ContributorFilter(String.Empty, sResourceName);
                                                // The entry is chosen by
                                                // ContributorFilter.CompareDummyResourceName, using
                                                // this row's resource name and an empty first filter
                                                // argument.
                                                predSearch = filter.CompareDummyResourceName;
                                                modCont = ModContList.Find(predSearch);
                                                if (modCont != null)
                                                {
                                                    // Found the resource, so set the same default
                                                    if (modCont.ContributorID == sUserID)
                                                    {
                                                        sbUsers.AppendFormat(@"<Item Text='{0}' Value='{1}' Selected='True'><DisplayValue>{0}</DisplayValue></Item>"
                                                            , sUserName, sUserID);
                                                        bFirstRow = true;
                                                    }
                                                    else
                                                    {
                                                        sbUsers.AppendFormat(@"<Item Text='{0}' Value='{1}' Selected='False'><DisplayValue>{0}</DisplayValue></Item>"
                                                            , sUserName, sUserID);
                                                    }
                                                }
                                                else
                                                {
                                                    // Not found the resource, so simply add the default
                                                    sbUsers.AppendFormat(@"<Item Text='{0}' Value='{1}' Selected='False'><DisplayValue>{0}</DisplayValue></Item>"
                                                        , sUserName, sUserID);
                                                }
                                            }
                                            else
                                            {
                                                // Without a ModContList no user is pre-selected, and
                                                // the "None" item takes the selection further down.
                                                sbUsers.AppendFormat(@"<Item Text='{0}' Value='{1}' Selected='False'><DisplayValue>{0}</DisplayValue></Item>"
                                                    , sUserName, sUserID);
                                            }
                                        }
                                        else
                                        {
                                            sbUsers.AppendFormat(@"<Item Text='{0}' Value='{1}' Selected='False'><DisplayValue>{0}</DisplayValue></Item>"
                                                , sUserName, sUserID);
                                        }
                                    }
                                    // Re-Order the user contributor list by display values
                                    objColumn = row.SelectSingleNode(@"Column[@Name='CONTRIBUTOR']");
                                    // The sorting and the "None" item are written only when the
                                    // row has a CONTRIBUTOR column. Otherwise the items built for
                                    // this row are discarded.
                                    if (objColumn != null)
                                    {
                                        // The items are wrapped in a single ROOT element so they
                                        // parse as one document. They can then be re-read in
                                        // DisplayValue order; for example, users shown as "Smith"
                                        // and "Adams" come out as "Adams", "Smith".
                                        string sXML = @"<ROOT>" + sbUsers.ToString() + @"</ROOT>";
                                        XPathDocument editableXML = new XPathDocument(new StringReader(sXML));
                                        XPathExpression currentObjectSort = XPathExpression.Compile(@"ROOT/Item");
                                        // XmlDataType.Text compares DisplayValue as strings, so
                                        // "10" sorts before "9".
                                        currentObjectSort.AddSort(@"DisplayValue", XmlSortOrder.Ascending, XmlCaseOrder.None, @"", XmlDataType.Text);
                                        XPathNodeIterator editableItr = editableXML.CreateNavigator().Select(currentObjectSort);
                                        // Clearing the builder does not affect the iterator, which
                                        // reads the document already parsed from the string. The
                                        // builder is reused to write the final order with the
                                        // "None" item first.
                                        sbUsers.Remove(0, sbUsers.Length);
                                        // Based on the modify contributor list, set the default users 
                                        // in the contributor dropdown
                                        if (ModContList != null)
                                        {
                                            // Find the instance if this resource present in the resource list
                                            filter = new ContributorFilter(String.Empty, sResourceName);
                                            predSearch = filter.CompareDummyResourceName;
                                            modCont = ModContList.Find(predSearch);
                                            // When this resource has a matching entry, "None" is
                                            // selected only if the entry's DummyResourceName is
                                            // "NONE" in any case. Otherwise only the user item
                                            // matched above, if any, is selected.
                                            if (modCont != null)
                                            {
                                                // Found the resource
                                                if (modCont.DummyResourceName.ToUpper() == @"NONE")
                                                {
                                                    // Set the value to 'All as the default contributor in drop-down
                                                    sbUsers.AppendFormat(@"<Item Text='{0}' Value='None' Selected='True'/>", sSelValAll);
                                                    bFirstRow = true;
                                                }
                                                else
                                                {
                                                    sbUsers.AppendFormat(@"<Item Text='{0}' Value='None' Selected='False'/>", sSelValAll);
                                                }
                                            }
                                            else
                                            {
                                                // Set the value to 'All as the default contributor in drop-down
                                                sbUsers.AppendFormat(@"<Item Text='{0}' Value='None' Selected='True'/>", sSelValAll);
                                                bFirstRow = true;
                                            }
                                        }
                                        else
                                        {
                                            // Set the value to 'All as the default contributor in drop-down
                                            sbUsers.AppendFormat(@"<Item Text='{0}' Value='None' Selected='True'/>", sSelValAll);
                                            bFirstRow = true;
                                        }
                                        // The sorted user items follow the "None" item, so in
                                        // every rewritten CONTRIBUTOR column "None" comes first.
                                        foreach (XPathNavigator objTemp in editableItr)
                                        {
                                            sbUsers.Append(objTemp.OuterXml);
                                        }
                                        // Setting InnerXml parses the built string and replaces
                                        // the column's existing children. Text that does not parse
                                        // as XML makes this throw.
                                        objColumn.InnerXml = sbUsers.ToString();
                                        // The flag is cleared here so the next row makes its own
                                        // selection.
                                        bFirstRow = false;
                                    }
                                }
                                else
                                {
                                    sbUsers = new StringBuilder();
                                    // Value = None appended to the default to 'All'
                                    sbUsers.AppendFormat(@"<Item Text='{0}' Value='None' Selected='True'/>", sSelValAll);
                                    // The "None" item is written only if the row has a CONTRIBUTOR
                                    // column.
                                    objColumn = row.SelectSingleNode(@"Column[@Name='CONTRIBUTOR']");
                                    if (objColumn != null)
                                    {
                                        objColumn.InnerXml = sbUsers.ToString();
                                    }
                                }
                            }
                        }
                    }
                }
                // The whole modified document is serialized back, including rows that were not
                // changed.
                ReturnListXML = objListXML.OuterXml;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }


        /// <summary>
        /// Returns the deliverable type reported by GetDeliverableType. ReturnXML receives resource
        /// assignment XML only when that type is null or empty and the task definition file exists
        /// in the session's temp folder; in every other case ReturnXML is an empty string. The
        /// selected resource file is optional.
        /// </summary>
        public string PrepareRolesXMLForDeliverable(string PackageDefinitionID
            , string ProcessDefinitionID
            , string TaskDefinitionFileName
            , string SelectedResourceFileName
            , string ListXML
            , out string ReturnXML)
        {
            string sDeliverableType = null;
            string sProcessID = null;
            string sActivityID = null;
            string sPerformerID = null;
            string sParticipantType = null;
            string sResourceName = null;
            string sResourceXML = null;
            StringBuilder sbResourceXML = null;
            StringBuilder sbTemp = null;
            StringReader rdrProcessDef = null;
            StringReader rdrTaskDefs = null;
            XPathDocument processDocument = null;
            XPathDocument taskDefsDocument = null;
            XPathDocument selectedResourceDoc = null;
            XPathNavigator processDefNavigator = null;
            XPathNavigator taskDefNavigator = null;
            XPathNavigator activityResourceTaskNav = null;
            XPathNavigator activityNodeNav = null;
            XPathNavigator resourceNode = null;
            XPathNavigator participant = null;
            XPathNavigator resource = null;
            XPathNavigator roleNav = null;

            XPathNodeIterator subProcItr = null;
            XPathNodeIterator activityItr = null;
            XPathNodeIterator perfItr = null;

            string sProcessType = null;
            string sApprovalType = null;
            // sbAncestors collects "$contributor$" tokens for the contributors already written
            // within one subflow activity of a simultaneous route.
            StringBuilder sbAncestors = null;
            string sContributorID = null;
            // sbRoles records the IDs of emitted process-definition activities as ",ID," tokens,
            // so each activity is written at most once per call.
            StringBuilder sbRoles = null;
            string sTempPath = null;
            string sTemp = null;
            try
            {
                ReturnXML = null;
                sbResourceXML = new StringBuilder();
                sbRoles = new StringBuilder(50);

                // Get deliverable type
                sDeliverableType = GetDeliverableType(PackageDefinitionID
                    , ProcessDefinitionID
                    , out sResourceXML);
                // A non-empty deliverable type skips all building, so the method returns that type
                // and ReturnXML is an empty string.
                if (String.IsNullOrEmpty(sDeliverableType))
                {
                    // Load the resource XML
                    rdrProcessDef = new StringReader(sResourceXML);
                    // sResourceXML, filled by GetDeliverableType, is read as the process
                    // definition. Its activities point to subprocesses through PROCESSREFID.
                    processDocument = new XPathDocument(rdrProcessDef);
                    processDefNavigator = processDocument.CreateNavigator();
                    sTempPath = ALSolutionCommon.GetTempPath(base.SessionID);
                    // Load the task files
                    sbTemp = new StringBuilder();
                    // The file name is appended to the temp path without adding a separator, so
                    // the temp path must already end with one.
                    sbTemp.AppendFormat(@"{0}{1}", sTempPath, TaskDefinitionFileName);
                    // ListXML supplies the contributor chosen for each resource name, held as the
                    // SelectedValue attribute of the row's CONTRIBUTOR column.
                    StringReader sTemp1 = new StringReader(ListXML);
                    XPathDocument editableXML = new XPathDocument(sTemp1);
                    XPathNavigator editableNav = editableXML.CreateNavigator();
                    // Without the task definition file nothing is built, and ReturnXML ends up
                    // empty.
                    if (File.Exists(sbTemp.ToString()))
                    {
                        taskDefsDocument = new XPathDocument(sbTemp.ToString());
                        taskDefNavigator = taskDefsDocument.CreateNavigator();
                        sbTemp.Remove(0, sbTemp.Length);
                        sbTemp.AppendFormat(@"{0}{1}", sTempPath, SelectedResourceFileName);
                        // Load the selected resource document
                        if (File.Exists(sbTemp.ToString()))
                        {
                            // selectedResourceDoc stays null when the file is missing, and it is
                            // handed to getSelectedResourceName as it is.
                            selectedResourceDoc = new XPathDocument(sbTemp.ToString());
                        }
                        // Parse the workflow process navigator
                        // check to see if the subprocess has any performers
                        // If dont have any performers, dont build the XML for that subprocess
                        subProcItr = taskDefNavigator.Select(@"ACTIVITYCOLLECTION/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS" +
                            @"[PROCESS_ACTIVITY/ACTIVITY/ACTIVITY_PERFORMER/PERFORMER]");
                        // The outer WORKFLOWPROCESS/PROCESS_ACTIVITY wrapper is opened only when
                        // some subprocess has a performer, and it is closed at the end of this
                        // block. ReturnXML is therefore either empty or enclosed in that one
                        // wrapper.
                        if (subProcItr.Count > 0)
                        {
                            sbResourceXML.Append(@"<WORKFLOWPROCESS>
                                                    <PROCESS_ACTIVITY TYPE='RELATION'>");
                            while (subProcItr.MoveNext())
                            {
                                resourceNode = subProcItr.Current;
                                sProcessID = resourceNode.SelectSingleNode(@"WORKFLOWPROCESSID").Value;

                                // The approval type is read only for ROUTE subprocesses.
                                // sApprovalType is used below only together with the same ROUTE
                                // check, so a value left over from an earlier subprocess is never
                                // consulted.
                                sProcessType = getProcessType(resourceNode);
                                if (!String.IsNullOrEmpty(sProcessType) && sProcessType.ToUpper() == "ROUTE")
                                {
                                    sApprovalType = GetRouteMethodAndActivityInputXML(resourceNode, false, out sTemp);
                                }

                                // Every process-definition activity whose subflow PROCESSREFID
                                // equals this subprocess ID gets its own copy of the subprocess's
                                // assignments.
                                activityItr = processDefNavigator.Select(@"WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY" +
                                    @"[ACTIVITY_SUBFLOWINFORMATION/SUBFLOWINFORMATION/PROCESSREFID = '" + sProcessID + @"']");
                                while (activityItr.MoveNext())
                                {
                                    activityNodeNav = activityItr.Current;
                                    if (activityNodeNav != null)
                                    {
                                        sActivityID = activityNodeNav.SelectSingleNode(@"ACTIVITYID").Value;
                                        // The commas keep one ID from matching inside another. For
                                        // example, with ",15," recorded, activity 5 is searched as
                                        // ",5,", is not found and is still written. An activity
                                        // already written for an earlier subprocess is skipped
                                        // here.
                                        if (!sbRoles.ToString().Contains(","+sActivityID+","))
                                        {
                                            sbRoles.Append("," + sActivityID + ",");
                                            // Four elements are opened here: ACTIVITY,
                                            // SUBFLOWACTIVITY, WORKFLOWPROCESS and
                                            // PROCESS_ACTIVITY. All four are closed together after
                                            // the performer loop, even when no assignment is
                                            // written inside them.
                                            sbResourceXML.AppendFormat(@"<ACTIVITY ActivityDefinitionID='{0}'>", sActivityID);
                                            sbResourceXML.Append(@"<SUBFLOWACTIVITY TYPE='RELATION'>");
                                            sbResourceXML.AppendFormat(@"<WORKFLOWPROCESS ProcessDefinitionID='{0}'>", sProcessID);
                                            sbResourceXML.Append(@"<PROCESS_ACTIVITY TYPE='RELATION'>");
                                            participant = resourceNode.SelectSingleNode(@"PROCESS_PARTICIPANT");
                                            // A subprocess without PROCESS_PARTICIPANT is still
                                            // written for this activity, with an empty
                                            // PROCESS_ACTIVITY.
                                            if (participant != null)
                                            {
                                                // Check to see if the activity has performers
                                                perfItr = resourceNode.Select(@"PROCESS_ACTIVITY/ACTIVITY[ACTIVITY_PERFORMER/PERFORMER]");
                                                if (perfItr.Count > 0)
                                                {
                                                    // sbAncestors is created anew for each outer
                                                    // activity, so repeated contributors are tracked
                                                    // within one subprocess copy and not across
                                                    // activities.
                                                    sbAncestors = new StringBuilder(50);
                                                    while (perfItr.MoveNext())
                                                    {
                                                        activityResourceTaskNav = perfItr.Current;
                                                        roleNav = activityResourceTaskNav.SelectSingleNode(@"ACTIVITY_PERFORMER");
                                                        if (roleNav != null)
                                                        {
                                                            // Only the first child of ACTIVITY_PERFORMER is
                                                            // examined, and PERFORMERID is read below it, so a
                                                            // task with several performers uses only the first
                                                            // one.
                                                            roleNav.MoveToFirstChild();
                                                            sPerformerID = roleNav.SelectSingleNode(@"PERFORMERID").Value;
                                                            // The performer ID is matched against the
                                                            // PARTICIPANTID values of the subprocess's
                                                            // participants. An unmatched performer writes
                                                            // nothing.
                                                            resource = participant.SelectSingleNode("PARTICIPANT[PARTICIPANTID = '" + sPerformerID + "']");
                                                            if (resource != null)
                                                            {
                                                                sParticipantType = resource.SelectSingleNode(@"PARTICIPANTTYPE").Value;
                                                                // Get the resource name from the selected resource collection
                                                                sResourceName = getSelectedResourceName(selectedResourceDoc, sPerformerID);
                                                                // The participant type is looked up as a
                                                                // RESOURCENAME in the list rows. roleNav is reused
                                                                // to hold that row.
                                                                roleNav = editableNav.SelectSingleNode(@"List/Data/Group/Row[Column[@Name = 'RESOURCENAME'] = " + ALXmlUtil.GetXpathValueString(sParticipantType) + @"]");
                                                                if (roleNav != null)
                                                                {
                                                                    // Get the contributor 
                                                                    XPathNavigator column = roleNav.SelectSingleNode(@"Column[@Name='CONTRIBUTOR']");
                                                                    // GetAttribute returns an empty string when
                                                                    // SelectedValue is absent. That value passes the
                                                                    // NONE check, but the empty contributor is rejected
                                                                    // by the check before writing.
                                                                    sContributorID = column.GetAttribute(@"SelectedValue", column.NamespaceURI);
                                                                    // A contributor of "NONE", in any case, produces no
                                                                    // assignment for this performer.
                                                                    if (sContributorID.ToUpper() != @"NONE")
                                                                    {
                                                                        // In a ROUTE with SIMULTANEOUS approval, a
                                                                        // contributor already listed in sbAncestors leads to
                                                                        // a call to GetPerformerForApproval. That call
                                                                        // supplies new values for the performer, participant
                                                                        // type, resource name and contributor through its
                                                                        // out parameters. For example, once contributor 7 is
                                                                        // written, sbAncestors is "$7$", and a later task
                                                                        // mapped to 7 triggers the call.
                                                                        if (!String.IsNullOrEmpty(sProcessType) && sProcessType.ToUpper() == @"ROUTE" && sApprovalType.ToUpper() == "SIMULTANEOUS")
                                                                        {
                                                                            string sAnc = "$" + sContributorID + "$";
                                                                            if (sbAncestors.Length > 0 && sbAncestors.ToString().Contains(sAnc))
                                                                            {
                                                                                GetPerformerForApproval(activityResourceTaskNav, participant, selectedResourceDoc, editableNav
                                                                                    , sbAncestors.ToString(), out sPerformerID, out sParticipantType, out sResourceName, out sContributorID);
                                                                            }
                                                                        }

                                                                        // An assignment is written only when all three
                                                                        // values are non-empty, whether they came from the
                                                                        // lookups above or from GetPerformerForApproval.
                                                                        if (!String.IsNullOrEmpty(sParticipantType) && !String.IsNullOrEmpty(sResourceName) && !String.IsNullOrEmpty(sContributorID))
                                                                        {
                                                                            // The ACTIVITY carries the task's own ACTIVITYID and
                                                                            // the performer ID as ResourceDefinitionID. The
                                                                            // cleaned participant type becomes the outer
                                                                            // RESOURCETYPE and the selected resource name the
                                                                            // inner RESOURCETYPE. The contributor ID appears in
                                                                            // both RESOURCE_USER and ACTIVITY_CONTRIBUTOR.
                                                                            sbResourceXML.AppendFormat(
                                                                                @"<ACTIVITY ActivityDefinitionID='{0}'>
                                                                                        <ACTIVITY_RESOURCE TYPE='RELATION'>
                                                                                            <RESOURCE ResourceDefinitionID='{1}'>
                                                                                                <RESOURCETYPE>{2}</RESOURCETYPE>
                                                                                                <RESOURCECOUNT>1</RESOURCECOUNT>
                                                                                                <USERASSIGNED>True</USERASSIGNED>
                                                                                                <ACTUAL_RESOURCE TYPE='RELATION'>
                                                                                                    <RESOURCE>
                                                                                                        <RESOURCETYPE>{3}</RESOURCETYPE>
                                                                                                        <RESOURCE_USER TYPE='RELATION'>{4}</RESOURCE_USER>
                                                                                                    </RESOURCE>
                                                                                                </ACTUAL_RESOURCE>
                                                                                            </RESOURCE>
                                                                                        </ACTIVITY_RESOURCE>
                                                                                        <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>{4}</ACTIVITY_CONTRIBUTOR>
                                                                                    </ACTIVITY>", activityResourceTaskNav.SelectSingleNode(@"ACTIVITYID").Value
                                                                                , sPerformerID, ALSpecialCharHandling.TrimAndReplaceSpecialChars(sParticipantType), sResourceName, sContributorID);

                                                                            if (!String.IsNullOrEmpty(sProcessType) && sProcessType.ToUpper() == @"ROUTE" && sApprovalType.ToUpper() == "SIMULTANEOUS")
                                                                            {
                                                                                // A contributor is recorded only after its
                                                                                // assignment is written. The "$" delimiters keep
                                                                                // contributor 1 from matching inside "$12$".
                                                                                sbAncestors.Append(@"$" + sContributorID + @"$");
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // This closes the four elements opened for this
                                            // activity.
                                            sbResourceXML.Append(@"</PROCESS_ACTIVITY>
                                                                </WORKFLOWPROCESS>
                                                            </SUBFLOWACTIVITY>
                                                        </ACTIVITY>");
                                        }
                                    }
                                }
                            }
                            // This closes the outer wrapper opened before the subprocess loop.
                            sbResourceXML.Append(@"</PROCESS_ACTIVITY>
                                            </WORKFLOWPROCESS>");
                        }
                    }
                }
                // ReturnXML is whatever the builder has accumulated, which is empty when any of
                // the conditions above was not met.
                ReturnXML = sbResourceXML.ToString();
                return sDeliverableType;
            }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }
     
        /// <summary>
        /// Splits the resource assignments of a deliverable into two lists. ModContList holds the
        /// first entry for each distinct ModifyContributor, and RemainingContList holds every later
        /// duplicate. Only subprocesses whose STATUS is NEW or DRAFT, compared case-insensitively,
        /// are read. The method always returns null, so the lists are its only result.
        /// </summary>
        public string GetRolesGroupSearchString_ModifyRoles(string DeliverableXML
            , out List<ModifyContributor> ModContList, out List<ModifyContributor> RemainingContList)
        {

            string sStatus = null;
            string sResourceType = null;
            string sActualResourceType = null;
            string sResourceID = null;
            string sContributorID = null;
            StringReader rdrDeliverableDoc = null;
            XPathDocument deliverableDoc = null;
            XPathNavigator deliverableNav = null;
            XPathNavigator deliverableNode = null;
            XPathNavigator activityResourceTaskNav = null;
            XPathNavigator taskNavigator = null;
            XPathNavigator currentNode = null;
            XPathNodeIterator subProcessItr = null;
            XPathNodeIterator activityItr = null;
            ModifyContributor modifyCont = null;
            ContributorFilter filter = null;
            int index = 0;
            Predicate<ModifyContributor> predSearch = null;
            try
            {
                // Both lists are created before parsing, so they are assigned even when no
                // subprocess qualifies; in that case both come back empty.
                ModContList = new List<ModifyContributor>();
                RemainingContList = new List<ModifyContributor>();
                
                rdrDeliverableDoc = new StringReader(DeliverableXML);
                deliverableDoc = new XPathDocument(rdrDeliverableDoc);
                deliverableNav = deliverableDoc.CreateNavigator();

                // Loop to parse the XML
                subProcessItr = deliverableNav.Select(@"WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS" +
                    @"[PROCESS_ACTIVITY/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE]");
                // Only subprocesses with at least one task holding an ACTIVITY_RESOURCE/RESOURCE
                // are visited.
                if (subProcessItr.Count > 0)
                {
                    while (subProcessItr.MoveNext())
                    {
                        deliverableNode = subProcessItr.Current;
                        // Get the status
                        sStatus = deliverableNode.SelectSingleNode(@"STATUS").Value;
                        // Subprocesses in any other status are skipped entirely. A missing STATUS
                        // element makes reading Value throw.
                        if (sStatus.ToUpper() == "NEW" || sStatus.ToUpper() == "DRAFT")
                        {
                            activityItr = deliverableNode.Select(@"PROCESS_ACTIVITY/ACTIVITY[ACTIVITY_RESOURCE/RESOURCE]");
                            if (activityItr.Count > 0)
                            {
                                // Parse each of the task
                                while (activityItr.MoveNext())
                                {
                                    taskNavigator = activityItr.Current;
                                    // For each task, only the first RESOURCE with an assigned
                                    // RESOURCE_USER is used. Tasks without one fall to the else
                                    // branch.
                                    currentNode = taskNavigator.SelectSingleNode(@"ACTIVITY_RESOURCE/RESOURCE[ACTUAL_RESOURCE/RESOURCE/RESOURCE_USER]");
                                    if (currentNode != null)
                                    {
                                        sResourceType = currentNode.SelectSingleNode(@"RESOURCETYPE").Value;
                                        sActualResourceType = currentNode.SelectSingleNode(@"ACTUAL_RESOURCE/RESOURCE/RESOURCETYPE").Value;
                                        sResourceID = currentNode.SelectSingleNode(@"RESOURCEID").Value;
                                        // The four paths read here must all exist under that
                                        // RESOURCE, or reading Value throws.
                                        sContributorID = currentNode.SelectSingleNode(@"ACTUAL_RESOURCE/RESOURCE/RESOURCE_USER/USER/USERID").Value;

                                        modifyCont = new ModifyContributor(sResourceID, sResourceType, sActualResourceType, sContributorID);

                                        // Contains relies on ModifyContributor's equality, so that
                                        // type decides which entries count as duplicates.
                                        if (!ModContList.Contains(modifyCont))
                                        {
                                            ModContList.Add(modifyCont);
                                        }
                                        else
                                        {
                                            // A duplicate is kept in RemainingContList and may
                                            // also complete an earlier entry.
                                            RemainingContList.Add(modifyCont);

                                            filter = new ContributorFilter(sResourceID, sResourceType, sActualResourceType);
                                            predSearch = filter.CompareDummyResourceName;

                                            ModifyContributor modContTemp = ModContList.Find(predSearch);
                                            // When the earlier entry found by
                                            // CompareDummyResourceName has no ActualResourceName,
                                            // it takes this entry's actual resource name, resource
                                            // ID and contributor ID. An entry that already has an
                                            // ActualResourceName is left as it is.
                                            if ((modContTemp != null) && (String.IsNullOrEmpty(modContTemp.ActualResourceName)))
                                            {
                                                index = ModContList.IndexOf(modContTemp);
                                                ModContList[index].ActualResourceName = modifyCont.ActualResourceName;
                                                ModContList[index].ResourceID = modifyCont.ResourceID;
                                                ModContList[index].ContributorID = modifyCont.ContributorID;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // A task with a RESOURCE but no assigned user yields an
                                        // entry holding only the resource ID and type.
                                        // MoveToFirstChild steps onto the first child of
                                        // ACTIVITY_RESOURCE to read them.
                                        activityResourceTaskNav = taskNavigator.SelectSingleNode(@"ACTIVITY_RESOURCE");
                                        activityResourceTaskNav.MoveToFirstChild();
                                        sResourceType = activityResourceTaskNav.SelectSingleNode(@"RESOURCETYPE").Value;
                                        sResourceID = activityResourceTaskNav.SelectSingleNode(@"RESOURCEID").Value;
                                        modifyCont = new ModifyContributor(sResourceID, sResourceType);
                                        // Duplicates of these user-less entries go to
                                        // RemainingContList without updating the first entry.
                                        if (!ModContList.Contains(modifyCont))
                                        {
                                            ModContList.Add(modifyCont);
                                        }
                                        else
                                        {
                                            RemainingContList.Add(modifyCont);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The return value carries nothing; callers read the two out lists.
                return null;
              }
            catch (Exception objEx)
            {
                throw objEx;
            }
        }
    }
}
