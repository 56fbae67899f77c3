/*
 * Answers remote calls for a resource-category planning screen, and each call returns an XML
 * string: the category and fiscal-year tree, chart data for one category and date window, saved
 * allocation and unavailability batches, unavailability screen data, and personalization filters.
 * Methods that search or save first copy Session fields into the instance properties. The private
 * search builders read SessionID, UserID, TenantName and Language from those properties, not from
 * a Session argument. Searches are XML strings sent to SearchConfiguration.GetHierarchialData. It
 * returns a status that is null or empty on success and fills the result through a ref string.
 * Failures are passed back as text inside an ERROR element.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.Globalization;
using System.Data;
using System.IO;
using System.Linq;

using FluorineFx;
using System.Xml.Linq;
using System.Xml.XPath;

using Welbeza.Solutions.Facade.ResourceManagementFacade;
using Welbeza.Solutions.Facade.CommonFacade;


namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement
{
    /// <summary>
    /// FluorineFx's RemotingService attribute exposes the public methods as remote operations. The
    /// instance properties are the state that a public method shares with the private helpers it
    /// calls, so a helper sees whatever the latest session copy on this instance put there.
    /// </summary>
    [RemotingService()]
    public class CategoryViewRemoteService
    {

        /// <summary>
        /// Starts as "StrategicPlanner". It is overwritten from the session by
        /// GetResourceAllocationsForResourceCategory, UpdateAllocations,
        /// UpdateUnAvailabilityForResource and GetUnAvailabilityDataForUnAvailabilityScreen.
        /// PersonalizeCurrentView reads SolutionName without refreshing it, so it gets this default
        /// or the value left by an earlier call on the same instance.
        /// </summary>
        private string m_SolutionName = "StrategicPlanner";

        #region Properties

        // Get set for Session and Search variables
        private string m_SessionID;
        /// <summary>
        /// Filled from the Session at the top of the methods that search or save.
        /// GetAllocationsForResourceCategory, GetMarketingActivities and the data objects built
        /// with SessionID, UserID, TenantName and Language read them, so the copy has to happen
        /// before those calls.
        /// </summary>
        private string m_UserID;
        private string m_TenantName;
        private string m_Language;
        private string m_ScreenName;
        private string m_ControlID;

        public string SessionID
        {
            get { return m_SessionID; }
            set { m_SessionID = value; }
        }

        public string UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; }
        }

        public string TenantName
        {
            get { return m_TenantName; }
            set { m_TenantName = value; }
        }

        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }

        public string SolutionName
        {
            get { return m_SolutionName; }
            set { m_SolutionName = value; }
        }

        public string ScreenName
        {
            get { return m_ScreenName; }
            set { m_ScreenName = value; }
        }

        public string ControlID
        {
            get { return m_ControlID; }
            set { m_ControlID = value; }
        }

        #endregion


        /// <summary>
        /// <para/> This method retrieves all Resource Categories to be shown in the left tree as XML. 
        /// <para/> It also retrieves the FiscalYear List which has also to be displayed in the left tree.
        /// </summary>
        /// <param name="session">WelbeZa session</param>
        /// <returns>XML of all Resource Categories which have association with Resource Defns</returns>
        public string GetAllNamedHierarchy(Session session)
        {
            // One CommonService serves both the category list and the current fiscal year.
            // GetFiscalYearList builds its own CommonService from the same session.
            CommonService serviceObj = new CommonService(session);

            // The category list can be narrowed by a RESCATID filter stored in the session's
            // personalization. See GetAllResourceCategories for how that filter value is wrapped
            // before it is passed on.
            string strNH_ResourceCategory = GetAllResourceCategories(session, serviceObj);
            string str_CurrFiscalYr = serviceObj.GetCurrentFiscalYear();
            // The fiscal years go under a NAMEDHIERARCHY named FISCALYEAR. Its CurrentFiscalYear
            // attribute carries the year returned by GetCurrentFiscalYear, placed into the
            // single-quoted attribute as it is.
            string strNH_FiscalYear = "<NAMEDHIERARCHY Name='FISCALYEAR' CurrentFiscalYear='" + str_CurrFiscalYr + "'>" + GetFiscalYearList(session) + "</NAMEDHIERARCHY>";

            // Both hierarchies share one ROOT, categories first and fiscal years second, so the
            // caller gets a single XML document.
            string strNH_XML = "<ROOT>" + strNH_ResourceCategory + strNH_FiscalYear + "</ROOT>";

            return strNH_XML;
        }

        /// <summary>
        /// <para/> This method retrieves the plan denpending on the FiscalYear (str_FiscalYr)
        /// </summary>
        /// <param name="str_FiscalYr">Fiscal Year</param>
        /// <param name="session">Session</param>
        /// <returns></returns>
        public string GetPlanListforFiscalYr(string str_FiscalYr, Session session)
        {
            string strPlanList = null;
            CommonService serviceObj = new CommonService(session);
            // Passes the fiscal year straight to CommonService and returns its result unchanged.
            strPlanList = serviceObj.GetPlanListforFiscalYr(str_FiscalYr);
            return strPlanList;
        }

        /// <summary>
        /// <para/> 1. This method retrieves all allocations for a given PlanIDList, a Resource Category(resCatId), a start and end date. <para/>
        /// 2. Also it checks in the Personalization and Personalizes and retrieves the settings <para/>
        /// </summary>
        /// <param name="PlanIDList">List of Plan ID's</param>
        /// <param name="resCatId">Resource Category ID</param>
        /// <param name="startDateStr">Start Date</param>
        /// <param name="endDateStr">End Date</param>
        /// <param name="isPersonalize">Is Personalization Required</param>
        /// <param name="session">Session object</param>
        /// <returns>XML which is used to show the 4 tabs (Available, Waitlisted, Tentative and Unavailabilty)</returns>
        public string GetResourceAllocationsForResourceCategory(string PlanIDList, string resCatId, string startDateStr, string endDateStr, bool isPersonalize, bool isPlanSelected, Session session)
        {
            // All seven properties are refreshed here. ScreenName, ControlID and SolutionName are
            // needed by the personalization save further down. SessionID, UserID, TenantName and
            // Language are read by the search helpers and by the infrastructure object.
            SessionID = session.SessionID;
            Language = session.Language;
            TenantName = session.Tenant;
            UserID = session.UserID;
            ScreenName = session.ScreenName;
            SolutionName = session.SolutionName;
            ControlID = session.ControlID;

            // Local copy of the stored personalization. When isPersonalize is true it is replaced
            // by the saved string. Whatever it holds at the end, null included, is appended to the
            // response as it is.
            string PersonalizationXML = session.PersonalizationXML;
            string BUPlanMapXML = session.BUPlanMapXML;

            string allocationsXML = null;
            XDocument allocationsXMLDoc = null;
            XDocument xDoc_ActivityList = null;
            XDocument xDoc_FilterList = null;
            XDocument xDoc_AllocationList = null;
            XDocument xDoc_ResReqList = null;
            XDocument xDoc_UnavailList = null;
            IEnumerable<XElement> xQry_ResCat;
            string str_ResCatID = "";
            IEnumerable<XElement> xQry_ResDef;

            string str_JoinedActIDs = "";

            string chartDataXML = null;

            string str_ListXML = null;

            // The plan map is parsed before anything else. A null or malformed BUPlanMapXML throws
            // here even when PlanIDList is empty.
            XDocument xDoc_BUPlanMap = XDocument.Parse(BUPlanMapXML);
            // Runs before Localization.GetString is used for the obsolete label appended to
            // resource names in the loop below.
            Welbeza.Localization.SetCultureForPage(Language, TenantName);

            // Plan list will be null/empty in case of personalization.
            if (PlanIDList == null)
                PlanIDList = "";

            string[] arr_PlanID;
            XElement xEle_PlanID = null;

            string PlanValidIDList = "";            
            // Keeps only the plan IDs that appear as a Plan element with a matching id attribute
            // in the plan map. Example: PlanIDList "10,,20,30" splits to 10, 20 and 30 because
            // empty entries are dropped. With a map holding plans 10 and 30, PlanValidIDList
            // becomes "10,30,", then "10,30" once the trailing comma is cut. Matching is exact
            // string comparison, so " 20" with a leading space would not match "20".
            arr_PlanID = PlanIDList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < arr_PlanID.Length; i++)
            {
                string str_PlanID = arr_PlanID[i];
                // Casting a missing attribute to string yields null, so Plan elements without an
                // id never match. FirstOrDefault gives null when no plan matches, and that ID is
                // dropped.
                xEle_PlanID = xDoc_BUPlanMap.Root.Elements("Plan").FirstOrDefault(p => (string)p.Attribute("id") == str_PlanID);

                if (xEle_PlanID != null)
                {
                    PlanValidIDList += arr_PlanID[i] + ",";
                }
            }

            // Drops the trailing comma left by the loop. An empty list stays empty, and then the
            // chart is not built.
            if (PlanValidIDList.Length > 0)
                PlanValidIDList = PlanValidIDList.Substring(0, (PlanValidIDList.Length - 1));
            
            // With no valid plan the chart is skipped. chartDataXML stays null, and the response
            // holds only the number formatting and the personalization. The personalization step
            // below still runs in that case.
            if (!string.IsNullOrEmpty(PlanValidIDList))
            {
                // Only the out XML is used. It has to parse as a document whose root lists
                // RESOURCECAT elements nested the way GetAllocationsForResourceCategory requests
                // them.
                GetAllocationsForResourceCategory(PlanValidIDList, resCatId, startDateStr, endDateStr, out allocationsXML);
                allocationsXMLDoc = XDocument.Parse(allocationsXML);   
                // Empty containers that collect parsed Event elements for the chart. The request
                // list reuses the ALLOCATIONLIST root name. In the chart the two lists are told
                // apart only by the Data element that wraps each one.
                xDoc_ActivityList = XDocument.Parse("<ACTIVITYLIST></ACTIVITYLIST>");
                xDoc_FilterList = XDocument.Parse("<RESOURCEDEFLIST></RESOURCEDEFLIST>");
                xDoc_AllocationList = XDocument.Parse("<ALLOCATIONLIST></ALLOCATIONLIST>");
                xDoc_UnavailList = XDocument.Parse("<UNAVAILABILITYLIST></UNAVAILABILITYLIST>");
                xDoc_ResReqList = XDocument.Parse("<ALLOCATIONLIST></ALLOCATIONLIST>");

                // Walks the search hierarchy: each RESOURCECAT, then
                // RESOURCECAT_RESOURCE/RESOURCEDEF with their allocations and unavailabilities,
                // then RESCAT_RESREQUEST/RESOURCEREQUEST. Element(...).Value throws
                // NullReferenceException when a child is missing, so every selected field has to
                // be present in the search output.
                xQry_ResCat = allocationsXMLDoc.Root.Elements("RESOURCECAT");            
                foreach (XElement xEle_ResCat in xQry_ResCat)
                {
                    // Get Resource Category Details
                    str_ResCatID = xEle_ResCat.Element("RESOURCECATID").Value;
                    string str_ResCatName = xEle_ResCat.Element("RESOURCECATNAME").Value;
                                    
                    // Get Resource Definition List under the Resource Category
                    xQry_ResDef = xEle_ResCat.XPathSelectElements("RESOURCECAT_RESOURCE/RESOURCEDEF");
                    // Reused across resource definitions. Each value is overwritten on every pass
                    // before it is placed into an Event.
                    string event_Resourcetab = null, strResDefID = null, strResDefName = null,
                    strResDefAvailSunday = null, strResDefAvailMonday = null, strResDefAvailTuesday = null, strResDefAvailWednesday = null,
                    strResDefAvailThursday = null, strResDefAvailFriday = null, strResDefAvailSaturday = null, strResDefIsObsolete = null;

                    IEnumerable<XElement> resdefAllocation;
                    foreach (XElement xEle_ResDef in xQry_ResDef)
                    {
                        // Every resource definition must carry its ID, name, the seven AVAIL_ON
                        // weekday flags and ISOBSOLETE. They are copied into attributes of the
                        // filter-list Event so the chart has the weekday availability of each
                        // resource.
                        strResDefID = xEle_ResDef.Element("RESOURCEDEFID").Value;
                        strResDefName = xEle_ResDef.Element("RESDEFNAME").Value;

                        strResDefAvailSunday = xEle_ResDef.Element("AVAIL_ON_SUNDAY").Value;
                        strResDefAvailMonday = xEle_ResDef.Element("AVAIL_ON_MONDAY").Value;
                        strResDefAvailTuesday = xEle_ResDef.Element("AVAIL_ON_TUESDAY").Value;
                        strResDefAvailWednesday = xEle_ResDef.Element("AVAIL_ON_WEDNESDAY").Value;
                        strResDefAvailThursday = xEle_ResDef.Element("AVAIL_ON_THURSDAY").Value;
                        strResDefAvailFriday = xEle_ResDef.Element("AVAIL_ON_FRIDAY").Value;
                        strResDefAvailSaturday = xEle_ResDef.Element("AVAIL_ON_SATURDAY").Value;

                        strResDefIsObsolete = xEle_ResDef.Element("ISOBSOLETE").Value;
                        // ISOBSOLETE "1" appends the localized obsolete label in parentheses. This
                        // happens before encoding, so the label goes through the same character
                        // encoding as the name.
                        if (strResDefIsObsolete == "1")
                        {
                            strResDefName = strResDefName + " (" + Localization.GetString("ALResource", TenantName, "Obsolete_Shared") + ")";
                        }

                        // Encoding special characters
                        ALSolutionCommon.EncodeSpecialCharacters(ref strResDefName);
                        // Only the name passes through EncodeSpecialCharacters. The ID, the day
                        // flags and the obsolete flag go into the single-quoted attributes as
                        // read. The string is then parsed back into an XElement for the filter
                        // list.
                        event_Resourcetab = "<Event id='" + strResDefID + "' objectname='" + strResDefName + "' availsunday='" + strResDefAvailSunday +
                                            "' availmonday='" + strResDefAvailMonday + "' availtuesday='" + strResDefAvailTuesday +
                                            "' availwednesday='" + strResDefAvailWednesday + "' availthursday='" + strResDefAvailThursday +
                                            "' availfriday='" + strResDefAvailFriday + "' availsaturday='" + strResDefAvailSaturday +
                                            "' isobsolete='" + strResDefIsObsolete + "'></Event>";
                        xDoc_FilterList.Root.Add(XElement.Parse(event_Resourcetab));  

						//Adding the UnAvailabilty in the UnAvailabilty List
                        AddResourceUnavailabilty(xEle_ResDef, strResDefID, ref xDoc_UnavailList);
                        
                        // For each Resource definition, get all the allocations
                        resdefAllocation = xEle_ResDef.XPathSelectElements("RESOURCEDEFALLOCATION/ALLOCATION");
                        // GetAllocationNode returns null for an allocation that lacks an activity
                        // or a request ID, and those are left out of the allocation list. It also
                        // appends each activity ID it meets to str_JoinedActIDs through the ref
                        // argument.
                        foreach (XElement xEle_Allocation in resdefAllocation)
                        {
                            event_Resourcetab = GetAllocationNode(xEle_Allocation, str_ResCatID, strResDefID, ref str_JoinedActIDs );

                            if (!string.IsNullOrEmpty(event_Resourcetab))
                            {
                                xDoc_AllocationList.Root.Add(XElement.Parse(event_Resourcetab));
                            }
                        }
                    }

                    // Get all the Resource Requests which dont have any allocated Resources
                    IEnumerable<XElement> resReqList = xEle_ResCat.XPathSelectElements("RESCAT_RESREQUEST/RESOURCEREQUEST");
                    foreach(XElement xEle_Request in resReqList)
                    {
                        // Each request becomes one Event in the request list. GetRequestNode
                        // always returns markup, so no null check is needed, and it adds the
                        // request's activity IDs to the same joined list.
                        event_Resourcetab = GetRequestNode(xEle_Request, str_ResCatID, ref str_JoinedActIDs );
                        xDoc_ResReqList.Root.Add(XElement.Parse(event_Resourcetab));
                    }
                }

                StringBuilder sb = new StringBuilder();

                // Get all Holidays and Weekends for display in GUI
                CommonService serviceObj = new CommonService(session);
                // Holidays and weekends for the same window are fetched so the chart can show them
                // next to the allocations.
                string str_STDHolidaysAndWeekends = serviceObj.GetSTDHolidaysAndWeekends(startDateStr, endDateStr);
                // Root.ToString serializes each list including its root element, so each chart
                // placeholder below receives one complete element.
                string str_XML_Allocations = xDoc_AllocationList.Root.ToString();
                string str_XML_ResourceCatDefList = xDoc_FilterList.Root.ToString();
                string str_XML_UnAvailList = xDoc_UnavailList.Root.ToString();

                // Activity IDs were gathered as " id," tokens. Example: " 5, 7," has no " ," pair
                // to fold. Substring(1, length - 2) drops the leading space and the trailing
                // comma, giving "5, 7" for the IN filter. The Replace folds a space that an empty
                // ID would leave before a comma.
                if (str_JoinedActIDs.Length > 0)
                {
                    str_JoinedActIDs = str_JoinedActIDs.Replace(" ,", ",");
                    str_JoinedActIDs = str_JoinedActIDs.Substring(1, (str_JoinedActIDs.Length - 2));
                }
                // Fills xDoc_ActivityList with one Event per activity found. Its returned status
                // is not read here. When the search reports a status, the list stays an empty
                // ACTIVITYLIST.
                GetMarketingActivities(str_JoinedActIDs, ref xDoc_ActivityList);
                string str_XML_ActivityList = xDoc_ActivityList.Root.ToString();
                string str_XML_ReqAllocationList = xDoc_ResReqList.Root.ToString();

                // Placeholders {0} allocations, {2} resource definitions and {3} unavailabilities
                // go in the RESOURCE_ASSIGNED Data. That Data's Start, End, ActiveStart and
                // ActiveEnd all take the escaped window dates {5} and {6}. {7} fills
                // RESOURCE_REQUEST, and {1} activities and {4} holidays sit directly under Chart.
                // Inserted values are format arguments, so braces inside them do not disturb
                // formatting.
                sb.AppendFormat(@"<Chart>
                                                <Data Start='{5}' End='{6}' ActiveStart='{5}' ActiveEnd='{6}' Type='RESOURCE_ASSIGNED'>
                                                    {0}
                                                    {2}
                                                    {3}
                                                </Data>
                                                <Data Type='RESOURCE_REQUEST'>
                                                    {7}
                                                </Data>
                                                {1}
                                                {4}
                                            </Chart>", str_XML_Allocations, str_XML_ActivityList, str_XML_ResourceCatDefList, str_XML_UnAvailList, str_STDHolidaysAndWeekends, EscapeXmlValue(startDateStr), EscapeXmlValue(endDateStr), str_XML_ReqAllocationList);

                chartDataXML = sb.ToString();
            }
        
            // Update the personalization for the current page, only if isPersonalize is true.
            if (isPersonalize)
            {
                // An empty stored personalization starts a fresh FILTERLIST root. Otherwise the
                // stored XML is parsed and its Filter children are edited in place.
                XDocument indDoc = null;                
                if (String.IsNullOrEmpty(PersonalizationXML))
                {
                    // Create a root element called FILTERLIST and add to the document.
                    XElement root = XElement.Parse("<FILTERLIST/>");
                    indDoc = new XDocument();
                    indDoc.Add(root);
                }
                else
                    indDoc = XDocument.Parse(PersonalizationXML);

                //Update PLanIDs value
                XElement planList = indDoc.Root.XPathSelectElement("Filter[@Name='PLANIDLIST']");
                // The plan filter is kept only when a plan was selected and at least one ID passed
                // the plan-map check. The stored value is PlanIDList as passed in. Otherwise any
                // existing PLANIDLIST filter is removed, so a later read finds no plan filter.
                if (isPlanSelected && !string.IsNullOrEmpty(PlanValidIDList))
                {
                    if (planList == null)
                    {                        
                        planList = new XElement("Filter", new XAttribute("Name", "PLANIDLIST"), PlanIDList);
                        indDoc.Root.Add(planList);
                    }
                    else
                    {
                        planList.SetValue(PlanIDList);
                    }
                }
                else
                {
                    if (planList != null)
                        planList.Remove();
                }

                //Update From Date value
                XElement fromDateNode = indDoc.Root.XPathSelectElement("Filter[@Name='FROMDATE']");
                // FROMDATE, TODATE and RESCATID follow the same find-or-create pattern. They are
                // overwritten on every personalized call with this call's window and category.
                if (fromDateNode == null)
                {
                    fromDateNode = new XElement("Filter", new XAttribute("Name", "FROMDATE"), startDateStr);
                    indDoc.Root.Add(fromDateNode);
                }
                else
                {
                    fromDateNode.SetValue(startDateStr);                
                }

                //Update To Date value
                XElement toDateNode = indDoc.Root.XPathSelectElement("Filter[@Name='TODATE']");
                if (toDateNode == null)
                {
                    toDateNode = new XElement("Filter", new XAttribute("Name", "TODATE"), endDateStr);
                    indDoc.Root.Add(toDateNode);
                }
                else
                {
                    toDateNode.SetValue(endDateStr);
                }

                //Update Resource Category ID
                XElement resCatIdNode = indDoc.Root.XPathSelectElement("Filter[@Name='RESCATID']");
                if (resCatIdNode == null)
                {
                    resCatIdNode = new XElement("Filter", new XAttribute("Name", "RESCATID"), resCatId);
                    indDoc.Root.Add(resCatIdNode);
                }
                else
                {
                    resCatIdNode.SetValue(resCatId);                
                }

                // Store the personalized slider period
                XElement sliderStartNode = indDoc.Root.XPathSelectElement("Filter[@Name = 'SLIDERACTIVESTART']");
                // The slider filters are only created when missing, seeded with the window dates.
                // An existing slider value is left unchanged by this method.
                if (sliderStartNode == null)
                {
                    sliderStartNode = new XElement("Filter", new XAttribute("Name", "SLIDERACTIVESTART"), startDateStr);
                    indDoc.Root.Add(sliderStartNode);

                }

                XElement sliderEndNode = indDoc.Root.XPathSelectElement("Filter[@Name = 'SLIDERACTIVEEND']");
                if (sliderEndNode == null)
                {
                    sliderEndNode = new XElement("Filter", new XAttribute("Name", "SLIDERACTIVEEND"), endDateStr);
                    indDoc.Root.Add(sliderEndNode);

                }

                // Only the root element is serialized. The save call takes the string by ref, and
                // the returned text becomes the local PersonalizationXML, so the response carries
                // what was saved. session.PersonalizationXML itself is not modified here.
                string str_Personalize = indDoc.Root.ToString();
                InfrastructureFacade.InfrastructureFacadeClass infra = new InfrastructureFacade.InfrastructureFacadeClass(SessionID, UserID, TenantName, Language);
                infra.UpdateUserPersonalizationForControl(ScreenName, ControlID, Helper.GetColumnNameForSolution(SolutionName), ref str_Personalize);
                PersonalizationXML = str_Personalize;
            }

            // Prepare and send the string for chart format
            string strCultureCode = null;
            // The tenant's culture code, filled by ref, sets the separators sent to the chart.
            // Example: de-DE gives DecimalSeparator ',' and GroupSeparator '.'. The CultureInfo
            // constructor throws when the code is null or unknown. DecimalDigits is fixed at 2
            // whatever the culture.
            ALCommon.GetFormatDetails(TenantName, ref strCultureCode);                        
            CultureInfo ci = new CultureInfo(strCultureCode);
            string nodeXml = @"<NumberFormatting " +
                               "DecimalSeparator='" + ci.NumberFormat.NumberDecimalSeparator + "' " +
                               "GroupSeparator='" + ci.NumberFormat.NumberGroupSeparator + "' " +
                               "DecimalDigits='2'" +
                               "/>";

            // Concatenating a null chartDataXML or PersonalizationXML adds nothing. With no valid
            // plan and no personalization, ROOT holds just the NumberFormatting element.
            str_ListXML = "<ROOT>" + nodeXml + chartDataXML + PersonalizationXML + "</ROOT>";            

            return str_ListXML;
        }

        /// <summary>
        /// This method updates the allocations.
        /// </summary>
        /// <param name="AllocationXML">Allocation details</param>
        /// <param name="ResourceCategoryList">Resource Category List</param>
        /// <param name="session">Session Object</param>
        /// <returns>XML</returns>
        public string UpdateAllocations(string AllocationXML, string ResourceCategoryList, Session session)
        {
            // ScreenName and ControlID are not needed here. The request and allocation objects
            // below are built from SessionID, UserID, TenantName and Language.
            SessionID = session.SessionID;
            UserID = session.UserID;
            Language = session.Language;
            TenantName = session.Tenant;
            SolutionName = session.SolutionName;

            // Holds the error text from the data layer, and null means no step reported a problem.
            // The create step sets it first. The update and delete steps combine with ??, so a
            // later null does not clear an earlier message.
            string outPut = null;
            string reqID = null;
            ResourceRequest requestObj = null;
            ResourceAllocation allocationObj = null;
            string requestXML = null;
            Hashtable allocationIDList = null;
            ulong generatedID = 0;    

            // With no AllocationXML nothing is saved. The method falls through to return an empty
            // RESULT.
            if (!string.IsNullOrEmpty(AllocationXML))
            {
                
                requestObj = new ResourceRequest(SessionID, UserID, TenantName, Language);
                allocationObj = new ResourceAllocation(SessionID, UserID, TenantName, Language);
                XDocument xDoc = XDocument.Parse(AllocationXML);
                // Operations come from the operation attribute of each ALLOCATION child of the
                // root. Creates, updates and deletes are handled in that order.
                IEnumerable<XElement> xQry_NewAllocations = xDoc.Root.XPathSelectElements("ALLOCATION[@operation='create']");

                #region Group By Create Operations
                // Groups create rows by requestid so each request is written once with all its new
                // allocations. Example: three rows with requestid R1, R1 and R2 give two groups. A
                // create row without requestid throws NullReferenceException in the key selector.
                var grouIpCreatedItems = from item in xQry_NewAllocations
                                         group item by item.Attribute("requestid").Value into groupData
                                         select new GroupByQueryResult { GroupByColumnValue = groupData.Key, groupData = groupData };
                
                StringBuilder sbAllocation = new StringBuilder();
                
                // The query itself is never null. ToArray runs it to test for at least one group.
                if (grouIpCreatedItems != null && grouIpCreatedItems.ToArray().Length > 0)
                {
                    // Maps each client-side allocation id to its generated ID for the response.
                    // Hashtable.Add throws ArgumentException when two create rows share an id.
                    allocationIDList = new Hashtable();
                    sbAllocation.Append("<RESOURCEREQUESTCOLLECTION>");
                    string str_ActivityID, str_PercentComplete, str_StartDt, str_EndDt;
                    
                    // We can create new requests, so we will create the request and its allocations at
                    // the same time.
                    foreach (var groupIpCreatedItem in grouIpCreatedItems)
                    {
                        // The request ID goes through TrimAndReplaceSpecialChars, not
                        // EscapeXmlValue, before being placed in element text.
                        reqID = ALCommon.TrimAndReplaceSpecialChars(groupIpCreatedItem.GroupByColumnValue);
                        
                        sbAllocation.AppendFormat("<RESOURCEREQUEST><RESOURCEREQUESTID>{0}</RESOURCEREQUESTID>", reqID);
                        sbAllocation.Append("<RESREQUEST_ALLOCATION TYPE='RELATION'>");
                        foreach (XElement xEle_Allocation in groupIpCreatedItem.groupData)
                        {
                            // GenerateUniqueID writes a fresh value into generatedID through ref.
                            // That value becomes the ALLOCATIONID and is also the OMID reported
                            // back for this row.
                            ALCommon.GenerateUniqueID(ref generatedID);
                            allocationIDList.Add(xEle_Allocation.Attribute("id").Value, generatedID);
                            // activityid, percentcomplete, startdate, enddate, resourcedefid,
                            // comments and hoursperday are read without null checks, so create
                            // rows must carry them. Only allocation is optional, and it becomes an
                            // empty element when absent.
                            str_ActivityID = xEle_Allocation.Attribute("activityid").Value;
                            str_PercentComplete = xEle_Allocation.Attribute("percentcomplete").Value;
                            str_StartDt = xEle_Allocation.Attribute("startdate").Value;
                            str_EndDt = xEle_Allocation.Attribute("enddate").Value;

                            sbAllocation.Append("<ALLOCATION>");
                            sbAllocation.AppendFormat("<ALLOCATIONID>{0}</ALLOCATIONID>", generatedID.ToString());
                            // The two relation elements link the new allocation to its resource
                            // definition and marketing activity. The dates after them go through
                            // Helper.ConvertStringToDateXML, the same conversion used for search
                            // date filters.
                            sbAllocation.AppendFormat("<RESOURCEDEFALLOCATION TYPE='RELATION' PARENTID='True'>{0}</RESOURCEDEFALLOCATION>", EscapeXmlValue(xEle_Allocation.Attribute("resourcedefid").Value));
                            sbAllocation.AppendFormat("<MARKETINGACTIVITY_ALLOCATION TYPE='RELATION' PARENTID='True'>{0}</MARKETINGACTIVITY_ALLOCATION>", EscapeXmlValue(str_ActivityID));
                            sbAllocation.Append("<ALLOCATIONTYPE>MARKETINGACTIVITY_RESOURCES</ALLOCATIONTYPE>");
                            sbAllocation.AppendFormat("<FROMDATE>{0}</FROMDATE>", Helper.ConvertStringToDateXML(str_StartDt));
                            sbAllocation.AppendFormat("<TODATE>{0}</TODATE>", Helper.ConvertStringToDateXML(str_EndDt));
                            sbAllocation.AppendFormat("<ALLOCATION>{0}</ALLOCATION>", xEle_Allocation.Attribute("allocation") == null ? "" : EscapeXmlValue(xEle_Allocation.Attribute("allocation").Value));
                            // The unit of measure is fixed to Hour for allocations of resource requests.
                            sbAllocation.Append("<UNITOFMEASURE>HOUR</UNITOFMEASURE>");
                            sbAllocation.AppendFormat("<COMMENTS>{0}</COMMENTS>", ALCommon.TrimAndReplaceSpecialChars(xEle_Allocation.Attribute("comments").Value));
                            sbAllocation.AppendFormat("<PERCENTAGEALLOCATION>{0}</PERCENTAGEALLOCATION>", EscapeXmlValue(str_PercentComplete));
                            sbAllocation.AppendFormat("<HOURSPERDAY>{0}</HOURSPERDAY>", EscapeXmlValue(xEle_Allocation.Attribute("hoursperday").Value));
                            sbAllocation.Append("</ALLOCATION>");
                        }
                        sbAllocation.Append("</RESREQUEST_ALLOCATION>");
                        sbAllocation.Append("</RESOURCEREQUEST>");
                    }
                    
                    sbAllocation.Append("</RESOURCEREQUESTCOLLECTION>");
                // All create groups go in one RESOURCEREQUESTCOLLECTION call. Its result sets
                // outPut before the update and delete steps run.
                requestXML = sbAllocation.ToString();
                // For the new Resource Requests - update Resource Requests using Collection Semantics
                outPut = requestObj.UpdateResourceRequests(ref requestXML);
                }
                #endregion Group By Create Operations
                // Get all records for UPDATE
                IEnumerable<XElement> xQry_UpdateAllocations = xDoc.Root.XPathSelectElements("ALLOCATION[@operation='update']");

                // Update rows are sent as one ALLOCATIONCOLLECTION. This step runs even when the
                // create step reported an error.
                if (xQry_UpdateAllocations != null && xQry_UpdateAllocations.Count() > 0)
                {
                    sbAllocation = new StringBuilder();
                    sbAllocation.Append("<ALLOCATIONCOLLECTION>");
                    string allocationID, startDate, endDate, allocation, Comments, hoursPerDay, percentComplete;
                    string resourcedefid = "", oldresourcedefid = "";

                    // Each update emits an element only for the attributes it carries, in
                    // attribute order, so a row can send just the fields that changed. Attributes
                    // not named in the switch, such as operation, add nothing.
                    foreach (XElement xEle_Allocation in xQry_UpdateAllocations)
                    {
                        sbAllocation.Append("<ALLOCATION>");
                        IEnumerable<XAttribute> at = xEle_Allocation.Attributes();

                        foreach (XAttribute att in at)
                        {
                            switch (att.Name.LocalName)
                            {
                                case "id":
                                    allocationID = att.Value;
                                    sbAllocation.AppendFormat("<ALLOCATIONID>{0}</ALLOCATIONID>", EscapeXmlValue(allocationID));
                                    break;

                                case "startdate":
                                    startDate = att.Value;
                                    sbAllocation.AppendFormat("<FROMDATE>{0}</FROMDATE>", Helper.ConvertStringToDateXML(startDate));
                                    break;

                                case "enddate":
                                    endDate = att.Value;
                                    sbAllocation.AppendFormat("<TODATE>{0}</TODATE>", Helper.ConvertStringToDateXML(endDate));
                                    break;

                                case "allocation":
                                    allocation = att.Value;
                                    sbAllocation.AppendFormat("<ALLOCATION>{0}</ALLOCATION>", EscapeXmlValue(allocation));
                                    break;

                                case "comments":
                                    Comments = att.Value;
                                    sbAllocation.AppendFormat("<COMMENTS>{0}</COMMENTS>", ALCommon.TrimAndReplaceSpecialChars(Comments));
                                    break;

                                case "hoursperday":
                                    hoursPerDay = att.Value;
                                    sbAllocation.AppendFormat("<HOURSPERDAY>{0}</HOURSPERDAY>", EscapeXmlValue(hoursPerDay));
                                    break;

                                case "percentcomplete":
                                    percentComplete = att.Value;
                                    sbAllocation.AppendFormat("<PERCENTAGEALLOCATION>{0}</PERCENTAGEALLOCATION>", EscapeXmlValue(percentComplete));
                                    break;

                                // reassign is compared case-insensitively. When true, the
                                // allocation is disassociated from oldresourcedefid and associated
                                // with resourcedefid, each read from this element when present.
                                case "reassign":                                    
                                    if (att.Value.ToUpper() == "TRUE")
                                    {
                                        
                                        if (xEle_Allocation.Attribute("resourcedefid") != null) 
                                            resourcedefid = xEle_Allocation.Attribute("resourcedefid").Value;
                                        if (xEle_Allocation.Attribute("oldresourcedefid") != null)
                                            oldresourcedefid = xEle_Allocation.Attribute("oldresourcedefid").Value;
                                        sbAllocation.AppendFormat("<RESOURCEDEFALLOCATION TYPE='RELATION' DISASSOCIATE='TRUE'>{0}</RESOURCEDEFALLOCATION>", EscapeXmlValue(oldresourcedefid));
                                        sbAllocation.AppendFormat("<RESOURCEDEFALLOCATION TYPE='RELATION' DISASSOCIATE='FALSE'>{0}</RESOURCEDEFALLOCATION>", EscapeXmlValue(resourcedefid));
                                    }
                                    break;
                            }
                        }

                        sbAllocation.Append("</ALLOCATION>");
                    }

                    sbAllocation.Append("</ALLOCATIONCOLLECTION>");
                    // ?? keeps the earlier message when this call returns null, so an error from
                    // the create step is not lost.
                    outPut = allocationObj.UpdateAllocations(sbAllocation.ToString()) ?? outPut;
                }

                // Get all records for DELETE
                IEnumerable<XElement> xQry_DeleteAllocations = xDoc.Root.XPathSelectElements("ALLOCATION[@operation='delete']");
                // Delete IDs are joined with a trailing comma, so ids a1 and a2 give "a1,a2,".
                // DeleteAllocations is called even when the list is empty.
                string deletedIDList = "";
                foreach (XElement xEle_Allocation in xQry_DeleteAllocations)
                {
                    deletedIDList = deletedIDList + xEle_Allocation.Attribute("id").Value + ",";
                }

                // A non-null delete result replaces any earlier message, and a null one keeps it.
                // The last step that reported an error decides the text returned.
                outPut = allocationObj.DeleteAllocations(deletedIDList) ?? outPut;

            }


            // Return back success or failure messages.
            if (outPut == null)
            {
                // With no error and no creates the result is an empty RESULT. With creates, it
                // lists each client id with its generated OMID. Example: client ids t1 and t2 give
                // two ALLOCATION elements inside ALLOCATIONLIST. Hashtable enumeration order need
                // not match insertion order.
                if (allocationIDList == null || allocationIDList.Count == 0)
                {
                    return "<RESULT></RESULT>";
                }
                else
                {
                    StringBuilder sb = new StringBuilder(1024);
                    sb.Append("<ALLOCATIONLIST>");
                    foreach (String key in allocationIDList.Keys)
                    {
                        sb.AppendFormat("<ALLOCATION id='{0}' OMID='{1}'></ALLOCATION>", key, allocationIDList[key].ToString());
                    }
                    sb.Append("</ALLOCATIONLIST>");
                    return "<RESULT>" + sb.ToString() + "</RESULT>";
                }
            }
            else
            {
                // The data layer's message is placed inside ERROR as it was returned.
                return "<RESULT><ERROR>" + outPut + "</ERROR></RESULT>";
            }            
        }
        
        /// <summary>
        /// <para/> This method is used to update the personalization for CurrentView
        /// </summary>
        /// <param name="currView">Total Comparison/Horizontal Comparison/Detailed View</param>
        /// <param name="session">Session object</param>
        /// <returns>Personalization XML updated</returns>
        public string PersonalizeCurrentView(string currView, Session session)
        {
            // SolutionName is not refreshed here. The instance value picks the personalization
            // column. ScreenName and ControlID are locals that hide the properties of the same
            // name.
            SessionID = session.SessionID;
            UserID = session.UserID;
            TenantName = session.Tenant;
            Language = session.Language;
            string ScreenName = session.ScreenName;
            string ControlID = session.ControlID;
            string PersonalizationXML = session.PersonalizationXML;

            // There is no empty case here, unlike GetResourceAllocationsForResourceCategory. A
            // null or empty PersonalizationXML makes Parse throw.
            XDocument indDoc = XDocument.Parse(PersonalizationXML);
            InfrastructureFacade.InfrastructureFacadeClass infra = null;

            // CURRENTVIEW is created when missing, otherwise its value is replaced. All other
            // Filter elements stay untouched.
            XElement currentViewNode = indDoc.Root.XPathSelectElement("Filter[@Name = 'CURRENTVIEW']");
            if (currentViewNode == null)
            {
                currentViewNode = new XElement("Filter", new XAttribute("Name", "CURRENTVIEW"), currView);
                indDoc.Root.Add(currentViewNode);
            }
            else
            {
                currentViewNode.SetValue(currView);
            }

            string str_Personalize = indDoc.ToString();
            infra = new InfrastructureFacade.InfrastructureFacadeClass(SessionID, UserID, TenantName, Language);
            // The string is passed by ref, and the saved version is what the caller receives.
            infra.UpdateUserPersonalizationForControl(ScreenName, ControlID, Helper.GetColumnNameForSolution(SolutionName), ref str_Personalize);

            return str_Personalize;
        }

        /// <summary>
        /// This method personalizes the Slider Dates 
        /// </summary>
        /// <param name="SliderActiveStart"></param>
        /// <param name="SliderActiveEnd"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        public string PersonalizeSliderDates(string SliderActiveStart, string SliderActiveEnd, Session session)
        {
            // Delegates to CommonService, passing two empty strings ahead of the slider dates and
            // the session, and returns its result unchanged.
            CommonService serviceObj = new CommonService(session);
            return serviceObj.PersonalizeSliderDates("", "", SliderActiveStart, SliderActiveEnd, session);
        }

        /// <summary>
        /// This method calls CommonService method
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="session"></param>
        /// <returns></returns>
        public string GetSTDHolidaysAndWeekends(string startDate, string endDate, Session session)
        {
            // The same CommonService call that supplies holiday data to the allocation chart,
            // offered here for any window the caller names.
            CommonService serviceObj = new CommonService(session);
            return serviceObj.GetSTDHolidaysAndWeekends(startDate, endDate);            
        }

        /// <summary>
        /// This method updates the Resource UnAvailability as well as avialability
        /// </summary>
        /// <param name="UnAvailabilityList"></param>
        /// <param name="Sessionobj"></param>
        /// <returns></returns>
        public string UpdateUnAvailabilityForResource(string UnAvailabilityList, Session Sessionobj)
        {
            // Refreshes the session properties before the ResourceDefinition object is built from
            // them further down.
            SessionID = Sessionobj.SessionID;
            UserID = Sessionobj.UserID;
            Language = Sessionobj.Language;
            TenantName = Sessionobj.Tenant;
            SolutionName = Sessionobj.SolutionName;

            ResourceDefinition resDefObj = null;

            XPathDocument UnAvailalbilityXML = null;
            XPathNodeIterator xNI_UnAvailList = null;
            StringBuilder sbUnAvailabilty = null;
            StringBuilder sbNewUnAvailabilty = null;
            StringBuilder sbDeleteUnAvailabilty = null;
            string ResourceDefID = null;
            string reason = null;
            Hashtable unAvailabilityIDList = null;
            string resUpdateOutput = null;
            string resultXml = null;
            ulong generatedID = 0;
           
            if (!string.IsNullOrEmpty(UnAvailabilityList))
            {
                // The input is wrapped in an UNAVAILABILITYLIST root so it parses even when it
                // holds more than one top-level element. Events are read from its EVENTLIST
                // children.
                UnAvailalbilityXML = new XPathDocument(new StringReader("<UNAVAILABILITYLIST>" + UnAvailabilityList + "</UNAVAILABILITYLIST>"));
                xNI_UnAvailList = UnAvailalbilityXML.CreateNavigator().Select("UNAVAILABILITYLIST/EVENTLIST/Event");
                unAvailabilityIDList = new Hashtable();
                // The resource ID comes from the first EVENTLIST's resourceid attribute.
                // GetAttribute returns an empty string when the attribute is missing. With no
                // EVENTLIST, SelectSingleNode returns null and this line throws.
                ResourceDefID = UnAvailalbilityXML.CreateNavigator().SelectSingleNode("UNAVAILABILITYLIST/EVENTLIST").GetAttribute("resourceid","");

                sbUnAvailabilty = new StringBuilder(400);
                sbNewUnAvailabilty = new StringBuilder(400);
                sbDeleteUnAvailabilty = new StringBuilder(400);
                // One RESOURCEDEF update carries all the changes. Creates and reason updates go
                // inside a single RESOURCEDEF_UNAVAILABILITY relation, and deletes go as separate
                // disassociating relations.
                sbUnAvailabilty.Append("<RESOURCEDEF>");
                sbUnAvailabilty.AppendFormat("<RESOURCEDEFID>{0}</RESOURCEDEFID>", EscapeXmlValue(ResourceDefID));
                while (xNI_UnAvailList.MoveNext())
                {
                    // Events without an operation attribute are skipped. The operation is matched
                    // after ToUpper, so "create" and "Create" both count as a create.
                    if (!string.IsNullOrEmpty(xNI_UnAvailList.Current.GetAttribute("operation", "")))
                    {
                        if (xNI_UnAvailList.Current.GetAttribute("operation", "").ToUpper() == "CREATE")
                        {
                            // The client's temporary id is mapped to the generated ID for the
                            // response. A repeated id makes Hashtable.Add throw ArgumentException.
                            ALCommon.GenerateUniqueID(ref generatedID);
                            unAvailabilityIDList.Add(xNI_UnAvailList.Current.GetAttribute("id", ""), generatedID);
                            // Dates arrive as year/month/day separated by "/": part 0 is the year,
                            // part 1 the month and part 2 the day. Empty parts are dropped by the
                            // split, so a value with fewer than three parts throws
                            // IndexOutOfRangeException.
                            // GetUnAvailabilityDataForUnAvailabilityScreen sends dates in this
                            // same order.
                            string[] tempDate = xNI_UnAvailList.Current.GetAttribute("startdate", "").Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            sbNewUnAvailabilty.Append("<UNAVAILABILITY>");
                            sbNewUnAvailabilty.AppendFormat("<UNAVAILABILITYID>{0}</UNAVAILABILITYID>", generatedID);
                            sbNewUnAvailabilty.Append("<FROMDATE>");
                            sbNewUnAvailabilty.AppendFormat("<DAY>{0}</DAY>", EscapeXmlValue(tempDate[2]));
                            sbNewUnAvailabilty.AppendFormat("<MONTH>{0}</MONTH>", EscapeXmlValue(tempDate[1]));
                            sbNewUnAvailabilty.AppendFormat("<YEAR>{0}</YEAR>", EscapeXmlValue(tempDate[0]));
                            sbNewUnAvailabilty.Append("</FROMDATE>");

                            tempDate = xNI_UnAvailList.Current.GetAttribute("enddate", "").Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            sbNewUnAvailabilty.Append("<TODATE>");
                            sbNewUnAvailabilty.AppendFormat("<DAY>{0}</DAY>", EscapeXmlValue(tempDate[2]));
                            sbNewUnAvailabilty.AppendFormat("<MONTH>{0}</MONTH>", EscapeXmlValue(tempDate[1]));
                            sbNewUnAvailabilty.AppendFormat("<YEAR>{0}</YEAR>", EscapeXmlValue(tempDate[0]));
                            sbNewUnAvailabilty.Append("</TODATE>");
                            reason = xNI_UnAvailList.Current.GetAttribute("reason", "");
                            //Encoding the reason to encode special characters
                            ALSolutionCommon.EncodeSpecialCharacters(ref reason);
                            sbNewUnAvailabilty.AppendFormat("<REASON>{0}</REASON>", reason);
                            sbNewUnAvailabilty.Append("</UNAVAILABILITY>");
                        }
                        if (xNI_UnAvailList.Current.GetAttribute("operation", "").ToUpper() == "UPDATE")
                        {
                            // An update sends only the ID and the reason, with MODIFIED='TRUE'.
                            // Dates of an existing unavailability are not changed on this path.
                            sbNewUnAvailabilty.Append("<UNAVAILABILITY MODIFIED='TRUE'>");
                            sbNewUnAvailabilty.AppendFormat("<UNAVAILABILITYID>{0}</UNAVAILABILITYID>", EscapeXmlValue(xNI_UnAvailList.Current.GetAttribute("id", "")));
                            reason = xNI_UnAvailList.Current.GetAttribute("reason", "");
                            ALSolutionCommon.EncodeSpecialCharacters(ref reason);
                            sbNewUnAvailabilty.AppendFormat("<REASON>{0}</REASON>", reason);
                            sbNewUnAvailabilty.Append("</UNAVAILABILITY>");
                        }
                        if (xNI_UnAvailList.Current.GetAttribute("operation", "").ToUpper() == "DELETE")
                        {                            
                            // Deletion is a DISASSOCIATE relation from the resource definition,
                            // carrying the unavailability id.
                            sbDeleteUnAvailabilty.AppendFormat("<RESOURCEDEF_UNAVAILABILITY TYPE='RELATION' DISASSOCIATE='TRUE'>{0}</RESOURCEDEF_UNAVAILABILITY>", EscapeXmlValue(xNI_UnAvailList.Current.GetAttribute("id", "")));
                        }
                    }
                }
                // The relation wrapper is added only when there was at least one create or update.
                // A batch of deletes alone sends no empty wrapper.
                if (!string.IsNullOrEmpty(sbNewUnAvailabilty.ToString()))
                {
                    sbUnAvailabilty.Append("<RESOURCEDEF_UNAVAILABILITY TYPE='RELATION'>");
                    sbUnAvailabilty.Append(sbNewUnAvailabilty.ToString());
                    sbUnAvailabilty.Append("</RESOURCEDEF_UNAVAILABILITY>");
                }

                if (!string.IsNullOrEmpty(sbDeleteUnAvailabilty.ToString()))
                {
                    sbUnAvailabilty.Append(sbDeleteUnAvailabilty.ToString());
                }
                sbUnAvailabilty.Append("</RESOURCEDEF>");

                resultXml = sbUnAvailabilty.ToString();

                resDefObj = new ResourceDefinition(SessionID, UserID, TenantName, Language);
                
                // UpdateResource takes the XML by ref and returns error text. Null or empty means
                // success.
                resUpdateOutput = resDefObj.UpdateResource(ref resultXml);

                // On success with creates, the response maps each client id to its generated OMID.
                // Success without creates falls through to an empty RESULT.
                if (string.IsNullOrEmpty(resUpdateOutput))
                {
                    if (unAvailabilityIDList != null && unAvailabilityIDList.Count > 0)
                    {
                        StringBuilder result = new StringBuilder(1024);
                        result.Append("<UNAVAILABILITYLIST>");
                        foreach (String key in unAvailabilityIDList.Keys)
                        {
                            result.AppendFormat("<Event id='{0}' OMID='{1}'></Event>", key, unAvailabilityIDList[key].ToString());
                        }
                        result.Append("</UNAVAILABILITYLIST>");

                        return "<RESULT>" + result.ToString() + "</RESULT>";
                    }
                }
                else
                {
                    // The data layer's message is wrapped in RESULT/ERROR as it was returned.
                    return "<RESULT><ERROR>" + resUpdateOutput + "</ERROR></RESULT>";
                }
            }
            return "<RESULT></RESULT>";
        }

        /// <summary>
        /// This method is used to get all the UnAvailability Data for showing un UnAvailability screen
        /// </summary>
        /// <param name="resourceID"></param>
        /// <param name="year"></param>
        /// <param name="Sessionobj"></param>
        /// <returns></returns>
        public string GetUnAvailabilityDataForUnAvailabilityScreen(string resourceID, string year, Session Sessionobj)
        {
            SessionID = Sessionobj.SessionID;
            UserID = Sessionobj.UserID;
            Language = Sessionobj.Language;
            TenantName = Sessionobj.Tenant;
            SolutionName = Sessionobj.SolutionName;

            CommonService serviceObj = null;
            SearchConfiguration searchObj = null;

            XPathDocument xPathDoc = null;
            XPathNavigator xPathNav = null;
            XPathNodeIterator xNI_Details = null;
            XPathNodeIterator xNI_UnAvailList = null;

            StringBuilder sbSearch = null;

            string strResDetails = null;
            string strUnAvailList = null;
            string strSTDHolidaysAndWeekends = null;

            string strResDefName = null;
            string rate = null;
            string resCatID = null;
            string resCatName = null;
            string strDescription = null;
            string strSkillLevel = null;
            string strCultureCode = null;
            string strResIsObsolete = null;

            string strStartDate = null;
            string strEndDate = null;
            string strReason = null;

            string searchOutputXML = null;
            string strSearchStatus = null;
            CultureInfo ci = null;

            // An empty year defaults to the current local year. That year is used both for the
            // holidays and for the unavailability date filter.
            if (string.IsNullOrEmpty(year))
            {
                int CurrentYear = DateTime.Now.Year;
                year = CurrentYear.ToString();
            }
            // The tenant culture is used later to format the rate amount.
            ALCommon.GetFormatDetails(TenantName, ref strCultureCode);
            ci = new CultureInfo(strCultureCode);

             serviceObj = new CommonService(Sessionobj);
             // Holidays are requested for the whole year through the year-only overload.
             strSTDHolidaysAndWeekends  = serviceObj.GetSTDHolidaysAndWeekends(year);
             sbSearch = new StringBuilder(500);
             // The search returns one resource definition, the one with ISUNKNOWNRESOURCE 0 and
             // RESOURCEDEFID equal to resourceID. Its unavailabilities are limited to those
             // starting on or after day 1 of month 1 and ending on or before day 31 of month 12 of
             // the year, so one crossing a year boundary is left out. Its categories come with
             // their obsolete flag.
             sbSearch.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>RESOURCEDEF</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SEARCHALLFACETS>False</SEARCHALLFACETS>
                                                <AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>
                                                <SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>
                                                <TARGETENTITY>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESOURCEDEFID</FIELDNAME>
                                                        <ALIAS>RESOURCEDEFID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESDEFNAME</FIELDNAME>
                                                        <ALIAS>RESDEFNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>DESCRIPTION</FIELDNAME>
                                                        <ALIAS>DESCRIPTION</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>UNITSOFMEASURE</FIELDNAME>
                                                        <ALIAS>UNITSOFMEASURE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RATE</FIELDNAME>
				                                        <ALIAS>RATE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                            <FIELDNAME>SKILLLEVEL</FIELDNAME>
		                                                    <ALIAS>SKILLLEVEL</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                            <FIELDNAME>COUNTRY</FIELDNAME>
		                                                    <ALIAS>COUNTRY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                            <FIELDNAME>ISEXTERNAL</FIELDNAME>
		                                                    <ALIAS>ISEXTERNAL</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_SUNDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_SUNDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_MONDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_MONDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_TUESDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_TUESDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_WEDNESDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_WEDNESDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_THURSDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_THURSDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_FRIDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_FRIDAY</ALIAS>
                                                    </EXPRESSION>                            
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_SATURDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_SATURDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ISOBSOLETE</FIELDNAME>
                                                        <ALIAS>ISOBSOLETE</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>ISUNKNOWNRESOURCE</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                    <FILTER>
                                                        <FILTERID>2</FILTERID>
                                                        <EXPRESSION>RESOURCEDEFID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{5}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                    <FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION>
                                                </FILTERLIST>
                                                <RELATIONSHIP NAME='RESOURCEDEF_UNAVAILABILITY'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>UNAVAILABILITYID</FIELDNAME>
                                                            <ALIAS>UNAVAILABILITYID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FROMDATE</FIELDNAME>
                                                            <ALIAS>FROMDATE</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>TODATE</FIELDNAME>
                                                            <ALIAS>TODATE</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>REASON</FIELDNAME>
                                                            <ALIAS>REASON</ALIAS>
                                                        </EXPRESSION>                                                                        			                                           			                                           			                                           			                                           
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>FROMDATE</EXPRESSION>
                                                            <OPERATOR>GREATERTHANEQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>
                                                                <VALUE>
	                                                                <DAY>1</DAY>
                                                                    <MONTH>1</MONTH>
                                                                    <YEAR>{4}</YEAR>
                                                                </VALUE>
                                                            </EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                        </FILTER>
                                                        <FILTER>
                                                            <FILTERID>2</FILTERID>
                                                            <EXPRESSION>TODATE</EXPRESSION>
                                                            <OPERATOR>LESSTHANEQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>
                                                                <VALUE>
	                                                                <DAY>31</DAY>
                                                                    <MONTH>12</MONTH>
                                                                    <YEAR>{4}</YEAR>
                                                                </VALUE>
                                                            </EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                        </FILTER>   
                                                        <FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION>
                                                    </FILTERLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='RESOURCECAT_RESOURCE'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>RESOURCECATID</FIELDNAME>
	                                                        <ALIAS>RESOURCECATID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>RESOURCECATNAME</FIELDNAME>
	                                                        <ALIAS>RESOURCECATNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>ISOBSOLETE</FIELDNAME>
	                                                        <ALIAS>ISOBSOLETE</ALIAS>
                                                        </EXPRESSION>   
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>", SessionID, UserID, TenantName, Language, EscapeXmlValue(year), EscapeXmlValue(resourceID));

            strResDetails = sbSearch.ToString();

            searchObj = new SearchConfiguration(SessionID, UserID, TenantName, Language);
            strSearchStatus = searchObj.GetHierarchialData(strResDetails, ref searchOutputXML);

            // An empty or null status means the search ran. Any other text is returned inside
            // ROOT/ERROR.
            if (string.IsNullOrEmpty(strSearchStatus))
            {
                xPathDoc = new XPathDocument(new StringReader(searchOutputXML));
                xPathNav = xPathDoc.CreateNavigator();
                // Moves to the first RESOURCEDEF. When the search finds none this is null and the
                // reads below throw.
                xPathNav = xPathNav.SelectSingleNode("RESOURCEDEFCOLLECTION/RESOURCEDEF");

                rate = "";
                // The rate is shown only when CURRENCY and AMOUNT both exist and are non-empty. It
                // is the currency code, a space, then the amount formatted for the tenant culture.
                if (xPathNav.SelectSingleNode("RATE/CURRENCY") != null && xPathNav.SelectSingleNode("RATE/AMOUNT") != null && !string.IsNullOrEmpty(xPathNav.SelectSingleNode("RATE/CURRENCY").Value) && !string.IsNullOrEmpty(xPathNav.SelectSingleNode("RATE/AMOUNT").Value))
                {
                    rate = xPathNav.SelectSingleNode("RATE/CURRENCY").Value + " " + ALCommon.FormatCurrencyField(ALCommon.GetFormatXMLPath(TenantName), xPathNav.SelectSingleNode("RATE/AMOUNT").Value, ci);
                }

                // Collect all Resource Categories of the resource, marking obsolete ones
                resCatID = "";
                resCatName = "";
                strResIsObsolete = "";

                // Categories are joined with the marker $AL$, and obsolete ones get the localized
                // label. Example: categories 4 named A and 9 named B, with B obsolete, give
                // resCatID "4$AL$9$AL$" and resCatName "A$AL$B (label)$AL$" before the trailing
                // markers are cut.
                xNI_Details = xPathNav.Select("RESOURCECAT_RESOURCE/RESOURCECAT");
                while (xNI_Details.MoveNext())
                {
                    strResIsObsolete = "";
                    resCatID = resCatID + xNI_Details.Current.SelectSingleNode("RESOURCECATID").Value + "$AL$";
                    strResIsObsolete = xNI_Details.Current.SelectSingleNode("ISOBSOLETE").Value;
                    if (strResIsObsolete == "1")
                    {
                        resCatName = resCatName + xNI_Details.Current.SelectSingleNode("RESOURCECATNAME").Value + " (" + Localization.GetString("ALResource", TenantName, "Obsolete_Shared") + ")$AL$";
                    }
                    else
                    {
                        resCatName = resCatName + xNI_Details.Current.SelectSingleNode("RESOURCECATNAME").Value + "$AL$";
                    }
                }
                if (!string.IsNullOrEmpty(resCatID))
                {
                    // LastIndexOf finds the final marker, which is the trailing one added by the
                    // loop, so "4$AL$9$AL$" becomes "4$AL$9".
                    resCatID = resCatID.Substring(0, resCatID.LastIndexOf("$AL$"));
                }
                if (!string.IsNullOrEmpty(resCatName))
                {
                    resCatName = resCatName.Substring(0, resCatName.LastIndexOf("$AL$"));
                    // Encoding runs on the joined names, so the separators pass through it too.
                    // The joined IDs are not encoded.
                    ALSolutionCommon.EncodeSpecialCharacters(ref resCatName);
                }
                strResDefName = xPathNav.SelectSingleNode("RESDEFNAME").Value;
                ALSolutionCommon.EncodeSpecialCharacters(ref strResDefName);
                strDescription = xPathNav.SelectSingleNode("DESCRIPTION").Value;
                // Description and skill level are encoded only when non-empty. The name is always
                // encoded.
                if (!string.IsNullOrEmpty(strDescription))
                {
                    ALSolutionCommon.EncodeSpecialCharacters(ref strDescription);
                }
                strSkillLevel = xPathNav.SelectSingleNode("SKILLLEVEL").Value;
                if (!string.IsNullOrEmpty(strSkillLevel))
                {
                    ALSolutionCommon.EncodeSpecialCharacters(ref strSkillLevel);
                }

                // The ISOBSOLETE bit for the Resource
                strResIsObsolete = xPathNav.SelectSingleNode("ISOBSOLETE").Value;

                // Builds one RESOURCEDETAILS element with the weekday flags, rate, joined category
                // IDs and names, and the resource's own obsolete flag. Values without encoding
                // above go in as read.
                strResDetails = "<RESOURCEDETAILS id='" + xPathNav.SelectSingleNode("RESOURCEDEFID").Value + "' objectname='" + strResDefName +
                                            "' availsunday='" + xPathNav.SelectSingleNode("AVAIL_ON_SUNDAY").Value +
                                            "' availmonday='" + xPathNav.SelectSingleNode("AVAIL_ON_MONDAY").Value +
                                            "' availtuesday='" + xPathNav.SelectSingleNode("AVAIL_ON_TUESDAY").Value +
                                            "' availwednesday='" + xPathNav.SelectSingleNode("AVAIL_ON_WEDNESDAY").Value +
                                            "' availthursday='" + xPathNav.SelectSingleNode("AVAIL_ON_THURSDAY").Value +
                                            "' availfriday='" + xPathNav.SelectSingleNode("AVAIL_ON_FRIDAY").Value +
                                            "' availsaturday='" + xPathNav.SelectSingleNode("AVAIL_ON_SATURDAY").Value +
                                            "' description='" + strDescription +
                                            "' unitofmeasure='" + xPathNav.SelectSingleNode("UNITSOFMEASURE").Value +
                                            "' skilllevel='" + strSkillLevel +
                                            "' country='" + xPathNav.SelectSingleNode("COUNTRY").Value +
                                            "' isexternal='" + xPathNav.SelectSingleNode("ISEXTERNAL").Value +
                                            "' rate='" + rate +
                                            "' resourcecatid='" + resCatID +
                                            "' resourcecatname='" + resCatName +
											"' isobsolete='" + strResIsObsolete +
                                            "'></RESOURCEDETAILS>";

                strUnAvailList = "<UNAVAILABILITYLIST>";
                // Unavailability dates are rebuilt as YEAR/MONTH/DAY joined with "/", the order
                // UpdateUnAvailabilityForResource splits on save. Only the reason is encoded.
                xNI_UnAvailList = xPathNav.Select("RESOURCEDEF_UNAVAILABILITY/UNAVAILABILITY");
                while (xNI_UnAvailList.MoveNext())
                {
                    strStartDate = xNI_UnAvailList.Current.SelectSingleNode("FROMDATE/YEAR").Value + "/" + xNI_UnAvailList.Current.SelectSingleNode("FROMDATE/MONTH").Value + "/" + xNI_UnAvailList.Current.SelectSingleNode("FROMDATE/DAY").Value;
                    strEndDate = xNI_UnAvailList.Current.SelectSingleNode("TODATE/YEAR").Value + "/" + xNI_UnAvailList.Current.SelectSingleNode("TODATE/MONTH").Value + "/" + xNI_UnAvailList.Current.SelectSingleNode("TODATE/DAY").Value;
                    strReason = "";
                    strReason = xNI_UnAvailList.Current.SelectSingleNode("REASON").Value;
                    if (!string.IsNullOrEmpty(strReason))
                    {
                        ALSolutionCommon.EncodeSpecialCharacters(ref strReason);
                    }
                    strUnAvailList = strUnAvailList + "<Event id='" + xNI_UnAvailList.Current.SelectSingleNode("UNAVAILABILITYID").Value + "' startdate='" + strStartDate + "' enddate='" + strEndDate + "' reason='" + strReason + "' />";

                }
                strUnAvailList = strUnAvailList + "</UNAVAILABILITYLIST>";

            }
            else
            {
                // Search failures return ROOT/ERROR with the status text. No partial details are
                // sent.
                return "<ROOT><ERROR>" + strSearchStatus + "</ERROR></ROOT>";
            }
            // Details, the unavailability list and the year's holidays share one Data element
            // inside Chart.
            return "<ROOT><Chart><Data>" + strResDetails + strUnAvailList + strSTDHolidaysAndWeekends + "</Data></Chart></ROOT>";
        }

        #region Common Get Methods

        
        /// <summary>
        /// <para/> Used to retrieve Allocations for the given Plan ID list, Resource Category ID and a start and end period date.
        /// </summary>
        /// <param name="PlanIDList">List of Plan ID's</param>
        /// <param name="str_ResCatID">Resource Category ID</param>
        /// <param name="startDateStr">Start Date</param>
        /// <param name="endDateStr">End Date</param>
        /// <param name="str_SearchOutputXML">OUT XML from the Search result</param>
        /// <returns>Search output beind sent by OUT XML. If not null it is error which occured while running the search</returns>
        private string GetAllocationsForResourceCategory(string PlanIDList,string str_ResCatID,string startDateStr, string endDateStr, out string str_SearchOutputXML)
        {
            string strSearchStatus = null;

            SearchConfiguration searchObj = null; 

            StringBuilder sb_Search = null;

            // Filter XML String for Resource Category List
            StringBuilder sb_RC_Filters = null;

            // Date Filter XML String for Allocations and Unavailabilities
            StringBuilder sb_AllocationFilters = null;

            // Date and Status Filter XML String for Resource Requests
            StringBuilder sb_FilterStr = null;
            
            // Filter XML String for Project List
            StringBuilder sb_PlanFilters = null;

            // SelectList XML String for Allocations
            StringBuilder strSelectList = null;

            // SelectList XML String for Resource Def List
            StringBuilder sb_ResDefList = null;

            // SelectList XML String for Resource Requests
            StringBuilder sb_ResReqList = null;

            // Date Filter XML String for Unavailabilities
            string strAllocationFilters = null;

            // Variables to store the formatted Start and End Dates.
            string strDateFormat_StartDate = null;
            string strDateFormat_EndDate = null;

            // Both dates are converted once and reused in every date filter. In the shared filter,
            // {0} is the start and {1} the end.
            strDateFormat_StartDate = Helper.ConvertStringToDateXML(startDateStr);
            strDateFormat_EndDate = Helper.ConvertStringToDateXML(endDateStr);

            // Filter on the given Resource Category
            sb_RC_Filters = new StringBuilder();
            // The top-level filter keeps only the requested category.
            sb_RC_Filters.AppendFormat(@"<FILTERLIST>
                                        <FILTER>
	                                        <FILTERID>1</FILTERID>
	                                        <EXPRESSION>RESOURCECATID</EXPRESSION>
	                                        <OPERATOR>EQUALTO</OPERATOR>
	                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
	                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        </FILTER>
                                      </FILTERLIST>", EscapeXmlValue(str_ResCatID));

            // Overlap test: a record is kept when it starts on or before the window end and ends
            // on or after the window start. Example, with a window from day 10 to day 20: a record
            // from day 5 to day 12 is kept, and one from day 21 to day 25 is not.
            string strAllocationDateFilter1 = string.Format(@"<FILTER>          
                                                    <FILTERID>1</FILTERID>
                                                    <EXPRESSION>FROMDATE</EXPRESSION>
                                                    <OPERATOR>LESSTHANEQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>
                                                        <VALUE>
	                                                {1}
                                                        </VALUE>
                                                    </EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                </FILTER>
                                                <FILTER>
                                                    <FILTERID>2</FILTERID>
                                                    <EXPRESSION>TODATE</EXPRESSION>
                                                    <OPERATOR>GREATERTHANEQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>
                                                        <VALUE>
	                                                {0}
                                                        </VALUE>
                                                    </EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                </FILTER>", strDateFormat_StartDate, strDateFormat_EndDate);
            // strAllocationFilters holds the same text as sb_AllocationFilters. One copy filters
            // unavailabilities and the other filters allocations.
            sb_AllocationFilters = new StringBuilder("<FILTERLIST>");
            sb_AllocationFilters.Append(strAllocationDateFilter1);
            sb_AllocationFilters.Append("<FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION></FILTERLIST>");
            strAllocationFilters = sb_AllocationFilters.ToString();

            // BEGIN: From Planning GUI, we will apply some status filters too.
            sb_FilterStr = new StringBuilder("<FILTERLIST>");
            // Requests use the same overlap test plus STATUS equal to INPROGRESS, all three
            // combined with AND.
            sb_FilterStr.Append(strAllocationDateFilter1);
            
            // Filter 3 is combined with filters 1 and 2 by the FILTERCOMBINATION appended next.
            // Renumbering any filter means updating that expression too.
            sb_FilterStr.AppendFormat(@"<FILTER>
                                                <FILTERID>3</FILTERID>
                                                <EXPRESSION>STATUS</EXPRESSION>
                                                <OPERATOR>EQUALTO</OPERATOR>
                                                <EXPRESSIONVALUE>INPROGRESS</EXPRESSIONVALUE>
                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                            </FILTER>");
            
            sb_FilterStr.Append("<FILTERCOMBINATION>((1)AND(2)AND(3))</FILTERCOMBINATION></FILTERLIST>");
            // END: Planning GUI Specific wrt Status Filters
        
            // FILTER LIST TO GET MARKETING ACTIVITIES FOR THE GIVEN PLAN. This can be either via the Plan-Activities (PLAN_MARKETINGACTIVITIES) Relationship, 
            // or the Activities-Plan (MARKETING_ACTIVITIES_FOR_PLAN) Relationship
            string strMAPlanFilterStr = "<FILTERLIST>"
                                            +
                                                "<FILTER>" +
                                                    "<FILTERID>1</FILTERID>" +
                                                    "<EXPRESSION>PLANID</EXPRESSION>" +
                                                    "<OPERATOR>IN</OPERATOR>" +
                                                    "<EXPRESSIONVALUE>(" + PlanIDList + ")</EXPRESSIONVALUE>" +
                                                    "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +                                                        
                                                    "<RELATIONSHIPNAME>MARKETING_ACTIVITIES_FOR_PLAN</RELATIONSHIPNAME>" +
                                                    "</FILTER>" +
                                                "<FILTER>" +
                                                    "<FILTERID>2</FILTERID>" +
                                                    "<EXPRESSION>PLANID</EXPRESSION>" +
                                                    "<OPERATOR>IN</OPERATOR>" +
                                                    "<EXPRESSIONVALUE>(" + PlanIDList + ")</EXPRESSIONVALUE>" +
                                                    "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +                                                        
                                                    "<RELATIONSHIPNAME>PLAN_MARKETINGACTIVITIES</RELATIONSHIPNAME>" +
                                                    "</FILTER>" +
                                                "<FILTERCOMBINATION>((1)OR(2))</FILTERCOMBINATION></FILTERLIST>";
            // Activities are matched to plans through either relationship direction, combined with
            // OR. The same filter restricts the allocations' activities and the requests'
            // activities. PlanIDList goes inside the IN parentheses as given, and the caller
            // passes the plan-map-checked list.
            sb_PlanFilters = new StringBuilder(strMAPlanFilterStr);

            strSelectList = new StringBuilder();
            // Each allocation brings its request ID and that request's category through nested
            // relationships, plus its activity ID limited to the plans. GetAllocationNode reads
            // exactly these paths.
            strSelectList.AppendFormat(@"<SELECTLIST>
                                            <EXPRESSION>
                                                <FIELDNAME>ALLOCATIONID</FIELDNAME>
                                                <ALIAS>ALLOCATIONID</ALIAS>
                                            </EXPRESSION>    
                                            <EXPRESSION>
                                                <FIELDNAME>FROMDATE</FIELDNAME>
                                                <ALIAS>FROMDATE</ALIAS>
                                            </EXPRESSION>
                                            <EXPRESSION>
                                                <FIELDNAME>TODATE</FIELDNAME>
                                                <ALIAS>TODATE</ALIAS>
                                            </EXPRESSION>
                                            <EXPRESSION>
                                                <FIELDNAME>ALLOCATION</FIELDNAME>
                                                <ALIAS>ALLOCATION</ALIAS>
                                            </EXPRESSION>
                                            <EXPRESSION>
                                                <FIELDNAME>COMMENTS</FIELDNAME>
                                                <ALIAS>COMMENTS</ALIAS>
                                            </EXPRESSION>
                                            <EXPRESSION>
                                                <FIELDNAME>HOURSPERDAY</FIELDNAME>
                                                <ALIAS>HOURSPERDAY</ALIAS>
                                            </EXPRESSION>                                            
                                        </SELECTLIST>
                                        <RELATIONSHIP NAME='RESREQUEST_ALLOCATION'>
                                            <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>RESOURCEREQUESTID</FIELDNAME>
                                                    <ALIAS>RESOURCEREQUESTID</ALIAS>
                                                </EXPRESSION>
                                            </SELECTLIST>
                                            <RELATIONSHIP NAME='RESCAT_RESREQUEST'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>RESOURCECATID</FIELDNAME>
	                                                        <ALIAS>RESOURCECATID</ALIAS>
                                                    </EXPRESSION>                                                        
                                                    </SELECTLIST>    
                                                </RELATIONSHIP>
                                        </RELATIONSHIP>
                                        <RELATIONSHIP NAME='MARKETINGACTIVITY_ALLOCATION'>
                                            <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                    <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                </EXPRESSION>                                                
                                            </SELECTLIST>
                                         {0}           
                                        </RELATIONSHIP>", sb_PlanFilters.ToString());

            sb_ResDefList = new StringBuilder();
            // Resource definitions exclude unknown resources. {1} filters their unavailabilities
            // by the window. The RESOURCEDEFALLOCATION relation takes the window filter {0},
            // followed by the allocation select list {2}.
            sb_ResDefList.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESOURCEDEFID</FIELDNAME>
                                                        <ALIAS>RESOURCEDEFID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESDEFNAME</FIELDNAME>
                                                        <ALIAS>RESDEFNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_SUNDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_SUNDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_MONDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_MONDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_TUESDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_TUESDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_WEDNESDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_WEDNESDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_THURSDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_THURSDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_FRIDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_FRIDAY</ALIAS>
                                                    </EXPRESSION>                            
                                                    <EXPRESSION>
                                                        <FIELDNAME>AVAIL_ON_SATURDAY</FIELDNAME>
                                                        <ALIAS>AVAIL_ON_SATURDAY</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ISOBSOLETE</FIELDNAME>
                                                        <ALIAS>ISOBSOLETE</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>ISUNKNOWNRESOURCE</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                </FILTERLIST>
                                                <RELATIONSHIP NAME='RESOURCEDEF_UNAVAILABILITY'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>UNAVAILABILITYID</FIELDNAME>
                                                            <ALIAS>UNAVAILABILITYID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>FROMDATE</FIELDNAME>
                                                            <ALIAS>FROMDATE</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>TODATE</FIELDNAME>
                                                            <ALIAS>TODATE</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>REASON</FIELDNAME>
                                                            <ALIAS>REASON</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    {1}   
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='RESOURCEDEFALLOCATION'>                                                    
                                                    {0}
                                                    {2}
                                                </RELATIONSHIP>", sb_AllocationFilters.ToString(), strAllocationFilters, strSelectList.ToString());

            sb_ResReqList = new StringBuilder();
            // Requests carry their category, and through MA_RESOURCEREQUEST, activity IDs limited
            // to the selected plans. GetRequestNode reads these fields.
            sb_ResReqList.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESOURCEREQUESTID</FIELDNAME>
                                                        <ALIAS>RESOURCEREQUESTID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>FROMDATE</FIELDNAME>
                                                        <ALIAS>FROMDATE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>TODATE</FIELDNAME>
                                                        <ALIAS>TODATE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ALLOCATION</FIELDNAME>
                                                        <ALIAS>ALLOCATION</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>UNITOFMEASURE</FIELDNAME>
                                                        <ALIAS>UNITOFMEASURE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>COMMENTS</FIELDNAME>
                                                        <ALIAS>COMMENTS</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>STATUS</FIELDNAME>
                                                        <ALIAS>STATUS</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='RESCAT_RESREQUEST'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>RESOURCECATID</FIELDNAME>
	                                                        <ALIAS>RESOURCECATID</ALIAS>
                                                    </EXPRESSION>                                                        
                                                    </SELECTLIST>    
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='MA_RESOURCEREQUEST'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                            <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                        </EXPRESSION>                                                        
                                                    </SELECTLIST>    
                                                    {0}                                        
                                                </RELATIONSHIP>", sb_PlanFilters.ToString());

            // The final search targets RESOURCECAT, with session info from the instance
            // properties. Inside RESCAT_RESREQUEST, the in-progress window filter {3} comes before
            // the request select list {2}. The result's nesting is what
            // GetResourceAllocationsForResourceCategory walks.
            sb_Search = new StringBuilder(5000);
            sb_Search.Append("<SEARCH>");
            sb_Search.Append("<TARGETOBJECT>RESOURCECAT</TARGETOBJECT>");
            sb_Search.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
            sb_Search.Append("<SEARCHALLFACETS>False</SEARCHALLFACETS>");
            sb_Search.Append("<AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
            sb_Search.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>", SessionID, UserID, TenantName, Language);
            sb_Search.Append("<TARGETENTITY>");
            sb_Search.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESOURCECATID</FIELDNAME>
	                                                    <ALIAS>RESOURCECATID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESOURCECATNAME</FIELDNAME>
	                                                    <ALIAS>RESOURCECATNAME</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                {0}
                                                <RELATIONSHIP NAME='RESOURCECAT_RESOURCE'>{1}</RELATIONSHIP>                                                
                                                <RELATIONSHIP NAME='RESCAT_RESREQUEST'>
                                                    {3}
                                                    {2}
                                                </RELATIONSHIP>                                                    
                                            </TARGETENTITY>
                                        </SEARCH>", sb_RC_Filters.ToString(), sb_ResDefList.ToString(), sb_ResReqList.ToString(), sb_FilterStr.ToString());

            searchObj = new SearchConfiguration(SessionID, UserID, TenantName, Language);

            // An out parameter must be assigned before it is passed by ref. The search fills it,
            // and the returned status tells whether it holds a result.
            str_SearchOutputXML = null;
            strSearchStatus = searchObj.GetHierarchialData(sb_Search.ToString(), ref str_SearchOutputXML);
            return strSearchStatus;
        }

        /// <summary>
        /// Looks up the activities whose IDs are in ActivityIDList, with name, path, planned dates,
        /// level and owner, and adds one Event per activity to the passed document. The list goes
        /// inside IN ( ) as given, for example "5, 7".
        /// </summary>
        private string GetMarketingActivities(string ActivityIDList, ref XDocument xDoc_ActivityList)
        {
            SearchConfiguration searchObj = null;
            StringBuilder sb_Search = null;
            string strSearchStatus = null;

            string str_SearchOutputXML = null;
            XDocument activityXMLDoc = null;
            XElement xEle_MarketingActivityOwner = null;

            IEnumerable<XElement> activities = null;

            sb_Search = new StringBuilder();
            sb_Search.Append("<SEARCH>");
            sb_Search.Append("<TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>");
            sb_Search.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
            sb_Search.Append("<SEARCHALLFACETS>False</SEARCHALLFACETS>");
            sb_Search.Append("<AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
            sb_Search.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>", SessionID, UserID, TenantName, Language);
            sb_Search.Append("<TARGETENTITY>");
            sb_Search.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>MARKETINGACTIVITYID</FIELDNAME>
                                                        <ALIAS>MARKETINGACTIVITYID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>NAME</FIELDNAME>
                                                        <ALIAS>NAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ACTIVITYPATH</FIELDNAME>
                                                        <ALIAS>ACTIVITYPATH</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>PLANNEDSTARTDATE</FIELDNAME>
                                                        <ALIAS>PLANNEDSTARTDATE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>PLANNEDENDDATE</FIELDNAME>
                                                        <ALIAS>PLANNEDENDDATE</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ACTIVITYLEVEL</FIELDNAME>
                                                        <ALIAS>ACTIVITYLEVEL</ALIAS>
                                                    </EXPRESSION>                                               
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
                                                        <OPERATOR>IN</OPERATOR>
                                                        <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                    </FILTER>                                                                                                                                                                                                        
                                                </FILTERLIST>    
                                                <RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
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
                                                            <FIELDNAME>LASTNAME</FIELDNAME>
                                                            <ALIAS>LASTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>LOGINNAME</FIELDNAME>
                                                            <ALIAS>LOGINNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>MIDDLENAME</FIELDNAME>
                                                            <ALIAS>MIDDLENAME</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>           
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>", ActivityIDList);

            searchObj = new SearchConfiguration(SessionID, UserID, TenantName, Language);
            strSearchStatus = searchObj.GetHierarchialData(sb_Search.ToString(), ref str_SearchOutputXML);

            // Only a null status counts as success here. The other searches in this class also
            // accept an empty one.
            if (strSearchStatus == null)
            {
                activityXMLDoc = XDocument.Parse(str_SearchOutputXML);
                activities = activityXMLDoc.Root.Elements("MARKETINGACTIVITY");
                string Event_Activity = null, str_ID = null, str_ObjectName = null,
                startDate = null, endDate = null, strOwner = null,
                strNomenclature = "", strActivityPath = null, strActivityLevel = null;

                foreach (XElement xEle_Activity in activities)
                {                    
                    // Every field is reset per activity, so values from the previous activity
                    // never carry over into this Event.
                    str_ID = "";
                    str_ObjectName = "";
                    strActivityPath = "";
                    strActivityLevel = null;
                    strNomenclature = "";
                    startDate = "";
                    endDate = "";
                    strOwner = "";

                    str_ID = xEle_Activity.Element("MARKETINGACTIVITYID").Value;
                    str_ObjectName = xEle_Activity.Element("NAME").Value;
                    ALSolutionCommon.EncodeSpecialCharacters(ref str_ObjectName);

                    strActivityPath = xEle_Activity.Element("ACTIVITYPATH").Value;
                    // $ALP$ separators in the activity path become " | " before encoding, so
                    // "Plan$ALP$Campaign" reads "Plan | Campaign".
                    strActivityPath = strActivityPath.Replace("$ALP$", " | ");
                    ALSolutionCommon.EncodeSpecialCharacters(ref strActivityPath);

                    strActivityLevel = xEle_Activity.Element("ACTIVITYLEVEL").Value;
                    // A level maps to its singular name in the ACTIVITYLEVEL_NOMENCLATURE section
                    // of the solution configuration. A level with no entry makes SelectSingleNode
                    // return null, and .Value throws. A new helper is created for every activity
                    // that has a level.
                    if (!string.IsNullOrEmpty(strActivityLevel))
                    {
                        StrategicPlanner_Helper spObj = new StrategicPlanner_Helper(SessionID, UserID, TenantName, Language);
                        XPathNavigator xNav_SolConfig = spObj.GetSolutionConfigNav();
                        strNomenclature = xNav_SolConfig.SelectSingleNode("SolutionConfiguration/ACTIVITYLEVEL_NOMENCLATURE/ACTIVITYLEVEL [@Level='" + strActivityLevel + "']/SINGULARNAME").Value;
                        ALSolutionCommon.EncodeSpecialCharacters(ref strNomenclature);
                    }
                    // The planned start date fills both inmarketdate and startdate in the Event.
                    startDate = Helper.ConvertDateXMLToString(xEle_Activity.Element("PLANNEDSTARTDATE"));

                    endDate = Helper.ConvertDateXMLToString(xEle_Activity.Element("PLANNEDENDDATE"));

                    // The owner is optional. Without an owner user, the owner attribute stays
                    // empty.
                    if (xEle_Activity.XPathSelectElement("MARKETING_ACTIVITY_OWNER/USER") != null)
                    {
                        xEle_MarketingActivityOwner = xEle_Activity.XPathSelectElement("MARKETING_ACTIVITY_OWNER/USER");
                        strOwner = ALCommon.GetFormattedUserName(xEle_MarketingActivityOwner.CreateNavigator());

                        // Escape special characters in the Marketing Activity owner
                        ALSolutionCommon.EncodeSpecialCharacters(ref strOwner);
                    }

                    Event_Activity = "<Event id='" + str_ID + "' name='" + strActivityPath + "' objectname='" + str_ObjectName + "' inmarketdate='" + startDate +
                                                "' startdate='" + startDate + "' enddate='" + endDate + "' owner='" + strOwner + "' nomenclature='" + strNomenclature + " '></Event>";
                    xDoc_ActivityList.Root.Add(XElement.Parse(Event_Activity));

                }

            }
            return strSearchStatus;
        }

        /// <summary>
        /// Reads the personalized RESCATID filter and wraps it in commas, so "12" becomes ",12,".
        /// With no personalization or no such filter, an empty string is passed to CommonService
        /// along with true.
        /// </summary>
        private string GetAllResourceCategories(Session session, CommonService serviceObj)
        {
            string PersonalizationXML = session.PersonalizationXML;
            string strFilterResCatIDList = "";
            if (!string.IsNullOrEmpty(PersonalizationXML))
            {
                XDocument indDoc = XDocument.Parse(PersonalizationXML);
                XElement resCatIDNode = indDoc.Root.XPathSelectElement("Filter[@Name='RESCATID']");
                if (resCatIDNode != null)
                {
                    strFilterResCatIDList = resCatIDNode.Value;
                    strFilterResCatIDList = "," + strFilterResCatIDList + ",";
                }
            }
            return serviceObj.GetAllResourceCategories(strFilterResCatIDList, true);
        }

        /// <summary>
        /// Builds a request Event from the search output. percentcomplete is always empty for
        /// requests. Comments are encoded, and the other values go in as read.
        /// </summary>
        private string GetRequestNode(XElement xEle_Request,  string ResCatID, ref string ActIDList)
        {
            string str_ResReqID = xEle_Request.Element("RESOURCEREQUESTID").Value;

            string str_PercentComplete="";
            string str_Allocation = xEle_Request.Element("ALLOCATION").Value;
            string str_Comments = xEle_Request.Element("COMMENTS").Value;
            ALSolutionCommon.EncodeSpecialCharacters(ref str_Comments);
            string str_StartDt = Helper.ConvertDateXMLToString(xEle_Request.Element("FROMDATE"));
            string str_EndDt = Helper.ConvertDateXMLToString(xEle_Request.Element("TODATE"));
            string str_UnitOfMeasure = xEle_Request.Element("UNITOFMEASURE").Value;
            string str_Status = xEle_Request.Element("STATUS").Value;

            string event_resourceTabs = null;
            IEnumerable<XElement> activities = xEle_Request.XPathSelectElements("MA_RESOURCEREQUEST/MARKETINGACTIVITY");
            // Ends up holding the last activity seen. The Event's activityid is empty when the
            // request has none, since null concatenates as an empty string.
            string strMarketingActivityID = null;
            // Each activity ID is added once, as a " id," token. The leading space keeps IDs
            // distinct. With ActIDList " 15," and ID 5, the search for " 5," fails, so 5 is
            // appended to give " 15, 5,".
            foreach (XElement xEle_MarketingActivity in activities)
            {
                strMarketingActivityID = xEle_MarketingActivity.Element("MARKETINGACTIVITYID").Value;
                if (ActIDList.IndexOf(" " + strMarketingActivityID + ",") < 0)
                {
                    ActIDList = ActIDList + " " + strMarketingActivityID + ",";
                }
            }
            // The request should contain the Marketing Activity node also
            event_resourceTabs =  "<Event id='" + str_ResReqID + "' activityid='" + strMarketingActivityID + "' resourcecatid='" + ResCatID + "' percentcomplete='" + str_PercentComplete +
                                        "' startdate='" + str_StartDt + "' enddate='" + str_EndDt + "' allocation='" + str_Allocation + "' comments='" + str_Comments + "' status='" + str_Status +
                                        "' unitofmeasure='" + str_UnitOfMeasure + "'></Event>";
            return event_resourceTabs;
        }

        /// <summary>
        /// Builds an allocation Event, or returns null when the allocation has no activity or no
        /// request ID. Activity IDs are collected through ActIDList the same way as in
        /// GetRequestNode.
        /// </summary>
        private string GetAllocationNode(XElement xEle_Allocation, string ResCatID, string ResDefID, ref string ActIDList)
        {
            string str_AllocationID = xEle_Allocation.Element("ALLOCATIONID").Value;
            string str_PercentAllocation = "";
            string str_ResCatID = null;
            // PERCENTAGEALLOCATION is read when present, but the ALLOCATION value replaces it a
            // few lines later before the Event is built.
            if (xEle_Allocation.Element("PERCENTAGEALLOCATION") != null) str_PercentAllocation= xEle_Allocation.Element("PERCENTAGEALLOCATION").Value;
            
            string str_Allocation = xEle_Allocation.Element("ALLOCATION").Value;
            
            //This string set to assign the recently retreived value of percentage allocation to the event_resourcetabs
            str_PercentAllocation = str_Allocation;

            string str_HrsPerDay = xEle_Allocation.Element("HOURSPERDAY").Value;
            string str_Comments = xEle_Allocation.Element("COMMENTS").Value;
            ALSolutionCommon.EncodeSpecialCharacters(ref str_Comments);
            string str_StartDt = Helper.ConvertDateXMLToString(xEle_Allocation.Element("FROMDATE"));
            string str_EndDt = Helper.ConvertDateXMLToString(xEle_Allocation.Element("TODATE"));
            string str_ResReqID = "";
            string event_ResourceTabs = null;

            IEnumerable<XElement> activities = xEle_Allocation.XPathSelectElements("MARKETINGACTIVITY_ALLOCATION/MARKETINGACTIVITY");
            string strMarketingActivityID = null;
            foreach (XElement xEle_MarketingActivity in activities)
            {
                strMarketingActivityID = xEle_MarketingActivity.Element("MARKETINGACTIVITYID").Value;
                if (ActIDList.IndexOf(" " + strMarketingActivityID + ",") < 0)
                {
                    ActIDList = ActIDList + " " + strMarketingActivityID + ",";
                }
            }

            // The request ID and the request's category are read through the nested request. Each
            // level is checked, so a missing part leaves the ID empty or the category null.
            if (xEle_Allocation.Element("RESREQUEST_ALLOCATION") != null)
            {
                if (xEle_Allocation.Element("RESREQUEST_ALLOCATION").Element("RESOURCEREQUEST") != null)
                {
                    if (xEle_Allocation.Element("RESREQUEST_ALLOCATION").Element("RESOURCEREQUEST").Element("RESOURCEREQUESTID") != null)
                    {
                        str_ResReqID = xEle_Allocation.Element("RESREQUEST_ALLOCATION").Element("RESOURCEREQUEST").Element("RESOURCEREQUESTID").Value;
                    }

                    // Take the Resource Category of the request
                    XPathNavigator xEle_Nav = xEle_Allocation.CreateNavigator();
                    xEle_Nav = xEle_Nav.SelectSingleNode("RESREQUEST_ALLOCATION/RESOURCEREQUEST/RESCAT_RESREQUEST/RESOURCECAT/RESOURCECATID");
                    if (xEle_Nav != null)
                        str_ResCatID = xEle_Nav.Value;


                }
            }

            // The Event's resourcecatid is the request's category, not the ResCatID argument. A
            // null category concatenates as an empty attribute.
            if (!string.IsNullOrEmpty(strMarketingActivityID) && !string.IsNullOrEmpty(str_ResReqID))
            {
                event_ResourceTabs = "<Event id='" + str_AllocationID + "' activityid='" + strMarketingActivityID + "' resourcecatid='" + str_ResCatID + "' resourcedefid='" + ResDefID +
                                              "' percentcomplete='" + str_PercentAllocation + "' startdate='" + str_StartDt + "' enddate='" + str_EndDt + "' allocation='" + str_Allocation + "' comments='" + str_Comments + "' hoursperday='" + str_HrsPerDay +
                                              "' requestid='" + str_ResReqID + "'></Event>";
            }
            return event_ResourceTabs;
        }

        /// <summary>
        /// Adds one Event per unavailability of a resource definition to the shared list. Each one
        /// is tagged with resourcedefid, so the flat list still shows which resource it belongs to.
        /// </summary>
        private void AddResourceUnavailabilty(XElement xEle_ResourceDef, string ResDefID, ref XDocument xDoc_Unavailibility)
        {
            IEnumerable<XElement> xEle_UnavailList = xEle_ResourceDef.XPathSelectElements("RESOURCEDEF_UNAVAILABILITY/UNAVAILABILITY");
            string str_UnAvailID = null;
            string str_StartDt = null;
            string str_EndDt = null;
            string str_Reason = null;

            if (xEle_UnavailList != null)
            {
                StringBuilder sbUnavailability = null;
                foreach (XElement xEle_Unavailable in xEle_UnavailList)
                {
                    str_UnAvailID = xEle_Unavailable.Element("UNAVAILABILITYID").Value;
                    str_StartDt = Helper.ConvertDateXMLToString(xEle_Unavailable.Element("FROMDATE"));
                    str_EndDt = Helper.ConvertDateXMLToString(xEle_Unavailable.Element("TODATE"));
                    str_Reason = xEle_Unavailable.Element("REASON").Value;
                    ALSolutionCommon.EncodeSpecialCharacters(ref str_Reason);
                    sbUnavailability = new StringBuilder();
                    // Only the reason is encoded. The id and the converted dates go into the
                    // attributes as they are.
                    sbUnavailability.AppendFormat("<Event id='{0}' resourcedefid='{1}' startdate='{2}' enddate='{3}' reason='{4}'></Event>", str_UnAvailID, ResDefID, str_StartDt, str_EndDt, str_Reason);
                    xDoc_Unavailibility.Root.Add(XElement.Parse(sbUnavailability.ToString()));
                }
            }
        }

        private string GetFiscalYearList(Session session)
        {
            CommonService serviceObj = new CommonService(session);
            return serviceObj.GetFiscalYearList();
        }

        /// <summary>
        /// SecurityElement.Escape replaces &lt;, &gt;, ", ' and &amp; with entities, so values can
        /// sit inside single-quoted attributes and element text. A null input returns null.
        /// </summary>
        private static string EscapeXmlValue(string value)
        {
            return System.Security.SecurityElement.Escape(value);
        }

        #endregion
    }
}
