/*
 * Flattens the sub-process workflows inside a deliverable XML into a
 * SEARCHOUTPUTXML/ACTIVITYCOLLECTION list of ACTIVITY rows, each with a duration in days and start
 * and due cells rendered as small HTML tables. For each WORKFLOWPROCESS under a SUBFLOWACTIVITY,
 * the sub-category decides the row shape. Discussion and tracking sub-processes give one row,
 * taken from their first inner activity or built from process-level data. Other sub-processes give
 * one row per inner activity whose status is NEW, DRAFT or ACTIVE, or one built row when they have
 * no inner activities. Inner activity nodes of the loaded document are edited in place and then
 * copied out through InnerXml, so each edit must come before the append. The list is handed back
 * through ReturnXML only when at least one row was written, and the method itself returns null.
 */
using System;
using System.Xml;
using System.Text;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.PMFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;

using FluorineFx;
using Welbeza.Solutions.Facade.NotificationFacade;
namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade 
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        //<summary>
        //this function is used to prepare the gantt list
        //</summary>
        public string PrepareListXMLForModifyTimLine(string DeliverableXML, string ShowBaseline , out string ReturnXML)
        {
            string retVal = null;
            string processName = null;
            string taskProcessId = null;
            string taskActivityId = null;
            string packageDefinitionId = null;
            string processDefinitionId = null;
            string duration = null;
            // Set to true whenever an ACTIVITY row is appended; it alone decides whether ReturnXML
            // receives the built string, so a collection with no rows is never returned.
            bool recordexist = false;
            // Stays null when no WORKFLOWPROCESS matches, which is safe only because recordexist
            // then also stays false and the string is never read.
            StringBuilder strXML = null;
            XmlDocument xmlDocument = null;
            XmlNode xmlNodeDeliverableXML = null;
            XmlNode xmlNode = null;
            XmlNode xmlNodeWorkflowInformation = null;
            XmlNode xmlNodeStartDate = null;
            XmlNode xmlNodeDueDate = null;
            XmlNode xmlNodeBaseStartDate = null;
            XmlNode xmlNodeBaseEndDate = null;
            XmlNode xmlNodeFinalRec = null;
            XmlNodeList _XMLNodeList = null;
            string Description;
            PMFacadeClass PMFacadeClass = null; ;
            long taskProcessduration = 0;
            long daysPerHour = 0;
            string taskProcessInfoId = null;
            string workflowSubCategory = null;
            StringBuilder strbuilderPlannedDate = null;
            StringBuilder strbuilderActualDate = null;
            try
            {
                // The out parameter is given null first, so a caller sees null both when the input
                // has no sub-processes and when every sub-process was skipped.
                ReturnXML = null;            
                // The PM facade is built with this facade's session, user, tenant and language,
                // and is used here only for the minute-to-day conversion of durations.
                PMFacadeClass = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                xmlDocument = new XmlDocument();
                // Malformed input makes LoadXml throw, and that exception reaches the caller
                // through the catch block below.
                xmlDocument.LoadXml(DeliverableXML);              
                xmlNodeDeliverableXML = xmlDocument.DocumentElement;
                // The descendant axis matches every WORKFLOWPROCESS that is a direct child of a
                // SUBFLOWACTIVITY at any depth of the document, so nested sub-flows are listed in
                // document order alongside top-level ones.
                _XMLNodeList = xmlNodeDeliverableXML.SelectNodes("descendant::SUBFLOWACTIVITY/WORKFLOWPROCESS");
                // With no matching sub-process the wrapper elements are never written and the
                // method falls through to return with ReturnXML still null.
                if (_XMLNodeList.Count > 0)
                {
                    // Output root is SEARCHOUTPUTXML holding one ACTIVITYCOLLECTION; every row
                    // appended below goes inside it and the closing tags are added after the loop.
                    strXML = new StringBuilder();
                    strXML.Append("<SEARCHOUTPUTXML>");
                    strXML.Append("<ACTIVITYCOLLECTION>");
                    foreach (XmlNode _XMLNodeListItem in _XMLNodeList)
                    {
                        // Cell builders are recreated for each sub-process so the date markup of
                        // one process never carries over into the next.
                        strbuilderPlannedDate = new System.Text.StringBuilder(100);
                        strbuilderActualDate = new System.Text.StringBuilder(100);
                        // The name is read twice: the helper-processed form goes into string-built
                        // markup through AppendFormat, while the unchanged text is kept for the
                        // ACTIVITYNAME assignment below, which goes through InnerText.
                        processName = ALSolutionCommon.TrimAndReplaceSpecialChars(_XMLNodeListItem.SelectSingleNode("PROCESSNAME").InnerText);
                        Description = _XMLNodeListItem.SelectSingleNode("PROCESSNAME").InnerText;
                        // WORKFLOWPROCESSID is required; if the element is absent SelectSingleNode
                        // returns null and reading InnerText throws, which aborts the whole list.
                        taskProcessId = _XMLNodeListItem.SelectSingleNode("WORKFLOWPROCESSID").InnerText;
                        // Package and process definition ids are optional and are only read when
                        // their WORKFLOWPROCESSINFO elements exist.
                        if (_XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PACKAGEDEFINITIONID") != null)                            
                            packageDefinitionId = _XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PACKAGEDEFINITIONID").InnerText;
                        if (_XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID") != null)                            
                            processDefinitionId = _XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID").InnerText;

                        // Two steps up from WORKFLOWPROCESS leads past its SUBFLOWACTIVITY parent
                        // to the activity that owns the sub-flow; its ACTIVITYID becomes
                        // TASKPROCESSPARENTACTIVITYID in every row of this process.
                        xmlNode = _XMLNodeListItem.ParentNode.ParentNode;
                        taskActivityId = xmlNode.SelectSingleNode("ACTIVITYID").InnerText;
                        // Workflow information is optional; when it is present its
                        // WORKFLOWSUBCATEGORY child must exist too, or reading InnerText throws.
                        xmlNodeWorkflowInformation = _XMLNodeListItem.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION");
                        // WORKFLOWSUBCATEGORY is read from the workflow information when it
                        // exists. Otherwise it is empty for this sub-process.
                        workflowSubCategory = string.Empty;
                        if (xmlNodeWorkflowInformation != null)                        
                            workflowSubCategory = xmlNodeWorkflowInformation.SelectSingleNode("WORKFLOWSUBCATEGORY").InnerText;                        

                        // XPath 1.0 has no upper-case function, so translate maps both flags to
                        // upper case before comparing with FALSE. This keeps only inner activities
                        // and drops the start and end markers; "false" and "False" both match,
                        // while an activity with a missing flag element compares an empty string
                        // and is excluded.
                        XmlNodeList xmlActivityNode = _XMLNodeListItem.SelectNodes("PROCESS_ACTIVITY/ACTIVITY[(translate(STARTACTIVITY,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE') and (translate(ENDACTIVITY,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='FALSE')]");

                        // Comparison is case-insensitive through ToUpper; an empty sub-category,
                        // from missing workflow information, takes the general branch below.
                        if (workflowSubCategory.ToUpper() == "DISCUSSION" || workflowSubCategory.ToUpper() == "TRACKING")
                        {
                            // Discussion and tracking sub-processes always produce exactly one
                            // row: the first inner activity when there is one, otherwise a row
                            // built from the sub-process itself.
                            if (xmlActivityNode.Count > 0)
                            {
                                
                                // Only the first inner activity in document order is used; any
                                // further inner activities of a discussion or tracking process are
                                // not listed.
                                xmlNodeFinalRec = xmlActivityNode.Item(0);
                                duration = xmlNodeFinalRec.SelectSingleNode("descendant::ACTIVITYINFORMATION/DURATION").InnerText;
                                // ConvertMinutesToDays turns the stored minute count into whole
                                // working days; the minutes left over come back through
                                // daysPerHour. A result of 0 is raised to 1, so an activity
                                // shorter than one working day still occupies one day on the
                                // Gantt. The converted number is written back over DURATION inside
                                // the activity node, so the embedded InnerXml carries days, not
                                // minutes.
                                taskProcessduration = PMFacadeClass.ConvertMinutesToDays(Convert.ToInt64(duration), out daysPerHour);//convert it from minute to days.
                                if (taskProcessduration == 0)
                                    taskProcessduration = 1;
                                xmlNodeFinalRec.SelectSingleNode("descendant::ACTIVITYINFORMATION/DURATION").InnerText = taskProcessduration.ToString();
                                // The activity takes the sub-process description as its name, so
                                // the single row is labelled with the process rather than the
                                // activity; InnerText escapes the raw text itself.
                                xmlNodeFinalRec.SelectSingleNode("ACTIVITYNAME").InnerText = Description;
                                // STARTDATE and DUEDATE must each hold DAY, MONTH and YEAR
                                // children; a missing node throws on InnerText.
                                xmlNodeStartDate = xmlNodeFinalRec.SelectSingleNode("STARTDATE");
                                xmlNodeDueDate = xmlNodeFinalRec.SelectSingleNode("DUEDATE");
                                xmlNodeBaseStartDate = xmlNodeFinalRec.SelectSingleNode("BASESTARTDATE");
                                xmlNodeBaseEndDate = xmlNodeFinalRec.SelectSingleNode("BASEENDDATE");
                                // The planned dates are formatted by GetLocalizedDate from the
                                // day, month and year strings, in that argument order, and the
                                // results become the top line of each cell.
                                var plannedStartDate = GetLocalizedDate(xmlNodeStartDate.SelectSingleNode("DAY").InnerText, xmlNodeStartDate.SelectSingleNode("MONTH").InnerText,xmlNodeStartDate.SelectSingleNode("YEAR").InnerText);
                                var plannedEndDate = GetLocalizedDate(xmlNodeDueDate.SelectSingleNode("DAY").InnerText, xmlNodeDueDate.SelectSingleNode("MONTH").InnerText, xmlNodeDueDate.SelectSingleNode("YEAR").InnerText);
                                // Baseline lines are shown only when both baseline nodes exist,
                                // both have children and ShowBaseline is "YES" in any case. The
                                // ShowBaseline test comes last, so it is evaluated only for rows
                                // that actually carry baseline dates.
                                if (xmlNodeBaseStartDate != null && xmlNodeBaseEndDate != null && xmlNodeBaseStartDate.HasChildNodes && xmlNodeBaseEndDate.HasChildNodes
                                    && ShowBaseline.ToUpper()=="YES")
                                {
                                    var actualStartDate = GetLocalizedDate(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText);
                                    var actualEndDate = GetLocalizedDate(xmlNodeBaseEndDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseEndDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseEndDate.SelectSingleNode("YEAR").InnerText);
                                    // Numeric DateTime values are built only for the two start
                                    // dates; Convert.ToInt32 throws on non-numeric text and the
                                    // DateTime constructor throws on an impossible date such as
                                    // month 13.
                                    var plannedStartDateObj=new DateTime(Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("YEAR").InnerText),Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("MONTH").InnerText),Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("DAY").InnerText));
                                    var actualStartDateObj = new DateTime(Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText));
                                    // The delay icon is chosen from the start dates alone and is
                                    // then used in both cells. Example: a planned start on day 12
                                    // against a baseline start on day 9 of the same month compares
                                    // as later, so both cells show the delayed icon; equal dates
                                    // or an earlier planned start show spacers.
                                    if(plannedStartDateObj > actualStartDateObj)
                                    {
                                        // Two-row table: the planned date on top with a spacer
                                        // image, the baseline date underneath in gray next to the
                                        // delayed icon. The markup is written in well-formed XML
                                        // style because it is later assigned through InnerXml and
                                        // parsed.
                                        strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                        strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                    }
                                    else
                                    {
                                        // Same two-row layout with a spacer in both rows, so the
                                        // planned and baseline dates line up with the delayed rows
                                        // of other activities.
                                        strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                        strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                    }                                      
                                }
                                else
                                {
                                    // Without baseline data the cell is a one-row table holding
                                    // only the planned date, with no icon column.
                                    strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedStartDate);
                                    strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedEndDate);
                                }
                                // The original DAY, MONTH, YEAR markup is captured before the next
                                // two lines replace it with HTML; reading it afterwards would give
                                // the table markup instead of the structured date.
                                var origStartDate = xmlNodeFinalRec.SelectSingleNode("STARTDATE").InnerXml;
                                var origEndDate = xmlNodeFinalRec.SelectSingleNode("DUEDATE").InnerXml;
                                // Assigning InnerXml parses the string as XML and replaces the
                                // date's child nodes, so the activity node now carries display
                                // markup in STARTDATE and DUEDATE.
                                xmlNodeFinalRec.SelectSingleNode("STARTDATE").InnerXml = ALCommon.TrimAndReplaceSpecialChars(strbuilderPlannedDate.ToString());
                                xmlNodeFinalRec.SelectSingleNode("DUEDATE").InnerXml = ALCommon.TrimAndReplaceSpecialChars(strbuilderActualDate.ToString());
                                // The row wraps the whole edited activity through {4}, so its
                                // ACTIVITYID, STARTDATE, DUEDATE, STATUS and converted DURATION
                                // come from the modified node. TASKPROCESSINFOID is fixed at 0
                                // here, and ORGSTARTDATE and ORGDUEDATE keep the structured dates
                                // saved above.
                                strXML.AppendFormat(@"<ACTIVITY>
                                                                    <TASKPROCESSNAME>{0}</TASKPROCESSNAME>
                                                                    <TASKPROCESSID>{1}</TASKPROCESSID>
                                                                    <TASKPROCESSPARENTACTIVITYID>{2}</TASKPROCESSPARENTACTIVITYID>
                                                                    <TASKPROCESSINFOID>0</TASKPROCESSINFOID>
                                                                    <WORKFLOWSUBCATEGORY>{3}</WORKFLOWSUBCATEGORY>
                                                                    <PACKAGEDEFINITIONID>" + packageDefinitionId + @"</PACKAGEDEFINITIONID>
                                                                    <PROCESSDEFINITIONID>" + processDefinitionId + @"</PROCESSDEFINITIONID>
                                                                    <ORGSTARTDATE>" + origStartDate + @"</ORGSTARTDATE> 
                                                                    <ORGDUEDATE>" + origEndDate + @"</ORGDUEDATE> 
                                                                    {4}
                                                                  </ACTIVITY>",processName, taskProcessId, taskActivityId, workflowSubCategory, xmlNodeFinalRec.InnerXml);
                            }
                            else
                            {                                
                                // With no inner activity the row is built from process-level data:
                                // duration and info id come from WORKFLOWPROCESSINFO and are
                                // required, so a missing element throws.
                                duration = _XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerText;
                                taskProcessInfoId = _XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/WORKFLOWPROCESSINFOID").InnerText;
                                // Same conversion and zero-to-one rule as for inner activities,
                                // but the value goes only into the built DURATION element and the
                                // source document is not changed.
                                taskProcessduration = PMFacadeClass.ConvertMinutesToDays(Convert.ToInt64(duration), out daysPerHour);
                                if (taskProcessduration == 0)
                                    taskProcessduration = 1;
                                                                
                                // Dates are read from the WORKFLOWPROCESS node itself; these nodes
                                // are never overwritten, so their InnerXml can still be used later
                                // as the original dates.
                                xmlNodeStartDate = _XMLNodeListItem.SelectSingleNode("STARTDATE");
                                xmlNodeDueDate = _XMLNodeListItem.SelectSingleNode("DUEDATE");
                                xmlNodeBaseStartDate = _XMLNodeListItem.SelectSingleNode("BASESTARTDATE");
                                xmlNodeBaseEndDate = _XMLNodeListItem.SelectSingleNode("BASEENDDATE");
                                var plannedStartDate = GetLocalizedDate(xmlNodeStartDate.SelectSingleNode("DAY").InnerText, xmlNodeStartDate.SelectSingleNode("MONTH").InnerText, xmlNodeStartDate.SelectSingleNode("YEAR").InnerText);
                                var plannedEndDate = GetLocalizedDate(xmlNodeDueDate.SelectSingleNode("DAY").InnerText, xmlNodeDueDate.SelectSingleNode("MONTH").InnerText, xmlNodeDueDate.SelectSingleNode("YEAR").InnerText);
                                // Same baseline rule as above: both baseline nodes present with
                                // children and ShowBaseline equal to "YES".
                                if (xmlNodeBaseStartDate != null && xmlNodeBaseEndDate != null && xmlNodeBaseStartDate.HasChildNodes && xmlNodeBaseEndDate.HasChildNodes
                                    && ShowBaseline.ToUpper() == "YES")
                                {
                                    var actualStartDate = GetDate(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText);
                                    var actualEndDate = GetDate(xmlNodeBaseEndDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseEndDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseEndDate.SelectSingleNode("YEAR").InnerText);
                                    var plannedStartDateObj = new DateTime(Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("MONTH").InnerText), Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("DAY").InnerText));
                                    var actualStartDateObj = new DateTime(Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText));
                                    if (plannedStartDateObj > actualStartDateObj)
                                    {
                                        strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                        strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                    }
                                    else
                                    {
                                        strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                        strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                    }
                                }
                                else
                                {
                                    strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedStartDate);
                                    strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedEndDate);
                                }
                                // The built row copies the shape of an activity node so later
                                // processing can treat it like the others: ACTIVITYID and
                                // ACTIVITYINFORMATIONID are 0, ACTIVITYNAME repeats the process
                                // name through {0}, STATUS comes from the sub-process and DURATION
                                // holds the converted days.
                                strXML.AppendFormat(@"<ACTIVITY>
                                                                    <TASKPROCESSNAME>{0}</TASKPROCESSNAME>
                                                                    <TASKPROCESSID>{1}</TASKPROCESSID>                                                                    
                                                                    <TASKPROCESSPARENTACTIVITYID>{2}</TASKPROCESSPARENTACTIVITYID>
                                                                    <WORKFLOWSUBCATEGORY>{3}</WORKFLOWSUBCATEGORY>
                                                                    <TASKPROCESSINFOID>{7}</TASKPROCESSINFOID>
                                                                    <PACKAGEDEFINITIONID>" + packageDefinitionId + @"</PACKAGEDEFINITIONID>
                                                                    <PROCESSDEFINITIONID>" + processDefinitionId + @"</PROCESSDEFINITIONID>
                                                                    <ACTIVITYID>0</ACTIVITYID>
                                                                    <ACTIVITYNAME>{0}</ACTIVITYNAME>
                                                                    <STARTDATE>{4}</STARTDATE>
                                                                    <DUEDATE>{5}</DUEDATE>
                                                                    <ORGSTARTDATE>"
                                                                    + xmlNodeStartDate.InnerXml+@"</ORGSTARTDATE> 
                                                                    <ORGDUEDATE>" + xmlNodeDueDate.InnerXml+ @"</ORGDUEDATE> 
                                                                    <STATUS>{8}</STATUS>
                                                                    <ACTIVITY_INFORMATION>
																		<ACTIVITYINFORMATION>
																			<ACTIVITYINFORMATIONID>0</ACTIVITYINFORMATIONID>
																			<DURATION>{6}</DURATION>
																		</ACTIVITYINFORMATION>
                                                                    </ACTIVITY_INFORMATION>
                                                                  </ACTIVITY>", processName, taskProcessId, taskActivityId, workflowSubCategory, ALCommon.TrimAndReplaceSpecialChars(strbuilderPlannedDate.ToString()),
                                                                                                                                            ALCommon.TrimAndReplaceSpecialChars(strbuilderActualDate.ToString()), taskProcessduration.ToString(),taskProcessInfoId, _XMLNodeListItem.SelectSingleNode("STATUS").InnerText);
                            }
                            // Set for every discussion or tracking sub-process, since both paths
                            // above always append a row.
                            recordexist = true;
                        }
                        else
                        {
                            // General sub-processes list their inner activities one by one; when
                            // there are none, a single row is built from the sub-process, as in
                            // the discussion branch.
                            if (xmlActivityNode.Count > 0)
                            {
                                //Loop over the activities for each sub flow
                                foreach (XmlNode xmlActivityNodeItem in xmlActivityNode)
                                {
                                    // STATUS is required on every inner activity of these
                                    // sub-processes; its absence throws before the filter is
                                    // reached.
                                    string status = xmlActivityNodeItem.SelectSingleNode("STATUS").InnerText;
                                    
                                    // Only NEW, DRAFT and ACTIVE activities are listed, in any
                                    // letter case; an activity with any other status, for example
                                    // "Completed", produces no row, and if all are skipped the
                                    // process adds nothing.
                                    if (status.ToUpper() == "NEW" || status.ToUpper() == "DRAFT" || status.ToUpper() == "ACTIVE")
                                    {
                                        // Minutes are turned into days with the zero-to-one rule
                                        // and written back over DURATION, so the InnerXml appended
                                        // below carries days.
                                        duration = xmlActivityNodeItem.SelectSingleNode("descendant::ACTIVITYINFORMATION/DURATION").InnerText;
                                        taskProcessInfoId = _XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/WORKFLOWPROCESSINFOID").InnerText;
                                        taskProcessduration = PMFacadeClass.ConvertMinutesToDays(Convert.ToInt64(duration), out daysPerHour);
                                        if (taskProcessduration == 0)
                                            taskProcessduration = 1;
                                        xmlActivityNodeItem.SelectSingleNode("descendant::ACTIVITYINFORMATION/DURATION").InnerText = taskProcessduration.ToString();

                                        //Process the dates for each activity
                                        xmlNodeStartDate = xmlActivityNodeItem.SelectSingleNode("STARTDATE");
                                        // Each listed activity needs STARTDATE and DUEDATE with
                                        // DAY, MONTH and YEAR children; baseline nodes are
                                        // optional.
                                        xmlNodeDueDate = xmlActivityNodeItem.SelectSingleNode("DUEDATE");
                                        xmlNodeBaseStartDate = xmlActivityNodeItem.SelectSingleNode("BASESTARTDATE");
                                        xmlNodeBaseEndDate = xmlActivityNodeItem.SelectSingleNode("BASEENDDATE");

                                        // Fresh builders for each activity are needed here because
                                        // the per-process builders are created only once per
                                        // sub-process, and reusing them would pile the cells of
                                        // several activities into one.
                                        System.Text.StringBuilder strPlanned1 = new System.Text.StringBuilder(100);
                                        System.Text.StringBuilder strActual1 = new System.Text.StringBuilder(100);
                                        var plannedStartDate = GetLocalizedDate(xmlNodeStartDate.SelectSingleNode("DAY").InnerText, xmlNodeStartDate.SelectSingleNode("MONTH").InnerText, xmlNodeStartDate.SelectSingleNode("YEAR").InnerText);
                                        var plannedEndDate = GetLocalizedDate(xmlNodeDueDate.SelectSingleNode("DAY").InnerText, xmlNodeDueDate.SelectSingleNode("MONTH").InnerText, xmlNodeDueDate.SelectSingleNode("YEAR").InnerText);
                                        // Same baseline rule as for the other branches, checked
                                        // for each activity separately, so activities of one
                                        // process can differ in layout.
                                        if (xmlNodeBaseStartDate != null && xmlNodeBaseEndDate != null && xmlNodeBaseStartDate.HasChildNodes && xmlNodeBaseEndDate.HasChildNodes
                                            && ShowBaseline.ToUpper() =="YES")
                                        {
                                            var actualStartDate = GetLocalizedDate(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText);
                                            var actualEndDate = GetLocalizedDate(xmlNodeBaseEndDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseEndDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseEndDate.SelectSingleNode("YEAR").InnerText);
                                            var plannedStartDateObj = new DateTime(Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("MONTH").InnerText), Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("DAY").InnerText));
                                            var actualStartDateObj = new DateTime(Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText));
                                            // Delay is judged from the start dates only, as above,
                                            // and the chosen icon is used in both of this
                                            // activity's cells.
                                            if (plannedStartDateObj > actualStartDateObj)
                                            {
                                                strPlanned1.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                                strActual1.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                            }
                                            else
                                            {
                                                strPlanned1.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                                strActual1.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                            }
                                        }
                                        else
                                        {
                                            strPlanned1.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedStartDate);
                                            strActual1.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedEndDate);
                                        }
                                        // Original structured dates are saved before the overwrite
                                        // on the next lines, for the same reason as in the
                                        // discussion branch.
                                        var origStartDate = xmlActivityNodeItem.SelectSingleNode("STARTDATE").InnerXml;
                                        var origEndDate = xmlActivityNodeItem.SelectSingleNode("DUEDATE").InnerXml;
                                        // The activity node is edited in place, and the row
                                        // appended next copies its InnerXml, so these assignments
                                        // must stay before the AppendFormat call.
                                        xmlActivityNodeItem.SelectSingleNode("STARTDATE").InnerXml = ALCommon.TrimAndReplaceSpecialChars(strPlanned1.ToString());
                                        xmlActivityNodeItem.SelectSingleNode("DUEDATE").InnerXml = ALCommon.TrimAndReplaceSpecialChars(strActual1.ToString());
                                        // One row per qualifying activity; every row of this
                                        // process shares the same process name, id and parent
                                        // activity id, and this template has no TASKPROCESSINFOID
                                        // element.
                                        strXML.AppendFormat(@"<ACTIVITY>
																								<TASKPROCESSNAME>{0}</TASKPROCESSNAME>
																								<TASKPROCESSID>{1}</TASKPROCESSID>
																								<TASKPROCESSPARENTACTIVITYID>{2}</TASKPROCESSPARENTACTIVITYID>
																								<WORKFLOWSUBCATEGORY>{3}</WORKFLOWSUBCATEGORY>
                                                                                                <PACKAGEDEFINITIONID>" + packageDefinitionId + @"</PACKAGEDEFINITIONID>
                                                                                                <PROCESSDEFINITIONID>" + processDefinitionId + @"</PROCESSDEFINITIONID>
                                                                                                <ORGSTARTDATE>" + origStartDate + @"</ORGSTARTDATE> 
                                                                                                <ORGDUEDATE>" + origEndDate + @"</ORGDUEDATE> 
																								{4}
																							  </ACTIVITY>", processName, taskProcessId, taskActivityId, workflowSubCategory, xmlActivityNodeItem.InnerXml);
                                        // Set only when an activity passed the status filter, so a
                                        // general sub-process whose activities are all filtered
                                        // out leaves the flag as it was.
                                        recordexist = true;
                                    }
                                }
                            }
                            else
                            {
                                // Built-row path for a general sub-process with no inner
                                // activities; duration and info id are required, as in the
                                // discussion branch.
                                duration = _XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerText;
                                taskProcessInfoId = _XMLNodeListItem.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/WORKFLOWPROCESSINFOID").InnerText;
                                // Conversion to days with the same zero-to-one rule; a duration of
                                // 0 minutes is shown as 1 day.
                                taskProcessduration = PMFacadeClass.ConvertMinutesToDays(Convert.ToInt64(duration), out daysPerHour);
                                if (taskProcessduration == 0)
                                    taskProcessduration = 1;
                                
                                // Dates come from the sub-process node, which is left unchanged,
                                // so its InnerXml can feed ORGSTARTDATE and ORGDUEDATE.
                                xmlNodeStartDate = _XMLNodeListItem.SelectSingleNode("STARTDATE");
                                xmlNodeDueDate = _XMLNodeListItem.SelectSingleNode("DUEDATE");
                                xmlNodeBaseStartDate = _XMLNodeListItem.SelectSingleNode("BASESTARTDATE");
                                xmlNodeBaseEndDate = _XMLNodeListItem.SelectSingleNode("BASEENDDATE");

                                var plannedStartDate = GetLocalizedDate(xmlNodeStartDate.SelectSingleNode("DAY").InnerText, xmlNodeStartDate.SelectSingleNode("MONTH").InnerText, xmlNodeStartDate.SelectSingleNode("YEAR").InnerText);
                                var plannedEndDate = GetLocalizedDate(xmlNodeDueDate.SelectSingleNode("DAY").InnerText, xmlNodeDueDate.SelectSingleNode("MONTH").InnerText, xmlNodeDueDate.SelectSingleNode("YEAR").InnerText);
                                // The builders are created fresh right before the cells are
                                // written, so each cell holds only this row's markup.
                                strbuilderPlannedDate = new System.Text.StringBuilder(100);
                                strbuilderActualDate = new System.Text.StringBuilder(100);
                                // Same baseline rule: both baseline nodes present with children
                                // and ShowBaseline equal to "YES" in any case.
                                if (xmlNodeBaseStartDate != null && xmlNodeBaseEndDate != null && xmlNodeBaseStartDate.HasChildNodes && xmlNodeBaseEndDate.HasChildNodes
                                    && ShowBaseline.ToUpper() =="YES" )
                                {
                                    var actualStartDate = GetLocalizedDate(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText);
                                    var actualEndDate = GetLocalizedDate(xmlNodeBaseEndDate.SelectSingleNode("DAY").InnerText, xmlNodeBaseEndDate.SelectSingleNode("MONTH").InnerText, xmlNodeBaseEndDate.SelectSingleNode("YEAR").InnerText);
                                    var plannedStartDateObj = new DateTime(Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("MONTH").InnerText), Convert.ToInt32(xmlNodeStartDate.SelectSingleNode("DAY").InnerText));
                                    var actualStartDateObj = new DateTime(Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("YEAR").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("MONTH").InnerText), Convert.ToInt32(xmlNodeBaseStartDate.SelectSingleNode("DAY").InnerText));
                                    // The icon choice compares start dates only; a planned start
                                    // later than the baseline start marks both cells as delayed.
                                    if (plannedStartDateObj > actualStartDateObj)
                                    {
                                        strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                        strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/ico_Delayed.png\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                    }
                                    else
                                    {
                                        strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedStartDate, actualStartDate);
                                        strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{0}</td></tr><tr class=\"AGRowTextGray\"><td><img  src=\"../../App_Themes/Default/Images/spacer.gif\" alt=\"\"/></td><td>{1}</td></tr></table>", plannedEndDate, actualEndDate);
                                    }
                                }
                                else
                                {
                                    strbuilderPlannedDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedStartDate);
                                    strbuilderActualDate.AppendFormat("<table cellpadding=\"0\" cellspacing=\"0\" width=\"100%\"><tr class=\"AgRowText\"><td>{0}</td></tr></table>", plannedEndDate);
                                }

                                
                                // The built row has the same shape as the discussion-branch built
                                // row: zero ids, the process name as ACTIVITYNAME, the HTML date
                                // cells, STATUS from the sub-process and the converted duration.
                                strXML.AppendFormat(@"<ACTIVITY>
                                                                    <TASKPROCESSNAME>{0}</TASKPROCESSNAME>
                                                                    <TASKPROCESSID>{1}</TASKPROCESSID>
                                                                    <TASKPROCESSPARENTACTIVITYID>{2}</TASKPROCESSPARENTACTIVITYID>
                                                                    <WORKFLOWSUBCATEGORY>{3}</WORKFLOWSUBCATEGORY>
                                                                    <TASKPROCESSINFOID>{7}</TASKPROCESSINFOID>
                                                                    <PACKAGEDEFINITIONID>" + packageDefinitionId + @"</PACKAGEDEFINITIONID>
                                                                    <PROCESSDEFINITIONID>" + processDefinitionId + @"</PROCESSDEFINITIONID>
                                                                    <ACTIVITYID>0</ACTIVITYID>
                                                                    <ACTIVITYNAME>{0}</ACTIVITYNAME>
                                                                    <STARTDATE>{4}</STARTDATE>
                                                                    <DUEDATE>{5}</DUEDATE>
                                                                    <ORGSTARTDATE>"
                                                                    +xmlNodeStartDate.InnerXml+@"</ORGSTARTDATE> 
                                                                    <ORGDUEDATE>" + xmlNodeDueDate.InnerXml+@"</ORGDUEDATE> 
                                                                    <STATUS>{8}</STATUS>
                                                                    <ACTIVITY_INFORMATION>
																		<ACTIVITYINFORMATION>
																			<ACTIVITYINFORMATIONID>0</ACTIVITYINFORMATIONID>
																			<DURATION>{6}</DURATION>
																		</ACTIVITYINFORMATION>
                                                                    </ACTIVITY_INFORMATION>
                                                                  </ACTIVITY>",
                                                                    processName, taskProcessId, taskActivityId, workflowSubCategory,
                                                                    ALCommon.TrimAndReplaceSpecialChars(strbuilderPlannedDate.ToString()), ALCommon.TrimAndReplaceSpecialChars(strbuilderActualDate.ToString()), taskProcessduration.ToString(), taskProcessInfoId,
                                                                    _XMLNodeListItem.SelectSingleNode("STATUS").InnerText);
                                // A general sub-process without inner activities always
                                // contributes this one row.
                                recordexist = true;
                            }
                        }                        
                    }
                    // The closing tags are written once after all sub-processes, so the string is
                    // complete XML whenever any row was appended.
                    strXML.Append("</ACTIVITYCOLLECTION>");
                    strXML.Append("</SEARCHOUTPUTXML>");
                }
                // When sub-processes exist but none produced a row, for example general processes
                // whose activities are all completed, the wrapper is discarded and ReturnXML stays
                // null.
                if (recordexist)
                {                    
                    ReturnXML = strXML.ToString();                    
                }
                // retVal is never assigned after its declaration, so the method returns null; the
                // list reaches the caller only through ReturnXML.
                return retVal;
            }
            catch (Exception exp)
            {
                // Any failure along the way, such as malformed input, a missing required element
                // or non-numeric date or duration text, is passed on to the caller with no partial
                // ReturnXML.
                throw exp;
            }
        }
    }
}
