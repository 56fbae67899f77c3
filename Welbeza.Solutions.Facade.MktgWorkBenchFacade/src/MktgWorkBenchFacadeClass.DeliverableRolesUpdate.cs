/*
 * Builds one update request that sets, replaces or removes the users on the tasks of a
 * deliverable's sub-workflows, then sends it to the marketing workbench web service. The
 * deliverable XML gives the sub-workflow tasks and their current role assignments. The list XML
 * maps each role type (the RESOURCENAME column) to a chosen contributor (the SelectedValue of the
 * CONTRIBUTOR column). A resource file in the session temp folder supplies, through
 * getSelectedResourceName, the name written as RESOURCETYPE on new assignments. For each NEW or
 * DRAFT sub-workflow, change elements go into one StringBuilder, and the service is called only
 * when at least one change element was written.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Xml;

using Welbeza;
using Welbeza.Solutions;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALMarketingWorkBenchWS;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
	public partial class MktgWorkBenchFacadeClass : BaseFacade
	{

        /// <summary>
        /// Returns the service reply, an error XML when no service URL is configured, or null when
        /// nothing changed. ListXML is read as List/Data/Group/Row elements whose Column children
        /// carry Name attributes.
        /// </summary>
        public string PrepareRolesXMLToUpdateDeliverable(string ListXML, string DeliverableXML, string ResourceFileName)
        {

            string WsReturn = null;
            string WebURL = null;
            string ResourceType = null;
            string ActivityId = null;
            string ParentActId = null;
            string ContributorId = null;
            string ResourceId = null;
            string sSubActivityCategory = null;
            string sWorkflowSubCategory = null;
            string sRouteType = string.Empty;
            StringBuilder Builder = null;
            StringReader ListXMLReader = null;
            // Set to true each time a change element is appended. It gates the service call, so a
            // request holding only empty ACTIVITY wrappers is never sent.
            bool bGenerate = false;

            System.Xml.XmlDocument ListOutXML = null;
            System.Xml.XPath.XPathDocument ListXPathDocOut = null;
            System.Xml.XPath.XPathNavigator ListXPathNavOut = null;
            // First holds the deliverable root, whose WORKFLOWPROCESSID opens the request. Inside
            // the task loop it is reused for the role RESOURCE node.
            System.Xml.XmlNode WFPNode = null;
            System.Xml.XmlNode ActualResourceNode = null;
            System.Xml.XmlNode ActivityResourceNode = null;
            System.Xml.XmlNode ParentActivityNode = null;
            System.Xml.XPath.XPathNavigator ListFinalData = null;
            System.Xml.XPath.XPathNavigator ListNode = null;

            XmlNodeList ChildNodes = null;
            XmlNodeList SubFlowNodes = null;

            string OutputXML = null;

            StringBuilder sbFilePath = null;
            string sTempPath = null;
            // Stays null when the resource file is absent, and getSelectedResourceName then
            // receives null.
            System.Xml.XPath.XPathDocument doc = null;
            System.Xml.XmlNode WorkbenchRes = null;

            string sSelectedResourceName = null;
            // Gathers "$id$" tokens for the contributors assigned in the current sub-workflow.
            // Together with sResourceContributors, it is passed to CheckExistingActivity.
            string sUpdatedXML = null;

            // Gathers "$id$" tokens for the users removed in the current sub-workflow.
            string sResourceContributors = null;
            Builder = new StringBuilder();
            sbFilePath = new StringBuilder();

            try
            {


                ListOutXML = new System.Xml.XmlDocument();
                // With a null resolver, loading the deliverable fetches no external resources.
                ListOutXML.XmlResolver = null;
                ListOutXML.LoadXml(DeliverableXML);
                WFPNode = ListOutXML.DocumentElement;
                // The session temp path is joined with ResourceFileName to locate the resource
                // file.
                sTempPath = ALSolutionCommon.GetTempPath(SessionID);
                ListXMLReader = new StringReader(ListXML);
                // The list is loaded once into a read-only XPathDocument, because it is only
                // queried, once per task, through ListXPathNavOut.
                ListXPathDocOut = new System.Xml.XPath.XPathDocument(XmlReader.Create(ListXMLReader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null }));
                ListXPathNavOut = ListXPathDocOut.CreateNavigator();
                // Picks, at any depth, each WORKFLOWPROCESS directly under a SUBFLOWACTIVITY that
                // has at least one task with a role RESOURCE. Sub-workflows without role resources
                // produce no output at all.
                SubFlowNodes = WFPNode.SelectNodes("descendant::SUBFLOWACTIVITY/WORKFLOWPROCESS[PROCESS_ACTIVITY/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE]");
                if (SubFlowNodes.Count > 0)
                {
                    // The two parts are joined with no separator, e.g. "C:\Temp\S1\" plus
                    // "Res.xml" gives "C:\Temp\S1\Res.xml".
                    sbFilePath.AppendFormat("{0}{1}", sTempPath, ResourceFileName);

                    if (System.IO.File.Exists(sbFilePath.ToString()))
                    {
                        doc = new System.Xml.XPath.XPathDocument(sbFilePath.ToString());
                    }
                    // Opens the request with the root's WORKFLOWPROCESSID. This must run before
                    // the loop reuses WFPNode for resource nodes.
                    Builder.AppendFormat("<WORKFLOWPROCESS><WORKFLOWPROCESSID>{0}</WORKFLOWPROCESSID>", WFPNode.SelectSingleNode("WORKFLOWPROCESSID").InnerText);
                    Builder.Append("<PROCESS_ACTIVITY TYPE='RELATION'>");

                    foreach (XmlNode WorkFlowNode3 in SubFlowNodes)
                    {
                        sSubActivityCategory = WorkFlowNode3.SelectSingleNode("STATUS").InnerText;
                        // ToUpper makes the match case-insensitive, so "Draft" qualifies.
                        // Sub-workflows with any other status add nothing to the request.
                        if (sSubActivityCategory.ToUpper() == "NEW" || sSubActivityCategory.ToUpper() == "DRAFT")
                        {
                            WorkbenchRes = WorkFlowNode3.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWSUBCATEGORY");
                            if (WorkbenchRes != null)
                            {
                                sWorkflowSubCategory = WorkbenchRes.InnerText;
                                // The route method is read only for a ROUTE subcategory that also
                                // has a ROUTEMETHOD element.
                                if (sWorkflowSubCategory.ToUpper() == "ROUTE" && WorkFlowNode3.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD") != null)
                                {
                                    sRouteType = WorkFlowNode3.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD").InnerText;
                                }
                            }

                            // Both token strings are cleared for each sub-workflow, so
                            // CheckExistingActivity only sees ids gathered within the current one.
                            sUpdatedXML = null;
                            sResourceContributors = null;
                            // Going up from WORKFLOWPROCESS through SUBFLOWACTIVITY reaches the
                            // task that owns the sub-workflow. Its ACTIVITYID names the wrapper
                            // element that the sub-workflow's changes nest in.
                            ParentActivityNode = WorkFlowNode3.ParentNode.ParentNode;
                            ParentActId = ParentActivityNode.SelectSingleNode("ACTIVITYID").InnerText;
                            Builder.AppendFormat("<ACTIVITY MODIFIED='TRUE'><ACTIVITYID>{0}</ACTIVITYID>", ParentActId);
                            // Only tasks with a role resource are handled. When there are none,
                            // the wrapper written at 105 is closed empty at 271.
                            ChildNodes = WorkFlowNode3.SelectNodes("PROCESS_ACTIVITY/ACTIVITY[ACTIVITY_RESOURCE/RESOURCE]");
                            if (ChildNodes.Count > 0)
                            {
                                Builder.Append("<SUBFLOWACTIVITY TYPE='RELATION'>");
                                Builder.AppendFormat("<WORKFLOWPROCESS MODIFIED='TRUE'><WORKFLOWPROCESSID>{0}</WORKFLOWPROCESSID>", WorkFlowNode3.SelectSingleNode("WORKFLOWPROCESSID").InnerText);
                                Builder.Append("<PROCESS_ACTIVITY TYPE='RELATION'>");
                                foreach (XmlNode SubFlowNode in ChildNodes)
                                {
                                    // Cleared for each task, so a user found on an earlier task is
                                    // never written as the one to remove here.
                                    ResourceId = null;
                                    // descendant:: takes the first ACTUAL_RESOURCE/RESOURCE in
                                    // document order. If one exists, the task already has a user,
                                    // and the code may replace or remove that user. If none
                                    // exists, the else branch at 215 makes a first assignment.
                                    ActualResourceNode = SubFlowNode.SelectSingleNode("descendant::ACTUAL_RESOURCE/RESOURCE");
                                    if (ActualResourceNode != null)
                                    {
                                        // Two levels up from the actual resource is the role
                                        // RESOURCE under ACTIVITY_RESOURCE. From here on,
                                        // ActivityId holds that role's RESOURCEID, not a task id.
                                        WFPNode = ActualResourceNode.ParentNode.ParentNode;
                                        ActivityId = WFPNode.SelectSingleNode("RESOURCEID").InnerText;
                                        ResourceType = WFPNode.SelectSingleNode("RESOURCETYPE").InnerText;
                                        // Roles of type EVERYONE are left untouched.
                                        if (ResourceType.ToUpper() != "EVERYONE")
                                        {
                                            // ResourceId is set only when a user is attached.
                                            // Otherwise it stays null, and the NONE branch at 192
                                            // writes nothing.
                                            if (ActualResourceNode.SelectSingleNode("RESOURCE_USER/USER") != null)
                                            {
                                                ResourceId = ActualResourceNode.SelectSingleNode("RESOURCE_USER/USER/USERID").InnerText;
                                            }
                                            // Finds the list row whose RESOURCENAME column equals
                                            // the role type, passed through
                                            // ALXmlUtil.GetXpathValueString to form the compared
                                            // value. When no row matches, the task is not changed.
                                            ListNode = ListXPathNavOut.SelectSingleNode("List/Data/Group/Row[Column[@Name = 'RESOURCENAME'] = " + ALXmlUtil.GetXpathValueString(ResourceType) + "]");
                                            if (ListNode != null)
                                            {
                                                ListFinalData = ListNode.SelectSingleNode("Column[@Name='CONTRIBUTOR']");
                                                // The contributor picked in the list is stored in
                                                // the SelectedValue attribute. The value "NONE"
                                                // means the role should be cleared.
                                                ContributorId = ListFinalData.GetAttribute("SelectedValue", ListFinalData.NamespaceURI);
                                                // When the chosen contributor is already the
                                                // assigned user, nothing is written for this task.
                                                if (ContributorId.ToUpper() != "NONE" && ContributorId != ResourceId)
                                                {
                                                    // For a SIMULTANEOUS route, CheckExistingActivity
                                                    // gets the ids gathered so far. When it returns
                                                    // true, the current user is only removed, and the
                                                    // replacement at 157 is skipped.
                                                    if (!string.IsNullOrEmpty(sWorkflowSubCategory) && sWorkflowSubCategory.ToUpper() == "ROUTE" && sRouteType.ToUpper() == "SIMULTANEOUS" && CheckExistingActivity(WorkFlowNode3, ListXPathNavOut, ContributorId, sUpdatedXML, sResourceContributors))
                                                    {
                                                        // Removes the actual resource from the role and the
                                                        // contributor link for the current user, ResourceId.
                                                        // No new user is assigned.
                                                        Builder.AppendFormat(@"<ACTIVITY>
                                                                                        <ACTIVITYID>{0}</ACTIVITYID>
                                                                                        <ACTIVITY_RESOURCE TYPE='RELATION'>
                                                                                            <RESOURCE MODIFIED='TRUE'>
                                                                                                <RESOURCEID>{1}</RESOURCEID>
                                                                                                    <ACTUAL_RESOURCE TYPE='RELATION' DISASSOCIATE='TRUE'>{2}</ACTUAL_RESOURCE>
                                                                                            </RESOURCE>
                                                                                        </ACTIVITY_RESOURCE>
                                                                                        <ACTIVITY_CONTRIBUTOR TYPE='RELATION' DISASSOCIATE='TRUE'>{3}</ACTIVITY_CONTRIBUTOR>
                                                                                    </ACTIVITY>",
                                                                            SubFlowNode.SelectSingleNode("ACTIVITYID").InnerText, ActivityId, ActualResourceNode.SelectSingleNode("RESOURCEID").InnerText, ResourceId);
                                                        bGenerate = true;
                                                        if (!string.IsNullOrEmpty(sWorkflowSubCategory) && sWorkflowSubCategory.ToUpper() == "ROUTE" && sRouteType.ToUpper() == "SIMULTANEOUS")
                                                        {
                                                            // Worked example: null + "$" + "U7" + "$" gives
                                                            // "$U7$", and a later removal of U9 gives
                                                            // "$U7$$U9$".
                                                            sResourceContributors = sResourceContributors + "$" + ResourceId + "$";
                                                        }

                                                        // Clearing both values makes the check at 157 false,
                                                        // so the same task never gets both a removal and a
                                                        // replacement.
                                                        ActivityId = null;
                                                        ContributorId = null;

                                                    }
                                                    if (!string.IsNullOrEmpty(ActivityId) && !string.IsNullOrEmpty(ContributorId))
                                                    {
                                                        // Looks up, in the resource file, the name for this
                                                        // role id; it is written as RESOURCETYPE of the new
                                                        // actual resource.
                                                        sSelectedResourceName = getSelectedResourceName(doc, ActivityId);

                                                        // Replacement: {3} removes the old user from both
                                                        // the actual resource and the contributors, and {4}
                                                        // adds the chosen one. ContributorId is escaped with
                                                        // SecurityElement.Escape so characters such as & or
                                                        // < become entities in the built XML.
                                                        Builder.AppendFormat(@"<ACTIVITY>
                                                                                        <ACTIVITYID>{0}</ACTIVITYID>
                                                                                        <ACTIVITY_RESOURCE TYPE='RELATION'>
                                                                                            <RESOURCE MODIFIED='TRUE'>
                                                                                                <RESOURCEID>{1}</RESOURCEID>
                                                                                                    <ACTUAL_RESOURCE TYPE='RELATION'>
	                                                                                        <RESOURCE MODIFIED='TRUE'>
                                                                                                        <RESOURCEID>{2}</RESOURCEID>
								                                                                        <RESOURCETYPE>{5}</RESOURCETYPE>
	                                                                                        <RESOURCE_USER TYPE='RELATION' DISASSOCIATE='TRUE'>{3}</RESOURCE_USER>
                                                                                                            <RESOURCE_USER TYPE='RELATION'>{4}</RESOURCE_USER>
	                                                                                        </RESOURCE>
			                                                                                         </ACTUAL_RESOURCE>
                                                                                            </RESOURCE>
                                                                                        </ACTIVITY_RESOURCE>
                                                                                        <ACTIVITY_CONTRIBUTOR TYPE='RELATION' DISASSOCIATE='TRUE'>{3}</ACTIVITY_CONTRIBUTOR>
                                                                                        <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>{4}</ACTIVITY_CONTRIBUTOR>
                                                                                    </ACTIVITY>",
                                                                                SubFlowNode.SelectSingleNode("ACTIVITYID").InnerText, ActivityId, ActualResourceNode.SelectSingleNode("RESOURCEID").InnerText, ResourceId, System.Security.SecurityElement.Escape(ContributorId), sSelectedResourceName);

                                                        bGenerate = true;
                                                        if (!string.IsNullOrEmpty(sWorkflowSubCategory) && sWorkflowSubCategory.ToUpper() == "ROUTE" && sRouteType.ToUpper() == "SIMULTANEOUS")
                                                        {
                                                            // Records the newly assigned contributor so later
                                                            // checks in this sub-workflow can see it.
                                                            sUpdatedXML = sUpdatedXML + "$" + ContributorId + "$";
                                                        }

                                                    }
                                                }
                                                else if (ContributorId.ToUpper() == "NONE" && !string.IsNullOrEmpty(ResourceId))
                                                {

                                                    // With "NONE" chosen and a user present, only the
                                                    // removal element is written. With "NONE" and no
                                                    // user, nothing is written.
                                                    Builder.AppendFormat(@"<ACTIVITY>
                                                                                    <ACTIVITYID>{0}</ACTIVITYID>
                                                                                    <ACTIVITY_RESOURCE TYPE='RELATION'>
                                                                                        <RESOURCE MODIFIED='TRUE'>
                                                                                            <RESOURCEID>{1}</RESOURCEID>
                                                                                                <ACTUAL_RESOURCE TYPE='RELATION' DISASSOCIATE='TRUE'>{2}</ACTUAL_RESOURCE>
                                                                                        </RESOURCE>
                                                                                    </ACTIVITY_RESOURCE>
                                                                                    <ACTIVITY_CONTRIBUTOR TYPE='RELATION' DISASSOCIATE='TRUE'>{3}</ACTIVITY_CONTRIBUTOR>
                                                                                </ACTIVITY>",
                                                                            SubFlowNode.SelectSingleNode("ACTIVITYID").InnerText, ActivityId, ActualResourceNode.SelectSingleNode("RESOURCEID").InnerText, ResourceId);
                                                    bGenerate = true;
                                                    if (!string.IsNullOrEmpty(sWorkflowSubCategory) && sWorkflowSubCategory.ToUpper() == "ROUTE" && sRouteType.ToUpper() == "SIMULTANEOUS")
                                                    {
                                                        sResourceContributors = sResourceContributors + "$" + ResourceId + "$";
                                                    }
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // With no actual resource, the role has no user yet. The
                                        // first child of ACTIVITY_RESOURCE is taken as the role
                                        // RESOURCE.
                                        ActivityResourceNode = SubFlowNode.SelectSingleNode("ACTIVITY_RESOURCE");
                                        ActivityId = ActivityResourceNode.FirstChild.SelectSingleNode("RESOURCEID").InnerText;
                                        ResourceType = ActivityResourceNode.FirstChild.SelectSingleNode("RESOURCETYPE").InnerText;
                                        ListNode = ListXPathNavOut.SelectSingleNode("List/Data/Group/Row[Column[@Name = 'RESOURCENAME'] = " + ALXmlUtil.GetXpathValueString(ResourceType) + "]");
                                        if (ListNode != null)
                                        {
                                            ListFinalData = ListNode.SelectSingleNode("Column[@Name='CONTRIBUTOR']");
                                            ContributorId = ListFinalData.GetAttribute("SelectedValue", ListFinalData.NamespaceURI);
                                            if (ContributorId.ToUpper() != "NONE")
                                            {
                                                // For a SIMULTANEOUS route, a true result from
                                                // CheckExistingActivity clears both values so no
                                                // assignment is written for this task.
                                                if (!string.IsNullOrEmpty(sWorkflowSubCategory) && sWorkflowSubCategory.ToUpper() == "ROUTE" && sRouteType.ToUpper() == "SIMULTANEOUS" && CheckExistingActivity(WorkFlowNode3, ListXPathNavOut, ContributorId, sUpdatedXML, sResourceContributors))
                                                {

                                                    ActivityId = null;
                                                    ContributorId = null;

                                                }
                                                if (!string.IsNullOrEmpty(ActivityId) && !string.IsNullOrEmpty(ContributorId))
                                                {

                                                    sSelectedResourceName = getSelectedResourceName(doc, ActivityId);

                                                    // First assignment: marks USERASSIGNED True and adds
                                                    // an actual resource whose RESOURCE_USER and
                                                    // ACTIVITY_CONTRIBUTOR are the chosen contributor.
                                                    // Nothing is removed in this case.
                                                    Builder.AppendFormat(@"<ACTIVITY>
                                                                                    <ACTIVITYID>{0}</ACTIVITYID>
                                                                                    <ACTIVITY_RESOURCE TYPE='RELATION'>
                                                                                        <RESOURCE MODIFIED='TRUE'>
                                                                                            <RESOURCEID>{1}</RESOURCEID>
                                                                                            <USERASSIGNED>True</USERASSIGNED>
                                                                                                <ACTUAL_RESOURCE TYPE='RELATION'>
		                                                                                        <RESOURCE>
				                                                                                        <RESOURCETYPE>{2}</RESOURCETYPE>
				                                                                                            <RESOURCE_USER TYPE='RELATION'>{3}</RESOURCE_USER>
			                                                                                            </RESOURCE>
		                                                                                         </ACTUAL_RESOURCE>
                                                                                        </RESOURCE>
                                                                                    </ACTIVITY_RESOURCE>
                                                                                    <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>{3}</ACTIVITY_CONTRIBUTOR>
                                                                              </ACTIVITY>",
                                                                        SubFlowNode.SelectSingleNode("ACTIVITYID").InnerText, ActivityId, sSelectedResourceName, System.Security.SecurityElement.Escape(ContributorId));

                                                    bGenerate = true;
                                                    if (!string.IsNullOrEmpty(sWorkflowSubCategory) && sWorkflowSubCategory.ToUpper() == "ROUTE" && sRouteType.ToUpper() == "SIMULTANEOUS")
                                                    {
                                                        // Records the assigned contributor for the checks on
                                                        // the following tasks of this sub-workflow.
                                                        sUpdatedXML = sUpdatedXML + "$" + ContributorId + "$";
                                                    }


                                                }
                                            }
                                        }
                                    }
                                }
                                // Closes the elements opened at 109 to 111. It runs only when the
                                // sub-workflow had tasks with role resources.
                                Builder.Append("</PROCESS_ACTIVITY>");
                                Builder.AppendFormat("</WORKFLOWPROCESS>", new object[0]);
                                Builder.Append("</SUBFLOWACTIVITY>");
                            }
                            // Every NEW or DRAFT sub-workflow closes its wrapper here, even when
                            // it produced no change.
                            Builder.Append("</ACTIVITY>");
                        }
                    }
                    // Closes the root elements opened at 83 and 84. This is skipped when no
                    // sub-workflow matched, and then bGenerate is false.
                    Builder.Append("</PROCESS_ACTIVITY>");
                    Builder.AppendFormat("</WORKFLOWPROCESS>", new object[0]);
                }
                // The builder holds wrapper elements even when nothing changed, so bGenerate, not
                // the text, decides whether to call the service.
                if (bGenerate)
                {

                    OutputXML = Builder.ToString();
                    // The URL is read under the "ALMarketingWorkBenchWS" key and set on the
                    // class's ALMktWorkbenchWSObj proxy before each call.
                    WebURL = GetWebServiceURL("ALMarketingWorkBenchWS");
                    if (!string.IsNullOrEmpty(WebURL))
                    {
                        ALMktWorkbenchWSObj.Url = WebURL;
                        WsReturn = ALMktWorkbenchWSObj.UpdateRolesForTasks(OutputXML);
                    }
                    else
                    {
                        // A missing URL gives a localized error XML as the return value instead of
                        // an exception.
                        WsReturn = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    }
                }


                // Null when no change element was written.
                return WsReturn;

            }
            catch (Exception ex)
            {
                // Any failure goes to the caller. This includes a missing STATUS, ACTIVITYID,
                // RESOURCEID or WORKFLOWPROCESSID element, where reading InnerText on the null
                // node throws.
                throw ex;

            }

        }
	}
}
