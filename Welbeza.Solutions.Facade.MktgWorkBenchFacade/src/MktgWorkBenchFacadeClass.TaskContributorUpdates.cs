/*
 * Adds task-workflow operations to the marketing workbench facade class. ReopenProcess,
 * SetBaseline, CreateTask and UpdateDeliverableForVisualWorkflow point the ALMarketingWorkBenchWS
 * proxy at the configured URL and forward one call, or return an error XML when no URL is
 * configured. UpdateStepDuration and GetUpdateXMLForContributors build a WORKFLOWPROCESS update
 * document as a string and submit it through UpdateTask. GetUpdateXMLForContributors compares an
 * edited ACTIVITYCOLLECTION with the task's current XML, adds transition and route-method changes,
 * and on a null UpdateTask result sends manager and designer notifications from the IDs gathered
 * in ht_Activities. Every helper and facade created here receives the same session, user, tenant
 * and language values.
 */
using Welbeza;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Welbeza.WebServices.ALMarketingWorkBenchWS;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.NotificationFacade;
using Welbeza.Solutions.Facade.PMFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    /// <summary>
    /// This is the class defined in workbench facade.
    /// </summary>
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        #region "Function declaration"

        #region "Web service access function"

        #region "UpdateStepDuration "
        /// <summary>
        /// UpdateStepDuration:	It Updates the Duration of contribuor
        /// </summary>
        /// <param name="nav_TaskProcess">Task XML</param>
        /// <param name="str_NewStepDuration">Newly chnaged Step duration</param>
        /// <param name="bool_GiveAlert">During extension if older date it will give alert</param>
        /// <returns>Result of the task update</returns>
        public string UpdateStepDuration(XPathNavigator nav_TaskProcess, string str_NewStepDuration, ref bool bool_GiveAlert)
        {
            string strOut = null;
            StringBuilder strBldr_RouteTaskContributorActivityXML = null;
            XPathNodeIterator xpNodIt_TaskContributorActivities = null;
            string str_Inputxml = null;
            long lng_Duration = 0;
            MWB_Helper WBHelper = null;
            try
            {
                strBldr_RouteTaskContributorActivityXML = new StringBuilder(100);
                WBHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                // An empty or null new duration skips all of the work below and returns null.
                // ValidateDueDate is then never called, so bool_GiveAlert keeps the value the
                // caller passed in.
                if (!string.IsNullOrEmpty(str_NewStepDuration))
                {
                    // ValidateDueDate sets bool_GiveAlert and lng_Duration from the task XML and
                    // the new value. The update goes ahead only when no alert is raised, and
                    // lng_Duration is the value written into every DURATION element below.
                    WBHelper.ValidateDueDate(nav_TaskProcess, str_NewStepDuration, out bool_GiveAlert, out lng_Duration);
                    if (!bool_GiveAlert)
                    {
                        //Check contributor for route
                        xpNodIt_TaskContributorActivities = nav_TaskProcess.Select("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[translate(STARTACTIVITY,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE' and  translate(ENDACTIVITY,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE']"); ;
                        // The XPath upper-cases STARTACTIVITY and ENDACTIVITY with translate, so
                        // 'False', 'false' and 'FALSE' all match. Only middle steps are selected,
                        // which means the start and end activities never get a duration. When
                        // there are no middle steps the builder stays empty, no update is sent,
                        // and null is returned.
                        if (xpNodIt_TaskContributorActivities.Count > 0)
                        {
                            // The process ID is read with SelectSingleNode(...).Value, so the task
                            // XML must contain WORKFLOWPROCESS/WORKFLOWPROCESSID. Each ACTIVITYID
                            // and ACTIVITYINFORMATIONID below is read the same way.
                            strBldr_RouteTaskContributorActivityXML.Append("<WORKFLOWPROCESS>\r\n                                                    <WORKFLOWPROCESSID>" + nav_TaskProcess.SelectSingleNode("WORKFLOWPROCESS/WORKFLOWPROCESSID").Value + "</WORKFLOWPROCESSID>\r\n                                                     <PROCESS_ACTIVITY TYPE='RELATION'>");
                            foreach (XPathNavigator xpNavigator in xpNodIt_TaskContributorActivities)
                            {
                                // Every middle activity gets the same lng_Duration. For example,
                                // three middle steps produce three ACTIVITY elements, each marked
                                // MODIFIED='TRUE' and each carrying the same DURATION value.
                                strBldr_RouteTaskContributorActivityXML.Append("<ACTIVITY MODIFIED='TRUE'>\r\n                                                         <ACTIVITYID>" + xpNavigator.SelectSingleNode("ACTIVITYID").Value + "</ACTIVITYID>\r\n                                                         <ACTIVITY_INFORMATION TYPE='RELATION'>\r\n                                                            <ACTIVITYINFORMATION MODIFIED='TRUE'>\r\n                                                                <ACTIVITYINFORMATIONID>" + xpNavigator.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").Value + "</ACTIVITYINFORMATIONID>\r\n                                                                    <DURATION>" + lng_Duration.ToString() + "</DURATION>\r\n                                                            </ACTIVITYINFORMATION>\r\n                                                         </ACTIVITY_INFORMATION>\r\n                                                       </ACTIVITY>");
                            }
                            strBldr_RouteTaskContributorActivityXML.Append("</PROCESS_ACTIVITY>\r\n                                            </WORKFLOWPROCESS>");
                        }
                        // The builder is non-empty only after the block above has run, so this
                        // branch is reached only when at least one middle activity exists.
                        if (strBldr_RouteTaskContributorActivityXML.Length > 0)
                        {
                            str_Inputxml = strBldr_RouteTaskContributorActivityXML.ToString();
                            // Passes true with StatusChange, the same flag pair
                            // GetUpdateXMLForContributors uses when the timeline needs
                            // recalculating. str_Inputxml is passed by ref, but its value after
                            // the call is not read here. The method returns UpdateTask's result.
                            strOut = UpdateTask(nav_TaskProcess.SelectSingleNode("WORKFLOWPROCESS/WORKFLOWPROCESSID").Value, true, MWB_TimeLineEvents.StatusChange, false, ref str_Inputxml);
                        }
                    }
                }
                return strOut;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "ReopenProcess "
        /// <summary>
        /// ReopenProcess:	It Reopens the closed task
        /// </summary>
        /// <param name="ProcessID">ProcessID</param>
        /// <returns>Result of the web service call or an error XML</returns>
        public string ReopenProcess(string ProcessID)
        {
            string strOut = null;
            string strURL = null;
            try
            {
                // The proxy URL is set from configuration immediately before each call, so every
                // wrapper in this file calls the currently configured ALMarketingWorkBenchWS
                // address.
                strURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(strURL))
                {
                    ALMktWorkbenchWSObj.Url = strURL;
                    strOut = ALMktWorkbenchWSObj.ReopenProcess(ProcessID);
                }
                else
                {
                    // When no URL is configured, nothing is called and a localized error XML is
                    // returned in place of the service result. Callers receive a string in both
                    // cases and must inspect its content to tell the two apart.
                    strOut = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return strOut;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #endregion

        #region "Normal Function"

        #region "GetTaskContributors"
        /// <summary>
        /// GetTaskContributors:	Returns task contributors name.
        /// </summary>
        /// <param name="obj_Data">Content XMl</param>
        /// <returns>Comma separated names of the contributors</returns>
        public string GetTaskContributors(object obj_Data)
        {
            XElement xElement_StateXml = null;
            List<string> list_XUserIDs = null;
            XElement xUserIDElement = null;
            string strUserID = null;
            MWB_Helper WBHelper = null;
            IEnumerable<XElement> iEnum_XElement = null;
            string strOut = "";
            string strWFProcess = null;
            Type type_Res = null;
            XPathNodeIterator xpNodIt_Data = null;
            try
            {
                // obj_Data is typed as object, so its runtime type is checked by name. For a type
                // whose name contains XPathArrayIterator, a new instance of that same type is
                // built by passing obj_Data to its public constructor. Any other object is cast
                // directly, so it must be an XPathNodeIterator.
                type_Res = obj_Data.GetType();
                if (type_Res != null && type_Res.ToString().Contains("XPathArrayIterator"))
                {
                    xpNodIt_Data = (XPathNodeIterator)Activator.CreateInstance(type_Res,
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, new Object[] { obj_Data }, null);
                }
                else
                {
                    xpNodIt_Data = (XPathNodeIterator)obj_Data;
                }
                if (xpNodIt_Data != null)
                {
                    // Only the first node is read. An iterator with no nodes leaves strWFProcess
                    // null, and StringReader does not accept null, so callers must supply at least
                    // one node.
                    if (xpNodIt_Data.MoveNext())
                    {
                        strWFProcess = xpNodIt_Data.Current.OuterXml;
                    }
                    list_XUserIDs = new List<string>();
                    WBHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);

                    // The node is re-parsed from its outer XML into an XElement so that LINQ to
                    // XML can be used. The path below is relative to that root, so contributors
                    // are found only under its direct ACTIVITY children.
                    xElement_StateXml = XElement.Load(XmlReader.Create(new StringReader(strWFProcess)));
                    // Every USER under every activity's contributor list is visited in document
                    // order. A user who appears on several steps is listed once, at the position
                    // of the first step where they appear.
                    iEnum_XElement = xElement_StateXml.XPathSelectElements("ACTIVITY/ACTIVITY_CONTRIBUTOR/USER");
                    foreach (XElement xUserElement in iEnum_XElement)
                    {
                        xUserIDElement = xUserElement.Element("USERID");
                        if (xUserIDElement != null)
                        {
                            strUserID = xUserIDElement.Value;

                        }
                        // Duplicates are detected by USERID, not by display name. For example,
                        // USERIDs 12, 15 and 12 produce two names, joined as 'name12, name15'.
                        if (!list_XUserIDs.Contains(strUserID))
                        {
                            if (!string.IsNullOrEmpty(strOut))
                            {
                                // The first name found is assigned and every later one is appended
                                // after ', ', so the result has no leading or trailing separator.
                                strOut = strOut + ", " + WBHelper.getUserName(xUserElement.CreateNavigator());
                            }
                            else
                            {
                                strOut = WBHelper.getUserName(xUserElement.CreateNavigator());
                            }
                            list_XUserIDs.Add(strUserID);
                        }
                    }
                }
                // Returns an empty string when the node contains no
                // ACTIVITY/ACTIVITY_CONTRIBUTOR/USER elements.
                return strOut;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "CreateFileReviewDetailsURL"
        /// <summary>
        /// CreateFileReviewDetailsURL:	Creates the File review details URL.
        /// </summary>
        /// <param name="str_ProcessID">Process ID</param>
        /// <param name="str_ActivityID">Activity Id</param>
        /// <returns>Encoded file review details URL</returns>
        public string CreateFileReviewDetailsURL(string str_ProcessID, string str_ActivityID)
        {
            StringBuilder strURL = null;
            string strShowStepTitle = null;
            string strSummaryValueNH = null;
            ALSolutionCommon common = null;
            // When no process ID is given, it is looked up from the activity ID, so at least one
            // of the two arguments must be supplied.
            if (string.IsNullOrEmpty(str_ProcessID))
            {
                str_ProcessID = GetProcessIDforActivity(str_ActivityID);
            }
            // Both settings are read from the MARKETINGWORKBENCH solution configuration.
            // SHOWSTEPTITLE is passed through unchanged as the ShowActivityName parameter.
            ReadSolutionConfiguration("MARKETINGWORKBENCH", "SHOWSTEPTITLE", out strShowStepTitle);
            ReadSolutionConfiguration("MARKETINGWORKBENCH", "SUMMARYVALUENAMEDHIERARCHY", out strSummaryValueNH);

            strURL = new StringBuilder(100);
            // The path is tenant-relative, and session, user, tenant, language and process go into
            // the query string. The values are appended without per-parameter encoding; the whole
            // string is encoded once at the end.
            strURL.Append("/" + TenantName + "/Widgets/PM_MultipleFile_ApprovalsWidget/ASPX/FileReviewDetails.aspx?SessionID=" + SessionID + "&UserID=" + UserID + "&TenantName=" + TenantName + "&Language=" + CurrentLanguage + "&ShowActivityName=" + strShowStepTitle + "&ProcessID=" + str_ProcessID);
            // SummaryValueExists records whether SUMMARYVALUENAMEDHIERARCHY is configured, and
            // SummaryValueNH is added only when it is. A missing or empty setting gives just
            // SummaryValueExists=False.
            if (!string.IsNullOrEmpty(strSummaryValueNH))
            {
                strURL.Append("&SummaryValueExists=True" + "&SummaryValueNH=" + strSummaryValueNH);
            }
            else
            {
                strURL.Append("&SummaryValueExists=False");
            }
            common = new ALSolutionCommon();
            // The return value is the encoded form of the whole relative URL built above, not the
            // raw string.
            return common.EncodeURLForResponseRedirects(strURL.ToString());
        }
        #endregion

        #region "SetBaseline "
        /// <summary>
        /// SetBaseline:	It Sets the baseline of the deliverable
        /// </summary>
        /// <param name="DeliverableID">DeliverableID</param>
        /// <returns>Result of the web service call or an error XML</returns>
        public string SetBaseline(string DeliverableID)
        {
            string strOut = null;
            string strURL = null;
            try
            {
                // Follows the same proxy pattern as ReopenProcess: the URL comes from
                // configuration, then one call is forwarded with the deliverable ID.
                strURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(strURL))
                {
                    ALMktWorkbenchWSObj.Url = strURL;
                    strOut = ALMktWorkbenchWSObj.SetBaseline(DeliverableID);
                }
                else
                {
                    strOut = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return strOut;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "CreateTask "
        /// <summary>
        /// CreateTask:	Creating New Task
        /// </summary>
        /// <param name="InputXML">Input  XML</param>
        /// <param name="PackageDefinitionID">PackageDefinitionID </param>
        /// <param name="ProcessDefinitionID">ProcessDefinitionID </param>
        /// <param name="ParentDeliverableID">ParentDeliverableID </param>
        /// <param name="PredecessorListXML">PredecessorListXML </param>
        /// <param name="AdditionalInfo">AdditionalInfo </param>
        /// <param name="OutPutXML">OutPut XML Passed By reference</param>
        /// <returns>Result of the web service call or an error XML</returns>
        public string CreateTask(string InputXML, string PackageDefinitionID, string ProcessDefinitionID, string ParentDeliverableID, string PredecessorListXML, string AdditionalInfo, ref string OutPutXML)
        {
            string strOut = null;
            string strURL = null;
            try
            {
                strURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(strURL))
                {
                    ALMktWorkbenchWSObj.Url = strURL;
                    // OutPutXML is passed by ref straight through to the service, so whatever the
                    // service writes into it reaches the caller. strOut holds the call's return
                    // value.
                    strOut = ALMktWorkbenchWSObj.CreateTask(InputXML, PackageDefinitionID, ProcessDefinitionID, ParentDeliverableID, PredecessorListXML, AdditionalInfo, ref OutPutXML);
                }
                else
                {
                    // Unlike ReopenProcess and SetBaseline, the missing-URL error here is fixed
                    // English text rather than a localized resource string.
                    strOut = ALSolutionCommon.PrepareErrorXML("ALMarketingWorkBench webservice not found");
                }

                return strOut;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "UpdateDeliverableForVisualWorkflow "
        /// <summary>
        /// UpdateDeliverableForVisualWorkflow:	 Updates Deliverable For Visual Workflow
        /// </summary>
        /// <param name="DeliverableID">Deliverable ID</param>
        /// <param name="SubflowActivityID">SubflowActivityID </param>
        /// <param name="CalculateTimeline">CalculateTimeline </param>
        /// <param name="DeliverableInputXML">Deliverable Input XML </param>
        /// <returns>Result of the web service call or an error XML</returns>
        public string UpdateDeliverableForVisualWorkflow(string DeliverableID, string SubflowActivityID, bool CalculateTimeline, ref string DeliverableInputXML)
        {
            string strOut = null;
            string strURL = null;
            try
            {
                strURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(strURL))
                {
                    ALMktWorkbenchWSObj.Url = strURL;
                    // DeliverableInputXML is forwarded by ref, so the service's value for it comes
                    // back to the caller. SubflowActivityID and CalculateTimeline are passed as
                    // given.
                    strOut = ALMktWorkbenchWSObj.UpdateDeliverableForVisualWorkflow(DeliverableID, SubflowActivityID, CalculateTimeline, ref DeliverableInputXML);
                }
                else
                {
                    strOut = ALSolutionCommon.PrepareErrorXML("ALMarketingWorkBench webservice not found");
                }

                return strOut;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region "GetUpdateXMLForContributors"
        /// <summary>
        /// GetUpdateXMLForContributors:	It Gets the update xml for the Task which has Contributors
        /// </summary>
        /// <param name="xpDoc_State">XML Contaning The Stat ID</param>
        /// <param name="xpDoc_TaskDetails">XML Containg TaskDetails</param>
        /// <param name="TaskType">Task Type</param>
        /// <param name="str_NewRouteMethod">New RouteMethod</param>
        /// <param name="TaskDuration">Task Duration</param>
        /// <param name="TaskInstructions">Task Instructions</param>
        /// <param name="ContributorXML">Output Contributor XML</param>
        /// <param name="CalculateTimeLine">to check wheter a calculatetimeline needed</param>
        /// <returns>The update XML passed to the task update</returns>
        public string GetUpdateXMLForContributors(XPathDocument xpDoc_State, XmlDocument xpDoc_TaskDetails, string TaskType, string str_NewRouteMethod, string TaskDuration, string TaskInstructions, out string ContributorXML, out bool CalculateTimeLine)
        {
            // Diffs the edited ACTIVITYCOLLECTION in xpDoc_State against the task's
            // WORKFLOWPROCESS. Activities present in both go through GetContributorXML. Activities
            // only in the state that carry a USERID become new steps through GetNewActivityXML.
            // Activities only in the task are listed as contributors without change. The collected
            // fragments form an update document sent through UpdateTask. The method returns that
            // document, not the UpdateTask result, or null when nothing changed.
            XPathNavigator xpNav_StateIDXML = null;
            XPathNavigator xpNav_TaskDetailXML = null;
            XPathNavigator xpNav_NewUserNode = null;
            XPathNavigator xpNav_JobActivityLogNode = null;
            XPathNavigator xpNav_Activity = null;
            XPathNodeIterator xpNodIt_NodeList = null;
            string strActivityID = null;
            string strEmail = null;
            StringBuilder strBldr_UpdateTaskContributorXML = null;
            StringBuilder strBldr_UpdateStatusTaskXML = null;
            StringBuilder strBldr_UpdateTaskXML = null;
            StringBuilder sb_stepPath = null;
            string strInputXML = null;
            // ht_Activities is passed by ref to GetContributorXML and GetNewActivityXML. After the
            // update, each value is split on $AL$ into a designer ID and a manager ID, and each
            // key is used as the activity ID for the notifications.
            Hashtable ht_Activities = null;
            string strActivityType = null;
            string strMSGNotificationXML = null;
            string strContributorXML = null;
            string strActivityXML = null;
            string strProcessDefinitionID = null;
            string[] splitter = null;
            string[] arr_UserMSGArr = null;
            MWB_Helper WBHelper = null;
            string strDesignerNotificationID = null;
            string strManagerNotificationID = null;
            string strScreenURL = null;
            string strContributorName = null;
            string strManagerBypassURL = null;
            StringBuilder strXMLManagerSubject = null;
            StringBuilder strXMLManagerMessage = null;
            XPathNavigator xpNav_TransitionNode = null;
            XPathNavigator xpNav_EndActivityNode = null;
            XPathNavigator xpNav_StartActivityNode = null;
            XPathNavigator xpNav_NewContributorNode = null;
            NotificationHelper obj_Notifier = null;
            EmailChannel obj_EmailChannel = null;
            string strTransitionXML = null;
            string strTransitionID = null;
            string strNewToActivityID = null;
            // intMaxSeqNum starts from the end activity's SEQUENCENUMBER and is passed by ref to
            // GetNewActivityXML. For route tasks, whatever value remains after the loop is written
            // back to the end activity.
            int intMaxSeqNum = 0;
            string strEndActivityID = null;
            string strStrtActivityID = null;
            string strWFProcessID = null;
            // Both arrays are sized to the number of state activities, so a slot is available for
            // every activity. Unused slots stay null, and iContributorNum and iDeletedActCounter
            // give the filled length of each.
            string[] arrNewContributorIDs = null;
            string[] arrDeletedPareasID = null;
            bool blnAnyNewContributors = false;
            int iDeletedActCounter = 0;
            string xmlWFProcess = null;

            string strOut = null;

            bool bDeleteContributor = false;
            bool bStepCalculateTimeLine = false;

            // This is an out parameter, so it must be set before any return path. Any
            // GetContributorXML call that asks for it, or a new contributor, sets it to true. As a
            // result it is true when any processed activity needs the timeline recalculated.
            CalculateTimeLine = false;

            // The contributor builder produces the <Contributors> summary returned through
            // ContributorXML. The task builder collects ACTIVITY fragments for the update. The
            // status builder becomes an XPath that excludes every state activity.
            strBldr_UpdateTaskContributorXML = new StringBuilder(100);
            strBldr_UpdateStatusTaskXML = new StringBuilder(100);
            strBldr_UpdateTaskXML = new StringBuilder(100);
            sb_stepPath = new StringBuilder(10);
            xpNav_StateIDXML = xpDoc_State.CreateNavigator();
            // The state document's root must be ACTIVITYCOLLECTION and the task document's must be
            // WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS. A missing node leaves the navigator null,
            // and the later Select or SelectSingleNode calls on it cannot run.
            xpNav_StateIDXML = xpNav_StateIDXML.SelectSingleNode("ACTIVITYCOLLECTION");
            xpNav_TaskDetailXML = xpDoc_TaskDetails.CreateNavigator();
            xpNav_TaskDetailXML = xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
            ht_Activities = new Hashtable();
            // A second facade instance with the same session, user, tenant and language performs
            // UpdateTask. The PM facade is used only to convert the discussion duration.
            MktgWorkBenchFacadeClass objWorkbench = new MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
            PMFacadeClass objPMFacade = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
            strWFProcessID = xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESSID").Value;
            strBldr_UpdateTaskContributorXML.Append("<Contributors>");
            xpNodIt_NodeList = xpNav_StateIDXML.Select("ACTIVITY");
            // The XPath is opened here. The loop appends one "ACTIVITYID!='id' and " clause per
            // state activity, and the trailing 'and ' is closed after the loop.
            strBldr_UpdateStatusTaskXML.Append("PROCESS_ACTIVITY/ACTIVITY[");
            // ROUTEMETHOD is optional. When it is absent, strActivityType stays null, the
            // sequential lookup is skipped, and the later case-insensitive compare treats any
            // non-empty str_NewRouteMethod as a change.
            if (xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD") != null)
                strActivityType = xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD").Value;
            //Get Subcategory
            strEmail = xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWSUBCATEGORY").Value;
            //Get Transition Information
            xpNav_EndActivityNode = xpNav_TaskDetailXML.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY/text()='True']");
            // Without an end activity, intMaxSeqNum stays 0 and strEndActivityID stays null. Both
            // values still flow into the route update and the transition helpers below.
            if (xpNav_EndActivityNode != null)
            {
                // SEQUENCENUMBER must hold integer text; Convert.ToInt32 throws a FormatException
                // on anything else.
                intMaxSeqNum = Convert.ToInt32(xpNav_EndActivityNode.SelectSingleNode("SEQUENCENUMBER").Value);
                Convert.ToInt32(xpNav_EndActivityNode.SelectSingleNode("SEQUENCENUMBER").Value);
                strEndActivityID = xpNav_EndActivityNode.SelectSingleNode("ACTIVITYID").Value;
                // The stored route method is upper-cased before comparison, so 'Sequential' and
                // 'SEQUENTIAL' both take this branch.
                if (!string.IsNullOrEmpty(strActivityType) && strActivityType.ToUpper() == "SEQUENTIAL")
                {
                    // In a sequential route, the transition leading into the end activity starts
                    // at the current last step. That step and the transition ID are kept so that
                    // GetTransitionXML can rewire the chain. A route with no such transition yet
                    // leaves both unset.
                    sb_stepPath.AppendFormat("PROCESS_TRANSITION/TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID='{0}']", strEndActivityID);
                    xpNav_TransitionNode = xpNav_TaskDetailXML.SelectSingleNode(sb_stepPath.ToString());
                    if (xpNav_TransitionNode != null)
                    {
                        strNewToActivityID = xpNav_TransitionNode.SelectSingleNode("FROMACTIVITY/ACTIVITY/ACTIVITYID").Value;
                        strTransitionID = xpNav_TransitionNode.SelectSingleNode("TRANSITIONID").Value;
                    }
                }
            }
            // The start activity ID, or null when there is none, is handed to GetTransitionXML and
            // GetUpdateXMLForDiscussionTask.
            xpNav_StartActivityNode = xpNav_TaskDetailXML.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text()='True']");
            if (xpNav_StartActivityNode != null)
            {
                strStrtActivityID = xpNav_StartActivityNode.SelectSingleNode("ACTIVITYID").Value;
            }
            int iContributorNum = 0;
            iDeletedActCounter = 0;
            arrNewContributorIDs = new string[xpNodIt_NodeList.Count];
            arrDeletedPareasID = new string[xpNodIt_NodeList.Count];
            // Each state activity falls into one of two cases, depending on whether the task
            // already has an ACTIVITY with the same ID.
            while (xpNodIt_NodeList.MoveNext())
            {
                // The notification IDs are cleared for each state activity. They are refilled
                // later, per hashtable entry, only inside the notification loop.
                strDesignerNotificationID = string.Empty;
                strManagerNotificationID = string.Empty;
                xpNav_Activity = xpNodIt_NodeList.Current;
                strActivityID = xpNav_Activity.SelectSingleNode("ACTIVITYID").Value;
                // Every state activity ID is excluded from the later XPath, whether or not it
                // exists in the task. As a result, that query reaches only task activities the
                // state did not mention.
                strBldr_UpdateStatusTaskXML.Append("ACTIVITYID!='" + strActivityID + "' and ");
                xpNav_JobActivityLogNode = xpNav_TaskDetailXML.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID='" + strActivityID + "']");

                if (xpNav_JobActivityLogNode != null)
                {
                    // GetContributorXML returns an activity fragment, a contributor fragment and
                    // two flags. Both fragments are appended below whether or not they are empty.
                    GetContributorXML(strActivityID, xpNav_Activity, xpNav_JobActivityLogNode, strEmail, ref ht_Activities, out strActivityXML, out strContributorXML, out bStepCalculateTimeLine, out bDeleteContributor);
                    // OR-ing keeps CalculateTimeLine true once any step has asked for
                    // recalculation. For example, step flags false, true, false leave it true.
                    CalculateTimeLine = CalculateTimeLine || bStepCalculateTimeLine;
                    //Checking for deleted contributors
                    if (bDeleteContributor)
                    {
                        // Deleted step IDs are recorded for the discussion transition rebuild.
                        // They are also appended to strManagerBypassURL as one DISASSOCIATE
                        // relation element per step; deleting step 42 adds <PROCESS_ACTIVITY
                        // TYPE='RELATION' DISASSOCIATE='TRUE'>42</PROCESS_ACTIVITY>.
                        arrDeletedPareasID[iDeletedActCounter] = strActivityID;
                        ++iDeletedActCounter;
                        strManagerBypassURL = strManagerBypassURL + "<PROCESS_ACTIVITY TYPE='RELATION' DISASSOCIATE='TRUE'>" + strActivityID +
                                                "</PROCESS_ACTIVITY>";
                    }
                    strBldr_UpdateTaskContributorXML.Append(strContributorXML);
                    strBldr_UpdateTaskXML.Append(strActivityXML);
                }
                else
                {
                    // A state activity unknown to the task is added only when it carries a
                    // non-empty USERID. One without a USERID contributes nothing except its
                    // exclusion clause.
                    if (xpNav_Activity.SelectSingleNode("USERID") != null && !string.IsNullOrEmpty(xpNav_Activity.SelectSingleNode("USERID").Value))
                    {
                        // Any new step forces a timeline recalculation, regardless of the flags
                        // GetContributorXML returned for other steps.
                        CalculateTimeLine = true;
                        strActivityXML = GetNewActivityXML(xpNav_Activity, xpNav_TaskDetailXML, TaskType, TaskDuration, ref intMaxSeqNum, ref ht_Activities, out strContributorXML);
                        strBldr_UpdateTaskContributorXML.Append(strContributorXML);
                        strBldr_UpdateTaskXML.Append(strActivityXML);

                        // New activity IDs fill the array from index 0 in state order.
                        // blnAnyNewContributors tells the transition helpers that at least one
                        // slot is in use.
                        arrNewContributorIDs[iContributorNum] = xpNav_Activity.SelectSingleNode("ACTIVITYID").Value;
                        blnAnyNewContributors = true;
                        ++iContributorNum;
                    }
                }
            }
            // The last four characters are the final 'and ', which is replaced by ']' to close the
            // predicate. For state IDs 7 and 9 the path becomes
            // PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID!='7' and ACTIVITYID!='9' ], selecting the task
            // activities that the state did not list.
            strBldr_UpdateStatusTaskXML.Replace("and ", "]", strBldr_UpdateStatusTaskXML.Length - 4, 4);
            xpNodIt_NodeList = xpNav_TaskDetailXML.Select(strBldr_UpdateStatusTaskXML.ToString());
            while (xpNodIt_NodeList.MoveNext())
            {
                xpNav_NewUserNode = xpNodIt_NodeList.Current;
                // Only those unmentioned task activities that have a contributor USER are added to
                // the summary. FIRSTNAME, LASTNAME, MIDDLEINITIAL and LOGINNAME are each read with
                // .Value, so they must all exist under that USER.
                if (xpNav_NewUserNode.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER") != null)
                {
                    string strFirstName = xpNav_NewUserNode.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/FIRSTNAME").Value;
                    string strLastName = xpNav_NewUserNode.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/LASTNAME").Value;
                    string strMiddleInitial = xpNav_NewUserNode.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/MIDDLEINITIAL").Value;
                    string strLOGINNAME = xpNav_NewUserNode.SelectSingleNode("ACTIVITY_CONTRIBUTOR/USER/LOGINNAME").Value;

                    strBldr_UpdateTaskContributorXML.Append("<User>");
                    // The step title and user name pass through TrimAndReplaceSpecialChars before
                    // they are concatenated into the element text.
                    strBldr_UpdateTaskContributorXML.Append("<StepTitle>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(xpNav_NewUserNode.SelectSingleNode("ACTIVITYNAME").Value) + "</StepTitle>");
                    // The name layout follows ALCommon.GetUserNameFormat, so the order of first,
                    // middle, last and login name comes from that setting.
                    strBldr_UpdateTaskContributorXML.Append("<Name>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(ALCommon.FormatUserName(strFirstName, strLastName, strMiddleInitial, strLOGINNAME, ALCommon.GetUserNameFormat())) + "</Name>");
                    strBldr_UpdateTaskContributorXML.Append("</User>");
                }
            }
            strBldr_UpdateTaskContributorXML.Append("</Contributors>");
            // ContributorXML is assigned whether or not an update follows, so the caller always
            // receives the summary, even when null is returned.
            ContributorXML = strBldr_UpdateTaskContributorXML.ToString();
            // An update is built only when some activity fragment was produced or a contributor
            // was deleted. Otherwise strInputXML stays null, UpdateTask is not called, no
            // notification is sent, and null is returned.
            if (strBldr_UpdateTaskXML.Length > 0 || !string.IsNullOrEmpty(strManagerBypassURL))
            {
                //Update the status
                //Check if task type is Route & if activity changes then set WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD to str_NewRouteMethod
                string strWFInformationID;

                // TaskType, upper-cased, selects one of three update shapes: route or multi-file
                // route, discussion, or any other type.
                if (TaskType.ToUpper() == "ROUTE" || TaskType.ToUpper() == "MULTI-FILEROUTE")
                {
                    // The array length is the number of state ACTIVITY nodes, not the count of new
                    // contributors. The end activity's sequence number is therefore sent whenever
                    // the state lists at least one activity.
                    if (arrNewContributorIDs.Length > 0)
                    {
                        // The end activity is rewritten with whatever value GetNewActivityXML left
                        // in intMaxSeqNum.
                        strBldr_UpdateTaskXML.Append("<ACTIVITY MODIFIED='TRUE'><ACTIVITYID>" + strEndActivityID + "</ACTIVITYID><SEQUENCENUMBER>" + intMaxSeqNum.ToString() + "</SEQUENCENUMBER></ACTIVITY>");
                    }

                    if (TaskType.ToUpper() == "ROUTE" || TaskType.ToUpper() == "MULTI-FILEROUTE")
                    {
                        // The route document contains, in order: the activity fragments, any
                        // DISASSOCIATE elements, the transitions, and an optional route-method
                        // change, followed by the closing tag.
                        strInputXML = "<WORKFLOWPROCESS MODIFIED='TRUE'>\r\n                                <WORKFLOWPROCESSID>" + xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESSID").Value + "</WORKFLOWPROCESSID>\r\n                                <PROCESS_ACTIVITY TYPE='RELATION'>" + strBldr_UpdateTaskXML.ToString() + "</PROCESS_ACTIVITY>";
                        //Added to update transition for Adhoc/serial
                        if (!string.IsNullOrEmpty(strManagerBypassURL))
                        {
                            strInputXML += strManagerBypassURL;
                        }
                        // GetTransitionXML receives the start and end IDs, the old and new route
                        // methods, and the new contributor IDs. An empty or null result adds
                        // nothing to the document.
                        strTransitionXML = GetTransitionXML(xpNav_TaskDetailXML, TaskType, strStrtActivityID, strEndActivityID, strActivityType, str_NewRouteMethod, arrNewContributorIDs, blnAnyNewContributors);

                        if (!string.IsNullOrEmpty(strTransitionXML))
                        {
                            strInputXML += strTransitionXML;
                        }
                        // The WORKFLOWINFORMATION block is added only when the route method
                        // changed, compared case-insensitively. For example, 'Sequential' against
                        // 'SEQUENTIAL' adds nothing, while 'Sequential' against 'Adhoc' writes the
                        // new ROUTEMETHOD.
                        if (string.Compare(strActivityType, str_NewRouteMethod, true) != 0)
                        {
                            strWFInformationID = xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWINFORMATIONID").Value;
                            strInputXML += "<WORKFLOWPROCESS_WORKFLOWINFORMATION TYPE='RELATION'><WORKFLOWINFORMATION MODIFIED='TRUE'><WORKFLOWINFORMATIONID>" + strWFInformationID + "</WORKFLOWINFORMATIONID>";
                            strInputXML += "<ROUTEMETHOD>" + str_NewRouteMethod + "</ROUTEMETHOD>";
                            strInputXML += "</WORKFLOWINFORMATION></WORKFLOWPROCESS_WORKFLOWINFORMATION>";
                        }
                        strInputXML += "</WORKFLOWPROCESS>";

                        // The flags follow CalculateTimeLine: true with StatusChange when any step
                        // needs a timeline recalculation, otherwise false with TransitionChange.
                        // The discussion and default branches make the same choice.
                        if (CalculateTimeLine)
                        {
                            strOut = objWorkbench.UpdateTask(strWFProcessID, true, MWB_TimeLineEvents.StatusChange, false, ref strInputXML);
                        }
                        else
                        {
                            strOut = objWorkbench.UpdateTask(strWFProcessID, false, MWB_TimeLineEvents.TransitionChange, false, ref strInputXML);
                        }
                    }
                }
                else if (TaskType.ToUpper() == "DISCUSSION")
                {
                    string strDuration = null;
                    // The stored duration is read from the first middle activity, one that is
                    // neither start nor end. .Value is read directly, so a discussion task must
                    // have such an activity.
                    strDuration = xpNav_TaskDetailXML.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']/ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION").Value;

                    if (!string.IsNullOrEmpty(TaskDuration))
                    {
                        // TaskDuration is passed through ConvertDaysToMinutes before comparison,
                        // so the stored DURATION is compared against the converted value. An empty
                        // TaskDuration leaves all durations untouched.
                        TaskDuration = objPMFacade.ConvertDaysToMinutes(Convert.ToInt64(TaskDuration)).ToString();
                        // The comparison is on strings, so no duration change is written only when
                        // the converted text matches the stored text exactly.
                        if (TaskDuration != strDuration)
                        {
                            sb_stepPath.Remove(0, sb_stepPath.Length);
                            sb_stepPath.Append("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']");
                            xpNodIt_NodeList = xpNav_TaskDetailXML.Select(sb_stepPath.ToString());
                            // When the values differ, every middle activity gets the new duration,
                            // not only the first one read above.
                            while (xpNodIt_NodeList.MoveNext())
                            {
                                strBldr_UpdateTaskXML.Append("<ACTIVITY MODIFIED='TRUE'>");
                                strBldr_UpdateTaskXML.AppendFormat(@"<ACTIVITYID>{0}</ACTIVITYID>
                                                            <ACTIVITY_INFORMATION TYPE='RELATION'>
                                                                <ACTIVITYINFORMATION MODIFIED='TRUE'>
                                                                    <ACTIVITYINFORMATIONID>{1}</ACTIVITYINFORMATIONID>
                                                                    <DURATION>{2}</DURATION>
                                                                </ACTIVITYINFORMATION>
                                                           </ACTIVITY_INFORMATION>", xpNodIt_NodeList.Current.SelectSingleNode("ACTIVITYID").Value, xpNodIt_NodeList.Current.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID").Value, TaskDuration);
                                strBldr_UpdateTaskXML.Append("</ACTIVITY>");
                            }
                        }
                    }
                    // Discussion updates always send DESCRIPTION from TaskInstructions, after
                    // special-character handling, even when only contributors changed.
                    strInputXML = "<WORKFLOWPROCESS MODIFIED='TRUE'>\r\n                                <WORKFLOWPROCESSID>" + xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESSID").Value + "</WORKFLOWPROCESSID>\r\n                                <DESCRIPTION>" + ALSpecialCharHandling.TrimAndReplaceSpecialChars(TaskInstructions) + "</DESCRIPTION>";

                    // PROCESS_ACTIVITY is added only when there are activity fragments. The route
                    // and default shapes include it unconditionally.
                    if (strBldr_UpdateTaskXML.Length > 0)
                    {
                        strInputXML += "<PROCESS_ACTIVITY TYPE='RELATION'>" + strBldr_UpdateTaskXML.ToString() + "</PROCESS_ACTIVITY>";
                    }

                    if (!string.IsNullOrEmpty(strManagerBypassURL))
                    {
                        strInputXML += strManagerBypassURL;
                    }
                    // GetUpdateXMLForDiscussionTask receives both the new and the deleted activity
                    // ID arrays, together with the start and end IDs, and returns the transition
                    // XML through its out parameter.
                    GetUpdateXMLForDiscussionTask(xpNav_TaskDetailXML, strStrtActivityID, strEndActivityID, arrNewContributorIDs, arrDeletedPareasID, blnAnyNewContributors, out strTransitionXML);
                    if (!string.IsNullOrEmpty(strTransitionXML))
                    {
                        strInputXML += strTransitionXML;
                    }
                    strInputXML += "</WORKFLOWPROCESS>";
                    if (CalculateTimeLine)
                    {
                        strOut = objWorkbench.UpdateTask(strWFProcessID, true, MWB_TimeLineEvents.StatusChange, false, ref strInputXML);
                    }
                    else
                    {
                        strOut = objWorkbench.UpdateTask(strWFProcessID, false, MWB_TimeLineEvents.TransitionChange, false, ref strInputXML);
                    }
                }
                else
                {
                    // Other task types send only the activity fragments, with no transitions,
                    // description, disassociations or route method.
                    strInputXML = "<WORKFLOWPROCESS MODIFIED='TRUE'>\r\n                                <WORKFLOWPROCESSID>" + xpNav_TaskDetailXML.SelectSingleNode("WORKFLOWPROCESSID").Value + "</WORKFLOWPROCESSID>\r\n                                <PROCESS_ACTIVITY TYPE='RELATION'>" + strBldr_UpdateTaskXML.ToString() + "</PROCESS_ACTIVITY>\r\n                              </WORKFLOWPROCESS>";
                    if (CalculateTimeLine)
                    {
                        strOut = objWorkbench.UpdateTask(strWFProcessID, true, MWB_TimeLineEvents.StatusChange, false, ref strInputXML);
                    }
                    else
                    {
                        strOut = objWorkbench.UpdateTask(strWFProcessID, false, MWB_TimeLineEvents.TransitionChange, false, ref strInputXML);
                    }
                }
                // A null UpdateTask result is taken as success, and only then are notifications
                // prepared. The process definition ID used for them is read from
                // PROCESS_INFORMATION.
                if (strOut == null)
                {
                    strProcessDefinitionID = xpNav_TaskDetailXML.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID").Value;

                    if (ht_Activities.Count > 0)
                    {
                        splitter = new string[] { "$AL$" };
                        WBHelper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);
                        IDictionaryEnumerator _enumerator = ht_Activities.GetEnumerator();
                        while (_enumerator.MoveNext())
                        {
                            // Each value has the form designerID$AL$managerID. RemoveEmptyEntries
                            // drops empty parts, and a value of 0 means no recipient; for example,
                            // 0$AL$55 notifies only manager 55.
                            arr_UserMSGArr = _enumerator.Value.ToString().Split(splitter, StringSplitOptions.RemoveEmptyEntries);
                            if (arr_UserMSGArr.Length == 2)
                            {
                                strDesignerNotificationID = arr_UserMSGArr[0];
                                strManagerNotificationID = arr_UserMSGArr[1];
                            }
                            if (strDesignerNotificationID == "0")
                                strDesignerNotificationID = string.Empty;
                            if (strManagerNotificationID == "0")
                                strManagerNotificationID = string.Empty;
                            if (!string.IsNullOrEmpty(strManagerNotificationID))
                            {
                                // UserID and SessionID are converted with Convert.ToUInt64 here,
                                // so both must hold unsigned integer text for a notification to be
                                // built.
                                obj_Notifier = new NotificationHelper(Convert.ToUInt64(UserID), Convert.ToUInt64(SessionID), CurrentLanguage, TenantName);

                                //Prepare Notification for Manager ...
                                obj_Notifier.Init("5003", UserID, strProcessDefinitionID);
                                obj_EmailChannel = new EmailChannel(PriorityType.Normal, false);
                                obj_EmailChannel.AddRecipient("TO", strManagerNotificationID, false);

                                // Display names are written as attributes onto the project
                                // manager, deliverable manager, acting project manager and task
                                // initiator nodes of xpDoc_TaskDetails, which changes the caller's
                                // document. Each of these nodes that is present must contain a
                                // USER child.
                                XmlNode xmlnode = xpDoc_TaskDetails.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/PROJECTMANAGER");
                                if (xmlnode != null)
                                    ((XmlElement)xmlnode).SetAttribute("ProjectManager", WBHelper.getUserName(xmlnode.SelectSingleNode("USER").CreateNavigator()));
                                xmlnode = null;
                                xmlnode = xpDoc_TaskDetails.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/DELIVERABLE_TASK/WORKFLOWPROCESS/DELIVERABLEMANAGER");
                                if (xmlnode != null)
                                    ((XmlElement)xmlnode).SetAttribute("DeliverableManager", WBHelper.getUserName(xmlnode.SelectSingleNode("USER").CreateNavigator()));
                                xmlnode = null;
                                xmlnode = xpDoc_TaskDetails.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/DELIVERABLE_TASK/WORKFLOWPROCESS/PROJECT_DELIVERABLE/WORKFLOWPROCESS/ACTINGPROJECTMANAGER");
                                if (xmlnode != null)
                                    ((XmlElement)xmlnode).SetAttribute("ActingProjectManager", WBHelper.getUserName(xmlnode.SelectSingleNode("USER").CreateNavigator()));
                                xmlnode = null;
                                xmlnode = xpDoc_TaskDetails.SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/TASKINITIATOR");
                                if (xmlnode != null)
                                    ((XmlElement)xmlnode).SetAttribute("TaskInitiator", WBHelper.getUserName(xmlnode.SelectSingleNode("USER").CreateNavigator()));

                                obj_Notifier.AddChannel(obj_EmailChannel);
                                // xpNav_TaskDetailXML navigates the same XmlDocument, so its
                                // OuterXml already includes the attributes just set. The whole
                                // WORKFLOWPROCESS XML becomes both the subject and the message
                                // body.
                                xmlWFProcess = xpNav_TaskDetailXML.OuterXml;
                                strXMLManagerMessage = new StringBuilder();
                                strXMLManagerMessage.AppendFormat(@"<MESSAGE >{0}</MESSAGE>", xmlWFProcess);
                                strXMLManagerSubject = new StringBuilder();
                                strXMLManagerSubject.AppendFormat(@"<SUBJECT>{0}</SUBJECT>", xmlWFProcess);

                                //Prepare Screen URL ...
                                strActivityID = _enumerator.Key.ToString();
                                // The hashtable key is the activity ID, and it chooses which step
                                // the screen URL opens.
                                strScreenURL = WBHelper.GetEmailScreenURL("MarketingWorkbench", strWFProcessID, "RESPONSE", strActivityID);

                                strOut = obj_Notifier.AddSubject(strXMLManagerSubject.ToString());
                                strOut = obj_Notifier.AddMessage(strXMLManagerMessage.ToString());
                                strOut = obj_Notifier.AddLink("TaskScreenURL", strScreenURL);
                                // Stamping happens only when GetNotificationXML returns null and
                                // produced notification XML.
                                strOut = obj_Notifier.GetNotificationXML(out strMSGNotificationXML);

                                if (strOut == null && strMSGNotificationXML != null)
                                {
                                    NotificationFacadeClass obj_NotificatFacad = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                                    // strOut is reused for each notification call, but the method
                                    // returns strInputXML, so these results never reach the
                                    // caller.
                                    strOut = obj_NotificatFacad.StampNotification(strMSGNotificationXML);
                                }
                            }
                            // The designer notification uses ID 5007, goes to the designer
                            // recipient, and names the new contributor taken from the state
                            // activity's USERNAME.
                            if (!string.IsNullOrEmpty(strDesignerNotificationID))
                            {
                                obj_Notifier = new NotificationHelper(Convert.ToUInt64(UserID), Convert.ToUInt64(SessionID), CurrentLanguage, TenantName);

                                //Preparing Notification for Designer ...
                                obj_Notifier.Init("5007", UserID, strProcessDefinitionID);
                                obj_EmailChannel = new EmailChannel(PriorityType.Normal, false);
                                obj_EmailChannel.AddRecipient("TO", strDesignerNotificationID, false);

                                strActivityID = _enumerator.Key.ToString();
                                xpNav_NewContributorNode = xpNav_StateIDXML.SelectSingleNode("ACTIVITY[ACTIVITYID='" + strActivityID + "']");
                                if (xpNav_NewContributorNode != null && xpNav_NewContributorNode.SelectSingleNode("USERNAME") != null)
                                {
                                    strContributorName = xpNav_NewContributorNode.SelectSingleNode("USERNAME").Value;
                                }

                                obj_Notifier.AddChannel(obj_EmailChannel);
                                xmlWFProcess = xpNav_TaskDetailXML.OuterXml;

                                strXMLManagerMessage = new StringBuilder();
                                // The contributor name is escaped with SecurityElement.Escape
                                // because it goes into an attribute value. It is then reset, so a
                                // later entry without USERNAME does not reuse this name.
                                strXMLManagerMessage.AppendFormat(@"<MESSAGE NewContributor='{0}'>{1}</MESSAGE>", System.Security.SecurityElement.Escape(strContributorName), xmlWFProcess);
                                strContributorName = null;
                                strXMLManagerSubject = new StringBuilder();
                                strXMLManagerSubject.AppendFormat(@"<SUBJECT>{0}</SUBJECT>", xmlWFProcess);

                                strOut = obj_Notifier.AddSubject(strXMLManagerSubject.ToString());
                                strOut = obj_Notifier.AddMessage(strXMLManagerMessage.ToString());
                                strOut = obj_Notifier.GetNotificationXML(out strMSGNotificationXML);

                                if (strOut == null && strMSGNotificationXML != null)
                                {
                                    NotificationFacadeClass obj_NotificatFacad = new NotificationFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                                    strOut = obj_NotificatFacad.StampNotification(strMSGNotificationXML);
                                }
                            }
                        }
                    }
                }
            }

            // Returns the update document that was sent, or null when no update was needed. The
            // outcomes of UpdateTask and the notifications are not part of the return value.
            return strInputXML;
        }

        #endregion

        #endregion

        #endregion
    }
}
