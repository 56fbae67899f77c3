/*
 * Carries out task actions started from a grid: cancelling the workflow process behind an
 * activity, completing a tracking task, adding contributors or approvers read from an uploaded
 * user-selection file, and changing a step's instructions. Each public method takes an activity ID
 * that may be a composite of process ID and activity ID joined by "PA", and keeps only the
 * activity part. Most then run a hierarchical search, edit the result or build update XML from it,
 * and hand that XML to an update call on this class. All four public methods share one error
 * convention: a helper's non-empty return string is treated as failure and wrapped into
 * error-collection XML under a method-specific code. A null or empty return means success, and
 * exceptions are reported the same way through the catch block.
 */
#region Namespaces
using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Text;
using System.Collections;
#endregion

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass:Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        #region Methods
        /// <summary>
        /// Cancels the workflow process that owns the given activity. Returns null when the ID is
        /// null or empty, when the search finds nothing, or when search and update both succeed;
        /// otherwise returns error-collection XML under MWBFACADE_TASK_CANCELTASKFAILED.
        /// </summary>
        public string CancelTaskFromGrid( string str_ActivityID)
        {
            string strOutputXML=null;
            string[] strArrActivityID=null;
            // Composite grid IDs take the form process ID + "PA" + activity ID, which is the same
            // form AddNewContributorFromGrid builds for the deliverable grid.
            string[] strDelimiter = new string[]{"PA"};

            string strActvityID=null;
            string strProcessID=null;
            string strProcSubCategory=null;
            StringBuilder sbInputXML=null;
            Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration objSearchConfig=null;
            XPathDocument docOutputXML = null; 
            XPathNavigator xpnavOutputXML=null;
            Welbeza.ALErrorCommon objErrorCommon = new Welbeza.ALErrorCommon();
            try
            {
                if (!string.IsNullOrEmpty(str_ActivityID))
                {
                    // For "123PA456", Split with RemoveEmptyEntries gives {"123","456"} and index
                    // 1 yields "456". An ID without "PA" is used unchanged.
                    if(str_ActivityID.Contains("PA"))
                    {
                        strArrActivityID=str_ActivityID.Split(strDelimiter,StringSplitOptions.RemoveEmptyEntries);
                        strActvityID=strArrActivityID[1];
                    }
                    else
                        strActvityID=str_ActivityID;

                    sbInputXML = new StringBuilder(250);
                    // The search helper is created with the same session, user, tenant and
                    // language that are also written into the SESSIONINFO element below.
                    objSearchConfig = new Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);

                    // Finds the workflow process linked through SUBFLOWACTIVITY to the activity
                    // and selects only its WORKFLOWPROCESSID and, through the WORKFLOWINFORMATION
                    // relationship, its WORKFLOWSUBCATEGORY. The activity ID is concatenated
                    // directly into EXPRESSIONVALUE.
                    sbInputXML.Append(@"<SEARCH>
                                            <SESSIONINFO SessionID='"+ SessionID +@"' UserID='"+ UserID +@"' TenantName='"+ TenantName +@"' Language='"+ CurrentLanguage +@"'/>
                                            <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                            <TARGETENTITY>
                                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <FILTERLIST>
	                                                <FILTER>
		                                                <FILTERID>1</FILTERID>
		                                                <EXPRESSION>ACTIVITYID</EXPRESSION>
		                                                <OPERATOR>EQUALTO</OPERATOR>
		                                                <EXPRESSIONVALUE>"+ strActvityID +@"</EXPRESSIONVALUE>
		                                                <RELATIONSHIPNAME>SUBFLOWACTIVITY</RELATIONSHIPNAME>
		                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                                </FILTER>			                                                
                                                </FILTERLIST>
                                                <SELECTLIST>
	                                                <EXPRESSION>
		                                                <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
		                                                <ALIAS>WORKFLOWPROCESSID</ALIAS>
	                                                </EXPRESSION>                                                    
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='WORKFLOWPROCESS_WORKFLOWINFORMATION'>
                                                    <SELECTLIST>
		                                                <EXPRESSION>
			                                                <FIELDNAME>WORKFLOWSUBCATEGORY</FIELDNAME>
			                                                <ALIAS>WORKFLOWSUBCATEGORY</ALIAS>
		                                                </EXPRESSION>
	                                                </SELECTLIST>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>");

                    // The return value is error text. The result document comes back through the
                    // ref argument, so strProcessID briefly holds the whole result XML until it is
                    // replaced by the bare ID below.
                    strOutputXML = objSearchConfig.GetHierarchialData(sbInputXML.ToString() ,ref strProcessID);

                    // Cancelling runs only when the search reported no error and returned data. An
                    // empty result leaves strOutputXML empty, so the method returns null without
                    // updating anything.
                    if(string.IsNullOrEmpty(strOutputXML) && !string.IsNullOrEmpty(strProcessID))
                    {
                        docOutputXML = new XPathDocument(new StringReader(strProcessID));
                        // SelectSingleNode returns null when the ID element is absent, and reading
                        // Value then throws, which the catch block reports as a cancel failure.
                        strProcessID = docOutputXML.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/WORKFLOWPROCESSID").Value;
                        // The subcategory is optional. When it is missing, strProcSubCategory
                        // stays null and the plain cancel XML is built.
                        xpnavOutputXML = docOutputXML.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/WORKFLOWSUBCATEGORY");
                        if(xpnavOutputXML!=null)
                        {
                            strProcSubCategory=xpnavOutputXML.Value;
                        }
                        // Empties the builder so it can be reused for the update XML instead of
                        // the search XML.
                        sbInputXML.Remove(0, sbInputXML.Length);
                        // The comparison uses ToUpper, so "route" or "Route" also selects the
                        // branch that sets REVIEWSTATUS to Cancelled as well as STATUS.
                        if(!string.IsNullOrEmpty(strProcSubCategory) && strProcSubCategory.ToUpper()=="ROUTE")
                        {
                            sbInputXML.Append(@"<WORKFLOWPROCESS>
                                                        <WORKFLOWPROCESSID>"+ strProcessID +@"</WORKFLOWPROCESSID><STATUS>Cancelled</STATUS>
                                                        <REVIEWSTATUS>Cancelled</REVIEWSTATUS>  
                                                    </WORKFLOWPROCESS>");
                        }
                        else
                        {
                            sbInputXML.Append(@"<WORKFLOWPROCESS>
                                                        <WORKFLOWPROCESSID>"+ strProcessID +@"</WORKFLOWPROCESSID><STATUS>Cancelled</STATUS>
                                                    </WORKFLOWPROCESS>");
                        }
                        // The update XML is copied into strOutputXML because UpdateTask takes it
                        // by ref. The call's return value then overwrites that variable with error
                        // text or an empty result.
                        strOutputXML = sbInputXML.ToString();
                        // Passes the CANCEL timeline event. An empty return means the process was
                        // cancelled, so nothing is wrapped below.
                        strOutputXML = UpdateTask(strProcessID, false, Welbeza.MWB_TimeLineEvents.CANCEL, true, ref strOutputXML);
                    }
                }
                // A non-empty value here is error text from either the search or the update, and
                // it is recorded as the detail of one error entry.
                if (!string.IsNullOrEmpty(strOutputXML))
                {
                    objErrorCommon.AppendError("MWBFACADE_TASK_CANCELTASKFAILED", null, "CancelTaskFromGrid", null, strOutputXML);
                    strOutputXML = objErrorCommon.ErrorCollectionXML;
                }
                return strOutputXML;
            }
            catch (Exception err)
            {
                // Exceptions are turned into the same error-collection XML as returned errors, so
                // callers only need to check for a non-empty string.
                objErrorCommon.AppendError("MWBFACADE_TASK_CANCELTASKFAILED", null, "CancelTaskFromGrid", err, err.Message);
                strOutputXML = objErrorCommon.ErrorCollectionXML;
                return strOutputXML;
            }
        }

        /// <summary>
        /// Marks the tracking task behind the given activity as Active, resets its start date when
        /// it is not today, and submits the edited process through CompleteTrackingTask. Returns
        /// null on success or error-collection XML under MWBFACADE_TASK_COMPLETETRACKINGTASKFAILED.
        /// </summary>
        public string CompleteTrackingTaskFromGrid( string str_ActivityID)
        { 
            string strOutputXML=null;
            Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration objSearchConfig=null;
            StringBuilder sbInputXML=null;
            string strWorkflowID=null;
            XmlDocument docActivityXML=null;
            XmlNode nodeActivity=null;
            XmlNode nodeStartDate=null;
            XmlNode nodeStartDateLocked=null;
            XmlNode nodeWorkflowProcessInfo=null;
            XmlNode nodeProcessInformation=null;
            XmlNode nodeWorkflowProcess=null;
            XmlNode nodeStatus=null;
            // Set only when the start date is rewritten to now, and forwarded to
            // CompleteTrackingTask so it knows the process info was touched.
            bool isStartDateToBeModified=false;
            // Built from year, month and day only, so its time is midnight and it can be compared
            // directly with DateTime.Today.
            DateTime dtStartDateInProcInfo;
            bool isSubmitValid=true;
            string[] strArrActivityID=null;
            string[] strDelimiter = new string[]{"PA"};
            string strActvityID=null;
            Welbeza.ALErrorCommon objErrorCommon = new Welbeza.ALErrorCommon();
                       
            try
            {
                objSearchConfig = new Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                sbInputXML = new StringBuilder(250);
                // There is no null check here. A null ID throws inside the try and is reported as
                // a completion failure.
                if(str_ActivityID.Contains("PA"))
                {
                    strArrActivityID=str_ActivityID.Split(strDelimiter,StringSplitOptions.RemoveEmptyEntries);
                    strActvityID=strArrActivityID[1];
                }
                else
                    strActvityID=str_ActivityID;
                // Searches the ACTIVITY itself and, through SUBFLOWACTIVITY, its workflow process
                // ID, STATUS and STARTDATE. Nested relationships add the process info (ID and
                // STARTDATELOCKED), any TASKINITIATOR USERID, and only those PROCESS_ACTIVITY rows
                // that are neither start nor end activities, with their IDs and statuses.
                sbInputXML.Append(@"<SEARCH>
                                                <SESSIONINFO SessionID='"+ SessionID +@"' UserID='"+ UserID +@"' TenantName='"+ TenantName +@"' Language='"+ CurrentLanguage +@"'/>
                                                <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>False</AUTHORIZATIONREQUIRED>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                                <TARGETENTITY>
                                                    <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <FILTERLIST>
                                                        <FILTER>
	                                                        <FILTERID>1</FILTERID>
	                                                        <EXPRESSION>ACTIVITYID</EXPRESSION>
	                                                        <OPERATOR>EQUALTO</OPERATOR>
	                                                        <EXPRESSIONVALUE>"+ strActvityID +@"</EXPRESSIONVALUE>
	                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>ACTIVITYID</FIELDNAME>
                                                            <ALIAS>ACTIVITYID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>	
                                                    <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
	                                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>STATUS</FIELDNAME>
	                                                            <ALIAS>STATUS</ALIAS>
                                                            </EXPRESSION>
                                                            <EXPRESSION>
	                                                            <FIELDNAME>STARTDATE</FIELDNAME>
	                                                            <ALIAS>STARTDATE</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                        <RELATIONSHIP NAME='PROCESS_INFORMATION'>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
	                                                                <FIELDNAME>WORKFLOWPROCESSINFOID</FIELDNAME>
	                                                                <ALIAS>WORKFLOWPROCESSINFOID</ALIAS>
                                                                </EXPRESSION>
                                                                <EXPRESSION>
	                                                                <FIELDNAME>STARTDATELOCKED</FIELDNAME>
	                                                                <ALIAS>STARTDATELOCKED</ALIAS>
                                                                </EXPRESSION>
                                                            </SELECTLIST>	
	                                                    </RELATIONSHIP>
                                                        <RELATIONSHIP NAME='TASKINITIATOR'>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
	                                                                <FIELDNAME>USERID</FIELDNAME>
	                                                                <ALIAS>USERID</ALIAS>
                                                                </EXPRESSION>
                                                            </SELECTLIST>	
	                                                    </RELATIONSHIP>
                                                        <RELATIONSHIP NAME='PROCESS_ACTIVITY'>
                                                            <FILTERLIST>
                                                                <FILTER>
	                                                                <EXPRESSION>STARTACTIVITY</EXPRESSION>
	                                                                <OPERATOR>EQUALTO</OPERATOR>
	                                                                <EXPRESSIONVALUE>FALSE</EXPRESSIONVALUE>
	                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                </FILTER>
                                                                <FILTER>
	                                                                <EXPRESSION>ENDACTIVITY</EXPRESSION>
	                                                                <OPERATOR>EQUALTO</OPERATOR>
	                                                                <EXPRESSIONVALUE>FALSE</EXPRESSIONVALUE>
	                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                                </FILTER>
                                                            </FILTERLIST>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
	                                                                <FIELDNAME>ACTIVITYID</FIELDNAME>
	                                                                <ALIAS>ACTIVITYID</ALIAS>
                                                                </EXPRESSION>
                                                                <EXPRESSION>
	                                                                <FIELDNAME>STATUS</FIELDNAME>
	                                                                <ALIAS>STATUS</ALIAS>
                                                                </EXPRESSION>
                                                            </SELECTLIST>		                                                    
                                                        </RELATIONSHIP>
                                                    </RELATIONSHIP>
                                                </TARGETENTITY>
                                            </SEARCH>
                                        ");
                
                // strActvityID is reused as the ref output. From here on it holds result XML, and
                // later the edited process XML, rather than the ID.
                strOutputXML = objSearchConfig.GetHierarchialData(sbInputXML.ToString(),ref strActvityID);

                if(string.IsNullOrEmpty(strOutputXML) && !string.IsNullOrEmpty(strActvityID))
                {
                    docActivityXML = new XmlDocument();
                    // Loaded as an XmlDocument rather than XPathDocument because nodes are edited
                    // and re-serialised below.
                    docActivityXML.LoadXml(strActvityID);
            
                    {
                        // When the activity has no linked workflow process, nothing is changed and
                        // the method returns null.
                        nodeWorkflowProcess=docActivityXML.SelectSingleNode(@"ACTIVITYCOLLECTION/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS");
                        if(nodeWorkflowProcess!=null)
                        {
                            // The process ID is needed for the validity check, dependency removal
                            // and completion calls below.
                            strWorkflowID = nodeWorkflowProcess.SelectSingleNode("WORKFLOWPROCESSID").InnerText;
                            nodeStartDate = nodeWorkflowProcess.SelectSingleNode("STARTDATE");
                            // The start-date handling runs only when the search returned a
                            // STARTDATE element.
                            if(nodeStartDate!=null)
                            {
                                // A STARTDATE with child elements is read as a date. An empty one
                                // is given a sentinel date instead.
                                if(nodeStartDate.HasChildNodes)
                                    dtStartDateInProcInfo = new DateTime(Convert.ToInt32(nodeStartDate.SelectSingleNode("YEAR").InnerText),
                                        Convert.ToInt32(nodeStartDate.SelectSingleNode("MONTH").InnerText),
                                        Convert.ToInt32(nodeStartDate.SelectSingleNode("DAY").InnerText));
                                else
                                {
                                    // The year-1 sentinel always differs from today, which forces
                                    // the rewrite branch. The empty child elements are created so
                                    // the setters below find DAY through SECOND.
                                    dtStartDateInProcInfo =  new DateTime(1,1,1);
                                    nodeStartDate.InnerXml = "<DAY/><MONTH/><YEAR/><HOUR/><MINUTE/><SECOND/>";
                                }

                                // For example, a start date of yesterday is stamped with the
                                // current date and time and locked. A start date of today matches
                                // DateTime.Today, so STARTDATE and PROCESS_INFORMATION are dropped
                                // from the submitted XML.
                                if(dtStartDateInProcInfo != DateTime.Today)
                                {
                                    nodeStartDate.SelectSingleNode("DAY").InnerText=DateTime.Now.Day.ToString();
                                    nodeStartDate.SelectSingleNode("MONTH").InnerText=DateTime.Now.Month.ToString();
                                    nodeStartDate.SelectSingleNode("YEAR").InnerText=DateTime.Now.Year.ToString();
                                    nodeStartDate.SelectSingleNode("HOUR").InnerText=DateTime.Now.Hour.ToString();
                                    nodeStartDate.SelectSingleNode("MINUTE").InnerText=DateTime.Now.Minute.ToString();
                                    nodeStartDate.SelectSingleNode("SECOND").InnerText=DateTime.Now.Second.ToString();
                                    // Remembered so CompleteTrackingTask is called with true.
                                    isStartDateToBeModified=true;
                            
                                    // PROCESS_INFORMATION is tagged as a relation and its
                                    // WORKFLOWPROCESSINFO as modified, so the locked flag set
                                    // below goes out with the update.
                                    nodeProcessInformation = nodeWorkflowProcess.SelectSingleNode("PROCESS_INFORMATION");
                                    if(nodeProcessInformation!=null)
                                    {
                                        ((XmlElement)nodeProcessInformation).SetAttribute("TYPE", "RELATION");

                                        nodeWorkflowProcessInfo = nodeProcessInformation.SelectSingleNode("WORKFLOWPROCESSINFO");
                                        if(nodeWorkflowProcessInfo!=null)
                                        {
                                            ((XmlElement)nodeWorkflowProcessInfo).SetAttribute("MODIFIED", "TRUE");
                                            nodeStartDateLocked = nodeWorkflowProcessInfo.SelectSingleNode("STARTDATELOCKED");
                                            if(nodeStartDateLocked!=null)
                                            {
                                                // Setting STARTDATELOCKED to 1 accompanies the new
                                                // start date.
                                                nodeStartDateLocked.InnerText="1";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Removing both nodes keeps the submitted XML from rewriting a
                                    // start date that is already today.
                                    nodeWorkflowProcess.RemoveChild(nodeWorkflowProcess.SelectSingleNode("STARTDATE"));
                                    nodeWorkflowProcess.RemoveChild(nodeWorkflowProcess.SelectSingleNode("PROCESS_INFORMATION"));
                                }
                            }

                            // An initiator is added only when none exists and the first middle
                            // activity's status is not Active, compared case-insensitively.
                            // InnerXml += re-parses every child, so earlier node references such
                            // as nodeStartDate no longer point into the tree, which is why the
                            // code below re-selects from nodeWorkflowProcess.
                            if(nodeWorkflowProcess.SelectSingleNode("TASKINITIATOR")==null && string.Compare(nodeWorkflowProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY/STATUS").InnerText,"Active", true)!=0)
                            {    
                                nodeWorkflowProcess.InnerXml += "<TASKINITIATOR TYPE='RELATION'>"+ UserID +"</TASKINITIATOR>";
                            }
                            {
                                // The process status is forced to Active whatever it was before.
                                nodeStatus=nodeWorkflowProcess.SelectSingleNode("STATUS");
                                if(nodeStatus!=null)
                                {
                                    nodeStatus.InnerText = "Active";
                                }
                                 // Captured after all edits, so the submitted XML includes the
                                 // start date, lock flag, initiator and Active status.
                                 strActvityID=nodeWorkflowProcess.OuterXml;
                                 // Uses the same first-middle-activity status test as the
                                 // initiator step, so only a process whose step is not yet Active
                                 // is checked for validity.
                                 if(string.Compare(nodeWorkflowProcess.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY/STATUS").InnerText,"Active", true)!=0)
                                 {
                                    
                                     // When the check fails, dependencies of kind "Deliverable"
                                     // are removed first. A non-empty return from that call counts
                                     // as an error and skips completion.
                                     isSubmitValid = IsSubmitValid(strWorkflowID);
                                     if(!isSubmitValid)
                                     {
                                         strOutputXML = RemoveDependencies(strWorkflowID, "Deliverable", true);
                                     }
                                 }
                                if(string.IsNullOrEmpty(strOutputXML))
                                {
                                    // The two calls differ only in the flag that tells
                                    // CompleteTrackingTask whether the start date was rewritten.
                                    if(isStartDateToBeModified)
                                    {
                                        strOutputXML = CompleteTrackingTask(strWorkflowID, true, ref strActvityID);
                                    }
                                    else
                                    {
                                        strOutputXML = CompleteTrackingTask(strWorkflowID, false, ref strActvityID);
                                    }
                                }
                            }
                        }
                    }
                }

                // A non-empty value here comes from the search, dependency removal or completion,
                // and is wrapped under the completion-failed code.
                if (!string.IsNullOrEmpty(strOutputXML))
                {
                    objErrorCommon.AppendError("MWBFACADE_TASK_COMPLETETRACKINGTASKFAILED", null, "CompleteTrackingTaskFromGrid", null, strOutputXML);
                    strOutputXML = objErrorCommon.ErrorCollectionXML;
                }
                return strOutputXML;
            }
            catch (Exception err)
            {
                objErrorCommon.AppendError("MWBFACADE_TASK_COMPLETETRACKINGTASKFAILED", null, "CompleteTrackingTaskFromGrid", err, err.Message);
                strOutputXML = objErrorCommon.ErrorCollectionXML;
                return strOutputXML;
            }
        }

        /// <summary>
        /// Appends one new activity per selected user to the workflow process behind an activity,
        /// renumbers the end activity after them, and submits activities and transitions in one
        /// UpdateTask call. The new activity IDs are returned through str_ReturnActivityIDs, joined
        /// by commas. The uploaded contributor file is deleted on both the success and the
        /// exception paths.
        /// </summary>
        public string AddNewContributorFromGrid(string str_ActivityID, string str_TaskType, string str_ContributorFileName, string str_GridID, out string str_ReturnActivityIDs)
        {
            string strOutputXML=null;
            Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration objSearchConfig=null;
            string strSearchInputXML=null;
            string strSearchOutputXML=null;
            string strContributorFilePath=null;
            string strContributorFile=null;
            string[] strArrActivityID=null;
            string[] strDelimiter = new string[]{"PA"};
            string strAction=null;
            string strActvityID=null;
            Welbeza.ALErrorCommon objErrorCommon = new Welbeza.ALErrorCommon();

            string strRouteMethod=null;
            string strSequenceNumber=null;
            string strContributeLinkDue=null;
            string strReturnActvityID=null;
            string strActvityXML=null;
            string strReferenceGuid=null;
            string strPreviousActivityReferenceGuid=null;
            string strDuration=null;
            string strWorkflowProcessID=null;
            string strTaskStatus=null;
            StringBuilder sbActivitiesInputXML=null;
            StringBuilder sbReturnActivityIDs = null;
            XmlDocument docSearchOutput = null;
            XmlDocument docContributorFile = null;
            XmlNode nodeWorkflowProcess = null;
            XmlNode nodeDuration = null;
            XmlNode nodeProcessActivity = null;
            XmlNode nodeRouteMethod=null;
            XmlNode nodeComplActivity=null;
            XmlNode nodeStartDate=null;
            XmlNode nodeTransitions=null;
            Welbeza.Solutions.Facade.PMFacade.PMFacadeClass pmFacade=null;
            // Starts from the end activity's sequence number and is incremented once per added
            // user, so the new activities take the end activity's old slots.
            int activitySequenceNumber=0;
            bool isDataAppended=false;
            string strDefinitionID=null;
            string strPackageID=null;
            string strPackageDefinition=null;
            // Used as the process start date when the process has no STARTDATE element.
            DateTime processStartDate = DateTime.Now;
            Hashtable hashUsers=null;
            XmlNodeList nodeUsersList=null;
            int nMT_Day=0;
            int nMT_Hour=0;
            int nMT_Year=0;
            int nMT_Minute=0;
            int nMT_Month=0;
            int nMT_Second=0;
            // Response breadcrumbs default to "0" unless a discussion's middle activity or a
            // route's package definition supplies a value.
            String strPreviousSubflowBreadCrumbsForNewContributor="0";
            XPathDocument docPackageDefination=null;
            XPathNavigator navPackageDef=null;
            XPathNavigator navResponseBreadCrumbs=null;
            

            try
            {
                // The out parameter is assigned first, so every return path, including an early
                // one, hands back a value.
                str_ReturnActivityIDs=null;
                objSearchConfig = new Welbeza.Solutions.Facade.CommonFacade.SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                pmFacade = new Welbeza.Solutions.Facade.PMFacade.PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                // The contributor file is looked up inside the session's temp folder. An invalid
                // name throws before strContributorFile is set, so the catch block skips deletion.
                strContributorFilePath = Welbeza.ALSolutionCommon.GetTempPath(SessionID);
                strContributorFile = GetContributorFileFullPath(strContributorFilePath, str_ContributorFileName);

                // With an empty ID or task type nothing is added. The method deletes the file and
                // returns null.
                if ((!string.IsNullOrEmpty(str_ActivityID)) && (!string.IsNullOrEmpty(str_TaskType)))
                {
                    // The error code depends on the task type: route types report an approver
                    // failure, all other types a contributor failure. The same code is used by
                    // both error paths below.
                    if (str_TaskType.ToUpper()=="ROUTE" || str_TaskType.ToUpper()=="MULTI-FILEROUTE") 
                    {
                        strAction="MWBFACADE_TASK_ADDAPPROVERFAILED";
                    }
                    else
                    {
                        strAction="MWBFACADE_TASK_ADDCONTRIBUTORFAILED";
                    }
                    if(str_ActivityID.Contains("PA"))
                    {
                        strArrActivityID=str_ActivityID.Split(strDelimiter,StringSplitOptions.RemoveEmptyEntries);
                        strActvityID=strArrActivityID[1];
                    }
                    else
                        strActvityID=str_ActivityID;
                    strSearchInputXML = getTaskSearchInputXmlForNewActivity(strActvityID);
                    // The search result comes back through the ref argument, and the return value
                    // is error text.
                    strOutputXML = objSearchConfig.GetHierarchialData(strSearchInputXML, ref strSearchOutputXML);

                    if (string.IsNullOrEmpty(strOutputXML) && !string.IsNullOrEmpty(strSearchOutputXML))
                    {
                        docSearchOutput = new XmlDocument();
                        docSearchOutput.LoadXml(strSearchOutputXML);

                        // The process ID, status, start date, activities, transitions and route
                        // method are all read from the workflow process linked to the activity.
                        nodeWorkflowProcess = docSearchOutput.SelectSingleNode(@"ACTIVITYCOLLECTION/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS");
                        strWorkflowProcessID=nodeWorkflowProcess.SelectSingleNode("WORKFLOWPROCESSID").InnerText;
                        strTaskStatus = nodeWorkflowProcess.SelectSingleNode("STATUS").InnerText;
                        nodeStartDate = nodeWorkflowProcess.SelectSingleNode("STARTDATE");
                        nodeProcessActivity = nodeWorkflowProcess.SelectSingleNode("PROCESS_ACTIVITY");
                        nodeTransitions = nodeWorkflowProcess.SelectSingleNode("PROCESS_TRANSITION");
                        // The route method is optional and stays null when WORKFLOWINFORMATION has
                        // no ROUTEMETHOD.
                        nodeRouteMethod = nodeWorkflowProcess.SelectSingleNode("WORKFLOWPROCESS_WORKFLOWINFORMATION/WORKFLOWINFORMATION/ROUTEMETHOD");
                        
                        if(nodeRouteMethod!=null)
                        {
                            strRouteMethod = nodeRouteMethod.InnerText;
                        }

                        // All six date parts must be present and numeric; otherwise Convert or the
                        // DateTime constructor throws into the catch block.
                        if (nodeStartDate != null)
                        {
                            nMT_Day = Convert.ToInt32(nodeStartDate.SelectSingleNode("DAY").InnerText);
                            nMT_Month = Convert.ToInt32(nodeStartDate.SelectSingleNode("MONTH").InnerText);
                            nMT_Year = Convert.ToInt32(nodeStartDate.SelectSingleNode("YEAR").InnerText);
                            nMT_Hour = Convert.ToInt32(nodeStartDate.SelectSingleNode("HOUR").InnerText);
                            nMT_Minute = Convert.ToInt32(nodeStartDate.SelectSingleNode("MINUTE").InnerText);
                            nMT_Second = Convert.ToInt32(nodeStartDate.SelectSingleNode("SECOND").InnerText);
                            processStartDate = new DateTime(nMT_Year, nMT_Month, nMT_Day, nMT_Hour, nMT_Minute, nMT_Second);
                        }
                        
                        docContributorFile = new XmlDocument();
                        // With no resolver, Load does not fetch external resources referenced by
                        // the uploaded file.
                        docContributorFile.XmlResolver = null;
                        docContributorFile.Load(strContributorFile);

                        // For discussions and simultaneous routes, the existing activities and the
                        // contributor document are passed to RemoveDuplicateApprovalsReviewers.
                        // The document goes by ref, so the user count below reflects any change
                        // that call makes.
                        if (str_TaskType.ToUpper().Equals("DISCUSSION") || (!string.IsNullOrEmpty(strRouteMethod) && strRouteMethod.ToUpper().Equals("SIMULTANEOUS")))
                        {
                            RemoveDuplicateApprovalsReviewers(nodeProcessActivity.CreateNavigator(), ref docContributorFile);
                        }

                        // When no USER elements remain, nothing is appended. The method returns
                        // null and deletes the file.
                        if (docContributorFile.SelectNodes("UserSelectionXML/SelectedUsersList/USER").Count > 0)
                        {
                            strDuration = nodeWorkflowProcess.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerText;

                            // For a discussion whose PROCESS_ACTIVITY has more than two child
                            // nodes, the due value comes from a middle activity's DURATION,
                            // falling back to two days converted by ConvertDaysToMinutes when that
                            // duration is empty or missing.
                            if (str_TaskType.ToUpper().Equals("DISCUSSION") && nodeProcessActivity.ChildNodes.Count > 2)
                            {                                
                                if (nodeProcessActivity != null)
                                {
                                    nodeDuration = nodeProcessActivity.SelectSingleNode(@"ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']/ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION");
                                    if (nodeDuration != null && !string.IsNullOrEmpty(nodeDuration.InnerText))
                                    {
                                        strContributeLinkDue = nodeDuration.InnerText;
                                    }
                                    else
                                    {
                                        strContributeLinkDue = Convert.ToString(pmFacade.ConvertDaysToMinutes(2));
                                    }
                                }
                                else
                                {
                                    strContributeLinkDue = Convert.ToString(pmFacade.ConvertDaysToMinutes(2));
                                }
                                    
                                // Copies the response breadcrumbs of that same middle activity to
                                // the new contributors. A missing RESPONSEBREADCRUMBS node makes
                                // InnerText throw.
                                strPreviousSubflowBreadCrumbsForNewContributor =  nodeProcessActivity.SelectSingleNode(@"ACTIVITY[STARTACTIVITY/text() != 'True' and ENDACTIVITY/text() != 'True']/ACTIVITY_INFORMATION/ACTIVITYINFORMATION/RESPONSEBREADCRUMBS").InnerText;
                            }
                            else if (str_TaskType.ToUpper().Equals("DISCUSSION"))
                            {
                                // A discussion with at most two activity child nodes uses the
                                // process duration unchanged.
                                strContributeLinkDue = strDuration;
                            }
                            else if (str_TaskType.ToUpper().Equals("ROUTE") || str_TaskType.ToUpper().Equals("MULTI-FILEROUTE"))
                            {
                                // Route durations fall back to two days when the process duration
                                // is empty or "0", or when activities beyond two already exist.
                                // For example, a duration of "0" or a third activity yields the
                                // two-day value, while a duration of "600" with two activities
                                // stays "600". Other task types leave the due value null.
                                if (string.IsNullOrEmpty(strDuration) || strDuration == "0" || nodeProcessActivity.ChildNodes.Count > 2)
                                {                                        
                                    strContributeLinkDue = Convert.ToString(pmFacade.ConvertDaysToMinutes(2));
                                }
                                else
                                {
                                    strContributeLinkDue = strDuration;
                                }
                            }

                            // New approvers on a sequential route start as New rather than
                            // inheriting the process status.
                            if (string.Compare(str_TaskType, "ROUTE", true) == 0 || string.Compare(str_TaskType, "MULTI-FILEROUTE", true) == 0)
                            {
                                if (string.Compare(strRouteMethod, "SEQUENTIAL", true) == 0)
                                {
                                    strTaskStatus = "New";                                    
                                }
                            }

                            // A Draft process also gives its new activities the status New. Any
                            // other status, such as Active, is copied, and only an Active status
                            // triggers notifications at the end.
                            if (string.Compare(strTaskStatus, "Draft", true) == 0)
                            {
                                strTaskStatus = "New";                                
                            }

                            // Route types read their response breadcrumbs from the package's
                            // process definition rather than from an existing activity.
                            if (string.Compare(str_TaskType, "ROUTE", true) == 0 || string.Compare(str_TaskType, "MULTI-FILEROUTE", true) == 0)
                            {
                                strDefinitionID = nodeWorkflowProcess.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PROCESSDEFINITIONID").InnerText;
                                strPackageID = nodeWorkflowProcess.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/PACKAGEDEFINITIONID").InnerText;
                                // An error from this lookup leaves the breadcrumbs at their
                                // previous value. Processing continues, and the error text stays
                                // in strOutputXML until the update below assigns it.
                                strOutputXML = pmFacade.GetProcessDefinitionByID(strPackageID, strDefinitionID, out strPackageDefinition);
                                if (string.IsNullOrEmpty(strOutputXML) && !string.IsNullOrEmpty(strPackageDefinition))
                                {
                                    
                                    docPackageDefination = new XPathDocument(new StringReader(strPackageDefinition));
                                    navPackageDef = docPackageDefination.CreateNavigator();                                
                                    // translate upper-cases EXTENDEDATTRIBUTENAME, so the
                                    // attribute name matches regardless of case.
                                    navResponseBreadCrumbs = navPackageDef.SelectSingleNode("WORKFLOWPROCESS/PROCESS_EXTENDEDATTRIBUTE/EXTENDEDATTRIBUTE[(translate(EXTENDEDATTRIBUTENAME,'abcdefghijklmnopqrstuvwxyz','ABCDEFGHIJKLMNOPQRSTUVWXYZ')='RESPONSEBREADCRUMBS')]");
                                    if (navResponseBreadCrumbs != null)
                                    {
                                        strPreviousSubflowBreadCrumbsForNewContributor = navResponseBreadCrumbs.SelectSingleNode("VALUE").Value;
                                    }
                                }
                            }

                            // The end activity's current sequence number is where numbering of the
                            // new activities begins. Without an end activity, numbering starts at
                            // 0.
                            nodeComplActivity = nodeProcessActivity.SelectSingleNode(@"ACTIVITY[ENDACTIVITY='True']");
                            if (nodeComplActivity != null)
                            {
                                strSequenceNumber = nodeComplActivity.SelectSingleNode("SEQUENCENUMBER").InnerText;
                                // For example, an end activity at 3 with two new users gives the
                                // new activities 3 and 4, and the end activity is renumbered to 5.
                                activitySequenceNumber = Int32.Parse(strSequenceNumber);
                            }
                            sbActivitiesInputXML = new StringBuilder(500);
                            // The update XML opens with the process ID and a PROCESS_ACTIVITY
                            // relation. The new activities, the renumbered end activity and the
                            // transitions are appended after it.
                            sbActivitiesInputXML.Append(@"<WORKFLOWPROCESS>
                                                            <WORKFLOWPROCESSID>"+ strWorkflowProcessID +@"</WORKFLOWPROCESSID>
                                                            <PROCESS_ACTIVITY TYPE='RELATION'>");
                            sbReturnActivityIDs = new StringBuilder(50);
                            // Maps each added user's ID to its new activity ID, for the
                            // notification step.
                            hashUsers = new Hashtable();

                            nodeUsersList=docContributorFile.SelectNodes("UserSelectionXML/SelectedUsersList/USER");
                            foreach (XmlNode nodeUsr in nodeUsersList)
                            {
                                strReferenceGuid=nodeUsr.SelectSingleNode("USERID").InnerText;
                                // Route types add every selected user. Discussions skip the
                                // current user. Any other task type adds no one, leaving
                                // isDataAppended false.
                                if (str_TaskType.ToUpper().Equals("ROUTE") || str_TaskType.ToUpper().Equals("MULTI-FILEROUTE") || (str_TaskType.ToUpper().Equals("DISCUSSION") && strReferenceGuid != UserID))
                                {                              
                                    isDataAppended = true;

                                    /* for route */
                                    if (str_TaskType.ToUpper().Equals("ROUTE") || str_TaskType.ToUpper().Equals("MULTI-FILEROUTE"))
                                    {
                                        // For route types, the reference text is the localised
                                        // "approved by" resource string followed by the formatted
                                        // user name. Other types use the formatted name alone.
                                        strPreviousActivityReferenceGuid= Localization.GetString("ALResource", TenantName, "Approvals_ApprovedBy") + Welbeza.ALCommon.FormatUserName( nodeUsr.SelectSingleNode("FIRSTNAME").InnerText,
                                                                                        nodeUsr.SelectSingleNode("LASTNAME").InnerText,
                                                                                        nodeUsr.SelectSingleNode("MIDDLEINITIAL").InnerText,
                                                                                        nodeUsr.SelectSingleNode("LOGINNAME").InnerText, Welbeza.ALCommon.GetUserNameFormat());
                                    }
                                    else
                                    {
                                        strPreviousActivityReferenceGuid = Welbeza.ALCommon.FormatUserName( nodeUsr.SelectSingleNode("FIRSTNAME").InnerText,
                                                                                        nodeUsr.SelectSingleNode("LASTNAME").InnerText,
                                                                                        nodeUsr.SelectSingleNode("MIDDLEINITIAL").InnerText,
                                                                                        nodeUsr.SelectSingleNode("LOGINNAME").InnerText, Welbeza.ALCommon.GetUserNameFormat());
                                    }

                                    // PrepareNewActivityInputXML returns the new activity's XML
                                    // and its generated ID through out parameters, using the
                                    // current sequence number.
                                    PrepareNewActivityInputXML(processStartDate, strRouteMethod, strReferenceGuid, strContributeLinkDue, strPreviousActivityReferenceGuid, "",
                                                                activitySequenceNumber.ToString(), strPreviousSubflowBreadCrumbsForNewContributor, out strActvityXML, out strReturnActvityID, strTaskStatus, nodeWorkflowProcess);
                                    
                                    activitySequenceNumber = activitySequenceNumber + 1;


                                    sbActivitiesInputXML.Append(strActvityXML);
                                    // The new activity is also added to the in-memory
                                    // PROCESS_ACTIVITY and tagged New="True", so later lookups and
                                    // PrepareTransitionsInputXML see it alongside the existing
                                    // activities.
                                    nodeProcessActivity.InnerXml = nodeProcessActivity.InnerXml + strActvityXML;
                                    ((XmlElement)nodeProcessActivity.SelectSingleNode("ACTIVITY[ACTIVITYID='" + strReturnActvityID + "']")).SetAttribute("New", "True");

                                    // The deliverable grid receives composite IDs in the same "PA"
                                    // form the methods split on input. Other grids receive the
                                    // bare activity ID.
                                    if (str_GridID.ToUpper() == "DELIVERABLEGRID")
                                    {
                                        sbReturnActivityIDs.Append(strWorkflowProcessID + "PA" + strReturnActvityID + ",");
                                    }
                                    else
                                    {
                                        sbReturnActivityIDs.Append(strReturnActvityID + ",");
                                    }

                                    // Hashtable.Add throws ArgumentException for a key already
                                    // present, so a USERID listed twice ends in the catch block.
                                    hashUsers.Add(strReferenceGuid, strReturnActvityID);                                    

                                }
                            }

                            // Drops the trailing comma, for example "P1PAA7,P1PAA8," becomes
                            // "P1PAA7,P1PAA8".
                            sbReturnActivityIDs.Remove(sbReturnActivityIDs.Length - 1, 1);
                            str_ReturnActivityIDs = sbReturnActivityIDs.ToString();

                            if (isDataAppended)
                            {                               
                                // The end activity receives the next sequence number after the
                                // last new activity, both in memory and in the update XML.
                                nodeProcessActivity.SelectSingleNode("ACTIVITY[ACTIVITYID='" + nodeComplActivity.SelectSingleNode("ACTIVITYID").InnerText + "']/SEQUENCENUMBER").InnerText = activitySequenceNumber.ToString();
                                // The end activity's renumbering closes PROCESS_ACTIVITY. The
                                // transition XML, built from activities that now include the new
                                // ones, follows before the root element is closed.
                                sbActivitiesInputXML.Append(@"<ACTIVITY MODIFIED='TRUE'>
                                                                <ACTIVITYID>" + nodeComplActivity.SelectSingleNode("ACTIVITYID").InnerText + "</ACTIVITYID>\r\n                                                                <SEQUENCENUMBER>" + activitySequenceNumber.ToString() + "</SEQUENCENUMBER>\r\n                                                            </ACTIVITY>\r\n                                                        </PROCESS_ACTIVITY>" + PrepareTransitionsInputXML(str_TaskType, strRouteMethod, nodeProcessActivity.CreateNavigator(), nodeTransitions.CreateNavigator()) + "</WORKFLOWPROCESS>");
                                strOutputXML = sbActivitiesInputXML.ToString();
                                // Sends the whole change under the NEWROUTECONTRIBUTOR timeline
                                // event, and the call's return becomes the error text.
                                strOutputXML = UpdateTask(strWorkflowProcessID, true, Welbeza.MWB_TimeLineEvents.NEWROUTECONTRIBUTOR, false, ref strOutputXML);
                                                               
                                // Notifications go out only when the update succeeded and the new
                                // activities were created Active. hashUsers tells the stamping
                                // call which activity belongs to which user.
                                if (string.IsNullOrEmpty(strOutputXML) && (string.Compare(strTaskStatus, "Active", true) == 0))
                                {
                                    strOutputXML=stampNotificationForNewContributor(strWorkflowProcessID,nodeWorkflowProcess,docContributorFile,hashUsers);           
                                }
                                
                            }
                        }
                    }
                }

                // A non-empty value is wrapped under the approver or contributor failure code
                // chosen earlier.
                if (!string.IsNullOrEmpty(strOutputXML))
                {
                    objErrorCommon.AppendError(strAction, null, "AddNewContributorFromGrid", null, strOutputXML);
                    strOutputXML = objErrorCommon.ErrorCollectionXML;
                }
                
                // The uploaded contributor file is removed once processing finishes, whether or
                // not an error was returned.
                File.Delete(strContributorFile);
                
                return strOutputXML;
            }
            catch (Exception err)
            {
                objErrorCommon.AppendError(strAction, null, "AddNewContributorFromGrid", err, err.Message);
                strOutputXML = objErrorCommon.ErrorCollectionXML;
                str_ReturnActivityIDs=null;
                // Deletion is skipped when the failure happened before the file path was resolved.
                if (strContributorFile != null)
                {
                    File.Delete(strContributorFile);
                }
                return strOutputXML;
            }
        }

        /// <summary>
        /// Resolves a file name against a base folder and throws ArgumentException unless the
        /// result lies strictly inside that folder.
        /// </summary>
        private static string GetContributorFileFullPath(string str_BasePath, string str_FileName)
        {
            // The trailing separator makes the prefix test match whole folder names, so a sibling
            // folder such as "base2" does not pass as inside "base".
            string strBaseFullPath = Path.GetFullPath(str_BasePath + "\\");
            // GetFullPath collapses ".." segments, so the check below compares the resolved
            // location rather than the raw text.
            string strFileFullPath = Path.GetFullPath(str_BasePath + "\\" + str_FileName);
            // For example, "list.xml" resolves to base\list.xml and passes. "..\list.xml" resolves
            // outside base and fails the prefix test. An empty name resolves to the folder itself,
            // is not longer than the base path, and is rejected.
            if (strFileFullPath.Length <= strBaseFullPath.Length || !strFileFullPath.StartsWith(strBaseFullPath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("Invalid contributor file name.", "str_ContributorFileName");
            }
            return strFileFullPath;
        }

        /// <summary>
        /// Replaces a step's instructions with the given text through UpdateStep. Returns null on
        /// success or error-collection XML under MWBFACADE_STEP_UPDATEINSTRUCTIONSFAILED.
        /// </summary>
        public string UpdateStepInstructionsFromGrid( string str_ActivityID, string str_Instructions)
        { 
            string strOutputXML=null;
            string strActivityXML=null;
            StringBuilder sbInputXML=null;
            string[] strArrActivityID=null;
            string[] strDelimiter = new string[]{"PA"};
            string strActvityID=null;
            Welbeza.ALErrorCommon objErrorCommon = new Welbeza.ALErrorCommon();
            
            try
            {                
                sbInputXML = new StringBuilder(200);                
                // A null ID throws here inside the try and is reported as an instructions-update
                // failure.
                if(str_ActivityID.Contains("PA"))
                {
                    strArrActivityID=str_ActivityID.Split(strDelimiter,StringSplitOptions.RemoveEmptyEntries);
                    strActvityID=strArrActivityID[1];
                }
                else
                    strActvityID=str_ActivityID;
                // Only the activity ID and the instructions go into the update XML. The
                // instructions pass through TrimAndReplaceSpecialChars before they are embedded.
                sbInputXML.Append(@"<ACTIVITY>
                                        <ACTIVITYID>" + strActvityID + @"</ACTIVITYID>
                                        <INSTRUCTIONS>" + Welbeza.ALSolutionCommon.TrimAndReplaceSpecialChars(str_Instructions) + @"</INSTRUCTIONS>
                                    </ACTIVITY>");
                    
                strActivityXML=sbInputXML.ToString();
                // The activity XML is passed by ref with all three flags false, and the return
                // value is error text.
                strOutputXML = UpdateStep(false, false, false, ref strActivityXML);
                // A non-empty return from UpdateStep is wrapped so the caller receives
                // error-collection XML rather than raw text.
                if (!string.IsNullOrEmpty(strOutputXML))
                {
                    objErrorCommon.AppendError("MWBFACADE_STEP_UPDATEINSTRUCTIONSFAILED", null, "UpdateStepInstructionsFromGrid", null, strOutputXML);
                    strOutputXML = objErrorCommon.ErrorCollectionXML;
                }
                return strOutputXML;
            }
            catch (Exception err)
            {
                objErrorCommon.AppendError("MWBFACADE_STEP_UPDATEINSTRUCTIONSFAILED", null, "UpdateStepInstructionsFromGrid", err, err.Message);
                strOutputXML = objErrorCommon.ErrorCollectionXML;
                return strOutputXML;
            }
        }
        #endregion
	}
}
