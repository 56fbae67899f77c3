/*
 * Builds XML requests for the marketing workbench and sends them to the workbench web service, the
 * search layer (SearchConfiguration), the data transfer component (DataTransfer) and
 * PMFacadeClass. Results come back through out or ref parameters. Most methods return an error
 * string, and a null or empty one is treated as success wherever this class checks one. Session
 * values inherited from the base facade (SessionID, UserID, TenantName, CurrentLanguage,
 * SolutionName) go into every request. The shared proxy field has its URL reset before each call.
 * PrepareNewActivityInputXML, PrepareTransitionsInputXML and RemoveDuplicateApprovalsReviewers
 * build or read the same ACTIVITY shape: ACTIVITYID, SEQUENCENUMBER and RESOURCE_USER. The date
 * helpers turn day, month and year strings into text, or compare dates given as strings.
 */
#region NameSpaces

using System;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using System.Web.Services.Protocols;
using System.IO;
using System.Data;
using System.Xml.Serialization;
using System.Globalization;
using System.Security.Cryptography.X509Certificates;
using System.Linq;



using Welbeza.WebServices.ALMarketingWorkBenchWS;
using Welbeza.WebServices.ALSearchWS;

using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.NotificationFacade; 


#endregion

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {

        #region Global Variables Declaration

        Welbeza.WebServices.ALMarketingWorkBenchWS.ALServiceHeader RequestHeader;
        Search SearchWSObj;
        /// <summary>
        /// Shared workbench proxy used by several wrappers below. Those methods only set its Url
        /// before calling it, so the instance must already exist when they run.
        /// </summary>
        ALMarketingWorkBenchWS ALMktWorkbenchWSObj;

        #endregion

       
        #region Public Functions


        /// <summary>
        /// This method Gets Parents for Task
        /// </summary>
        /// <param name="TaskID">WORKFLOWPROCESSID of the Task</param>
        /// <param name="ProjectRequired">Boolean to denote if process info of Project required or not</param>
        /// <param name="OutputXML">return xml string with data</param>
        public string GetParentsForTask(string TaskID, bool ProjectRequired, out string OutputXML)
        {
            // Builds one SEARCH request for the WORKFLOWPROCESS row of the task.
            // SearchConfiguration then fills OutputXML with that row and the parents reached by
            // walking the relationships bottom-up.
            SearchConfiguration objSearchFacade = null;            
            string strError = null;
            StringBuilder sbInputXml = null;

            try
            {
                // OutputXML must be definitely assigned before it can be passed by ref to
                // GetHierarchialData below, so it starts as null.
                OutputXML = null;
                // The request is built in three appends: a fixed head that leaves the
                // DELIVERABLE_TASK RELATIONSHIP element open, an optional nested relationship, and
                // the closing tags. The TaskID is escaped with SecurityElement.Escape so
                // characters such as & or < cannot break the XML.
                sbInputXml = new StringBuilder();


                //Using search API
                sbInputXml.Append(@"<SEARCH>
	                                        <SESSIONINFO SessionID='" + this.SessionID + @"' Language='" + this.CurrentLanguage + "' TenantName='" + this.TenantName + "' UserID='" + this.UserID + @"'></SESSIONINFO>
	                                        <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
	                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                        <TARGETENTITY>
		                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
		                                        <FILTERLIST>
			                                        <FILTER>
				                                        <FILTERID>1</FILTERID>
				                                        <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
				                                        <OPERATOR>EQUALTO</OPERATOR>
				                                        <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(TaskID) + @"</EXPRESSIONVALUE>
				                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                        </FILTER>
		                                        </FILTERLIST>
		                                        <SELECTLIST>
			                                        <EXPRESSION>
				                                        <FIELDNAME>ROCESSNAME</FIELDNAME>
				                                        <ALIAS>PROCESSNAME</ALIAS>
			                                        </EXPRESSION>
		                                        </SELECTLIST>
                                                <RELATIONSHIP NAME='DELIVERABLE_TASK' HIERARCHY='BOTTOMUP'>
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                    <FIELDNAME>PROCESSNAME</FIELDNAME>
		                                                    <ALIAS>PROCESSNAME</ALIAS>
	                                                    </EXPRESSION>
                                                    </SELECTLIST>");

                // With ProjectRequired true, PROJECT_DELIVERABLE is nested inside the still-open
                // DELIVERABLE_TASK element, so the search walks task, then deliverable, then
                // project. With false, the result stops at the deliverable.
                if (ProjectRequired)
                    sbInputXml.Append(@"<RELATIONSHIP NAME='PROJECT_DELIVERABLE' HIERARCHY='BOTTOMUP'>
                                                        <SELECTLIST>
	                                                        <EXPRESSION>
		                                                        <FIELDNAME>PROCESSNAME</FIELDNAME>
		                                                        <ALIAS>PROCESSNAME</ALIAS>
	                                                        </EXPRESSION>
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>");

                // Closes DELIVERABLE_TASK first, then TARGETENTITY and SEARCH. This balances the
                // element left open by the first append whichever way the branch above went, so
                // this append must stay last.
                sbInputXml.Append(@"</RELATIONSHIP>
	                                        </TARGETENTITY>
                                        </SEARCH>");

                // A new SearchConfiguration is created from the current session values on every
                // call, so no search state carries over between calls.
                objSearchFacade = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // GetHierarchialData writes the result XML into OutputXML by ref and returns an
                // error string. That string is passed back unchanged, so the search layer decides
                // success or failure.
                strError = objSearchFacade.GetHierarchialData(sbInputXml.ToString(), ref OutputXML);

                return strError;
            }
            catch (Exception exc)
            {
                // Any exception goes to the caller; no partial result is returned from this
                // method.
                throw exc;
            }

        }// end GetParentsForTask():


        /// <summary>
        /// This method Gets Parent for Deliverable
        /// </summary>
        /// <param name="DeliverableID">WORKFLOWPROCESSID of the Deliverable</param>
        /// <param name="OutputXML">xml string with data</param>
        public string GetParentForDeliverable(string DeliverableID, out string OutputXML)
        {
            // Same request shape as GetParentsForTask, but with only the PROJECT_DELIVERABLE
            // bottom-up relationship. OutputXML therefore holds the deliverable and its project,
            // and the single literal is already balanced.
            SearchConfiguration objSearchFacade = null;
            string strError = null;
            StringBuilder sbInputXml = null;

            try
            {
                // Assigned here because a variable passed by ref must be definitely assigned
                // first.
                OutputXML = null;
                sbInputXml = new StringBuilder();


                //Using search API
                sbInputXml.Append(@"<SEARCH>
	                                        <SESSIONINFO SessionID='" + this.SessionID + @"' Language='" + this.CurrentLanguage + "' TenantName='" + this.TenantName + "' UserID='" + this.UserID + @"'></SESSIONINFO>
	                                        <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
	                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
	                                        <TARGETENTITY>
		                                        <PRIVILEGENAME>READ</PRIVILEGENAME>
		                                        <FILTERLIST>
			                                        <FILTER>
				                                        <FILTERID>1</FILTERID>
				                                        <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
				                                        <OPERATOR>EQUALTO</OPERATOR>
				                                        <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(DeliverableID) + @"</EXPRESSIONVALUE>
				                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                        </FILTER>
		                                        </FILTERLIST>
		                                        <SELECTLIST>
			                                        <EXPRESSION>
				                                        <FIELDNAME>ROCESSNAME</FIELDNAME>
				                                        <ALIAS>PROCESSNAME</ALIAS>
			                                        </EXPRESSION>
		                                        </SELECTLIST>
                                                <RELATIONSHIP NAME='PROJECT_DELIVERABLE' HIERARCHY='BOTTOMUP'>
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                    <FIELDNAME>PROCESSNAME</FIELDNAME>
		                                                    <ALIAS>PROCESSNAME</ALIAS>
	                                                    </EXPRESSION>
                                                    </SELECTLIST> 
                                                </RELATIONSHIP>
	                                        </TARGETENTITY>
                                        </SEARCH>");

                // A fresh SearchConfiguration is used per call. Its error string becomes the
                // return value, and the hierarchical result lands in OutputXML.
                objSearchFacade = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                strError = objSearchFacade.GetHierarchialData(sbInputXml.ToString(), ref OutputXML);
                return strError;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }// end GetParentForDeliverable()


        /// <summary>
        /// This method Gets Groups And Users For Roles
        /// </summary>
        /// <param name="GroupIDList">list of GroupIDList</param>
        /// <param name="OutputXML">xml string with data</param>
        public string GetGroupsAndUsersForRoles(string GroupIDList, out string OutputXML)
        {
            // Passes GroupIDList to the workbench service unchanged, so its format is whatever the
            // service expects.
            string strError = null;
            string strWebServiceUrl = null;
            try
            {
                OutputXML = null;
                // The URL is looked up by service name on every call. If the lookup is null or
                // empty, no remote call happens, OutputXML stays null, and a localized error XML
                // built from the ERR_MWB_Facade_WorkbenchServiceNotFound_Shared resource is
                // returned instead.
                strWebServiceUrl = this.GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(strWebServiceUrl))
                {
                    // Setting Url on the shared proxy affects every later call through that field.
                    // That is why each wrapper sets it again right before its own call.
                    ALMktWorkbenchWSObj.Url = strWebServiceUrl;
                    strError = ALMktWorkbenchWSObj.GetGroupsAndUsersForRoles(GroupIDList, out OutputXML);
                }
                else
                    strError = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", this.TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                // Holds either the service's own error string or the not-found error XML prepared
                // above.
                return strError;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }// end GetGroupsAndUsersForRoles()


        /// <summary>
        /// This method removes all existing facets relationships and associations at specified level including the processes at level
        /// </summary>
        /// <param name="WFProcessID">Process ID</param>
        /// <param name="UpdateLevel">level upto which relationhips and associations will be removed</param>
        public string RemoveDependencies(string WFProcessID, string UpdateLevel, bool bool_CalculateTimeLine)
        {
            // Forwards the process ID, update level and timeline flag to the service's
            // RemoveDependencies. There is no out data, only the error string.
            string strError = null;
            string strWebServiceUrl = null;

            try
            {
                // Same URL guard as GetGroupsAndUsersForRoles: a missing URL returns the localized
                // not-found error without calling the service.
                strWebServiceUrl = this.GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(strWebServiceUrl))
                {
                    ALMktWorkbenchWSObj.Url = strWebServiceUrl;
                    strError = ALMktWorkbenchWSObj.RemoveDependencies(WFProcessID, UpdateLevel, bool_CalculateTimeLine);
                }
                else
                    strError = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", this.TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));

                return strError;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// This method returns related facets based on the briefType selected in the configuration.
        /// </summary>
        /// <param name="str_BriefTypeID">The briefType selected in the configuration</param>
        /// <param name="str_AssocationXml">related facets returned in the xml form</param>
        /// <returns></returns>
        public string GetRelatedFacetsForBriefType(string str_BriefTypeID, out string str_AssocationXml)
        {
            // Turns the related facets configured on a brief type into RELATIONSHIP search
            // fragments, using the brief type XML that GetBriefType returns.
            string str_ReturnXML = null;
            XPathDocument xml_BriefType = null;
            XPathNodeIterator iter_RelatedFacets = null;
            StringBuilder sb_SearchAssociationsXML = null;

            string str_BriefTypeXML = null;

            try
            {
                // Starts empty so callers get an empty fragment, not null, when the brief type
                // fails to load or lists no facets.
                str_AssocationXml = "";
                // GetBriefType returns an error string and passes the brief type collection XML
                // through its out parameter. Parsing goes ahead only when that error is null or
                // empty.
                str_ReturnXML = GetBriefType(str_BriefTypeID, out str_BriefTypeXML);
                if (string.IsNullOrEmpty(str_ReturnXML))
                {
                    xml_BriefType = new XPathDocument(new StringReader(str_BriefTypeXML));
                    // The path goes into the BRIEFTYPEXML element of the collection and picks each
                    // FACET under RELATEDFACETS of the embedded BRIEFCONFIGURATION. If nothing
                    // matches, Count is zero and the output stays empty.
                    iter_RelatedFacets = xml_BriefType.CreateNavigator().Select("BRIEFTYPECOLLECTION/BRIEFTYPE/BRIEFTYPEXML/BRIEFCONFIGURATION/BRIEFTYPE/RELATEDFACETS/FACET");

                    // The StringBuilder is created only when at least one facet exists.
                    if (iter_RelatedFacets.Count > 0)
                    {
                        sb_SearchAssociationsXML = new StringBuilder(200);

                        while (iter_RelatedFacets.MoveNext())
                        {
                            // Each facet adds one RELATIONSHIP element, named from its
                            // RELATIONSHIPNAME child, with SEARCHALLFACETS set to TRUE. For facets
                            // named A and B the output is two sibling RELATIONSHIP elements with
                            // no enclosing root, ready to be placed inside a search request.
                            sb_SearchAssociationsXML.Append(@"<RELATIONSHIP NAME='" + iter_RelatedFacets.Current.SelectSingleNode("RELATIONSHIPNAME").Value + @"'>
                                                        <SEARCHALLFACETS>TRUE</SEARCHALLFACETS>
                                                       </RELATIONSHIP>");
                        }

                        // The fragment is copied out only after every facet has been appended.
                        str_AssocationXml = sb_SearchAssociationsXML.ToString();

                    }
                }
                // Returns GetBriefType's error string unchanged. A non-empty value means no XML
                // was parsed and str_AssocationXml is still empty.
                return str_ReturnXML;
            }
            catch (Exception exc)
            {
                // An out parameter writes straight into the caller's variable. Resetting it before
                // rethrowing keeps a caller that catches the exception from seeing a fragment from
                // an interrupted loop.
                str_AssocationXml = "";
                throw exc;
            }
        }



        /// <summary>
        /// Finish a tracking only task and update the information
        /// 1. Update local collection including child activity finish information
        /// 2. Check if the process is Finished, if yes, update local collection for child deliverable and project
        /// 3. Complete relationship updates
        /// 4. Calcuate timelines if CalculateTimeLine is true
        /// </summary>
        /// <param name="TaskID">Tracking Task ID being finishing</param>
        /// <param name="CalculateTimeLine">Is timeline recalculation required after task completion</param>
        /// <param name="InputXML">Passed by ref, XML with task information. XML returned has all process information including its hierarchies, the ruturn xml is same format as input xml (less dependent process hierarchy) with below information
        /// PROCESS (with its children)
        /// LocalCollection/PROCESS (Its parent deliverable)
        /// LocalCollection/PROCESS/LocalCollection/PROCESS (Its parent project)
        /// </param>
        public String CompleteTrackingTask(String TaskID, bool CalculateTimeLine, ref String InputXML)
        {
            // Unlike the other service wrappers here, this one creates its own proxy instance
            // instead of using the shared field, so it does not depend on that field being set up.
            String strError = null;
            Welbeza.WebServices.ALMarketingWorkBenchWS.ALMarketingWorkBenchWS mktWorkbenchWS = null;
            String WSUrl = null;
            try
            {
                WSUrl = this.GetWebServiceURL("ALMarketingWorkBenchWS");
                // When the URL is missing, InputXML is returned untouched together with the
                // not-found error XML.
                if (!string.IsNullOrEmpty(WSUrl))
                {
                    mktWorkbenchWS = new Welbeza.WebServices.ALMarketingWorkBenchWS.ALMarketingWorkBenchWS();
                    mktWorkbenchWS.Url = WSUrl;
                    // The same ref string carries the request in and the service's reply out, so
                    // the caller's XML is replaced by whatever the service writes back.
                    strError = mktWorkbenchWS.CompleteTrackingTask(TaskID, CalculateTimeLine, ref InputXML);
                }
                else
                    strError = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", this.TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));

                return strError;
            }
            catch (Exception objExp)
            {
                throw objExp;
            }
        }


        /// <summary>
        /// This method returns associated facet and attribues in XML format
        /// </summary>
        /// <param name="str_BriefID">WorkflowProcessID of the workbench process</param>
        /// <param name="str_ReturnXML">out parameter for xml</param>
        /// <returns></returns>
        public string GetBriefDetailsForPrintBrief(string str_BriefID, string str_BriefTypeID, out string str_ReturnXML)
        {
            // Passes the brief and brief type IDs straight to the service and returns its error.
            // str_ReturnXML stays null when the service URL cannot be found.
            string str_Error = null;
            string str_WebServiceUrl = null;

            try
            {
                str_ReturnXML = null;
                str_WebServiceUrl = this.GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!string.IsNullOrEmpty(str_WebServiceUrl))
                {
                    ALMktWorkbenchWSObj.Url = str_WebServiceUrl;
                    str_Error = ALMktWorkbenchWSObj.GetBriefDetailsForPrintBrief(str_BriefID, str_BriefTypeID, out str_ReturnXML);
                }
                else
                    str_Error = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", this.TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));

                return str_Error;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }



        /// <summary>
        /// This method prepares the input xml for new activities
        /// </summary>
        /// <param name="TaskStartDate"> The Task start date</param>
        /// <param name="str_ApprovalsMode">The approvals mode</param>
        /// <param name="str_ReviewerID">The reviewer ID</param>
        /// <param name="str_DurationInMin">The duration activity should last</param>
        /// <param name="str_Title">The title of the activity</param>
        /// <param name="str_Instrustructions">The instructions of the activity</param>
        /// <param name="str_ActivitySequenceNumber">The sequence number of the new activity</param>
        /// <param name="str_RespBreadCrumbs">The response breadcrumb for this activity</param>
        /// <param name="str_ActivityInputXml">The created input XML for the new activity (out parameter)</param>
        /// <param name="str_NewActivityID">The new activity id.(Unique Id if not creating a new activity) </param>
        /// <param name="str_ActivityStatus">The status of the activity. Available, Active or Finished</param>
        /// <param name="node_Process">The node that represents the process xml.</param>
        /// <returns></returns>
        public string PrepareNewActivityInputXML(DateTime TaskStartDate, string str_ApprovalsMode, string str_ReviewerID,
            string str_DurationInMin, string str_Title, string str_Instrustructions, string str_ActivitySequenceNumber,
            string str_RespBreadCrumbs, out string str_ActivityInputXml, out string str_NewActivityID, string str_ActivityStatus, XmlNode node_Process)
        {
            // Builds one ACTIVITY element as a string and returns the error from ID generation.
            // The XML is built even when that error is non-empty.
            string str_Error = null;
            // Definition IDs default to 0. They are replaced only when node_Process supplies the
            // PROCESS_INFORMATION/WORKFLOWPROCESSINFO children, so a null node or missing elements
            // still put numbers into the output.
            string str_PkgDefID_P1 = "0";
            string str_ProcDefID_P1 = "0";
            string str_CancelApproval = null;

            StringBuilder sb_ActivityXml = null;
            PMFacadeClass pMFacadeClass = null;
            ulong ull_UniqueId = 0;

            try
            {
                str_ActivityInputXml = "";
                str_NewActivityID = "";

                if (node_Process != null)
                {
                    //Process & Package Definition ID
                    if (node_Process.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID") != null)
                        str_ProcDefID_P1 = node_Process.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID").InnerText;
                    if (node_Process.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PACKAGEDEFINITIONID") != null)
                        str_PkgDefID_P1 = node_Process.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PACKAGEDEFINITIONID").InnerText;
                }

                pMFacadeClass = new PMFacadeClass(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // GetUniqueID fills ull_UniqueId by ref; if it leaves the value alone, the new
                // activity ID is 0. Its error string becomes this method's return value, but the
                // XML below is still built with whatever ID was produced.
                str_Error = pMFacadeClass.GetUniqueID(ref ull_UniqueId);
                str_NewActivityID = ull_UniqueId.ToString();

                //Create Activity
                sb_ActivityXml = new StringBuilder(300);
                // The title goes through TrimAndReplaceSpecialChars before it is inserted. Status,
                // sequence number, duration, breadcrumbs and reviewer ID are inserted verbatim, so
                // they must already be valid inside the XML.
                sb_ActivityXml.Append(@"<ACTIVITY>
                                                <ACTIVITYID>" + str_NewActivityID + @"</ACTIVITYID>
                                                <ACTIVITYTYPE>Implementation</ACTIVITYTYPE>
                                                <IMPLEMENTATIONTYPE>Task</IMPLEMENTATIONTYPE>
                                                <STATUS>" + str_ActivityStatus + @"</STATUS>
                                                <ACTIVITYNAME>" + ALSolutionCommon.TrimAndReplaceSpecialChars(str_Title) + @"</ACTIVITYNAME>
                                                <ENDACTIVITY>False</ENDACTIVITY>
                                                <STARTACTIVITY>False</STARTACTIVITY>");

                //Task Start Date
                if (string.Equals(str_ActivityStatus, "Active", StringComparison.InvariantCultureIgnoreCase) &&
                    (string.Equals(str_ApprovalsMode, "Sequential", StringComparison.InvariantCultureIgnoreCase) == false))
                    sb_ActivityXml.Append(@"<STARTDATE>
                                                    <DAY>" + TaskStartDate.Day + @"</DAY>
                                                    <MONTH>" + TaskStartDate.Month + @"</MONTH>
                                                    <YEAR>" + TaskStartDate.Year + @"</YEAR>                                                    
                                                </STARTDATE>");


                // STARTDATE, appended just above, is written only for Active status outside
                // Sequential mode, both compared case-insensitively. Status active with mode
                // Simultaneous gets TaskStartDate's day, month and year; mode SEQUENTIAL or status
                // Available gets none. A null approvals mode counts as not Sequential.
                sb_ActivityXml.Append(@"<TASKTYPE>TaskManual</TASKTYPE>
                                                <INSTRUCTIONS>" + ALSolutionCommon.TrimAndReplaceSpecialChars(str_Instrustructions) + @"</INSTRUCTIONS>
                                                <SEQUENCENUMBER>" + str_ActivitySequenceNumber + @"</SEQUENCENUMBER>
                                                <ACTIVITY_INFORMATION TYPE='RELATION'>
                                                    <ACTIVITYINFORMATION>
                                                        <FINISHMODE>Manual</FINISHMODE>
                                                        <DURATION>" + str_DurationInMin + @"</DURATION>
                                                        <STARTMODE>Automatic</STARTMODE>
                                                        <STARTDATELOCKED>0</STARTDATELOCKED>
                                                        <PERCENTDONE>0</PERCENTDONE>
                                                        <RESPONSEBREADCRUMBS>" + str_RespBreadCrumbs + @"</RESPONSEBREADCRUMBS>
                                                        <PACKAGEDEFINITIONID>" + str_PkgDefID_P1 + @"</PACKAGEDEFINITIONID>
                                                        <PROCESSDEFINITIONID>" + str_ProcDefID_P1 + @"</PROCESSDEFINITIONID>
                                                        <ACTIVITYDEFINITIONID>0</ACTIVITYDEFINITIONID>");


                // CANCELAPPROVALIFREJECTED is written only when an approvals mode is given. Its
                // value is 1 when the MarketingWorkBench setting CANCELAPPROVALIFREJECTEDSELECTALL
                // reads TRUE in any letter case, and 0 for any other or missing value.
                if (string.IsNullOrEmpty(str_ApprovalsMode) == false)
                {
                    ReadSolutionConfiguration("MarketingWorkBench","CANCELAPPROVALIFREJECTEDSELECTALL", out str_CancelApproval);
                    if (!string.IsNullOrEmpty(str_CancelApproval) && str_CancelApproval.ToUpper()== "TRUE")
                    {
                        sb_ActivityXml.Append(@"<CANCELAPPROVALIFREJECTED>1</CANCELAPPROVALIFREJECTED>");
                    }
                    else
                    {
                        sb_ActivityXml.Append(@"<CANCELAPPROVALIFREJECTED>0</CANCELAPPROVALIFREJECTED>");
                    }
                }

                // Planned effort is two days converted to minutes by PMFacadeClass. str_ReviewerID
                // is placed both under RESOURCE_USER and as ACTIVITY_CONTRIBUTOR.
                // RemoveDuplicateApprovalsReviewers matches users by USER/USERID beneath
                // RESOURCE_USER.
                sb_ActivityXml.Append(@"</ACTIVITYINFORMATION>
                                                </ACTIVITY_INFORMATION>
                                                <ACTIVITY_RESOURCE TYPE='RELATION'>
                                                    <RESOURCE>
                                                        <PLANNEDEFFORT>" + pMFacadeClass.ConvertDaysToMinutes(2) + @"</PLANNEDEFFORT>
                                                        <RESOURCECOUNT>1</RESOURCECOUNT>
                                                        <RESOURCETYPE>EVERYONE</RESOURCETYPE>
                                                        <USERASSIGNED>False</USERASSIGNED>
                                                        <ACTUAL_RESOURCE TYPE='RELATION'>
                                                            <RESOURCE>
                                                                <RESOURCECOUNT>1</RESOURCECOUNT>
                                                                <RESOURCETYPE>EVERYONE</RESOURCETYPE>
                                                                <USERASSIGNED>True</USERASSIGNED>
                                                                <RESOURCE_USER TYPE='RELATION'>" + str_ReviewerID + @"</RESOURCE_USER>
                                                            </RESOURCE>
                                                        </ACTUAL_RESOURCE>
                                                    </RESOURCE>
                                                </ACTIVITY_RESOURCE>
                                                <ACTIVITY_CONTRIBUTOR TYPE='RELATION'>" + str_ReviewerID + @"</ACTIVITY_CONTRIBUTOR>
                                            </ACTIVITY>");

                str_ActivityInputXml = sb_ActivityXml.ToString();
                return str_Error;
            }
            catch (Exception exc)
            {
                // Clears both out values before rethrowing, so a caller that catches the exception
                // sees empty strings rather than a half-built activity or an unused ID.
                str_ActivityInputXml = "";
                str_NewActivityID = "";
                throw exc;
            }
        }


        /// <summary>
        /// This method prepares the input xml for new transitions
        /// </summary>
        /// <param name="str_ProcessType"> The process type</param>
        /// <param name="str_ApprovalsMode">The approvals mode</param>
        /// <param name="xpathNav_ProcessActivity">The activity xpath navigator</param>
        /// <param name="xpathNav_ProcessTransition">The transition xpath Navigator</param>
        /// <returns></returns>
        public string PrepareTransitionsInputXML(string str_ProcessType, string str_ApprovalsMode, XPathNavigator xpathNav_ProcessActivity, XPathNavigator xpathNav_ProcessTransition)
        {
            // Returns a fragment that may first disassociate one existing transition by
            // TRANSITIONID. It then lists new TRANSITION elements that wire activities either in a
            // chain or in parallel branches between the start and end activities.
            string str_FromActivityID = null;
            string str_ToActivityID = null;
            string str_ToSequenceNumber = null;
            string str_FromSequenceNo = null;
            string str_FromActID = null;
            string str_ToActID = null;
            string str_NewID = null;

            StringBuilder sb_ReturnXml = null;

            XPathNavigator xpathNav_LookUpActivity = null;
            XPathNavigator xpathNav_ActivityToAlter = null;
            XPathNavigator xpathNav_TransitionToAlter = null;
            XPathNavigator xpathNav_ActivityToLookUp = null;
            XPathNodeIterator iter_NewActivity = null;
            try
            {
                // The start and end activities are found where STARTACTIVITY or ENDACTIVITY equals
                // the exact text True. If one is absent, its ID stays null and the XPath queries
                // built from it below match nothing.
                xpathNav_LookUpActivity = xpathNav_ProcessActivity.SelectSingleNode("ACTIVITY[STARTACTIVITY='True']");
                if (xpathNav_LookUpActivity != null)
                {
                    str_FromActivityID = xpathNav_LookUpActivity.SelectSingleNode("ACTIVITYID").Value;
                }

                xpathNav_LookUpActivity = xpathNav_ProcessActivity.SelectSingleNode("ACTIVITY[ENDACTIVITY='True']");
                if (xpathNav_LookUpActivity != null)
                {
                    // The end activity's sequence number is the upper bound of the chain built in
                    // Sequential mode.
                    str_ToActivityID = xpathNav_LookUpActivity.SelectSingleNode("ACTIVITYID").Value;
                    str_ToSequenceNumber = xpathNav_LookUpActivity.SelectSingleNode("SEQUENCENUMBER").Value;
                }

                sb_ReturnXml = new StringBuilder(200);

                // Sequential mode is checked first and wins over the process type.
                // str_ApprovalsMode must be non-null because ToUpper is called on it.
                if (str_ApprovalsMode.ToUpper().Equals("SEQUENTIAL"))
                {
                    //Lookup the transition for the from activity and disassociate that transition
                    xpathNav_TransitionToAlter = xpathNav_ProcessTransition.SelectSingleNode("TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID='" + str_ToActivityID + "']");
                    // If a transition already leads into the end activity, it is dropped. The
                    // chain then restarts from its source activity, so activities added before the
                    // end are linked in sequence order.
                    if (xpathNav_TransitionToAlter != null)
                    {
                        sb_ReturnXml.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>");
                        sb_ReturnXml.Append(xpathNav_TransitionToAlter.SelectSingleNode("TRANSITIONID").Value + "</PROCESS_TRANSITION>");

                        // The source activity of that transition is looked up by ID to read its
                        // SEQUENCENUMBER, which becomes the start of the range rebuilt below.
                        xpathNav_ActivityToLookUp = xpathNav_ProcessActivity.SelectSingleNode("ACTIVITY[ACTIVITYID='" + xpathNav_TransitionToAlter.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").Value + "']");
                        str_FromSequenceNo = xpathNav_ActivityToLookUp.SelectSingleNode("SEQUENCENUMBER").Value;
                    }
                    else
                    {
                        // No transition leads into the end activity yet, so the chain starts at the start activity.
                        str_FromSequenceNo = xpathNav_ProcessActivity.SelectSingleNode("ACTIVITY[STARTACTIVITY='True']/SEQUENCENUMBER").Value;
                    }


                    // Adds one transition for each consecutive pair of sequence numbers, from the
                    // range start up to the end activity. Range start 3 and end at 6 give 3 to 4,
                    // 4 to 5 and 5 to 6, with i_ToActNo always one ahead. Every sequence number in
                    // between must belong to an activity; otherwise the lookup returns null and
                    // the Value access throws.
                    sb_ReturnXml.Append("<PROCESS_TRANSITION TYPE='RELATION'>");
                    Int32 i_RangeStart = Int32.Parse(str_FromSequenceNo);
                    Int32 i_ToActNo = i_RangeStart + 1;

                    // When the range start is already at or past the end sequence number, the loop
                    // adds nothing and the element holds no TRANSITION.
                    while (i_RangeStart < Int32.Parse(str_ToSequenceNumber))
                    {
                        str_FromActID = xpathNav_ProcessActivity.SelectSingleNode("ACTIVITY[SEQUENCENUMBER='" + i_RangeStart.ToString() + "']/ACTIVITYID").Value;
                        str_ToActID = xpathNav_ProcessActivity.SelectSingleNode("ACTIVITY[SEQUENCENUMBER='" + i_ToActNo.ToString() + "']/ACTIVITYID").Value;

                        sb_ReturnXml.Append(@"<TRANSITION>
                                                        <FROMACTIVITY TYPE='RELATION'>" + str_FromActID + @"</FROMACTIVITY>
                                                        <TOACTIVITY TYPE='RELATION'>" + str_ToActID + @" </TOACTIVITY>
                                                      </TRANSITION>");

                        i_RangeStart += 1;
                        i_ToActNo += 1;
                    }
                }

                else if ((str_ProcessType.ToUpper().Equals("DISCUSSION")) || (str_ApprovalsMode.ToUpper().Equals("SIMULTANEOUS")))
                {
                    //Lookup the transition for
                    xpathNav_TransitionToAlter = xpathNav_ProcessTransition.SelectSingleNode("TRANSITION[FROMACTIVITY/ACTIVITY[ACTIVITYID='" + str_FromActivityID + "'] and TOACTIVITY/ACTIVITY[ACTIVITYID='" + str_ToActivityID + "']]");
                    // For Discussion processes or Simultaneous approvals, the direct start-to-end
                    // transition, if present, is dropped because the new activities will sit
                    // between those two.
                    if (xpathNav_TransitionToAlter != null)
                    {
                        sb_ReturnXml.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>");
                        sb_ReturnXml.Append(xpathNav_TransitionToAlter.SelectSingleNode("TRANSITIONID").Value + "</PROCESS_TRANSITION>");
                    }


                    sb_ReturnXml.Append("<PROCESS_TRANSITION TYPE='RELATION'>");

                    // Only activities carrying a New attribute, whatever its value, are linked,
                    // each with a start-to-new and a new-to-end transition. New activities N1 and
                    // N2 give start to N1, N1 to end, start to N2 and N2 to end, so they run side
                    // by side.
                    iter_NewActivity = xpathNav_ProcessActivity.Select("ACTIVITY[@New]");
                    while (iter_NewActivity.MoveNext())
                    {
                        str_NewID = iter_NewActivity.Current.SelectSingleNode("ACTIVITYID").Value;

                        sb_ReturnXml.Append(@"<TRANSITION>
                                                        <FROMACTIVITY TYPE='RELATION'>" + str_FromActivityID + @"</FROMACTIVITY>
                                                        <TOACTIVITY TYPE='RELATION'>" + str_NewID + @" </TOACTIVITY>
                                                 </TRANSITION>
                                                 <TRANSITION>
                                                        <FROMACTIVITY TYPE='RELATION'>" + str_NewID + @"</FROMACTIVITY>
                                                        <TOACTIVITY TYPE='RELATION'>" + str_ToActivityID + @" </TOACTIVITY>
                                                 </TRANSITION>");
                    }
                }
                // Closes the PROCESS_TRANSITION opened in either branch. The result is a run of
                // sibling PROCESS_TRANSITION elements with no root, the disassociating one first
                // when present.
                sb_ReturnXml.Append("</PROCESS_TRANSITION>");

                return sb_ReturnXml.ToString();
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// This method removes the duplicates found in the approvalsand reviwers created.
        /// </summary>
        /// <param name="xpathNav_ProcessActivity">The activity xpath navigator represnting the process xml</param>
        /// <param name="xmlDoc_Reviewers">The list of users(approvals and reviewers) who will review the deliverable when the
        /// marketing request task finishes.</param>
        public void RemoveDuplicateApprovalsReviewers(XPathNavigator xpathNav_ProcessActivity, ref XmlDocument xmlDoc_Reviewers)
        {
            // Edits the caller's document in place. Any USER under
            // UserSelectionXML/SelectedUsersList whose USERID already appears as an actual
            // resource user on some activity is removed, leaving only users not yet assigned.
            try
            {
                foreach (XmlNode node_User in xmlDoc_Reviewers.SelectNodes("UserSelectionXML/SelectedUsersList/USER"))
                {
                    if (xpathNav_ProcessActivity.SelectSingleNode("ACTIVITY/ACTIVITY_RESOURCE/RESOURCE/ACTUAL_RESOURCE/RESOURCE/RESOURCE_USER/USER[USERID='" +
                        node_User.SelectSingleNode("USERID").InnerText + "']") != null)
                    {
                        // Removal goes through the node's parent, so the user disappears from
                        // SelectedUsersList in the caller's document itself.
                        node_User.ParentNode.RemoveChild(node_User);
                    }
                }
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// This method sends the digital asset collection to the transferrer
        /// </summary>
        /// <param name="str_DeliverableID">The Deliverable ID</param>
        /// <param name="str_DeliverableTypeID">The Deliverable Type ID</param>
        /// <param name="str_OutputXml">The digital Asset Collection Xml</param>
        /// <returns></returns>
        public string GetDigitalAssetTransferredDataXml(string str_DeliverableID, string str_DeliverableTypeID, out string str_OutputXml)
        {
            // Runs the digital asset data transfer configured for the deliverable's type and
            // returns the contents of the first DIGITALASSET in the result.
            DataTransfer objDataTransfer = null;
            StringBuilder sb_FilterInputXml = null;
            string str_TransferredDataXml = null;
            string str_Error = null;

            XPathDocument xml_MediaContent = null;
                         
            try
            {
                str_OutputXml = "";

                // The filter selects the deliverable by WORKFLOWPROCESSID, with the ID escaped so
                // reserved XML characters cannot break the fragment.
                sb_FilterInputXml = new StringBuilder(100);
                sb_FilterInputXml.Append(@"<FILTERLIST>
                                        <FILTER>
                                            <FILTERID>1</FILTERID>
                                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_DeliverableID) + @"</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        </FILTER>			                                                
                                    </FILTERLIST>
                                    ");

                objDataTransfer = new DataTransfer(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage, this.SolutionName);
                // This overload sets GetFilesToSolutionMachine to false, while the BUInfo overload
                // sets it to true. That flag and the transfer call used are the two points where
                // the overloads' transfer steps differ.
                objDataTransfer.GetFilesToSolutionMachine = false;
                // The configuration is chosen per deliverable type by adding the _DIGITALASSET
                // suffix, so type ID 42 gives 42_DIGITALASSET. If no such configuration exists,
                // the method returns a null error with an empty str_OutputXml, the same as a
                // transfer that produced nothing.
                objDataTransfer.ConfigurationName = str_DeliverableTypeID + "_DIGITALASSET";
                if (objDataTransfer.IsConfigurationExist())
                {
                    objDataTransfer.AddSourceFilter("SRC_TARGET_FILTER", sb_FilterInputXml.ToString());
                    objDataTransfer.SolutionName = this.SolutionName;
                    
                    // CREATE is passed as the operation name. Parsing happens only when the error
                    // is null or empty and the returned XML is non-empty.
                    str_Error = objDataTransfer.GetTransferredDataXML("CREATE", out str_TransferredDataXml);

                    if (string.IsNullOrEmpty(str_Error) && (!string.IsNullOrEmpty(str_TransferredDataXml)))
                    {
                        //To provide with only the attributes, capabilities, and sm actions nodes that are needed to set the property values

                        xml_MediaContent = new XPathDocument(new StringReader(str_TransferredDataXml));                        
                        // Only the children of the first DIGITALASSET are returned, without the
                        // DIGITALASSET wrapper. If the collection has no DIGITALASSET,
                        // SelectSingleNode yields null and the InnerXml access throws.
                        str_OutputXml = xml_MediaContent.CreateNavigator().SelectSingleNode("DIGITALASSETCOLLECTION/DIGITALASSET").InnerXml;
                    }
                }

                return str_Error;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }


        /// <summary>
        /// This method sends the digital asset collection to the transferrer
        /// </summary>
        /// <param name="str_DeliverableID">The Deliverable ID</param>
        /// <param name="str_DeliverableTypeID">The Deliverable Type ID</param>
        /// <param name="str_OutputXml">The digital Asset Collection Xml</param>
        /// <param name="BUInfo">to return back the extracted information about the relationship business units - to merge during differential updates</param>
        /// <returns></returns>

        public string GetDigitalAssetTransferredDataXml(string str_DeliverableID, string str_DeliverableTypeID, out string str_OutputXml, out string BUInfo)
        {
            // Same as the other overload, but it uses the n-level transfer and also reports,
            // through BUInfo, the names found under the relationship elements of the result.
            DataTransfer objDataTransfer = null;
            StringBuilder sb_FilterInputXml = null;
            string str_TransferredDataXml = null;
            string str_Error = null;
            XPathDocument xml_MediaContent = null;
            XPathNodeIterator iterator = null;
            XPathNavigator NewNav = null;

            try
            {
                str_OutputXml = "";
                // Both outputs start empty, so a missing configuration or a failed transfer leaves
                // empty strings rather than null.
                BUInfo = "";

                sb_FilterInputXml = new StringBuilder(100);
                sb_FilterInputXml.Append(@"<FILTERLIST>
                                        <FILTER>
                                            <FILTERID>1</FILTERID>
                                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_DeliverableID) + @"</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        </FILTER>			                                                
                                    </FILTERLIST>
                                    ");

                objDataTransfer = new DataTransfer(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage, this.SolutionName);
                objDataTransfer.GetFilesToSolutionMachine = true;
                objDataTransfer.ConfigurationName = str_DeliverableTypeID + "_DIGITALASSET";
                if (objDataTransfer.IsConfigurationExist())
                {
                    objDataTransfer.AddSourceFilter("SRC_TARGET_FILTER", sb_FilterInputXml.ToString());
                    objDataTransfer.SolutionName = this.SolutionName;

                    // GetNLevelTransferredDataXML takes no operation name, unlike the CREATE call
                    // in the other overload.
                    str_Error = objDataTransfer.GetNLevelTransferredDataXML(out str_TransferredDataXml);

                    if (string.IsNullOrEmpty(str_Error) && (!string.IsNullOrEmpty(str_TransferredDataXml)))
                    {
                        //To provide with only the attributes, capabilities, and sm actions nodes that are needed to set the property values

                        xml_MediaContent = new XPathDocument(new StringReader(str_TransferredDataXml));
                        str_OutputXml = xml_MediaContent.CreateNavigator().SelectSingleNode("DIGITALASSETCOLLECTION/DIGITALASSET").InnerXml;

                        // Collects names for BUInfo from children with TYPE='RELATION' under every
                        // DIGITALASSET, not only the first one used for str_OutputXml.
                        iterator = xml_MediaContent.CreateNavigator().Select("DIGITALASSETCOLLECTION/DIGITALASSET/*[ @TYPE = 'RELATION']");
                        if (iterator != null)
                        {
                            while (iterator.MoveNext())
                            {
                                NewNav = iterator.Current;
                                // For each relation element, the name of its first child node is
                                // appended with a $AL$ separator; an element with no children adds
                                // nothing. First children BU and REGION give BU$AL$REGION$AL$,
                                // ending with a separator.
                                if(NewNav.MoveToFirstChild())
                                {
                                   BUInfo = BUInfo + NewNav.Name + "$AL$";
                                }
                            }
                        }
                    }
                }

                return str_Error;
            }
            catch (Exception exc)
            {
                throw exc;
            }
        }

        /// <summary>
        /// This method returns the formatted date using the string passed
        /// </summary>
        /// <param name="str_Day">Day of the date</param>
        /// <param name="str_Month">Month of the date</param>
        /// <param name="str_Year">Year of the date</param>
        /// <returns></returns>
        public string GetDate(string str_Day, string str_Month, string str_Year)
        {
            // Builds a DateTime from the three numeric strings. Convert.ToInt32 throws
            // FormatException on non-numeric text, and an impossible combination such as day 31 of
            // month 2 makes the constructor throw ArgumentOutOfRangeException. There is no catch
            // here.
            DateTime dt;

            string format = null;
            string str_Language = null;


            // GetFormatDetails returns the tenant's format string and sets the language code
            // through ref. The CultureInfo constructor throws if that code is null or not a
            // recognised culture name.
            format = ALCommon.GetFormatDetails(TenantName, ref str_Language);
            Formats frmt = new Formats(format);
            CultureInfo ci = new CultureInfo(str_Language);

            dt = new DateTime(Convert.ToInt32(str_Year), Convert.ToInt32(str_Month), Convert.ToInt32(str_Day));

            // DateTime.ToString() with no arguments formats with the current thread culture, so
            // that culture decides the returned layout.
            return (dt.ToString());

        }

                /// <summary>
        /// This method returns the formatted date using the string passed
        /// </summary>
        /// <param name="str_Day">Day of the date</param>
        /// <param name="str_Month">Month of the date</param>
        /// <param name="str_Year">Year of the date</param>
        /// <param name="str_Hour">Hour of the date</param>
        /// <param name="str_Minute">Min of the date</param>
        /// <param name="str_second">second of the date</param>
        /// <returns></returns>
        public string GetDate(string str_Day, string str_Month, string str_Year, string str_Hour, string str_Minute, string str_second)
        {
            // Works like the three-part GetDate with hour, minute and second added. Hour must be 0
            // to 23 and minute and second 0 to 59, or the constructor throws.
            DateTime dt;

            string format = null;
            string str_Language = null;


            format = ALCommon.GetFormatDetails(TenantName, ref str_Language);
            Formats frmt = new Formats(format);
            CultureInfo ci = new CultureInfo(str_Language);

            dt = new DateTime(Convert.ToInt32(str_Year),Convert.ToInt32(str_Month), Convert.ToInt32(str_Day), Convert.ToInt32(str_Hour)
                        , Convert.ToInt32(str_Minute), Convert.ToInt32(str_second));

            return (dt.ToString());

        }


        /// <summary>
        /// This method returns the localized formatted date using the string passed
        /// </summary>
        /// <param name="str_Day">Day of the date</param>
        /// <param name="str_Month">Month of the date</param>
        /// <param name="str_Year">Year of the date</param>
        /// <returns></returns>
        public string GetLocalizedDate(string str_Day, string str_Month, string str_Year)
        {
            // Formats the date in the tenant's culture by passing the raw day, month and year
            // strings and the tenant's format file path to ALCommon.FormatDateField. Only the
            // language set by GetFormatDetails is used here, not the format string it returns.
            string str_Language = null;
            CultureInfo ci;
            
            ALCommon.GetFormatDetails(TenantName, ref str_Language);

            ci = new CultureInfo(str_Language);            

            string str_FormatFilePath = ALCommon.GetFormatXMLPath(TenantName);

            // The day, month and year strings go through as given, so parsing and validating them
            // is left to FormatDateField.
            return( ALCommon.FormatDateField(str_FormatFilePath, str_Day, str_Month, str_Year, ci));

        }
       


        /// <summary>
        /// This method returns the localized formatted date using the string passed
        /// </summary>
        /// <param name="str_Day">Day of the date</param>
        /// <param name="str_Month">Month of the date</param>
        /// <param name="str_Year">Year of the date</param>
        /// <param name="str_Hour">Hour of the date</param>
        /// <param name="str_Minute">Min of the date</param>
        /// <param name="str_second">sec of the date</param>
        /// <returns></returns>
        public string GetLocalizedDate(string str_Day, string str_Month, string str_Year, string str_Hour, string str_Minute, string str_second)
        {
            // Same steps as the date-only GetLocalizedDate, but it calls FormatDateTimeField with
            // the hour, minute and second strings and string.Empty as the final argument.
            string str_Language = null;
            CultureInfo ci;

            ALCommon.GetFormatDetails(TenantName, ref str_Language);

            ci = new CultureInfo(str_Language);

            string str_FormatFilePath = ALCommon.GetFormatXMLPath(TenantName);
            return (ALCommon.FormatDateTimeField(str_FormatFilePath, str_Day, str_Month, str_Year
                , str_Hour, str_Minute, str_second, ci, string.Empty));

        }


        /// <summary>
        /// This method checks whether the task status is overdue based on the planned start date passed
        /// </summary>
        /// <param name="str_Status">Status of the task item</param>
        /// <param name="str_date">Planned start date</param>
        /// <returns></returns>
        public string CompareDate(string str_Status, string str_date)
        {
            // The date is parsed with Convert.ToDateTime in the current culture before the status
            // is checked, so unparseable text throws even for items that are not active. A null
            // date string becomes DateTime.MinValue.
            DateTime dt = Convert.ToDateTime(str_date);

            // Only a status of ACTIVE, in any letter case, can count as overdue, and the result is
            // the string True or False. DateTime.Today is midnight, so a planned start on the
            // current day, at any time, is not overdue, while any earlier day is.
            if ((str_Status.ToUpper() == "ACTIVE"))
            {
              if(System.DateTime.Today > dt)
                  return("True");
              else
                  return("False");
            }
            else
                return("False");
          
        }


        /// <summary>
        /// This method checks whether the planned date is greater than the base date for the miletone
        /// </summary>
        /// <param name="str_PlannedDate"></param>
        /// <param name="str_BaseDates"></param>
        /// <returns></returns>
        public string CompareExpectedAndBaseDates(string str_PlannedDate, string str_BaseDates)
        {
            // Both strings are parsed with Convert.ToDateTime in the current culture. Only a
            // planned date strictly later than the base date gives True, so equal dates give
            // False.
            DateTime dtPlanned = Convert.ToDateTime(str_PlannedDate);
            DateTime dtBase = Convert.ToDateTime(str_BaseDates);
            

            if (dtPlanned > dtBase)
                return ("True");
            else
                return ("False");

        }

        #endregion // end Public Functions
    }
   
}
