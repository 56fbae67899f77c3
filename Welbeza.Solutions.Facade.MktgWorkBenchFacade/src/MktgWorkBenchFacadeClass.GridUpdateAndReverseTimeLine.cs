/*
 * Builds the merged deliverable and task XML that refreshes the marketing workbench grids, and
 * brokers reverse-timeline scheduling, end-date checks and lookups of predefined groups. Each of
 * the two grid methods first queries the parent with SearchConfiguration.GetHierarchialData. It
 * then picks the expanded rows out of a comma-separated row ID list, queries those children, and
 * splices the returned WORKFLOWPROCESS elements into the parent tree. The timeline methods set the
 * shared ALMktWorkbenchWSObj proxy's Url from GetWebServiceURL before every call.
 * getXmlForUpdateDeliverableGrid, getXmlForUpdateTaskGrid and CalculateReverseTimeLine return
 * exceptions as ALErrorCommon error XML, while the other methods rethrow them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.PMFacade;
using System.Xml.XPath;
using System.Data;
using AL_WSREF = Welbeza.WebServices;
using System.Xml.Linq;
using Welbeza.WebServices.ALMarketingWorkBenchWS;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        #region Declarations
        #endregion Declarations

        #region Public Methods
        /// <summary>
        /// Returns null on success or error collection XML. The grid XML goes out in str_ReturnXML
        /// as a WORKFLOWPROCESS for str_ProjectID whose PROCESS_ACTIVITY holds the project's
        /// activities. Up to three queries run in a chain: the project's activities, then the
        /// deliverables named by "_1" rows, then the tasks named by "_2" rows. Each query runs only
        /// when the one before it succeeded.
        /// </summary>
        public string getXmlForUpdateDeliverableGrid(string str_ProjectID, string str_RowIDList, out string str_ReturnXML)
        {


            SearchConfiguration search_Conf_ptr = null;
            XPathDocument objXMLDoc = null;
            XPathNodeIterator navItr_ProcessAct = null;
            string DeliverableSearchXML = null;
            string processXML = null;
            string processID = null;
            string activityXML = null;
            StringBuilder sb_ProcessIDs = null;
            StringBuilder sb_TaskIDs = null;
            string[] IDList_arr = null;
            string[] _DelTaskId_arr = null;
            // Separator that cuts a row ID such as "12PA_1" into "12" and "_1"; only the part
            // before the first "PA" is kept as the ID.
            string[] _TaskID_Split_arr = { "PA" };
            string ErrorXml = null;
            ALErrorCommon ErrorCollectionObj = new ALErrorCommon();
            XElement rootElt = null;
            XElement eltSubProcess = null;
            XElement eltActReqd = null;
            XElement eltProcessActivity = null;
            try
            {
                // Cleared first so the out parameter is null on every path that builds no grid
                // XML.
                str_ReturnXML = null;
                search_Conf_ptr = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // The first result is expected as an ACTIVITYCOLLECTION whose subflow activities
                // refer to deliverable processes.
                DeliverableSearchXML = getSearchXMLForDeliverableGrid_Project(str_ProjectID);

                // processXML is filled through ref and reused by every later query, so each result
                // overwrites the one before it.
                ErrorXml = search_Conf_ptr.GetHierarchialData(DeliverableSearchXML, ref processXML);

                // On an error or an empty result no grid XML is built and only the error wrapping
                // below runs.
                if (string.IsNullOrEmpty(ErrorXml) && !string.IsNullOrEmpty(processXML))
                {
                    objXMLDoc = new XPathDocument(new System.IO.StringReader(processXML));
                    //Getting List Of Process id
                    navItr_ProcessAct = objXMLDoc.CreateNavigator().Select("ACTIVITYCOLLECTION/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS");

                    // Without any subflow WORKFLOWPROCESS, activityXML stays null and the returned
                    // PROCESS_ACTIVITY is empty, because concatenating null adds nothing.
                    if (navItr_ProcessAct.Count > 0)
                    {
                        // An empty row list also leaves activityXML null, giving an empty
                        // PROCESS_ACTIVITY.
                        if (!string.IsNullOrEmpty(str_RowIDList))
                        {
                            sb_ProcessIDs = new StringBuilder(50);
                            sb_TaskIDs = new StringBuilder(50);

                            // Entries containing "_1" are expanded deliverables and entries
                            // containing "_2" are expanded tasks; an entry with both counts as
                            // "_1" because that test comes first, and other entries are ignored.
                            IDList_arr = str_RowIDList.Split(',');
                            foreach (string _str in IDList_arr)
                            {
                                if (_str.Contains("_1"))
                                {
                                    // For "12PA_1" this yields {"12", "_1"}, so element 0 is the
                                    // process ID.
                                    _DelTaskId_arr = _str.Split(_TaskID_Split_arr, StringSplitOptions.RemoveEmptyEntries);
                                    // The builder is kept in the form ",a,b," so searching for
                                    // ",id," matches whole IDs only; for example ",112," does not
                                    // contain ",12,".
                                    if (!sb_ProcessIDs.ToString().Contains("," + _DelTaskId_arr[0] + "," ))
                                    {
                                        // The first ID gets a leading comma to start the ",a,b,"
                                        // form, and later ones only need a trailing comma. Tracing
                                        // "12PA_1,12PA_1,15PA_1": ",12," is written, the duplicate
                                        // is skipped, then ",12,15,".
                                        if (sb_ProcessIDs.Length > 0)
                                        { sb_ProcessIDs.Append(_DelTaskId_arr[0] + ","); }
                                        else
                                        { sb_ProcessIDs.Append("," + _DelTaskId_arr[0] + ","); }
                                    }
                                }
                                else if (_str.Contains("_2"))
                                {
                                    // Same cut as for deliverables; the part before "PA" is the ID
                                    // later matched against WORKFLOWPROCESSID, deduplicated in the
                                    // same ",a,b," form.
                                    _DelTaskId_arr = _str.Split(_TaskID_Split_arr, StringSplitOptions.RemoveEmptyEntries);
                                    if (!sb_TaskIDs.ToString().Contains("," + _DelTaskId_arr[0] + ","))
                                    {
                                        if (sb_TaskIDs.Length > 0)
                                        { sb_TaskIDs.Append(_DelTaskId_arr[0] + ","); }
                                        else
                                        { sb_TaskIDs.Append("," + _DelTaskId_arr[0] + ","); }
                                    }
                                }
                            }
                            // Task rows are only expanded when at least one deliverable row is,
                            // because the task merge walks the deliverable-expanded activityXML;
                            // with no "_1" rows the else branch returns the project activities
                            // unchanged.
                            if (sb_ProcessIDs.Length > 0)
                            {
                                // Drops the trailing and then the leading comma, so ",12,15,"
                                // becomes "12,15" for the query builder.
                                sb_ProcessIDs.Remove(sb_ProcessIDs.Length - 1, 1);
                                sb_ProcessIDs.Remove(0, 1);

                                // Second query for the selected deliverables; its result is read
                                // as a WORKFLOWPROCESSCOLLECTION.
                                DeliverableSearchXML = getSearchXMLForDeliverableGrid_Deliverable(sb_ProcessIDs.ToString());

                                ErrorXml = search_Conf_ptr.GetHierarchialData(DeliverableSearchXML, ref processXML);

                                // If this query fails, activityXML stays null, yet a wrapper with
                                // an empty PROCESS_ACTIVITY is still put in str_ReturnXML
                                // alongside the returned error.
                                if (string.IsNullOrEmpty(ErrorXml) && !string.IsNullOrEmpty(processXML))
                                {
                                    // Must run before objXMLDoc is replaced on the next line,
                                    // since it reads the project's activities from the first
                                    // result.
                                    activityXML = objXMLDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION").InnerXml;
                                    objXMLDoc = new XPathDocument(new System.IO.StringReader(processXML));
                                    navItr_ProcessAct = objXMLDoc.CreateNavigator().Select("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
                                    foreach (XPathNavigator nav_Process in navItr_ProcessAct)
                                    {
                                        // The reference is matched as literal text, so it is found
                                        // only when the ID element is serialized exactly as
                                        // "<WORKFLOWPROCESSID>id</WORKFLOWPROCESSID>".
                                        processID = "<WORKFLOWPROCESSID>" + nav_Process.SelectSingleNode("WORKFLOWPROCESSID").Value + "</WORKFLOWPROCESSID>";
                                        // String.Replace swaps every occurrence, so a process
                                        // referenced twice is expanded in both places. The
                                        // reference is replaced by the process's full inner XML,
                                        // which includes its own WORKFLOWPROCESSID.
                                        activityXML = activityXML.Replace(processID, nav_Process.InnerXml);
                                    }
                                
                                //**************Get Subprocess****************
                                    if(sb_TaskIDs.Length > 0)
                                    {
                                        // Same comma trimming as for the process IDs.
                                        sb_TaskIDs.Remove(sb_TaskIDs.Length - 1, 1);
                                        sb_TaskIDs.Remove(0, 1);
                                        
                                        // Third query, for the task subprocesses, also read as a
                                        // WORKFLOWPROCESSCOLLECTION.
                                        DeliverableSearchXML = getSearchXMLForDeliverableGrid_Task(sb_TaskIDs.ToString());
                                        ErrorXml = search_Conf_ptr.GetHierarchialData(DeliverableSearchXML, ref processXML);
                                        
                                        // On failure rootElt stays null, so the deliverable-level
                                        // activityXML is returned without task expansion.
                                        if (string.IsNullOrEmpty(ErrorXml) && !string.IsNullOrEmpty(processXML))
                                        {
                                            // activityXML is a run of ACTIVITY fragments, so it is
                                            // wrapped in a temporary ACTIVITYCOLLECTION root to
                                            // parse as one element; the wrapper is stripped again
                                            // when str_ReturnXML is built.
                                            rootElt = XElement.Load(XmlReader.Create(new System.IO.StringReader("<ACTIVITYCOLLECTION>" + activityXML + "</ACTIVITYCOLLECTION>")));
                                            objXMLDoc = new XPathDocument(new System.IO.StringReader(processXML));
                                            navItr_ProcessAct = objXMLDoc.CreateNavigator().Select("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
                                            // Each returned process replaces the WORKFLOWPROCESS
                                            // of the matching nested subflow; returned processes
                                            // with no match are skipped.
                                            foreach (XPathNavigator nav_SubFlowProces in navItr_ProcessAct)
                                            {
                                                // The path reaches two subflow levels: a task
                                                // subflow inside a deliverable process inside a
                                                // project activity. Only the first subflow whose
                                                // WORKFLOWPROCESSID equals the returned process's ID
                                                // is changed.
                                                eltProcessActivity = rootElt.XPathSelectElements("ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/SUBFLOWACTIVITY").Where(i => i.XPathSelectElement("WORKFLOWPROCESS/WORKFLOWPROCESSID").Value == nav_SubFlowProces.SelectSingleNode("WORKFLOWPROCESSID").Value).FirstOrDefault();
                                                if (eltProcessActivity != null)
                                                {

                                                    // The existing WORKFLOWPROCESS_WORKFLOWINFORMATION
                                                    // is saved before the old process is removed, then
                                                    // carried onto the new one; if there is none, the
                                                    // later Add receives null, which XContainer.Add
                                                    // ignores.
                                                    eltActReqd = eltProcessActivity.XPathSelectElement("WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION");
                                                    eltProcessActivity.Element("WORKFLOWPROCESS").Remove();
                                                    eltSubProcess = XElement.Load(XmlReader.Create(new System.IO.StringReader(nav_SubFlowProces.OuterXml)));
                                                    eltProcessActivity.Add(eltSubProcess);
                                                    // Element now finds the newly added process, since
                                                    // the old one was removed above; the saved
                                                    // information is appended after the queried content.
                                                    eltProcessActivity.Element("WORKFLOWPROCESS").Add(eltActReqd);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // No deliverable rows were expanded, so the project's activities
                                // are used as they are.
                                activityXML = objXMLDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION").InnerXml;
                            }
                        }    
                    }
                    // rootElt is set only when the task query succeeded, so its tree holds both
                    // expansion levels.
                    if(rootElt != null)
                    {
                        // The temporary ACTIVITYCOLLECTION tags are removed by text replacement,
                        // leaving the ACTIVITY elements directly under PROCESS_ACTIVITY.
                        str_ReturnXML = "<WORKFLOWPROCESS><WORKFLOWPROCESSID>" + str_ProjectID + "</WORKFLOWPROCESSID>" + "<PROCESS_ACTIVITY>" + rootElt.ToString().Replace("<ACTIVITYCOLLECTION>", "").Replace("</ACTIVITYCOLLECTION>", "") + "</PROCESS_ACTIVITY></WORKFLOWPROCESS>";
                    }
                    else
                    {
                        str_ReturnXML = "<WORKFLOWPROCESS><WORKFLOWPROCESSID>" + str_ProjectID + "</WORKFLOWPROCESSID>" + "<PROCESS_ACTIVITY>" + activityXML + "</PROCESS_ACTIVITY></WORKFLOWPROCESS>";
                    }
                }
                // ErrorXml holds the result of the last query that ran, and a query only runs
                // after the one before it succeeded. So an error from any stage is wrapped here
                // under MWBFACADE_DELIVERABLE_UPDATEGRIDFAILED.
                if (!string.IsNullOrEmpty(ErrorXml))
                {
                    ErrorCollectionObj.AppendError("MWBFACADE_DELIVERABLE_UPDATEGRIDFAILED", null, "getXmlForUpdateDeliverableGrid", null, ErrorXml);
                    ErrorXml = ErrorCollectionObj.ErrorCollectionXML;
                }

                // Null or empty when every query that ran succeeded.
                return ErrorXml;
            }
            catch (Exception e_Hrow)
            {
                // Any exception, including a parse failure of returned XML, becomes error XML, and
                // str_ReturnXML is reset to null.
                ErrorCollectionObj.AppendError("MWBFACADE_DELIVERABLE_UPDATEGRIDFAILED", null, "getXmlForUpdateDeliverableGrid", e_Hrow, e_Hrow.Message);

                ErrorXml = ErrorCollectionObj.ErrorCollectionXML;
                
                str_ReturnXML = null;

                return ErrorXml;
            }
        }

        /// <summary>
        /// Same chained-query scheme for one deliverable: query its process, expand rows containing
        /// "_1" into task subprocesses, and put the process collection XML in str_ReturnXML. The
        /// method returns null or error XML.
        /// </summary>
        public string getXmlForUpdateTaskGrid(string str_DeliverableID, string str_RowIDList, out string str_ReturnXML)
        {
            SearchConfiguration search_Conf_ptr = null;
            XPathDocument objXMLDoc = null;
            XPathNodeIterator navItr_ProcessAct = null;
            string TaskSearchXML = null;
            string processXML = null;
            string delXML = null;
            StringBuilder sb_DelIDs = null;
            string[] IDList_arr = null;
            string ErrorXml = null;
            ALErrorCommon ErrorCollectionObj = new ALErrorCommon();
            XElement rootElt = null;
            XElement eltSubProcess = null;
            XElement eltActReqd = null;
            XElement eltProcessActivity = null;
            try
            {
                str_ReturnXML = null;
                search_Conf_ptr = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                // The first result is read as a WORKFLOWPROCESSCOLLECTION for the deliverable.
                TaskSearchXML = getSearchXMLForTaskGrid_Deliverable(str_DeliverableID);

                ErrorXml = search_Conf_ptr.GetHierarchialData(TaskSearchXML, ref processXML);

                if (string.IsNullOrEmpty(ErrorXml) && !string.IsNullOrEmpty(processXML))
                {
                    objXMLDoc = new XPathDocument(new System.IO.StringReader(processXML));
                    // The raw first result is kept as the fallback returned when no expansion
                    // happens.
                    delXML = processXML;
                    //Getting List Of Deliverable id
                    navItr_ProcessAct = objXMLDoc.CreateNavigator().Select("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS");
                    // A deliverable with no subflow processes is returned as the raw first result.
                    if (navItr_ProcessAct.Count > 0)
                    {
                        if (!string.IsNullOrEmpty(str_RowIDList))
                        {
                            sb_DelIDs = new StringBuilder(50);

                            IDList_arr = str_RowIDList.Split(',');
                            foreach (string _str in IDList_arr)
                            {
                                // Only "_1" entries are used here; all others are ignored.
                                if (_str.Contains("_1"))
                                {
                                    // The ID is the entry without its last two characters, so
                                    // "42_1" gives "42", kept in the ",a,b," form so the duplicate
                                    // check matches whole IDs.
                                    if (!sb_DelIDs.ToString().Contains("," + _str.Substring(0,_str.Length -2) + ","))
                                    {
                                        if (sb_DelIDs.Length > 0)
                                        { sb_DelIDs.Append(_str.Substring(0, _str.Length - 2) + ","); }
                                        else
                                        { sb_DelIDs.Append("," + _str.Substring(0, _str.Length - 2) + ","); }
                                    }
                                }
                            }
                            // Drops the trailing and leading commas before the task query.
                            if (sb_DelIDs.Length > 0)
                            {
                                sb_DelIDs.Remove(sb_DelIDs.Length - 1, 1);
                                sb_DelIDs.Remove(0, 1);

                                TaskSearchXML = getSearchXMLForTaskGrid_Task(sb_DelIDs.ToString());

                                ErrorXml = search_Conf_ptr.GetHierarchialData(TaskSearchXML, ref processXML);

                                // On failure rootElt stays null, so the raw first result is
                                // returned together with the error.
                                if (string.IsNullOrEmpty(ErrorXml) && !string.IsNullOrEmpty(processXML))
                                {
                                    // Re-serialized from the first result before objXMLDoc is
                                    // replaced, and this also becomes the fallback text.
                                    delXML = objXMLDoc.CreateNavigator().SelectSingleNode("WORKFLOWPROCESSCOLLECTION").OuterXml;
                                    rootElt = XElement.Load(XmlReader.Create(new System.IO.StringReader(delXML)));
                                    objXMLDoc = new XPathDocument(new System.IO.StringReader(processXML));
                                    navItr_ProcessAct = objXMLDoc.CreateNavigator().Select("WORKFLOWPROCESSCOLLECTION/WORKFLOWPROCESS");
                                    foreach (XPathNavigator nav_SubFlowProces in navItr_ProcessAct)
                                    {
                                        // One subflow level only: task subflows directly under the
                                        // deliverable's process; the first subflow with a matching
                                        // WORKFLOWPROCESSID is replaced.
                                        eltProcessActivity = rootElt.XPathSelectElements("WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY/SUBFLOWACTIVITY").Where(i => i.XPathSelectElement("WORKFLOWPROCESS/WORKFLOWPROCESSID").Value == nav_SubFlowProces.SelectSingleNode("WORKFLOWPROCESSID").Value).FirstOrDefault();
                                        if (eltProcessActivity != null)
                                        {

                                            // The old WORKFLOWPROCESS_WORKFLOWINFORMATION is saved
                                            // and re-added onto the new process, as in the
                                            // deliverable grid merge.
                                            eltActReqd = eltProcessActivity.XPathSelectElement("WORKFLOWPROCESS/WORKFLOWPROCESS_WORKFLOWINFORMATION");
                                            eltProcessActivity.Element("WORKFLOWPROCESS").Remove();
                                            eltSubProcess = XElement.Load(XmlReader.Create(new System.IO.StringReader(nav_SubFlowProces.OuterXml)));
                                            eltProcessActivity.Add(eltSubProcess);
                                            eltProcessActivity.Element("WORKFLOWPROCESS").Add(eltActReqd);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // rootElt is set only when the task query succeeded and the merge ran.
                    if (rootElt != null)
                    {
                        str_ReturnXML = rootElt.ToString();
                    }
                    else
                    {
                        str_ReturnXML = delXML;
                    }
                }
                // The error from whichever query ran last is wrapped under
                // MWBFACADE_TASK_UPDATEGRIDFAILED.
                if (!string.IsNullOrEmpty(ErrorXml))
                {
                    ErrorCollectionObj.AppendError("MWBFACADE_TASK_UPDATEGRIDFAILED", null, "getXmlForUpdateTaskGrid", null, ErrorXml);
                    ErrorXml = ErrorCollectionObj.ErrorCollectionXML;
                }

                return ErrorXml;
            }
            catch (Exception e_Hrow)
            {
                // Any exception becomes error XML and str_ReturnXML is reset to null.
                ErrorCollectionObj.AppendError("MWBFACADE_TASK_UPDATEGRIDFAILED", null, "getXmlForUpdateTaskGrid", e_Hrow, e_Hrow.Message);

                ErrorXml = ErrorCollectionObj.ErrorCollectionXML;

                str_ReturnXML = null;

                return ErrorXml;
            }
        }

        /// <summary>
        /// Copies edited grid durations into DeliverableXML, then asks the workbench service to
        /// calculate the timeline backwards from ProcessDueDate. In EDIT mode it copies the
        /// calculated dates and durations back into DeliverableXML. It returns null or empty on
        /// success, otherwise error XML, and DeliverableXML is rewritten even when the service
        /// reports an error.
        /// </summary>
        public string CalculateReverseTimeLine(ref string DeliverableXML, string ScreenXML, string Mode, DateTime ProcessDueDate, out double ProcessDuration,
            out DateTime ProcessStartdate, out string UpdatedDateXML)
        {
            XmlDocument UpdatedXml = null;
            XPathDocument objXMLDoc = null;
            XPathNavigator MainNav = null;
            XPathNavigator DelNav = null;
            XPathNavigator ActNav = null;
            XPathNavigator ProcessNav = null;
            XPathNodeIterator DelItr = null;
            XPathNodeIterator ActItr = null;
            XPathNodeIterator ProItr = null;
            XmlNode ProcessNode = null;
            XmlNode DelNode = null;
            XmlNode ActNode = null;
            XPathNavigator TempNav = null;
            string activityMasterID = null;
            string DeliverableID = null;
            string Duration = null;
            string DeliverableGroup = null;
            PMFacadeClass PMFacadeObj = null;
            string RetXml = null;
            ALErrorCommon Error = new ALErrorCommon();

            try
            {
                UpdatedDateXML = string.Empty;

                // ScreenXML uses the grid's List/Data/Group/Row layout, with each Row holding
                // Column elements keyed by their Name attribute.
                objXMLDoc = new XPathDocument(new System.IO.StringReader(ScreenXML));
                UpdatedXml = new XmlDocument();
                MainNav = objXMLDoc.CreateNavigator();
                PMFacadeObj = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);

                DelItr = MainNav.Select("List/Data/Group/Row");

                // DeliverableXML must have a WORKFLOWPROCESS root; ProcessNode is that root, and
                // the duration lookups below are relative to it.
                UpdatedXml.LoadXml(DeliverableXML);
                ProcessNode = UpdatedXml.SelectSingleNode("WORKFLOWPROCESS");
                while (DelItr.MoveNext())
                {
                    DelNav = DelItr.Current;
                    activityMasterID = DelNav.SelectSingleNode("Column[@Name='ACTIVITYID']").Value;
                    Duration = DelNav.SelectSingleNode("Column[@Name='DURATION']").Value;

                    // ACTIVITYID "0" marks the row of a deliverable itself rather than one of its
                    // activities, so the deliverable ID is read from the enclosing Group's
                    // GroupByValue attribute.
                    if (activityMasterID == "0")
                    {
                        TempNav = DelNav.SelectSingleNode("parent::node()");
                        DeliverableID = TempNav.GetAttribute("GroupByValue", "");
                        // The ID passes through ToXPathLiteral before being placed in the
                        // predicate, which matches deliverable subprocesses one level below the
                        // root.
                        DelNode = ProcessNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS[WORKFLOWPROCESSID=" + ToXPathLiteral(DeliverableID) + "]");
                        if (DelNode != null)
                        {
                            // Grid durations are whole days stored in minutes through
                            // ConvertDaysToMinutes. A non-integer DURATION makes Convert.ToInt64
                            // throw, which ends in the catch block, and rows with no matching node
                            // are skipped.
                            DelNode.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerText =
                                PMFacadeObj.ConvertDaysToMinutes(Convert.ToInt64(Duration)).ToString();
                        }
                    }
                    else
                    {
                        // Activities are looked up only inside deliverable subprocesses, two
                        // levels below the root process.
                        ActNode = ProcessNode.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS/PROCESS_ACTIVITY/ACTIVITY[ACTIVITYID=" + ToXPathLiteral(activityMasterID) + "]");
                        if (ActNode != null)
                        {
                            ActNode.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION").InnerText =
                                PMFacadeObj.ConvertDaysToMinutes(Convert.ToInt64(Duration)).ToString();
                        }
                    }
                }
                // Serialized before the service call, because the service receives DeliverableXML
                // by ref.
                DeliverableXML = UpdatedXml.OuterXml;

                // Holds the service URL despite its name; empty means the service is not
                // configured.
                DeliverableGroup = GetWebServiceURL("ALMarketingWorkBenchWS");

                // The out parameters need values on the path where the service is not called;
                // DateTime(1, 1, 1) equals DateTime.MinValue.
                ProcessDuration = 0;
                ProcessStartdate = new DateTime(01, 01, 01);

                if (!string.IsNullOrEmpty(DeliverableGroup))
                {
                    ALMktWorkbenchWSObj.Url = DeliverableGroup;
                    // The service sets the duration, start date and UpdatedDateXML and may write
                    // DeliverableXML back through ref.
                    RetXml = ALMktWorkbenchWSObj.CalculateReverseTimeLine(ref DeliverableXML, Mode, ProcessDueDate, out ProcessDuration, out ProcessStartdate, out UpdatedDateXML);
                }
                else
                {
                    // Without a configured service, localized error XML is returned and the out
                    // values keep their defaults.
                    RetXml = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                // Only EDIT mode merges the calculated values back, and only after the service
                // succeeded; a null Mode makes ToUpper throw, which ends in the catch block.
                if (string.IsNullOrEmpty(RetXml) && Mode.ToUpper() == "EDIT")
                {
                    objXMLDoc = null;
                    objXMLDoc = new XPathDocument(new System.IO.StringReader(UpdatedDateXML));
                    MainNav = objXMLDoc.CreateNavigator();
                    ActItr = MainNav.Select("descendant::ACTIVITY");
                    while (ActItr.MoveNext())
                    {
                        ActNav = ActItr.Current;
                        activityMasterID = ActNav.SelectSingleNode("ACTIVITYID").Value;
                        // descendant:: searches the whole tree, and every activity in the service
                        // result must exist there; a missing match leaves ActNode null and the
                        // call ends in the catch block.
                        ActNode = ProcessNode.SelectSingleNode("descendant::ACTIVITY[ACTIVITYID=" + ToXPathLiteral(activityMasterID) + "]");
                        // InnerXml copies the date element's content verbatim, including any
                        // markup.
                        ActNode.SelectSingleNode("STARTDATE").InnerXml = ActNav.SelectSingleNode("STARTDATE").InnerXml;
                        ActNode.SelectSingleNode("DUEDATE").InnerXml = ActNav.SelectSingleNode("DUEDATE").InnerXml;
                        // Duration is copied only when the service returned one for this activity.
                        if (ActNav.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION") != null)
                        {
                            ActNode.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION").InnerText = ActNav.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION").Value;
                        }
                    }
                    // The process loop must follow the activity loop, because it reassigns
                    // ProcessNode, which the activity lookups use as their root.
                    ProItr = MainNav.Select("descendant::WORKFLOWPROCESS");
                    while (ProItr.MoveNext())
                    {
                        ProcessNav = ProItr.Current;
                        activityMasterID = ProcessNav.SelectSingleNode("WORKFLOWPROCESSID").Value;
                        // Searching from UpdatedXml lets the root process match as well as nested
                        // subprocesses.
                        ProcessNode = UpdatedXml.SelectSingleNode("descendant::WORKFLOWPROCESS[WORKFLOWPROCESSID=" + ToXPathLiteral(activityMasterID) + "]");
                        ProcessNode.SelectSingleNode("STARTDATE").InnerXml = ProcessNav.SelectSingleNode("STARTDATE").InnerXml;
                        ProcessNode.SelectSingleNode("DUEDATE").InnerXml = ProcessNav.SelectSingleNode("DUEDATE").InnerXml;
                        ProcessNode.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerXml = ProcessNav.SelectSingleNode("PROCESS_INFORMATION/WORKFLOWPROCESSINFO/DURATION").InnerXml;
                    }
                }
                // This replaces anything the service wrote back through the ref DeliverableXML
                // with the local document, so service results reach the caller only through the
                // values copied above or the out parameters.
                DeliverableXML = UpdatedXml.OuterXml;
                return RetXml;
            }
            catch (Exception e)
            {
                // The out values are reset so a caller sees MinValue, 0 and an empty string after
                // a failure.
                ProcessDueDate = new DateTime(01, 01, 01);
                ProcessStartdate = new DateTime(01, 01, 01);
                ProcessDuration = 0;
                UpdatedDateXML = string.Empty;
                Error.AppendError("MWBFACADE_DELIVERABLE_REVERSETIMELINE_FAILED", null, "CalculateReverseTimeLine", e, e.Message);
                RetXml = Error.ErrorCollectionXML;
                return RetXml;
            }
        }

        /// <summary>
        /// Forwards to the workbench service's UpdateReverseTimeLine and returns its XML, or
        /// localized error XML when no service URL is configured; exceptions are rethrown.
        /// </summary>
        public string UpdateReverseTimeLine(string SubflowActivityID, string SubflowActInfoID, DateTime StartDate, DateTime DueDate, string Duration, string InputXML)
        {
            string DeliverableGroup = null;
            string RetXml = null;

            try
            {
                DeliverableGroup = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(DeliverableGroup))
                {
                    ALMktWorkbenchWSObj.Url = DeliverableGroup;
                    RetXml = ALMktWorkbenchWSObj.UpdateReverseTimeLine(SubflowActivityID, SubflowActInfoID, StartDate, DueDate, Duration, InputXML);
                }
                else
                {
                    RetXml = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return RetXml;
        }

        /// <summary>
        /// Forwards every argument, including the ref outputs, to the service. When the URL is
        /// missing, OutPutXML and IsStartDateBeyondProject keep the caller's values and localized
        /// error XML is returned.
        /// </summary>
        public string CalculateReverseTLAndCareateDeliverable(string InputXML, DateTime dt_ProcessDueDate, 
            DateTime dt_ProjectStartDate, string PackageDefID, string ProcessDefID, string ParentProjectID, 
            string ListOfPredecessors, string[][] strA_SolutionConfig, ref string OutPutXML, ref bool IsStartDateBeyondProject)
        {
            string mktgWorkBenchService = null;
            string RetXml = null;

            try
            {
                mktgWorkBenchService = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(mktgWorkBenchService))
                {
                    ALMktWorkbenchWSObj.Url = mktgWorkBenchService;
                    RetXml = ALMktWorkbenchWSObj.CalculateReverseTLAndCareateDeliverable(InputXML, dt_ProcessDueDate, dt_ProjectStartDate,
                                                                                            PackageDefID, ProcessDefID, ParentProjectID, ListOfPredecessors,
                                                                                            strA_SolutionConfig, ref OutPutXML, ref IsStartDateBeyondProject);
                }
                else
                {
                    RetXml = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }
                return RetXml;
            }
            catch( Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether DelEndDate falls on a working day, using WORKINGDAYS from the tenant
        /// configuration XML. A missing or childless DATECALCULATION section, or an empty
        /// WORKINGDAYS, falls back to 5. With 5, Saturday and Sunday fail; with 6, only Sunday
        /// fails; any other number accepts every day. A non-numeric value makes Convert.ToInt32
        /// throw, and the exception is rethrown.
        /// </summary>
        public bool ValidateEndDate(DateTime DelEndDate)
        {
            string _WorkingDays = null;
            StringBuilder _SB = null;
            XPathDocument _XPathDoc = null;
            XPathNavigator _XPathNav = null;
            XPathNavigator _DateCalculationNav = null;
            XPathNavigator _WorkingDaysNav = null;
            try
            {
                _SB = new StringBuilder(100);

                // The tenant configuration file is loaded on every call; nothing is cached in this
                // method.
                _SB.AppendFormat("{0}", Welbeza.ALCommon.GetTenantXMLPath(TenantName));
                _XPathDoc = new XPathDocument(_SB.ToString());
                _XPathNav = _XPathDoc.CreateNavigator();
                _DateCalculationNav= _XPathNav.SelectSingleNode("CONFIGURATION/DATECALCULATION");
                if (_DateCalculationNav != null && _DateCalculationNav.HasChildren)
                {
                    _WorkingDaysNav = _DateCalculationNav.SelectSingleNode("WORKINGDAYS");
                    if (_WorkingDaysNav != null && !string.IsNullOrEmpty(_WorkingDaysNav.Value))
                    {
                        _WorkingDays = _WorkingDaysNav.Value;
                    }
                    else
                    {
                        _WorkingDays = "5";
                    }
                }
                else
                {
                    _WorkingDays = "5"; 
                }

                if (Convert.ToInt32(_WorkingDays) == 5)
                {
                    if (DelEndDate.DayOfWeek == DayOfWeek.Sunday || DelEndDate.DayOfWeek == DayOfWeek.Saturday)
                    {
                        return false;
                    }
                }
                else if (Convert.ToInt32(_WorkingDays) == 6)
                {
                    if (DelEndDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Finds the groups for the resource types assigned to activity str_StepID and returns
        /// error XML or null. str_GroupIDList is "EVERYONE" when only EVERYONE or empty types are
        /// assigned or no group matches, and null when the search fails or returns nothing.
        /// </summary>
        public string GetPredefinedGroups(string str_StepID,out string str_GroupIDList)
        {
            XPathDocument _XPathDoc = null;
            XPathNodeIterator _XPathItr = null;
            string _ResourceType = null;
            string _ReturnXML = null; ;
            StringBuilder _SB = null;
            string _ErrorXml = null;
            string[] _ResourceType_Arr = null;
            int _Index = 0;
            bool _IsOthersResourceExists = false;
            PMFacadeClass _PMFacade_ptr= null;
            SearchConfiguration search_Conf_ptr = null;
            try
            {
                str_GroupIDList = null;
                _SB = new StringBuilder(150);
                search_Conf_ptr = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);

                // The search selects the activity's ID plus RESOURCEID and RESOURCETYPE through
                // the ACTIVITY_RESOURCE relationship, filtered case-insensitively on ACTIVITYID;
                // the step ID is passed through SecurityElement.Escape so it is valid XML text.
                _SB.AppendFormat(@"<SEARCH>
						    <SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>
                                                <TARGETOBJECT>ACTIVITY</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                                <TARGETENTITY>
						                                <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                <SELECTLIST>
						                                    <EXPRESSION>
						                                    <FIELDNAME>ACTIVITYID</FIELDNAME>
						                                    <ALIAS>ACTIVITYID</ALIAS>
						                                    </EXPRESSION>
						                        </SELECTLIST>	
                                                <RELATIONSHIP NAME='ACTIVITY_RESOURCE'>
                                                    <SELECTLIST>
						                                    <EXPRESSION>
						                                    <FIELDNAME>RESOURCEID</FIELDNAME>
						                                    <ALIAS>RESOURCEID</ALIAS>
						                                    </EXPRESSION>
                                                        <EXPRESSION>
						                                    <FIELDNAME>RESOURCETYPE</FIELDNAME>
						                                    <ALIAS>RESOURCETYPE</ALIAS>
						                                    </EXPRESSION>
						                        </SELECTLIST>	
                                                </RELATIONSHIP>
						                        <FILTERLIST>
							                        <FILTER>						                                                
							                        <EXPRESSION>ACTIVITYID</EXPRESSION>
							                        <OPERATOR>EQUALTO</OPERATOR>
							                        <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
							                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
						                        </FILTER>
						                        </FILTERLIST>                                                        
						                </TARGETENTITY>
						                </SEARCH>", SessionID, UserID, TenantName, CurrentLanguage, System.Security.SecurityElement.Escape(str_StepID)
                                                );

                _ErrorXml = search_Conf_ptr.GetHierarchialData(_SB.ToString(), ref _ReturnXML);
                if (string.IsNullOrEmpty(_ErrorXml) && !string.IsNullOrEmpty(_ReturnXML))
                {
                    _XPathDoc = new XPathDocument(new System.IO.StringReader(_ReturnXML));
                    _XPathItr = _XPathDoc.CreateNavigator().Select("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITY_RESOURCE/RESOURCE");

                    // Sized to all RESOURCE nodes but filled only with kept types, so skipped
                    // entries leave null slots at the end; types "EVERYONE" and "Designer" give
                    // {"Designer", null}.
                    _ResourceType_Arr = new string[_XPathItr.Count];

                    foreach(XPathNavigator _XPathNav in _XPathItr)
                    {
                        _ResourceType = _XPathNav.SelectSingleNode("RESOURCETYPE").Value;
                        // EVERYONE is compared case-insensitively through ToUpper, and empty types
                        // are also left out.
                        if(!string.IsNullOrEmpty(_ResourceType) && _ResourceType.ToUpper() != "EVERYONE")
                        {
                            _ResourceType_Arr[_Index++] = _ResourceType;
                            _IsOthersResourceExists = true;
                        }
                    }

                    if(_IsOthersResourceExists)
                    {
                        _PMFacade_ptr = new PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);

                        // The collected types are turned into one filter value for an IN clause.
                        _ResourceType = ALCommon.PrepareFilterValueForINClause(_ResourceType_Arr);

                        // The activity ID comes from the first ACTIVITY in the result, and
                        // _ErrorXml now holds this call's error instead of the search's.
                        _ErrorXml = _PMFacade_ptr.GetGroupsIDsByResourceName(_ResourceType, _XPathDoc.CreateNavigator().SelectSingleNode("ACTIVITYCOLLECTION/ACTIVITY/ACTIVITYID").Value, out str_GroupIDList);
                        // Falls back to "EVERYONE" when the lookup gives no group IDs.
                        if(string.IsNullOrEmpty(str_GroupIDList))
                        {
                            str_GroupIDList = "EVERYONE";
                        }
                    }
                    else
                    {
                        str_GroupIDList = "EVERYONE";
                    }
                }
                // Error from the search or from the group lookup, or null or empty on success.
                return _ErrorXml;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        #endregion Public Methods

    }
}
