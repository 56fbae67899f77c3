/*
 * Passes project and deliverable requests to the marketing workbench web service, fills a
 * deliverable query template, puts a workflow's activities into breadth-first order, and rewrites
 * activity grid XML so each name cell holds HTML markup. Each web-service wrapper follows the same
 * steps. It looks up the service URL, points the shared ALMktWorkbenchWSObj proxy at it, and
 * returns the service's string. When no URL is configured, it returns localized error XML instead.
 * GetAllDeliverablesForDM hands its filled query to SearchConfiguration.GetHierarchialData. The
 * two Insert methods load grid XML made of Header and Data/Group/Row nodes, replace each
 * ACTIVITYNAME cell's text with markup, and return the result through an out string.
 */
#region NameSpaces
using System;
using Welbeza.Solutions.Facade.CommonFacade;
using System.Xml;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using Welbeza.WebServices.ALMarketingWorkBenchWS;


#endregion
namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    #region Class - MktgWorkBenchFacadeClass

    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {

        #region Method - CreateProject()

        /// <summary>
        /// This method creates the project.  
        /// </summary>
        /// <param name="PackageDefinitionID"></param>
        /// <param name="ProcessDefinitionID"></param>
        /// <param name="ChildInstantiation"></param>
        /// <param name="InputXML"></param>
        /// <returns></returns>
        public string CreateProject(string PackageDefinitionID, string ProcessDefinitionID, bool ChildInstantiation, ref string InputXML)
        {
            string WebServiceURL = null;
            string CreateProjectResult = null;

            try
            {
                // The URL is looked up again on every call, so a configuration change takes effect
                // on the next request without rebuilding the proxy.
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    // The proxy is shared by every wrapper in the class, so each wrapper sets Url
                    // immediately before its own call.
                    ALMktWorkbenchWSObj.Url = WebServiceURL;

                    // InputXML is passed by ref, so whatever the service writes back reaches the
                    // caller's variable. On the error path below it is left exactly as the caller
                    // passed it.
                    CreateProjectResult = ALMktWorkbenchWSObj.CreateProject(PackageDefinitionID, ProcessDefinitionID, ChildInstantiation, ref InputXML);
                }
                else
                {
                    // A missing URL produces no exception; the caller receives error XML as the
                    // return value and has to inspect the string to tell it apart from a real
                    // result.
                    CreateProjectResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return CreateProjectResult; 
            }
            catch (Exception objException)
            {
                // Exceptions from the URL lookup or the service call reach the caller unchanged.
                // Error XML is built only for the missing-URL case above.
                throw objException;
            }
        }

        #endregion

        #region Method - CreateDeliverable()

        /// <summary>
        /// This method creates deliverable with a process if specified.
        /// </summary>
        /// <param name="InputXML"></param>
        /// <param name="PackageDefinitionID"></param>
        /// <param name="ProcessDefinitionID"></param>
        /// <param name="ParentProjectID"></param>
        /// <param name="PredecessorListXML"></param>
        /// <param name="strA_SolutionConfig"></param>
        /// <param name="OutPutXML"></param>
        /// <returns></returns>
        public string CreateDeliverable(string InputXML,
                                             string PackageDefinitionID,
                                             string ProcessDefinitionID,
                                             string ParentProjectID,
                                             string PredecessorListXML,
                                             string[][] strA_SolutionConfig,
                                             ref string OutPutXML)
        {
            // Creates a deliverable through the same workbench service. All seven arguments,
            // including the jagged solution configuration array, are handed over unchanged.
            string WebServiceURL = null;
            string CreateDeliverableResult = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;

                    // OutPutXML is a ref parameter, so the service fills the caller's variable.
                    // When the URL is missing it keeps whatever value the caller passed in.
                    CreateDeliverableResult = ALMktWorkbenchWSObj.CreateDeliverable(InputXML,
                                                                                    PackageDefinitionID,
                                                                                    ProcessDefinitionID,
                                                                                    ParentProjectID,
                                                                                    PredecessorListXML,
                                                                                    strA_SolutionConfig,
                                                                                    ref OutPutXML);

                }
                else
                {
                    // Same localized error text as CreateProject, so a caller cannot tell from the
                    // message which wrapper failed.
                    CreateDeliverableResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return CreateDeliverableResult;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - GetAllDeliverablesForDM()

        /// <summary>
        /// This method gets all deliverables for DM
        /// </summary>
        /// <param name="Ps_InputXML"></param>
        /// <param name="str_DelIDList"></param>
        /// <param name="DeliverableListXML"></param>
        /// <returns></returns>
        public string GetAllDeliverablesForDM(string Ps_InputXML, string str_DelIDList, ref string DeliverableListXML)
        {
            // ProcessProject holds the filled template. It stays null when DeliverableListXML
            // arrives empty, and in that case GetHierarchialData receives null as its query.
            string ProcessProjectResult = null;
            string ProcessProject = null;

            SearchConfiguration objSwornOfficialSearch = null;
            MWB_Helper objMWB_Helper = null;
            // The filter type picks how PrepareFilterCombination builds the filter. It changes
            // only when no deliverable ID list is supplied.
            string FilterType = "DELIVERABLELIST";

            try
            {

                objSwornOfficialSearch = new SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
                objMWB_Helper = new MWB_Helper(SessionID, UserID, TenantName, CurrentLanguage);

                // With an empty ID list, the variant that omits the deliverable-ID condition is
                // requested, so the filter does not depend on an empty ID placeholder.
                if (string.IsNullOrEmpty(str_DelIDList))
                {
                    FilterType = "DELIVERABLELIST_NO_DEL_ID";
                }

                if (!String.IsNullOrEmpty(Ps_InputXML))
                {
                    // Ps_InputXML is rewritten in place through ref. The rewritten value, not the
                    // caller's original, is what gets substituted into the template below.
                    objMWB_Helper.PrepareFilterCombination(ref Ps_InputXML, FilterType);
                }

                // DeliverableListXML comes in as a template holding the $FILTERCOMBINATION$ and
                // $DELIVERABLEID$ placeholders. It goes out, through the same ref parameter,
                // holding GetHierarchialData's output.
                if (!String.IsNullOrEmpty(DeliverableListXML))
                {
                    if (!String.IsNullOrEmpty(Ps_InputXML))
                    {
                        // String.Replace swaps every occurrence. For example, the template
                        // "<Q>$FILTERCOMBINATION$</Q>" with a prepared filter "<F/>" becomes
                        // "<Q><F/></Q>".
                        ProcessProject = DeliverableListXML.Replace("$FILTERCOMBINATION$", Ps_InputXML);
                    }
                    else
                    {
                        ProcessProject = DeliverableListXML.Replace("$FILTERCOMBINATION$", "");
                    }

                    // An empty placeholder value replaces the token with nothing, so no literal
                    // $DELIVERABLEID$ text ever reaches the search. An ID list "12,15" is inserted
                    // exactly as given.
                    if (!string.IsNullOrEmpty(str_DelIDList))
                    {
                        ProcessProject = ProcessProject.Replace("$DELIVERABLEID$", str_DelIDList);
                    }
                    else
                    {
                        ProcessProject = ProcessProject.Replace("$DELIVERABLEID$", "");
                    }
                    
                }

                // The template is read into ProcessProject before this call, so overwriting
                // DeliverableListXML with the result does not affect the query that is sent.
                ProcessProjectResult = objSwornOfficialSearch.GetHierarchialData(ProcessProject, ref DeliverableListXML);

                return ProcessProjectResult;

            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - GetProject()

        /// <summary>
        /// This method gets Project.
        /// </summary>
        /// <param name="ProjectID"></param>
        /// <param name="AttributesXML"></param>
        /// <param name="AssociationXML"></param>
        /// <param name="ReturnProjectXML"></param>
        /// <returns></returns>
        public string GetProject(string ProjectID, string AttributesXML, string AssociationXML, out string ReturnProjectXML)
        {
            // Reads a project by ID. AttributesXML and AssociationXML are forwarded to the service
            // without being inspected here.
            String WebServiceURL = null;
            String GetProjectResult = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;

                    // The service assigns ReturnProjectXML through its own out parameter.
                    GetProjectResult = ALMktWorkbenchWSObj.GetProject(ProjectID, AttributesXML, AssociationXML, out ReturnProjectXML);
                }
                else
                {
                    GetProjectResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    // C# requires every out parameter to be assigned on every path, so the error
                    // branch sets it to null. Callers get null XML together with the error string.
                    ReturnProjectXML = null;
                }

                return GetProjectResult;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - GetProjectTypes()

        /// <summary>
        /// This method gets Project types
        /// </summary>
        /// <param name="ProjectTypeList"></param>
        /// <returns></returns>
        public string GetProjectTypes(out string ProjectTypeList)
        {
            // Lists project types. It takes no input besides the configured service URL.
            String WebServiceURL = null;
            String GetProjectTypesResult = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;

                    GetProjectTypesResult = ALMktWorkbenchWSObj.GetProjectTypes(out ProjectTypeList);
                }
                else
                {
                    GetProjectTypesResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    // Null list on the error path, for the same definite-assignment reason as
                    // GetProject.
                    ProjectTypeList = null;
                }

                return GetProjectTypesResult;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - GetProjectType()

        /// <summary>
        /// This method gets Project type.
        /// </summary>
        /// <param name="PackageDefinitionID"></param>
        /// <param name="ProcessDefinitionID"></param>
        /// <param name="ProjectTypeXML"></param>
        /// <returns></returns>
        public string GetProjectType(string PackageDefinitionID, string ProcessDefinitionID, out string ProjectTypeXML)
        {
            // Looks up a single project type by package and process definition IDs.
            String WebServiceURL = null;
            String GetProjectTypeResult = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;

                    GetProjectTypeResult = ALMktWorkbenchWSObj.GetProjectType(PackageDefinitionID, ProcessDefinitionID, out ProjectTypeXML);
                }
                else
                {
                    GetProjectTypeResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    // ProjectTypeXML is null whenever the returned string is error XML from the
                    // missing-URL branch.
                    ProjectTypeXML = null;
                }

                return GetProjectTypeResult;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - GetNewFormInputXML()

        /// <summary>
        /// This method gets the new form input xml. 
        /// </summary>
        /// <param name="FormName"></param>
        /// <param name="SolutionName"></param>
        /// <param name="Mode"></param>
        /// <param name="FormInputXML"></param>
        /// <returns></returns>
        public string GetNewFormInputXML(string FormName, string SolutionName, string Mode, out string FormInputXML)
        {
            // Builds an empty input XML for a new form. It chains three FormFacade calls that each
            // feed the next: field collection, then data XML, then form input XML.
            FormFacade objFormMgmnt = null;
            String SearchAndFieldCollectionXML = null;
            String ConfigSearchAndFieldCollectionXML = null;

            String SearchCriteriaDataXML = null;
            String sm_ReturnResult = null;

            List<ObjectInfo> RelatedObjectList = null;

            try
            {
                objFormMgmnt = new FormFacade(SessionID, UserID, TenantName, CurrentLanguage);

                objFormMgmnt.FormName = FormName;
                objFormMgmnt.SolutionName = SolutionName;

                // Assigning early satisfies the out rule, and FormInputXML stays null if
                // CreateDataXML reports a failure and the last step is skipped.
                FormInputXML = null;

                // This is set before the field collection is fetched, so the configured fields are
                // part of ConfigSearchAndFieldCollectionXML.
                objFormMgmnt.ShowConfiguredFields = true;

                sm_ReturnResult = objFormMgmnt.GetSearchAndFieldCollectionXML(out SearchAndFieldCollectionXML,
                                                                               out ConfigSearchAndFieldCollectionXML);

                // The configured collection, not the plain one, is what the data XML is built
                // from. sm_ReturnResult now holds only CreateDataXML's result.
                sm_ReturnResult = objFormMgmnt.CreateDataXML(ConfigSearchAndFieldCollectionXML, out SearchCriteriaDataXML);

                // A null return from CreateDataXML is treated as success. Any non-null value is
                // passed straight back as the method's result, and no form XML is produced.
                if (sm_ReturnResult == null)
                {
                    // RelatedObjectList goes in as null through ref, and the list GetFormInputXML
                    // builds is not used here. FormInputXML is filled through ref.
                    sm_ReturnResult = objFormMgmnt.GetFormInputXML(Mode, SearchCriteriaDataXML, ref FormInputXML, ref RelatedObjectList);
                }

                return sm_ReturnResult;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - GetDeliverableType()

        /// <summary>
        /// This method gets Deliverable Type.
        /// </summary>
        /// <param name="PackageDefinitionID"></param>
        /// <param name="ProcessDefinitionID"></param>
        /// <param name="DeliverableTypeXML"></param>
        /// <returns></returns>
        public string GetDeliverableType(string PackageDefinitionID, string ProcessDefinitionID, out string DeliverableTypeXML)
        {
            // Deliverable counterpart of GetProjectType, sent to the same service.
            String WebServiceURL = null;
            String GetProjectTypeResult = null;

            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;

                    GetProjectTypeResult = ALMktWorkbenchWSObj.GetDeliverableType(PackageDefinitionID, ProcessDefinitionID, out DeliverableTypeXML);
                }
                else
                {
                    GetProjectTypeResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    // Null DeliverableTypeXML on the missing-URL path, to satisfy the out
                    // parameter.
                    DeliverableTypeXML = null;
                }

                return GetProjectTypeResult;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - GetDeliverable()

        /// <summary>
        /// This method gets Deliverable.
        /// </summary>
        /// <param name="DeliverableID"></param>
        /// <param name="AttributesXML"></param>
        /// <param name="AssociationXML"></param>
        /// <param name="ReturnDeliverableXML"></param>
        /// <returns></returns>
        public string GetDeliverable(string DeliverableID, string AttributesXML, string AssociationXML, out string ReturnDeliverableXML)
        {
            // Reads a deliverable by ID, using the same request shape as GetProject.
            String WebServiceURL = null;
            String GetDeliverableResult = null;    
            
            try
            {
                WebServiceURL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(WebServiceURL))
                {
                    ALMktWorkbenchWSObj.Url = WebServiceURL;

                    GetDeliverableResult = ALMktWorkbenchWSObj.GetDeliverable(DeliverableID, AttributesXML, AssociationXML, out ReturnDeliverableXML);
                }
                else
                {
                    GetDeliverableResult = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    // The out XML is null whenever the returned string is the missing-URL error.
                    ReturnDeliverableXML = null;
                }

                return GetDeliverableResult;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - SetActivitySequence

        /// <summary>
        /// This function varifies the process activity is in sequence or needs some sorting. 
        /// </summary>
        /// <param name="WorkflowProcessNode"></param>
        /// <param name="BFS_Process_ActivityNode"></param>
        public void SetActivitySequence(XmlNode WorkflowProcessNode, ref XmlNode BFS_Process_ActivityNode)
        {
            // Orders a process's ACTIVITY nodes breadth-first from the start activity along
            // PROCESS_TRANSITION links, then appends unreachable activities in document order. For
            // example, with start A, activities B, C, D, E and transitions A→B, A→C, B→D, C→D, the
            // result is A, B, C, D, E. D comes once, and E comes last because no transition
            // reaches it.
            Queue objQueue = null;
            Hashtable htActivityList = null;
            XmlDocument objXmlDoc = null;
            XmlNode ProcessActivityNode = null;
            XmlNode TransitionNode = null;
            XmlNode StartActivityNode = null;
            XmlNode CurrentActivityNode = null;
            XmlNodeList TransitionNodes = null;
            XmlNodeList ActivityNodes = null;
            string StartActivityID = null;
            string CurrentActivityID = null;

            try
            {
                // WorkflowProcessNode must have a PROCESS_ACTIVITY child. The XPath call just
                // after it runs on that node and fails if it is missing. PROCESS_TRANSITION may be
                // absent.
                ProcessActivityNode = WorkflowProcessNode.SelectSingleNode("PROCESS_ACTIVITY");
                TransitionNode = WorkflowProcessNode.SelectSingleNode("PROCESS_TRANSITION");
               
                // Creating a XML Object to Combine the Activity XML
                objXmlDoc = new XmlDocument();

                // Login to find the Start Activity and push it First
                BFS_Process_ActivityNode = objXmlDoc.CreateElement("PROCESS_ACTIVITY");
                // The start activity is the first ACTIVITY whose STARTACTIVITY text is exactly
                // "True". The comparison is case-sensitive, so "true" would not match.
                StartActivityNode = ProcessActivityNode.SelectSingleNode("ACTIVITY[STARTACTIVITY/text()='True']");

                // The incoming value of the ref parameter has already been replaced by a fresh
                // PROCESS_ACTIVITY element. That element is owned by objXmlDoc but never attached
                // to it.
                if (StartActivityNode != null)
                {
                    StartActivityID = StartActivityNode.SelectSingleNode("ACTIVITYID").InnerText;

                    // ImportNode with deep=true copies the activity and all its children into the
                    // new document. The input XML is never moved or changed.
                    BFS_Process_ActivityNode.AppendChild(objXmlDoc.ImportNode(StartActivityNode, true));

                    //Hashtable to store the already processed Activities.
                    htActivityList = new Hashtable();
                    // The Hashtable is the visited set. It stops cycles and activities with
                    // several incoming transitions from being appended twice.
                    htActivityList.Add(StartActivityID, true);

                    //When Transition List is empty, the Process has 1 or less activities.
                    if (TransitionNode != null)
                    {
                        // Outgoing transitions are found by matching the FROMACTIVITY's ACTIVITYID
                        // against the current ID, which gives the next level of the breadth-first
                        // walk.
                        TransitionNodes = TransitionNode.SelectNodes("TRANSITION[FROMACTIVITY/ACTIVITY/ACTIVITYID='" + StartActivityID + "']");

                        //After the Start Activity if found, Append the Next Level transition's Activities in the queue, so that they can be processed in sequence.
                        if (TransitionNodes.Count > 0)
                        {
                            objQueue = new Queue();

                            foreach (XmlNode objNode in TransitionNodes)
                            {
                                // Each transition must carry TOACTIVITY/ACTIVITY/ACTIVITYID. A
                                // missing one makes InnerText fail on null.
                                CurrentActivityID = objNode.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYID").InnerText;
                                objQueue.Enqueue(CurrentActivityID);
                            }

                            if (objQueue.Count > 0)
                            {
                                while (objQueue.Count > 0)
                                {
                                    // IDs come out in the order they were queued. That FIFO order
                                    // makes this breadth-first: every direct successor of the
                                    // start is appended before any of their successors.
                                    CurrentActivityID = (string)objQueue.Dequeue();
                                    CurrentActivityNode = null;

                                    // An ID can be queued more than once, for example D from both
                                    // B and C. Only the first dequeue appends it; later copies are
                                    // skipped here.
                                    if (!htActivityList.ContainsKey(CurrentActivityID))
                                    {
                                        htActivityList.Add(CurrentActivityID, true);

                                        // The transition's target ID must exist as an ACTIVITY
                                        // under PROCESS_ACTIVITY. Otherwise the lookup returns
                                        // null and ImportNode fails.
                                        CurrentActivityNode = ProcessActivityNode.SelectSingleNode("ACTIVITY[ACTIVITYID/text()='" + CurrentActivityID + "']");
                                        BFS_Process_ActivityNode.AppendChild(objXmlDoc.ImportNode(CurrentActivityNode, true));


                                        // The successors of this activity are queued after
                                        // everything already waiting. This is what keeps deeper
                                        // levels behind shallower ones.
                                        TransitionNodes = TransitionNode.SelectNodes("TRANSITION[FROMACTIVITY/ACTIVITY/ACTIVITYID='" + CurrentActivityID + "']");

                                        //Enqueue(Push) all Activities which are next in the flow. (Next Level)
                                        if (TransitionNodes.Count > 0)
                                        {
                                            foreach (XmlNode objNode in TransitionNodes)
                                            {
                                                CurrentActivityID = objNode.SelectSingleNode("TOACTIVITY/ACTIVITY/ACTIVITYID").InnerText;
                                                objQueue.Enqueue(CurrentActivityID);
                                            }
                                        }
                                    }
                                }

                                //Now the last work has to be done, adding the remaining activities.
                                StringBuilder sbFilter = new StringBuilder();
                                // The visited IDs are chained into one XPath predicate that keeps
                                // activities not yet appended. For visited A and B it becomes
                                // ACTIVITY[ACTIVITYID/text()!='A' and ACTIVITYID/text()!='B'].
                                int Count = 0;
                                // Hashtable enumeration order is unspecified. That is harmless
                                // here because the conditions are joined by "and", so their order
                                // does not change the result.
                                foreach (DictionaryEntry objEntry in htActivityList)
                                {
                                    if (Count == 0)
                                    {
                                        sbFilter.AppendFormat("ACTIVITY[ACTIVITYID/text()!='{0}'", objEntry.Key);
                                    }
                                    else
                                    {
                                        sbFilter.AppendFormat(" and ACTIVITYID/text()!='{0}'", objEntry.Key);
                                    }
                                    Count++;
                                }

                                // The start ID is always in the set, so Count is at least 1 at
                                // this point and the closing bracket is always written.
                                if (Count > 0)
                                {
                                    sbFilter.Append("]");
                                }

                                //Finding the remaining activity nodes.
                                ActivityNodes = ProcessActivityNode.SelectNodes(sbFilter.ToString());

                                //Appending the remaining activity nodes to the BFS Xml.
                                foreach (XmlNode objNode in ActivityNodes)
                                {
                                    // SelectNodes returns matches in document order, so
                                    // unreachable activities keep their original relative order
                                    // after the breadth-first part.
                                    BFS_Process_ActivityNode.AppendChild(objXmlDoc.ImportNode(objNode, true));
                                }
                            }
                        }
                        else
                        {
                            // Here the start activity has no outgoing transitions, so every other
                            // activity follows it in document order.
                            ActivityNodes = ProcessActivityNode.SelectNodes("ACTIVITY[ACTIVITYID/text()!='" + StartActivityID + "']");

                            foreach (XmlNode objNode in ActivityNodes)
                            {
                                BFS_Process_ActivityNode.AppendChild(objXmlDoc.ImportNode(objNode, true));
                            }
                        }
                    }
                    else
                    {
                        // Without any PROCESS_TRANSITION node the order is the start activity,
                        // then the rest in document order, the same as the branch above.
                        ActivityNodes = ProcessActivityNode.SelectNodes("ACTIVITY[ACTIVITYID/text()!='" + StartActivityID + "']");

                        foreach (XmlNode objNode in ActivityNodes)
                        {
                            BFS_Process_ActivityNode.AppendChild(objXmlDoc.ImportNode(objNode, true));
                        }
                    }
                }
                else
                {
                    // With no start activity the ref parameter points at the original
                    // PROCESS_ACTIVITY node, not a copy. Changes the caller makes to it therefore
                    // change the input document.
                    BFS_Process_ActivityNode = ProcessActivityNode;
                }
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion

        #region Method - InsertHTMLForSubProcessActivity()

        /// <summary>
        /// Method InsertHTMLForSubProcessActivity can be used to format a XML to support displaying all the sub process activities and id for Deliverables in Homepage; 
        /// This method will pass back an XML document which can be formatted by a horizontal stylesheet.
        /// </summary>
        /// <param name="InputXML"></param>
        /// <param name="ReturnXML"></param>
        /// <returns></returns>
        public string InsertHTMLForSubProcessActivity(string InputXML, string URL, out string ReturnXML)
        {
            // ReturnString is never assigned after this, so the method always returns null. The
            // rewritten XML is delivered only through ReturnXML.
            string ReturnString = null; 
            XmlDocument objXmlDoc = null;
            XmlNode HeaderNode = null, RootNode = null, ActivityNameNode = null, ActivityIDNode = null;

            XmlNodeList NodeList = null;
            StringBuilder objBuilder = null, objHTML = null;
            string ActivityURL = null, ActotivityName = null, ActivityID = null;

            ALSolutionCommon objALSolutionCommon = null;

            try
            {
                ReturnXML = null;

                objXmlDoc = new XmlDocument();
                objALSolutionCommon = new ALSolutionCommon();

                // InputXML must be well-formed. LoadXml throws otherwise, and the exception
                // reaches the caller.
                objXmlDoc.LoadXml(InputXML);

                RootNode = objXmlDoc.DocumentElement;

                //Removing the Header
                HeaderNode = RootNode.SelectSingleNode("Header");

                if (HeaderNode != null)
                {
                    // Only the first Header child is removed. The rows under Data stay in place.
                    RootNode.RemoveChild(HeaderNode);
                }

                // Only rows under Data/Group/Row are rewritten. Each row must have ACTIVITYID and
                // ACTIVITYNAME columns, or the InnerText reads fail on null.
                NodeList = RootNode.SelectNodes("Data/Group/Row");

                foreach (XmlNode objNode in NodeList)
                {
                    ActivityID = objNode.SelectSingleNode("Column[@Name = 'ACTIVITYID']").InnerText;

                    ActivityNameNode = objNode.SelectSingleNode("Column[@Name = 'ACTIVITYNAME']");
                    ActotivityName = ActivityNameNode.InnerText;

                    objBuilder = new StringBuilder();
                    // The activity ID is appended directly to URL, so URL must end where the ID
                    // belongs. For example, "Activity.aspx?ID=" and ID 42 give
                    // "Activity.aspx?ID=42" before encoding.
                    objBuilder.AppendFormat("{0}{1}", URL, ActivityID);

                    // The whole link is passed through EncodeURLForResponseRedirects before it
                    // goes into the href attribute.
                    ActivityURL = objALSolutionCommon.EncodeURLForResponseRedirects(objBuilder.ToString());

                    objHTML = new StringBuilder();

                    objHTML.AppendFormat("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\">");
                    objHTML.AppendFormat("<tr>");
                    objHTML.AppendFormat("<td valign=\"middle\">");
                    // A 30px-wide spacer image indents the link. The image path is built from
                    // TenantName and ThemeName, so both must be set on the facade.
                    objHTML.AppendFormat("<img src=\"/{0}/App_Themes/{1}/Images/spacer.gif\" alt=\"\" width=\"30px\" height=\"1px\"/>", TenantName, ThemeName);
                    // The displayed name goes through TrimAndReplaceSpecialChars before it is
                    // placed between the anchor tags.
                    objHTML.AppendFormat("<a href=\"{0}\" class=\"TextLink\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                    objHTML.AppendFormat("</td>");
                    objHTML.AppendFormat("</tr>");
                    objHTML.AppendFormat("</table>");

                    // Setting InnerText stores the markup as text, so the serialized XML carries
                    // it escaped (&lt;table...). The horizontal stylesheet receives it as a string
                    // value.
                    ActivityNameNode.InnerText = objHTML.ToString();

                    objHTML = null;
                }               

                // OuterXml serializes the whole document, including the Data rows rewritten above
                // but without the removed Header.
                ReturnXML = objXmlDoc.OuterXml;

                return ReturnString;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion          

        #region Method - InsertHTMLForActivity_Ex()

        /// <summary>
        /// This method can be used to format a XML to support displaying all the sub process activities 
        /// and id for Deliverables in Homepage; 
        /// This method will pass back an XML document which can be formatted by a horizontal stylesheet.
        /// The difference between this and the method earlier is, that this is handling the Edit case when
        /// processing is to be supported, such that the current node is set to selected first level node.
        /// also this is taking care of handling deletion form the deliverable management page and showing
        /// the popup.
        /// In the Deliverables Growth process - the User can specify to go back and change the process also.
        /// hence this method is REQUIRED.
        /// </summary>
        /// <param name="InputXML"></param>
        /// <param name="ExpandButtonID"></param>
        /// <param name="Level"></param>
        /// <param name="DeletePopUpID"></param>
        /// <param name="CancelPopUpID"></param>
        /// <param name="ParentDivID"></param>
        /// <param name="ReturnXML"></param>
        /// <returns></returns>
        public string InsertHTMLForActivity_Ex(string InputXML, string ExpandButtonID, int Level, string DeletePopUpID, string CancelPopUpID, string ParentDivID, string CopyDelPopUpId, out string ReturnXML)
        {
            // ReturnString stays null on success and holds error XML only when the ACTIVITYNAME
            // header column is missing. ReturnXML is produced in both cases.
            string ReturnString = null;

            XmlDocument objXmlDoc = null;
            XmlNode HeaderNode = null, RootNode = null, ActivityNameNode = null, URLAttrNode = null, StatusNode = null;
            XmlNode WFProcessIDNode = null;
            XmlNodeList NodeList = null;
            StringBuilder objBuilder = null, objHTML = null;
            string ActivityURL = null, ActotivityName = null;
            string ActivityID = null, Status = null;
            string WfProcessID = null;
            int Indent = 0;

            XmlNode DueDateNode = null;           
            DateTime DueDate;
            bool IsDueDateOver = false;           
            XmlNode StartModeNode = null;
            bool IsAutoTask = false;
            XmlNode LoginNameNode = null;


            try
            {
                ReturnXML = null;

                objXmlDoc = new XmlDocument();
                new ALSolutionCommon();

                objXmlDoc.LoadXml(InputXML);

                RootNode = objXmlDoc.DocumentElement;

                // Update for the Deliverable Growth
                // Add a HTML Property in the Header for the activity - so that each activity will be transformed to 
                // HTML - for horizontal formatting of the data.
                // Setting UIType=HTML
                HeaderNode = RootNode.SelectSingleNode("Header/Column[@Name = 'ACTIVITYNAME']");

                // Without the header column no row is touched. The error is returned and ReturnXML
                // still receives the unchanged document.
                if (HeaderNode != null)
                {
                    // The UIType attribute is changed only if it already exists; it is never
                    // added. The header then tells the stylesheet that this column holds HTML.
                    XmlNode attrUI_Type = HeaderNode.Attributes.GetNamedItem("UIType");

                    if (attrUI_Type != null)
                    {
                        attrUI_Type.InnerText = "HTML";
                    }


                    NodeList = RootNode.SelectNodes("Data/Group/Row");
                    // Indent applies only to rows at levels other than 1. For example, Level 3
                    // gives a 45px spacer in front of each row.
                    Indent = 15 * Level;

                    foreach (XmlNode objNode in NodeList)
                    {
                        ActivityID = objNode.SelectSingleNode("Column[@Name = 'ACTIVITYID']").InnerText;
                        

                        ActivityNameNode = objNode.SelectSingleNode("Column[@Name = 'ACTIVITYNAME']");

                        // Every row must have a STATUS column; a missing one fails on null. Status
                        // is compared after ToUpper, so "Active" and "ACTIVE" behave the same.
                        Status = objNode.SelectSingleNode("Column[@Name = 'STATUS']").InnerText;

                        DueDateNode = objNode.SelectSingleNode("Column[@Name = 'DUEDATE']");

                        StartModeNode = objNode.SelectSingleNode("Column[@Name = 'STARTMODE']");
                        // A row counts as an automatic task when STARTMODE is "AUTOMATIC" in any
                        // case and the row has no LOGINNAME column. Such rows get the auto-task
                        // icon in the branches that draw it.
                        if (StartModeNode != null)
                        {
                            if (StartModeNode.InnerText.ToUpper() == "AUTOMATIC")
                            {
                                //Login Name - for Auto Logic.

                                LoginNameNode = objNode.SelectSingleNode("Column[@Name = 'LOGINNAME']");
                                // InnerText on an existing node does not return null, so in
                                // practice only a missing LOGINNAME column sets the flag.
                                if (LoginNameNode == null || LoginNameNode.InnerText == null)
                                {
                                    IsAutoTask = true;
                                }
                            }

                        }

                        if (DueDateNode != null)
                        {
                            // The DUEDATE column carries Year, Month and Day attributes.
                            // Out-of-range values, such as Month 13, make the DateTime constructor
                            // throw.
                            DueDate = new DateTime(Convert.ToInt32(DueDateNode.Attributes.GetNamedItem("Year").InnerText),
                                                   Convert.ToInt32(DueDateNode.Attributes.GetNamedItem("Month").InnerText),
                                                   Convert.ToInt32(DueDateNode.Attributes.GetNamedItem("Day").InnerText));

                            // A row is overdue only when its due date is strictly before today. A
                            // due date of yesterday is overdue; a due date of today is not.
                            if (DateTime.Compare(DueDate, DateTime.Today) < 0)
                            {
                                IsDueDateOver = true;
                            }

                        }


                        // The link target comes from a Url attribute on the ACTIVITYNAME cell.
                        // When the attribute is absent, the name is shown as a span instead of a
                        // link.
                        URLAttrNode = ActivityNameNode.Attributes.GetNamedItem("Url");

                        if (URLAttrNode != null)
                        {
                            ActivityURL = URLAttrNode.Value;
                        }



                        ActotivityName = ActivityNameNode.InnerText;

                        WfProcessID = null;
                        // WORKFLOWPROCESSID is optional. WfProcessID is cleared first, so a value
                        // from an earlier row is never passed to this row's popup handlers.
                        WFProcessIDNode = objNode.SelectSingleNode("Column[@Name = 'WORKFLOWPROCESSID']");

                        if (WFProcessIDNode != null)
                        {
                            WfProcessID = WFProcessIDNode.InnerText;
                        }

                        
                        ((XmlElement)objNode).SetAttribute("IsDisabled", "true");

                        // Every row has already been marked IsDisabled="true". Only first-level
                        // rows with status NEW or DRAFT are switched back to "false".
                        if (Level == 1)
                        {
                          
                            if (Status.ToUpper() == "NEW" || Status.ToUpper() == "DRAFT")
                            {
                                ((XmlElement)objNode).SetAttribute("IsDisabled", "false");
                            }

                           
                            // NEW or DRAFT rows get the delete/edit popup only when a
                            // DeletePopUpID is supplied. Otherwise they fall through to the copy
                            // or plain branches below.
                            if ((Status.ToUpper() == "NEW" || Status.ToUpper() == "DRAFT") && !string.IsNullOrEmpty(DeletePopUpID))
                            {
                                objBuilder = new StringBuilder(100);

                                //show popup with delete and edit.

                                objBuilder.Append("<div onmouseover=\"HideActivity_DeletePopup('" + DeletePopUpID + "', '" + ParentDivID + "');\">");

                                objBuilder.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">");

                                objBuilder.Append("<tr><td valign=\"middle\" style='width: 1%;'>");
                                // The plus image calls the client-side Expand function with the
                                // expand button ID and this activity's ID.
                                objBuilder.AppendFormat("<a href=\"javascript:Expand('{0}', '{1}')\" class=\"TextLinkBold\">", ExpandButtonID, ActivityID);
                                objBuilder.AppendFormat("<img src=\"/{0}/App_Themes/{1}/Images/plus.gif\" alt=\"\" style='border: 0;'/>", TenantName, ThemeName);
                                objBuilder.Append("</a></td>");


                                if (ActivityURL != null)
                                {
                                    objBuilder.Append("<td valign=\"top\" style='width: 89%;'>");
                                    objBuilder.AppendFormat("<a href=\"{0}\" class=\"TextLinkBold\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    objBuilder.Append("</td>");
                                }
                                else
                                {
                                    objBuilder.Append("<td valign=\"top\" style='width: 89%;'>");
                                    objBuilder.AppendFormat("<span class=\"TextBoldBlack\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    objBuilder.Append("</td>");

                                }

                                // The click handler receives the activity ID, the popup ID, the
                                // parent div ID and the workflow process ID. WfProcessID may be
                                // null, which writes an empty string between the quotes.
                                objBuilder.AppendFormat("<td style='width: 5%;' onclick=\"ShowActivityPopUpForDelete(event, '" + ActivityID + "', '" + DeletePopUpID + "', '" + ParentDivID + "','" + WfProcessID + "');\">");

                                objBuilder.AppendFormat("<img id='ID_Edit_Del_ActivityPopup' src='../../App_Themes/{0}/Images/ico_Popup.gif' alt=\"\" style='border: 0;'/>", ThemeName);
                                objBuilder.Append("</td><td style='width: 5%;'></td></tr></table></div>");
                            }
                            else if (Status.ToUpper() == "ACTIVE" && !string.IsNullOrEmpty(CancelPopUpID))
                            {
                                // This branch is for ACTIVE first-level rows when a CancelPopUpID
                                // is supplied. It uses the same layout as the delete branch, but
                                // the popup opened is the cancel popup.
                                objBuilder = new StringBuilder();
                                objBuilder.AppendFormat("<div onmouseover=\"HideActivity_DeletePopup('" + CancelPopUpID + "', '" + ParentDivID + "');\">");

                                objBuilder.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">");
                                objBuilder.Append("<tr>");
                                objBuilder.AppendFormat("<td valign=\"top\" style='width: 1%;'>");

                                objBuilder.AppendFormat("<a href=\"javascript:Expand('{0}', '{1}')\" class=\"TextLinkBold\">", ExpandButtonID, ActivityID);
                                objBuilder.AppendFormat("<img src=\"/{0}/App_Themes/{1}/Images/plus.gif\" alt=\"\" style='border: 0;'/>", TenantName, ThemeName);
                                objBuilder.Append("</a></td>");

                                if (ActivityURL != null)
                                {
                                    objBuilder.Append("<td valign=\"top\" style='width: 89%;'>");
                                    // Overdue active rows use the WarLinkBold class. The delete
                                    // branch above ignores the due date, because NEW and DRAFT
                                    // rows never reach this check.
                                    if (IsDueDateOver)
                                    {
                                        objBuilder.AppendFormat("<a href=\"{0}\" class=\"WarLinkBold\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    else
                                    {
                                        objBuilder.AppendFormat("<a href=\"{0}\" class=\"TextLinkBold\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    objBuilder.Append("</td>");
                                }
                                else
                                {
                                    objBuilder.Append("<td valign=\"top\" style='width: 89%;'>");

                                    if (IsDueDateOver)
                                    {
                                        objBuilder.AppendFormat("<span class=\"WarLinkBold\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    else
                                    {
                                        objBuilder.AppendFormat("<span class=\"TextBoldBlack\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    objBuilder.Append("</td>");
                                }

                                // The same client handler as in the delete branch is used, but it
                                // is given the cancel popup's ID.
                                objBuilder.AppendFormat("<td style='width: 5%;' onclick=\"ShowActivityPopUpForDelete(event, '" + ActivityID + "', '" + CancelPopUpID + "', '" + ParentDivID + "','" + WfProcessID + "');\">");

                                objBuilder.AppendFormat("<img id='ID_Edit_Del_ActivityPopup' src='../../App_Themes/{0}/Images/ico_Popup.gif' alt=\"\" style='border: 0;'/>", ThemeName);
                                objBuilder.AppendFormat("</td><td style='width: 5%;'></td></tr></table></div>");
                            }
                            //consider the copy case for CopyWorkflow type deliverables. ie if going and changing the parent deliverable's process update this also.
                            else if(!string.IsNullOrEmpty(CopyDelPopUpId))
                            {
                                // This branch is reached when neither popup above applies and a
                                // CopyDelPopUpId is supplied. Any status can get here, including
                                // NEW, DRAFT or ACTIVE rows whose popup ID was empty.
                                objBuilder = new StringBuilder(100);


                                objBuilder.Append("<div>");
                                objBuilder.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">");
                                objBuilder.Append("<tr>");
                                objBuilder.Append("<td valign=\"middle\" style='width: 1%;'>");

                                objBuilder.AppendFormat("<a href=\"javascript:Expand('{0}', '{1}')\" class=\"TextLinkBold\">", ExpandButtonID, ActivityID);
                                objBuilder.AppendFormat("<img src=\"/{0}/App_Themes/{1}/Images/plus.gif\" alt=\"\" style='border: 0;'/>", TenantName, ThemeName);

                                objBuilder.AppendFormat("</a>");
                                objBuilder.AppendFormat("</td>");


                                if (ActivityURL != null)
                                {
                                    objBuilder.AppendFormat("<td valign=\"top\" style='width: 89%;'>");
                                    objBuilder.AppendFormat("<a href=\"{0}\" class=\"TextLinkBold\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    objBuilder.AppendFormat("</td>");

                                }
                                else
                                {
                                    objBuilder.AppendFormat("<td valign=\"top\" style='width: 89%;'>");
                                    objBuilder.AppendFormat("<span class=\"TextBoldBlack\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    objBuilder.AppendFormat("</td>");
                                   

                                }

                                // The copy popup handler receives the workflow process ID first,
                                // followed by the copy popup ID and the parent div ID.
                                objBuilder.Append("<td style='width: 5%;' onclick=\"ShowPopupForCopyDeliverable(event,'" + WfProcessID + "','" + CopyDelPopUpId + "','" + ParentDivID + "');\">");

                                objBuilder.AppendFormat("<img id='ID_Edit_Del_ActivityPopup' src='../../App_Themes/{0}/Images/ico_Popup.gif' alt=\"\" style='border: 0;'/>", ThemeName);
                                objBuilder.Append("</td><td style='width: 5%;'></td></tr></table></div>");

                            }
                            
                            else //active cancel case
                            {
                                // This is the last first-level branch: a row with no applicable
                                // popup ID. It draws no popup cell, and instead shows the
                                // auto-task icon when the row is automatic.
                                objBuilder = new StringBuilder(100);
                              
                                objBuilder.Append("<div>");
                                objBuilder.Append("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">");
                                objBuilder.Append("<tr>");
                                objBuilder.Append("<td valign=\"middle\" style='width: 1%;'>");                              
                                
                                objBuilder.AppendFormat("<a href=\"javascript:Expand('{0}', '{1}')\" class=\"TextLinkBold\">", ExpandButtonID, ActivityID);
                                objBuilder.AppendFormat("<img src=\"/{0}/App_Themes/{1}/Images/plus.gif\" alt=\"\" style='border: 0;'/>", TenantName, ThemeName);

                                objBuilder.AppendFormat("</a>");
                                objBuilder.AppendFormat("</td>");


                                if (ActivityURL != null)
                                {
                                    objBuilder.AppendFormat("<td valign=\"top\" style='width: 89%;'>");
                                    // The warning class needs both ACTIVE status and an overdue
                                    // date, since statuses other than ACTIVE can also reach this
                                    // branch.
                                    if (Status.ToUpper() == "ACTIVE" && IsDueDateOver != false)
                                    {
                                        objBuilder.AppendFormat("<a href=\"{0}\" class=\"WarLinkBold\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    else
                                    {
                                        objBuilder.AppendFormat("<a href=\"{0}\" class=\"TextLinkBold\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    objBuilder.AppendFormat("</td>");

                                }
                                else
                                {
                                    objBuilder.AppendFormat("<td valign=\"top\" style='width: 89%;'>");
                                    if (Status.ToUpper() == "ACTIVE" && IsDueDateOver != false)
                                    {
                                        objBuilder.AppendFormat("<span class=\"WarLinkBold\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    else
                                    {
                                        objBuilder.AppendFormat("<span class=\"TextBoldBlack\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                    }
                                    objBuilder.AppendFormat("</td>");

                                }
                                // The auto-task icon fills the first 5% cell. When there is no
                                // icon, an empty self-closed cell keeps the column widths aligned
                                // with the other rows.
                                if (IsAutoTask)
                                {
                                    objBuilder.Append("<td style='width:5%'>");
                                    objBuilder.AppendFormat("<img id=\"ID_AUTO_TASK_ICON\" src=\"/{0}/App_Themes/{1}/Images/ico_auto.gif\" alt=\"\" style='border:0;'/>", TenantName, ThemeName);
                                    objBuilder.AppendFormat("</td>");
                                }
                                else
                                {
                                    objBuilder.Append("<td style='width: 5%;'/>");
                                }

                                objBuilder.Append("<td style='width: 5%;'></td></tr></table></div>");
                              
                            }
                        }
                        else
                        {

                            // Rows below level 1 get no expand button and no popup. Only the
                            // indent, the name and the optional auto-task icon are drawn.
                            objBuilder = new StringBuilder();
                            objBuilder.AppendFormat("<div>");

                            objBuilder.AppendFormat("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">");
                            objBuilder.AppendFormat("<tr>");
                            objBuilder.AppendFormat("<td style='width:1%;'>");
                            // The format indexes are out of order on purpose: {1} is the Indent
                            // width and {2} is the theme, so the arguments must stay TenantName,
                            // Indent, ThemeName.
                            objBuilder.AppendFormat("<img src=\"/{0}/App_Themes/{2}/Images/spacer.gif\" width=\"{1}px\" alt=\"\" style='border: 0;' height=\"1\"/>", TenantName, Indent, ThemeName);
                            objBuilder.AppendFormat("</td>");
                            objBuilder.AppendFormat("<td valign=\"top\" align=\"left\" style='width:94%;'>");

                            if (ActivityURL != null)
                            {
                                // Child rows use the non-bold WarLink and TextLink classes. The
                                // warning style again needs both overdue and ACTIVE.
                                if (IsDueDateOver && Status.ToUpper() == "ACTIVE")
                                {
                                    objBuilder.AppendFormat("<a href=\"{0}\" class=\"WarLink\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                }
                                else
                                {
                                    objBuilder.AppendFormat("<a href=\"{0}\" class=\"TextLink\">{1}</a>", ActivityURL, ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                }

                            }
                            else
                            {
                                if (IsDueDateOver && Status.ToUpper() == "ACTIVE")
                                {
                                    objBuilder.AppendFormat("<span class=\"WarLink\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                }
                                else
                                {
                                    objBuilder.AppendFormat("<span class=\"Text\">{0}</span>", ALSpecialCharHandling.TrimAndReplaceSpecialChars(ActotivityName));
                                }

                            }

                            // Both paths close the name cell and open a 5% cell. The closing tags
                            // appended just after this are shared, so the icon and the empty cell
                            // both end up properly closed.
                            if (IsAutoTask)
                            {
                                objBuilder.Append("</td>");
                                objBuilder.Append("<td style='width:5%'>");
                                objBuilder.AppendFormat("<img id=\"ID_AUTO_TASK_ICON\" src=\"/{0}/App_Themes/{1}/Images/ico_auto.gif\" alt=\"\" style='border:0;'/>", TenantName, ThemeName);
                            }
                            else
                            {
                                objBuilder.AppendFormat("</td>");
                                objBuilder.Append("<td style='width: 5%;'>");
                            }

                            

                            objBuilder.AppendFormat("</td>");
                            objBuilder.AppendFormat("</tr>");
                            objBuilder.AppendFormat("</table>");

                            objBuilder.AppendFormat("</div>");

                        }

                        // As in InsertHTMLForSubProcessActivity, the markup is stored as escaped
                        // text in the ACTIVITYNAME cell, where the stylesheet reads it because
                        // UIType is HTML.
                        ActivityNameNode.InnerText = objBuilder.ToString();

                        objBuilder = null;
                        // The flags are declared outside the loop, so they are reset here.
                        // Otherwise one overdue or automatic row would mark every row after it.
                        IsDueDateOver = false;
                        IsAutoTask = false;

                    }//end for each
                }
                else 
                {
                    // The localized error is returned in place of null. The loop never ran, so no
                    // rows were rewritten.
                    ReturnString = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_HeaderColumnForTheActivityNameNotFound"));                    
                }
              
                    // ReturnXML is serialized on both paths, so callers always get a document back
                    // even when the return string is error XML.
                    ReturnXML = objXmlDoc.OuterXml;

                    return ReturnString;
            }
            catch (Exception objException)
            {
                throw objException;
            }
        }

        #endregion
    }

    #endregion

}
