/*
 * Serves a resource-planning chart to remoting clients and writes the client's edits back. The
 * chart holds the marketing activities of the selected plans, their resource requests and
 * allocations, resource names and photos, holidays and number formatting. GetPlan drives the read
 * path: it keeps only plan ids found in the session's BU-plan map and calls
 * GetResourceRequestsForPlanList to run one hierarchical search. It then walks the result into
 * activity and allocation lists and calls GetResourceDetails for the resource definitions it met.
 * UpdateAllocations turns the chart's edits into create, update and delete calls on
 * ResourceRequest, returning either new id mappings or the first error. GetPlan,
 * PersonalizeActType and UpdateAllocations copy identity values from the Session onto instance
 * fields first, and the helpers and search builders read those fields, so the copy must happen
 * before they run.
 */
#region using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.XPath;

using FluorineFx;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.ResourceManagementFacade;
using Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement;
using Welbeza.Solutions.Facade.UGMFacade;

#endregion

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement
{
    /// <summary>
    /// FluorineFx's RemotingService attribute exposes the public methods of this class to remoting
    /// (AMF) clients. Instances keep the caller's identity in fields: a value copied in by one
    /// method stays until another method overwrites it. GetResourceDetails and GetImagesPath read
    /// these fields rather than a Session.
    /// </summary>
    [RemotingService]
    public class ResourceViewRemoteService
    {
        #region variables

        /// <summary>
        /// Session, user, tenant and language identify the caller to every facade and search object
        /// built here. GetPlan, PersonalizeActType, UpdateAllocations and GetActivityTypeList fill
        /// them from the Session passed in.
        /// </summary>
        private string m_SessionID;
        private string m_UserID;
        private string m_TenantName;
        private string m_Language;
        /// <summary>
        /// Holds StrategicPlanner until a Session supplies another name. GetPlan and
        /// PersonalizeActType pass it through Helper.GetColumnNameForSolution when saving
        /// personalization.
        /// </summary>
        private string m_SolutionName = "StrategicPlanner";
        /// <summary>
        /// Theme used by GetImagesPath and by the UserFacade in GetResourceDetails. Only GetPlan
        /// overwrites it from the session, so other calls keep whatever value the instance already
        /// has.
        /// </summary>
        private string m_ThemeName = "Default";
        /// <summary>
        /// Screen name and control id pick the personalization record that
        /// UpdateUserPersonalizationForControl rewrites.
        /// </summary>
        private string m_ScreenName;
        private string m_ControlID;
        #endregion

        #region Properties

        /// <summary>
        /// Plain accessors over the fields above; the methods below assign them from the Session at
        /// the start of a call.
        /// </summary>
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

        public string ThemeName
        {
            get { return m_ThemeName; }
            set { m_ThemeName = value; }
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

        #region Methods

        /// <summary>
        /// Returns the chart XML with the activities, resource requests and allocations of the given plans
        /// and optionally saves the filters in the user personalization.
        /// Calls following methods: GetResourceRequestsForPlanList, GetResourceDetails
        /// </summary>
        public string GetPlan(string planIdList, string startDate, string endDate, string ActType, bool isPlanSelected, bool isSliderPersonalize, bool isPersonalize, Session session)
        {
            // Copies every identity value onto the instance, ScreenName, ControlID and ThemeName
            // included. GetResourceRequestsForPlanList, GetResourceDetails and the personalization
            // save below read these fields instead of the session.
            this.SessionID = session.SessionID;
            this.Language = session.Language;
            this.TenantName = session.Tenant;
            this.UserID = session.UserID;
            this.ScreenName = session.ScreenName;
            this.SolutionName = session.SolutionName;
            this.ControlID = session.ControlID;
            this.ThemeName = session.ThemeName;

            //Get the personalization xml from session
            string UserPersonalization = session.PersonalizationXML;

            // Holds Plan elements with id and buname attributes. It is used twice: to validate the
            // requested plan ids, and later to supply the business-unit name for each plan in the
            // search result.
            string buPlanMapXML = session.BUPlanMapXML;

            InfrastructureFacade.InfrastructureFacadeClass objInfrastructureFacadeClass = null;

            // Stays null unless the search runs and writes output. A null value skips the whole
            // activity loop and yields empty lists.
            string strSearchOutputXML = null;

            // Called before any of the parsing, date conversion and formatting below.
            Localization.SetCultureForPage(Language, TenantName);

            // XDocument.Parse throws if the session's map is null or not well-formed, so GetPlan
            // needs a map even when no plan is selected.
            XDocument buPlanMap = XDocument.Parse(buPlanMapXML);

            // Keeps only ids that match a Plan id in the map, in request order, as a comma list.
            // For example "5,9,,11" against a map with plans 5 and 11 gives "5,11": the split
            // drops the empty entry and 9 is not found.
            string[] plans = planIdList.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            XElement xe = null;
            string validatedPlanIdList = "";
            for (int i = 0; i < plans.Length; i++)
            {
                // Compares the id attribute as a string with no trimming, so ids must match
                // exactly; " 9" from "5, 9" would not match "9".
                xe = buPlanMap.Root.Elements("Plan").FirstOrDefault(p => (string)p.Attribute("id") == plans[i]);
                if (xe != null)
                {
                    validatedPlanIdList = validatedPlanIdList + plans[i] + ",";
                }
            }
            // Removes the trailing comma left by the loop. When no id matched, the list stays
            // empty and GetResourceRequestsForPlanList skips the search.
            if (validatedPlanIdList.Length > 0)
            {
                validatedPlanIdList = validatedPlanIdList.Substring(0, validatedPlanIdList.Length - 1);
            }

            // Passed as the activity-type argument. Because it is empty, no ACTIVITYTYPE filter is
            // added to this search, whatever ActType holds.
            string resourceCategoryList = "";
            GetResourceRequestsForPlanList(validatedPlanIdList, startDate, endDate, resourceCategoryList, ref strSearchOutputXML);

            //Create PlanningActivities and Allocations XML Document
            XDocument xmlDocPlanningActivities = XDocument.Parse("<ACTIVITYLIST></ACTIVITYLIST>");
            // Two accumulator documents: activities go under ACTIVITYLIST as Event elements, and
            // resource requests go under ALLOCATIONLIST as Event elements with nested Allocations.
            XDocument xmlDocResourceRequests = XDocument.Parse("<ALLOCATIONLIST></ALLOCATIONLIST>");

            // Both collect each distinct allocated resource definition id across all plans.
            // resourceCatList uses a " id," pattern for membership tests, and resources is the
            // comma list later sent to GetResourceDetails.
            string resourceCatList = "";
            string resources = "";

            if (strSearchOutputXML != null)
            {
                // The search result has one PLAN element per plan, each with PLANID, TITLE and two
                // activity relationships whose children are MARKETINGACTIVITY elements.
                XDocument outputXMLDocument = XDocument.Parse(strSearchOutputXML);     // Output XML doc from Stored procedure
                IEnumerable<XElement> xMarketingActivities = outputXMLDocument.Root.Elements("PLAN");

                //Variable Declaration
                string planId = "";
                string planTitle = "";
                string buName = "";
                string maId = "";
                string maName = "";
                string maActivityPath = "";
                string maActivityType = "";
                string maOwner = "";
                string maActivityLevel = "";
                string maActivityLevelSingular = "";
                // allocatedHrs sums the hours of all allocations under one resource request.
                // allocatedHrsPerAllocation is the hours of the single allocation being read.
                double allocatedHrs = 0;
                double allocatedHrsPerAllocation = 0;
                string maStartDate = null;
                string maEndDate = null;
                string resourceRequestId = "";
                string rrStartDate = "";
                string rrEndDate = "";
                string resourceDefId = "";
                string resourceDefAllocId = "";
                string resourcedefs = "";
                string allocation = "";
                string comments = "";
                string percentage = "";
                XElement xItem;
                XPathNavigator SolutionConfigurationDoc;

                foreach (var planx in xMarketingActivities)
                {
                    // Element(...).Value throws when PLANID or TITLE is absent, so every PLAN in
                    // the output must carry both.
                    planId = planx.Element("PLANID").Value;
                    planTitle = planx.Element("TITLE").Value;
                    // EncodeSpecialCharacters rewrites the string in place through ref. Encoded
                    // values are later spliced into single-quoted XML attributes that
                    // XElement.Parse reads.
                    ALSolutionCommon.EncodeSpecialCharacters(ref planTitle);
                    IEnumerable<XElement> xItems = planx.XPathSelectElements("PLAN_MARKETINGACTIVITIES/MARKETINGACTIVITY");
                    IEnumerable<XElement> xItemsCoordinators = planx.XPathSelectElements("MARKETING_ACTIVITIES_FOR_PLAN/MARKETINGACTIVITY");
                    // Activities from both relationships are handled in one pass, those from
                    // PLAN_MARKETINGACTIVITIES first. The search requests the same activity fields
                    // under both relationships.
                    xItems = xItems.Concat(xItemsCoordinators);
                    // Finds the plan's business unit by id in the BU-plan map. Every plan the
                    // search returns was in the validated list, which came from this same map.
                    xItem = buPlanMap.Root.XPathSelectElement(string.Concat("Plan[@id='", planId, "']"));
                    buName = xItem.Attribute("buname").Value;
                    ALSolutionCommon.EncodeSpecialCharacters(ref buName);
                    // Holds the Event markup of the current activity until it is parsed and added
                    // to the activity list.
                    string ma = null;
                    foreach (var item in xItems)
                    {
                        // Reads the activity's id, name, path and type. The text values are
                        // encoded before use; the id is inserted as read.
                        maId = item.Element("MARKETINGACTIVITYID").Value;
                        maName = item.Element("NAME").Value;
                        ALSolutionCommon.EncodeSpecialCharacters(ref maName);
                        maActivityPath = item.Element("ACTIVITYPATH").Value;
                        ALSolutionCommon.EncodeSpecialCharacters(ref maActivityPath);
                        maActivityType = item.Element("ACTIVITYTYPE").Value;
                        ALSolutionCommon.EncodeSpecialCharacters(ref maActivityType);
                        // maOwner is only set when an owner USER exists, so without this reset an
                        // activity with no owner would be written with the previous activity's
                        // owner.
                        maStartDate = null;
                        maEndDate = null;
                        maOwner = null;
                        maActivityLevel = null;
                        maActivityLevelSingular = "";
                        maActivityLevel = item.Element("ACTIVITYLEVEL").Value;
                        // A helper built from the instance identity supplies the solution
                        // configuration, which maps activity levels to display names.
                        StrategicPlanner_Helper objHelper = new StrategicPlanner_Helper(this.SessionID, this.UserID, this.TenantName, this.Language);
                        SolutionConfigurationDoc = objHelper.GetSolutionConfigNav();
                        // An empty level leaves the nomenclature blank. Otherwise the singular
                        // name comes from the ACTIVITYLEVEL entry whose Level attribute equals the
                        // value; level 2, for example, selects ACTIVITYLEVEL
                        // [@Level='2']/SINGULARNAME.
                        if (!string.IsNullOrEmpty(maActivityLevel))
                        {
                            maActivityLevelSingular = SolutionConfigurationDoc.SelectSingleNode(string.Concat("SolutionConfiguration/ACTIVITYLEVEL_NOMENCLATURE/ACTIVITYLEVEL [@Level='", maActivityLevel, "']/SINGULARNAME")).Value;
                            ALSolutionCommon.EncodeSpecialCharacters(ref maActivityLevelSingular);
                        }
                        // The stored path separates levels with $ALP$; for display each separator
                        // becomes " | ", so "A$ALP$B" reads "A | B".
                        maActivityPath = maActivityPath.Replace("$ALP$", " | ");
                        // Both inmarketdate and startdate come from PLANNEDSTARTDATE.
                        // Helper.ConvertDateXMLToString converts each date from the search's date
                        // XML to the chart's string form.
                        string maInMarketDate = Helper.ConvertDateXMLToString(item.Element("PLANNEDSTARTDATE"));
                        maStartDate = Helper.ConvertDateXMLToString(item.Element("PLANNEDSTARTDATE"));
                        maEndDate = Helper.ConvertDateXMLToString(item.Element("PLANNEDENDDATE"));

                        // The owner comes from the MARKETING_ACTIVITY_OWNER relationship, and
                        // ALCommon.GetFormattedUserName builds the display name from the USER
                        // node. With no owner the attribute is written empty, since concatenating
                        // null in C# adds nothing.
                        XPathNavigator nav = item.CreateNavigator();
                        if (nav.SelectSingleNode("MARKETING_ACTIVITY_OWNER/USER") != null)
                        {
                            maOwner = ALCommon.GetFormattedUserName(nav.SelectSingleNode("MARKETING_ACTIVITY_OWNER/USER"));
                            ALSolutionCommon.EncodeSpecialCharacters(ref maOwner);
                        }

                        // Builds the activity Event by concatenating values inside single quotes.
                        // XElement.Parse on the next line throws if any spliced value leaves the
                        // string malformed.
                        ma = "<Event id='" + maId + "' name='" + maActivityPath + "' objectname='" + maName + "' inmarketdate='" + maInMarketDate
                            + "' plan='" + planTitle + "' bu='" + buName + "' type='" + maActivityType + "' startdate='" + maStartDate +
                            "' enddate='" + maEndDate + "' owner='" + maOwner + "' nomenclature='" + maActivityLevelSingular + " '></Event>";

                        xmlDocPlanningActivities.Root.Add(XElement.Parse(ma));

                        // Each resource request of the activity becomes one Event in the
                        // allocation list, linked back to the activity through its activityid
                        // attribute.
                        IEnumerable<XElement> xResRequests = item.XPathSelectElements("MA_RESOURCEREQUEST/RESOURCEREQUEST");

                        string resourceRequests = null;
                        foreach (var resReq in xResRequests)
                        {
                            // Resets the per-request state: allocatedHrs, the resource definition
                            // list, the category id and the percentage must start fresh for each
                            // request.
                            allocatedHrs = 0;
                            resourcedefs = "";
                            resourceRequestId = resReq.Element("RESOURCEREQUESTID").Value;
                            rrStartDate = Helper.ConvertDateXMLToString(resReq.Element("FROMDATE"));
                            rrEndDate = Helper.ConvertDateXMLToString(resReq.Element("TODATE"));
                            resourceDefId = "";
                            percentage = "";

                            // The resource category id is optional. When the RESCAT_RESREQUEST
                            // path is missing, resourcecatid is written empty.
                            XElement rescatelem = resReq.XPathSelectElement("RESCAT_RESREQUEST/RESOURCECAT/RESOURCECATID");
                            if (rescatelem != null)
                            {
                                resourceDefId = resReq.XPathSelectElement("RESCAT_RESREQUEST/RESOURCECAT/RESOURCECATID").Value;
                            }

                            // Walks the request's allocations, adding each one's hours to
                            // allocatedHrs and emitting one Allocation element per allocation. An
                            // allocation with a missing or empty ALLOCATION value counts as 0
                            // hours.
                            IEnumerable<XElement> xAllocations = resReq.XPathSelectElements("RESREQUEST_ALLOCATION/ALLOCATION");
                            resourceDefAllocId = "";
                            StringBuilder strXmlAlloctions = new StringBuilder(1024);
                            strXmlAlloctions.Append("<Allocations>");
                            if (xAllocations != null)
                            {
                                foreach (var alloc in xAllocations)
                                {
                                    string allocationStartDate = Helper.ConvertDateXMLToString(alloc.Element("FROMDATE"));
                                    string allocationEndDate = Helper.ConvertDateXMLToString(alloc.Element("TODATE"));
                                    allocatedHrsPerAllocation = 0;
                                    if (alloc.Element("ALLOCATION") != null && alloc.Element("ALLOCATION").Value != "")
                                    {
                                        allocatedHrsPerAllocation = Convert.ToDouble(alloc.Element("ALLOCATION").Value);
                                        allocatedHrs = allocatedHrs + allocatedHrsPerAllocation;
                                    }

                                    // Every allocation must have
                                    // RESOURCEDEFALLOCATION/RESOURCEDEF/RESOURCEDEFID, because
                                    // reading Value from a missing node throws.
                                    resourceDefAllocId = alloc.XPathSelectElement("RESOURCEDEFALLOCATION/RESOURCEDEF/RESOURCEDEFID").Value;
                                    // Adds the id to the cross-plan lists only once. The leading
                                    // space prevents partial matches: with " 17," already present,
                                    // " 7," is not found, so 7 is still added and resources
                                    // becomes "17,7,".
                                    if (!resourceCatList.Contains(" " + resourceDefAllocId + ","))
                                    {
                                        resourceCatList = resourceCatList + " " + resourceDefAllocId + ",";
                                        resources = resources + resourceDefAllocId + ",";
                                    }
                                    // Builds this request's distinct id list by wrapping both
                                    // sides in commas. With resourcedefs "3,12", the test looks
                                    // for ",2," in ",3,12," and does not find it, so 2 is appended
                                    // to give "3,12,2".
                                    if (!("," + resourcedefs + ",").Contains("," + resourceDefAllocId + ","))
                                    {
                                        if (resourcedefs == "")
                                        {
                                            resourcedefs = resourceDefAllocId;
                                        }
                                        else
                                        {
                                            resourcedefs = resourcedefs + "," + resourceDefAllocId;
                                        }
                                    }
                                    // AppendFormat writes allocatedhours with the current culture,
                                    // so its decimal separator follows that culture.
                                    strXmlAlloctions.AppendFormat("<Allocation id='{0}' startdate='{1}' enddate='{2}' allocatedhours='{3}' />",
                                        resourceDefAllocId,
                                        allocationStartDate,
                                        allocationEndDate,
                                        allocatedHrsPerAllocation
                                    );
                                }
                            }
                            strXmlAlloctions.Append("</Allocations>");

                            // Reads the requested hours and the hours per day from the request;
                            // each is empty when its element is absent.
                            allocation = resReq.Element("ALLOCATION") == null ? "" : resReq.Element("ALLOCATION").Value;
                            string hoursPerDay = resReq.Element("HOURSPERDAY") == null ? "" : resReq.Element("HOURSPERDAY").Value;

                            // The percentage is the share of requested hours already allocated,
                            // rounded to two places. With allocation 40 and allocations of 10 and
                            // 20 hours, allocatedHrs is 30 and percentage is 30 / 40 * 100 = 75.
                            // With no requested hours or nothing allocated, the percentage is 0
                            // and allocation keeps its raw text.
                            if (allocation == "" || allocatedHrs == 0)
                            {
                                percentage = "0";
                            }
                            else if (allocation != "" || allocatedHrs != 0)
                            {
                                allocation = Convert.ToString(Math.Round(Convert.ToDouble(allocation), 2));
                                allocation = allocation.Replace(".00", "");
                                allocatedHrs = Math.Round(Convert.ToDouble(allocatedHrs), 2);
                                percentage = Convert.ToString(Math.Round((allocatedHrs / Convert.ToDouble(allocation)) * 100, 2));
                            }

                            // Comments are encoded like the other text fields, because they also
                            // go into a single-quoted attribute.
                            comments = resReq.Element("COMMENTS") == null ? "" : resReq.Element("COMMENTS").Value;
                            ALSolutionCommon.EncodeSpecialCharacters(ref comments);
                            // Each request Event carries its dates, requested and allocated hours,
                            // percentage and hours per day. It also holds the comma list of
                            // allocated resource definitions and the nested Allocations block
                            // built above.
                            resourceRequests = "<Event id='" + resourceRequestId + "' activityid='" + maId + "' resourcecatid='" + resourceDefId

                                + "' percentcomplete='" + percentage +
                             "' startdate='" + rrStartDate + "' enddate='" + rrEndDate + "' allocation='" + allocation + "' allocated='" + allocatedHrs.ToString().Replace(".00", "") + "' comments='" + comments + "' hoursperday='" + hoursPerDay + "' allocatedresourcedefids='" + resourcedefs + "' >" + strXmlAlloctions.ToString() + "</Event>";
                            xmlDocResourceRequests.Root.Add(XElement.Parse(resourceRequests));
                        }
                    }
                }
            }

            // Serializes the two accumulator roots. With no search output they are just the empty
            // ALLOCATIONLIST and ACTIVITYLIST elements.
            string xmlResources = xmlDocResourceRequests.Root.ToString();
            string xmlActivities = xmlDocPlanningActivities.Root.ToString();

            StringBuilder xmlChart = new StringBuilder();

            // Resource details are fetched only when at least one allocation named a resource
            // definition. The trailing comma is dropped first, so "17,7," becomes "17,7".
            // Otherwise the chart has an empty details part.
            string xmlResourceDefNames = "";
            if (!string.IsNullOrEmpty(resources))
            {
                resources = resources.Substring(0, resources.Length - 1);
                xmlResourceDefNames = GetResourceDetails(resources);
            }

            // CommonService supplies the holidays and weekends for the requested range; they are
            // placed after the Data element.
            CommonService objService = new CommonService(session);
            string holidays = objService.GetSTDHolidaysAndWeekends(startDate, endDate);

            // Data gets the requested range for Start, End, ActiveStart and ActiveEnd alike. It
            // contains the allocation list, the activity list and the resource details, in that
            // order.
            xmlChart.AppendFormat("<Chart><Data Start='" + startDate + "' End='" + endDate + "' ActiveStart='" + startDate + "' ActiveEnd='" + endDate + "'>{0}{1}{2}</Data>{3}</Chart>",
                    xmlResources,
                    xmlActivities,
                    xmlResourceDefNames,
                    holidays);

            string chartXML = xmlChart.ToString();
            string control = "";

            #region Save in user personalization
            // When asked, the filter choices are stored as Filter elements, keyed by their Name
            // attribute, in the user's personalization XML. Each filter is updated in place if
            // present and added otherwise.
            if (isPersonalize)
            {
                XDocument xDoc = XDocument.Parse(UserPersonalization);
                XElement xEle = xDoc.Root.XPathSelectElement("Filter[@Name='PLANIDLIST']");

                // PLANIDLIST stores planIdList exactly as received, not the validated list. When
                // no plan is selected, the filter is removed.
                if (isPlanSelected)
                {
                    if (xEle == null)
                    {
                        string storeXml = "<Filter Name='PLANIDLIST'>" + planIdList + "</Filter>";
                        xEle = XElement.Parse(storeXml);
                        xDoc.Root.Add(xEle);
                    }
                    else
                    {
                        xEle.SetValue(planIdList);
                    }
                }
                else
                {
                    if (xEle != null)
                    {
                        xEle.Remove();
                    }
                }
                //ACTTYPE
                XElement xEleActTypeIDList = xDoc.Root.XPathSelectElement("Filter[@Name='ACTTYPE']");
                // An empty ActType removes the stored activity-type filter instead of saving an
                // empty one.
                if (!string.IsNullOrEmpty(ActType))
                {
                    if (xEleActTypeIDList == null)
                    {
                        string storeXmlActTypeList = "<Filter Name='ACTTYPE'>" + ActType + "</Filter>";
                        xEleActTypeIDList = XElement.Parse(storeXmlActTypeList);
                        xDoc.Root.Add(xEleActTypeIDList);
                    }
                    else
                    {
                        xEleActTypeIDList.SetValue(ActType);
                    }
                }
                else
                {
                    if (xEleActTypeIDList != null)
                    {
                        xEleActTypeIDList.Remove();
                    }
                }

                // FROMDATE and TODATE are always written with the requested range whenever
                // personalization is saved.
                XElement xEleFromDate = xDoc.Root.XPathSelectElement("Filter[@Name='FROMDATE']");

                if (xEleFromDate == null)
                {
                    string storeFromDate = "<Filter Name='FROMDATE'>" + startDate + "</Filter>";
                    xEleFromDate = XElement.Parse(storeFromDate);
                    xDoc.Root.Add(xEleFromDate);
                }
                else
                {
                    xEleFromDate.SetValue(startDate);
                }

                XElement xEleToDate = xDoc.Root.XPathSelectElement("Filter[@Name='TODATE']");

                if (xEleToDate == null)
                {
                    string storeToDate = "<Filter Name='TODATE'>" + endDate + "</Filter>";
                    xEleToDate = XElement.Parse(storeToDate);
                    xDoc.Root.Add(xEleToDate);
                }
                else
                {
                    xEleToDate.SetValue(endDate);
                }

                // Slider personalization stores the range as SLIDERSTART and SLIDEREND. It also
                // removes any SLIDERACTIVESTART and SLIDERACTIVEEND, so a previously stored active
                // sub-range is cleared by a new range.
                if (isSliderPersonalize)
                {
                    XElement xEleSliderStart = xDoc.Root.XPathSelectElement("Filter[@Name = 'SLIDERSTART']");
                    if (xEleSliderStart == null)
                    {
                        xEleSliderStart = XElement.Parse("<Filter Name='SLIDERSTART'>" + startDate + "</Filter>");
                        xDoc.Root.Add(xEleSliderStart);
                    }
                    else
                    {
                        xEleSliderStart.SetValue(startDate);
                    }

                    XElement xEleSliderEnd = xDoc.Root.XPathSelectElement("Filter[@Name = 'SLIDEREND']");
                    if (xEleSliderEnd == null)
                    {
                        xEleSliderEnd = XElement.Parse("<Filter Name='SLIDEREND'>" + endDate + "</Filter>");
                        xDoc.Root.Add(xEleSliderEnd);
                    }
                    else
                    {
                        xEleSliderEnd.SetValue(endDate);
                    }

                    XElement xEleSliderActStart = xDoc.Root.XPathSelectElement("Filter[@Name = 'SLIDERACTIVESTART']");
                    if (xEleSliderActStart != null)
                    {
                        xEleSliderActStart.Remove();
                    }

                    XElement xEleSliderActEnd = xDoc.Root.XPathSelectElement("Filter[@Name = 'SLIDERACTIVEEND']");
                    if (xEleSliderActEnd != null)
                    {
                        xEleSliderActEnd.Remove();
                    }
                }
                // Only the root element is serialized. This string goes to
                // UpdateUserPersonalizationForControl by ref, and its value after that call is
                // what the caller receives.
                control = xDoc.Root.ToString();

                objInfrastructureFacadeClass = new InfrastructureFacadeClass(this.SessionID, this.UserID, this.TenantName, this.Language);

                // Helper.GetColumnNameForSolution picks the storage column from the solution name,
                // and ScreenName and ControlID pick the record.
                objInfrastructureFacadeClass.UpdateUserPersonalizationForControl(ScreenName, ControlID, Helper.GetColumnNameForSolution(SolutionName), ref control);

            }
            else
            {
                // Without personalization, the stored XML from the session is sent back unchanged.
                control = UserPersonalization;
            }
            #endregion

            // ALCommon.GetFormatDetails fills formatPath with the tenant's culture name. The
            // CultureInfo constructor throws if that name is not a known culture.
            string formatPath = null;
            ALCommon.GetFormatDetails(TenantName, ref formatPath);
            CultureInfo ci = new CultureInfo(formatPath);
            // The client receives that culture's separators, for example ',' as decimal and '.' as
            // group separator for de-DE. Decimal digits are fixed at 2.
            string formatTag = "<NumberFormatting DecimalSeparator='" + ci.NumberFormat.NumberDecimalSeparator + "' GroupSeparator='" + ci.NumberFormat.NumberGroupSeparator + "' DecimalDigits='2'/>";
            // The response root holds the number format, the chart and the personalization XML, in
            // that order.
            return "<ROOT>" + formatTag + chartXML + control + "</ROOT>";
        }

        /// <summary>
        ///  The method runs the search to get the resource requests for the Start, End Date
        /// </summary>
        /// <param name="str_PlanIDList">List of PlanIds</param>
        /// <param name="str_StartDate">Start Date for search</param>
        /// <param name="str_EndDate">End Date for search</param>
        /// <param name="str_ActType">Activity type filter</param>
        /// <param name="str_SearchOutputXML">Name and Value will be returned </param>
        public string GetResourceRequestsForPlanList(string str_PlanIDList, string str_StartDate, string str_EndDate, string str_ActType, ref string str_SearchOutputXML)
        {
            // errorCode is also the return value. It stays null when the plan list is empty or
            // every step succeeds; otherwise it holds the error from the group lookup or the
            // search.
            string errorCode = null;
            SearchConfiguration searchConfiguration = null;
            StringBuilder searchInputXML = null;
            StringBuilder activityFilterXML = null;
            StringBuilder searchFilterXML = null;
            StringBuilder searchSelectListXML = null;
            StringBuilder searchSelectListChildXML = null;
            // isPlanOnly drops the user-relationship filters. actTypeFilterId is the FILTERID
            // given to the activity-type filter: 6 after the three user filters, or 3 when they
            // are left out, so FILTERCOMBINATION always refers to filters that exist.
            bool isPlanOnly = false;
            int actTypeFilterId = 6;

            string groupsForUser = null;
            XPathDocument groupDataDoc = null;
            XPathNavigator groupDataNav = null;
            XPathNodeIterator navItr = null;
            StrategicPlanner_Helper helperServiceObj = null;
            GroupFacade groupFacade = null;
            string completeGroupsList = null;

            try
            {
                // An empty plan list skips all work and leaves str_SearchOutputXML untouched,
                // which is how GetPlan ends up with empty lists.
                if (!string.IsNullOrEmpty(str_PlanIDList))
                {
                    helperServiceObj = new StrategicPlanner_Helper(this.SessionID, this.UserID, this.TenantName, this.Language);
                    // The complete access group list matters only when it is non-empty; if it is
                    // empty, the user filters stay in place.
                    completeGroupsList = helperServiceObj.GetCompleteAccessGroupsList();
                    if (!string.IsNullOrEmpty(completeGroupsList))
                    {
                        groupFacade = new GroupFacade(this.SessionID, this.UserID, this.TenantName, this.Language);
                        // A failed hierarchy lookup leaves a non-empty errorCode, which also skips
                        // the search below.
                        errorCode = groupFacade.GetHierarchyForUser(UserID, out groupsForUser);
                        if (string.IsNullOrEmpty(errorCode))
                        {
                            groupDataDoc = new XPathDocument(new StringReader(groupsForUser));
                            groupDataNav = groupDataDoc.CreateNavigator();
                            groupDataNav = groupDataNav.SelectSingleNode("GROUPCOLLECTION");
                            navItr = groupDataNav.Select("GROUP/GROUPID");
                            // Parentheses become commas so each group id is bracketed by commas.
                            // "(4,9)" turns into ",4,9,", so user group 9 matches ",9," while
                            // group 49 would not.
                            completeGroupsList = completeGroupsList.Replace("(", ",");
                            completeGroupsList = completeGroupsList.Replace(")", ",");
                            string groupId = "";
                            // Membership in any one group of that list switches the search to
                            // plan-only mode; the loop stops at the first match.
                            while (navItr.MoveNext())
                            {
                                groupId = navItr.Current.Value;
                                if (completeGroupsList.Contains(string.Concat(",", groupId, ",")))
                                {
                                    isPlanOnly = true;
                                    actTypeFilterId = 3;
                                    break;
                                }
                            }
                        }
                    }


                    if (string.IsNullOrEmpty(errorCode))
                    {
                        // The plan filter limits the PLAN target to the ids in str_PlanIDList,
                        // written as an IN list in parentheses.
                        searchFilterXML = new StringBuilder();
                        searchFilterXML.AppendFormat(@"<FILTERLIST>
	                                        <FILTER>
		                                        <FILTERID>1</FILTERID>
		                                        <EXPRESSION>PLANID</EXPRESSION>
		                                        <OPERATOR>IN</OPERATOR>
		                                        <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
		                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                        </FILTER>", str_PlanIDList);
                        searchFilterXML.Append("</FILTERLIST>");
                        // searchSelectListChildXML stays empty, so the plan's SELECTLIST holds
                        // only PLANID and TITLE.
                        searchSelectListChildXML = new StringBuilder();

                        // Helper.ConvertStringToDateXML turns the client's date strings into the
                        // search's date form before they go into the filters.
                        string startDate = Helper.ConvertStringToDateXML(str_StartDate);
                        string endDate = Helper.ConvertStringToDateXML(str_EndDate);

                        #region Search Input XML

                        // Filters 1 and 2 keep activities whose planned start date lies between
                        // the start and end dates, both ends inclusive. An activity that starts
                        // before the range and runs into it is not matched by them.
                        activityFilterXML = new StringBuilder();
                        activityFilterXML.Append("<FILTERLIST>");
                        activityFilterXML.AppendFormat(@"<FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>PLANNEDSTARTDATE</EXPRESSION>
                                                        <OPERATOR>GREATERTHANEQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>
                                                            <VALUE>
			                                                {0}
		                                                    </VALUE>
                                                        </EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                    </FILTER>
                                                    <FILTER>
                                                        <FILTERID>2</FILTERID>
                                                        <EXPRESSION>PLANNEDSTARTDATE</EXPRESSION>
                                                        <OPERATOR>LESSTHANEQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>
                                                            <VALUE>
			                                                {1}
		                                                    </VALUE>
                                                        </EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                    </FILTER>", startDate, endDate);
                        // Without plan-only access, filters 3 to 5 match the current user as
                        // creator, owner or coordinator of the activity, through the three
                        // relationships named.
                        if (!isPlanOnly)
                        {
                            activityFilterXML.AppendFormat(@"<FILTER>
                                                        <FILTERID>3</FILTERID>
                                                        <EXPRESSION>USERID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>MARKETING_ACTIVITY_CREATOR</RELATIONSHIPNAME>
                                                    </FILTER>)
                                                    <FILTER>
                                                        <FILTERID>4</FILTERID>
                                                        <EXPRESSION>USERID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>MARKETING_ACTIVITY_OWNER</RELATIONSHIPNAME>
                                                    </FILTER>
                                                    <FILTER>
                                                        <FILTERID>5</FILTERID>
                                                        <EXPRESSION>USERID</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        <RELATIONSHIPNAME>MARKETING_ACTIVITY_COORDINATOR</RELATIONSHIPNAME>
                                                    </FILTER>", UserID);
                        }
                        // The type filter is added only for a non-empty type that differs from the
                        // all-types sentinel compared here.
                        if (!string.IsNullOrEmpty(str_ActType) && str_ActType != "$AL$ALL$AL$")
                        {
                            activityFilterXML.AppendFormat(@"<FILTER>
                                                                <FILTERID>{1}</FILTERID>
                                                                <EXPRESSION>ACTIVITYTYPE</EXPRESSION>
                                                                <OPERATOR>EQUALTO</OPERATOR>
                                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                            </FILTER>", str_ActType, actTypeFilterId.ToString());
                            // There are four FILTERCOMBINATION forms: dates AND any user role AND
                            // type; dates AND type; dates AND any user role; or dates only.
                            // Plan-only access with a type, for example, gives
                            // (((1)AND(2))AND(3)).
                            if (!isPlanOnly)
                            {
                                activityFilterXML.Append(@"<FILTERCOMBINATION>(((1)AND(2))AND((3)OR(4)OR(5))AND(6))</FILTERCOMBINATION>");
                            }
                            else
                            {
                                activityFilterXML.Append(@"<FILTERCOMBINATION>(((1)AND(2))AND(3))</FILTERCOMBINATION>");
                            }
                        }
                        else
                        {
                            if (!isPlanOnly)
                            {
                                activityFilterXML.Append(@"<FILTERCOMBINATION>(((1)AND(2))AND((3)OR(4)OR(5)))</FILTERCOMBINATION>");
                            }
                            else
                            {
                                activityFilterXML.Append(@"<FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION>");
                            }
                        }

                        activityFilterXML.Append("</FILTERLIST>");

                        searchSelectListXML = new StringBuilder();
                        // The activity select list requests id, name, path, type, dates, level and
                        // the owner's user fields. It inserts the activity filters through {0},
                        // then nests the resource requests with their category, and the
                        // allocations with their resource definition: the fields GetPlan reads.
                        searchSelectListXML.AppendFormat(@"<SELECTLIST>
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
                                                        <FIELDNAME>ACTIVITYTYPE</FIELDNAME>
                                                        <ALIAS>ACTIVITYTYPE</ALIAS>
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
                                                <RELATIONSHIP NAME='MARKETING_ACTIVITY_OWNER'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>USERID</FIELDNAME>
	                                                        <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>LOGINNAME</FIELDNAME>
	                                                        <ALIAS>LOGINNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>FIRSTNAME</FIELDNAME>
	                                                        <ALIAS>FIRSTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>MIDDLENAME</FIELDNAME>
	                                                        <ALIAS>MIDDLENAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>LASTNAME</FIELDNAME>
	                                                        <ALIAS>LASTNAME</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>EMAILID</FIELDNAME>
	                                                        <ALIAS>EMAILID</ALIAS>
                                                        </EXPRESSION>
		                                            </SELECTLIST>        
                                                </RELATIONSHIP>
                                                {0}
                                                <RELATIONSHIP NAME='MA_RESOURCEREQUEST'>
                                                    <SELECTLIST>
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
                                                                <FIELDNAME>RESOURCEDEFID</FIELDNAME>
                                                                <ALIAS>RESOURCEDEFID</ALIAS>
                                                            </EXPRESSION>                                                            
                                                        </SELECTLIST>                                                        
                                                    </RELATIONSHIP>                                                         
                                                    <RELATIONSHIP NAME='RESREQUEST_ALLOCATION'>
                                                         <SELECTLIST>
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
                                                                <FIELDNAME>UNITOFMEASURE</FIELDNAME>
                                                                <ALIAS>UNITOFMEASURE</ALIAS>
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
                                                        <RELATIONSHIP NAME='RESOURCEDEFALLOCATION'>
                                                            <SELECTLIST>
                                                                <EXPRESSION>
                                                                    <FIELDNAME>RESOURCEDEFID</FIELDNAME>
                                                                    <ALIAS>RESOURCEDEFID</ALIAS>
                                                                </EXPRESSION>                                                            
                                                            </SELECTLIST>                                                        
                                                        </RELATIONSHIP>                                                        
                                                    </RELATIONSHIP>
                                                </RELATIONSHIP>", activityFilterXML.ToString());
                        // The search targets PLAN entities with authorization required and passes
                        // the instance's identity as SESSIONINFO.
                        searchInputXML = new StringBuilder(5000);
                        searchInputXML.Append("<SEARCH>");
                        searchInputXML.Append("<TARGETOBJECT>PLAN</TARGETOBJECT>");
                        searchInputXML.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
                        searchInputXML.Append("<SEARCHALLFACETS>False</SEARCHALLFACETS>");
                        searchInputXML.Append("<AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
                        searchInputXML.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>",
                            SessionID, UserID, TenantName, Language);
                        searchInputXML.Append("<TARGETENTITY>");
                        // The same activity block goes under both MARKETING_ACTIVITIES_FOR_PLAN
                        // and PLAN_MARKETINGACTIVITIES, which GetPlan reads and merges.
                        searchInputXML.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>PLANID</FIELDNAME>
	                                                    <ALIAS>PLANID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>TITLE</FIELDNAME>
	                                                    <ALIAS>TITLE</ALIAS>
                                                    </EXPRESSION>                                                    
                                                    {2}
                                                </SELECTLIST>
                                                {0}
                                                <RELATIONSHIP NAME='MARKETING_ACTIVITIES_FOR_PLAN'>{1}</RELATIONSHIP>
                                                <RELATIONSHIP NAME='PLAN_MARKETINGACTIVITIES'>{1}</RELATIONSHIP>                                                                                                                                   		                                                                        
                                            </TARGETENTITY>
                                        </SEARCH>",
                                        searchFilterXML.ToString(),
                                        searchSelectListXML.ToString(),
                                        searchSelectListChildXML.ToString()
                            );

                        #endregion
                        searchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, Language);
                        // GetHierarchialData writes the hierarchical result into the caller's ref
                        // string and returns an error code; GetResourceDetails treats a null or
                        // empty code as success.
                        errorCode = searchConfiguration.GetHierarchialData(searchInputXML.ToString(), ref str_SearchOutputXML);
                    }
                }

            }
            catch (Exception e)
            {
                throw e;
            }
            return errorCode;
        }

        /// <summary>
        /// Builds a RESOURCEDETAILS element with one RESOURCE per matching resource definition,
        /// giving its name, a photo URL and the obsolete flag. If the search reports an error, the
        /// element is empty.
        /// </summary>
        private string GetResourceDetails(string ResourceIDList)
        {
            SearchConfiguration searchConfiguration = null;
            StringBuilder searchInputXML = null;
            string strSearchOutputXML = null;
            string errorCode = null;
            string deleted = null;


            #region SearchInputXML
            // Searches RESOURCEDEF entities whose id is in the list and whose ISUNKNOWNRESOURCE is
            // 0, so definitions flagged as unknown get no RESOURCE entry. The user relationship
            // supplies the linked user id.
            searchInputXML = new StringBuilder();
            searchInputXML.Append("<SEARCH>");
            searchInputXML.Append("<TARGETOBJECT>RESOURCEDEF</TARGETOBJECT>");
            searchInputXML.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
            searchInputXML.Append("<SEARCHALLFACETS>False</SEARCHALLFACETS>");
            searchInputXML.Append("<AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
            searchInputXML.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>",
                                SessionID, UserID, TenantName, Language);
            searchInputXML.Append("<TARGETENTITY>");
            searchInputXML.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESOURCEDEFID</FIELDNAME>
	                                                    <ALIAS>RESOURCEDEFID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESDEFNAME</FIELDNAME>
	                                                    <ALIAS>RESDEFNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>ISOBSOLETE</FIELDNAME>
	                                                    <ALIAS>ISOBSOLETE</ALIAS>
                                                    </EXPRESSION>                                                    
                                                </SELECTLIST>
                                                <FILTERLIST>
                                                    <FILTER>
                                                        <FILTERID>1</FILTERID>
                                                        <EXPRESSION>RESOURCEDEFID</EXPRESSION>
                                                        <OPERATOR>IN</OPERATOR>
                                                        <EXPRESSIONVALUE>({0})</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                    </FILTER>                                                    
                                                    <FILTER>
                                                        <FILTERID>2</FILTERID>
                                                        <EXPRESSION>ISUNKNOWNRESOURCE</EXPRESSION>
                                                        <OPERATOR>EQUALTO</OPERATOR>
                                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    </FILTER>
                                                    <FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION>                                                                                                        
                                                </FILTERLIST>    
                                                <RELATIONSHIP NAME='RESOURCEDEF_USER'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>                                                        
                                                    </SELECTLIST>                                                                                                        
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>", ResourceIDList);
            #endregion
            searchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, Language);
            errorCode = searchConfiguration.GetHierarchialData(searchInputXML.ToString(), ref strSearchOutputXML);
            XDocument xDoc = null;
            IEnumerable<XElement> list = null;
            // The result element is opened before the search is checked, so even a failed search
            // returns a well-formed, empty RESOURCEDETAILS.
            StringBuilder sb = new StringBuilder("<RESOURCEDETAILS>");
            if (string.IsNullOrEmpty(errorCode))
            {
                //create <RESOURCEDETAILS> with <RESOURCE>

                UserFacade objUserFacade = new UserFacade(SessionID, UserID, TenantName, Language, "", ThemeName);
                xDoc = XDocument.Parse(strSearchOutputXML);
                list = xDoc.Root.Elements("RESOURCEDEF");
                string resourceId = null;
                string resourceName = null;
                string photo = null;
                string userId1 = null;
                foreach (XElement item in list)
                {
                    resourceId = item.Element("RESOURCEDEFID").Value;
                    deleted = item.Element("ISOBSOLETE").Value;
                    resourceName = item.Element("RESDEFNAME").Value;
                    // An ISOBSOLETE value of "1" appends the localized ALResource string
                    // Obsolete_Shared in parentheses, so a name X becomes "X (label)".
                    if (deleted == "1")
                    {
                        resourceName = resourceName + " (" + Localization.GetString("ALResource", TenantName, "Obsolete_Shared") + ")";
                    }                    
                    ALSolutionCommon.EncodeSpecialCharacters(ref resourceName);
                    // A resource linked to a user shows that user's profile thumbnail. A resource
                    // without a user gets NoPhoto.jpg from the theme's image folder.
                    if (item.Element("RESOURCEDEF_USER") != null)
                    {
                        userId1 = item.Element("RESOURCEDEF_USER").Element("USER").Element("USERID").Value;
                    }
                    else
                    {
                        userId1 = null;
                    }
                    if (userId1 != null)
                    {
                        photo = objUserFacade.GetUserProfilePictureThumbnailPath(userId1);
                        ALSolutionCommon.EncodeSpecialCharacters(ref photo);                        
                    }
                    else
                    {
                        photo = GetImagesPath() + "NoPhoto.jpg";
                    }
                    // The name and the photo URL are encoded; the id and the obsolete flag are
                    // inserted as read.
                    sb.AppendFormat("<RESOURCE id='{0}' name='{1}' photourl='{2}' isobsolete='{3}'></RESOURCE>",
                        resourceId,
                        resourceName,
                        photo,
                        deleted
                        );
                }
            }
            sb.Append("</RESOURCEDETAILS>");
            return sb.ToString();
        }

        /// <summary>
        /// Builds the theme's image folder from the instance fields; tenant T1 with theme Default
        /// gives /T1/App_Themes/Default/Images/.
        /// </summary>
        private string GetImagesPath()
        {
            return "/" + TenantName + "/App_Themes/" + ThemeName + "/Images/";
        }

        /// <summary>
        /// Get PlanList For a Fiscal Year
        /// </summary>
        public string GetPlanListforFiscalYr(string str_FiscalYr, Session session)
        {
            // Delegates to a CommonService built from the session; no instance fields are read or
            // set here.
            string strReturn = null;
            //Create serviceObj Class
            CommonService objService = new CommonService(session);
            strReturn = objService.GetPlanListforFiscalYr(str_FiscalYr);
            return strReturn;
        }

        /// <summary>
        /// Returns a ROOT holding three parts: the resource categories, the MARKETINGACTIVITYTYPE
        /// tree with the user's saved types marked, and the fiscal years with the current fiscal
        /// year as an attribute. GetActivityTypeList also sets the identity fields from the
        /// session.
        /// </summary>
        public string GetAllNamedHierarchy(Session session)
        {
            CommonService objService = new CommonService(session);
            string resourcesXML = //resources
                GetAllResourceCategories(session, objService);
            string activityXml = //MARKETINGACTIVITYTYPE
                "<NAMEDHIERARCHY Name='MARKETINGACTIVITYTYPE'>" + GetActivityTypeList(session, objService) + "</NAMEDHIERARCHY>";

            string currentYear = objService.GetCurrentFiscalYear();

            string yearsXml = //FY
                "<NAMEDHIERARCHY Name='FISCALYEAR' CurrentFiscalYear='" + currentYear + "'>" + GetFiscalYearList(session) + "</NAMEDHIERARCHY>";
            string allResults = //combine all
                "<ROOT>" + resourcesXML + activityXml + yearsXml + "</ROOT>";

            return allResults;
        }

        /// <summary>
        /// Get FiscalYearList
        /// </summary>
        /// <param name="session">DB Server Details, Search Config</param>

        public string GetFiscalYearList(Session session)
        {
            // Builds its own CommonService from the session, so the result does not depend on
            // instance state.
            CommonService objService = new CommonService(session);
            return objService.GetFiscalYearList();

        }
        /// <summary>
        /// Stores ActTypeIDList as the ACTTYPE filter in the session's personalization XML and
        /// saves it. Unlike GetPlan, an empty list is saved as an empty filter rather than removed,
        /// and ThemeName is not copied.
        /// </summary>
        public string PersonalizeActType(string ActTypeIDList, Session session)
        {
            this.SessionID = session.SessionID;
            this.UserID = session.UserID;
            this.TenantName = session.Tenant;
            this.Language = session.Language;
            this.ScreenName = session.ScreenName;
            this.ControlID = session.ControlID;
            this.SolutionName = session.SolutionName;
            //Get the personalization xml from session
            string UserPersonalization = session.PersonalizationXML;

            #region Save in user personalization
            XDocument xDoc = XDocument.Parse(UserPersonalization);
            XElement xEle = xDoc.Root.XPathSelectElement("Filter[@Name = 'ACTTYPE']");

            if (xEle == null)
            {
                xEle = XElement.Parse("<Filter Name='ACTTYPE'>" + ActTypeIDList + "</Filter>");
                xDoc.Root.Add(xEle);
            }
            else
            {
                xEle.SetValue(ActTypeIDList);
            }
            // XDocument.ToString serializes without the XML declaration. The save call receives
            // the string by ref, and the value after that call is returned.
            UserPersonalization = xDoc.ToString();
            InfrastructureFacadeClass objInfrastructureFacadeClass = new InfrastructureFacadeClass(this.SessionID, this.UserID, this.TenantName, this.Language);
            objInfrastructureFacadeClass.UpdateUserPersonalizationForControl(ScreenName, ControlID, Helper.GetColumnNameForSolution(SolutionName), ref UserPersonalization);
            #endregion

            return UserPersonalization;
        }

        /// <summary>
        /// Applies the chart's allocation edits, where each ALLOCATION child of the root has an
        /// operation attribute of create, update or delete. Creates are sent first, then updates,
        /// then deletes. All three steps are attempted even if an earlier one fails, and the first
        /// non-null result is reported as the error.
        /// </summary>
        public string UpdateAllocations(string AllocationXML, string ResourceCategoryList, Session session)
        {
            string res = null;
            string activityId = null;
            ResourceRequest objResourceRequest = null;
            string resourceRequestXml = null;
            Hashtable colHorObjectsRef = null;
            ulong resourceRequestID = 0;
            // An empty AllocationXML skips everything and returns an empty RESULT; the identity
            // fields are set only on the non-empty path.
            if (!string.IsNullOrEmpty(AllocationXML))
            {
                this.SessionID = session.SessionID;
                this.UserID = session.UserID;
                this.TenantName = session.Tenant;
                this.Language = session.Language;

                objResourceRequest = new ResourceRequest(this.SessionID, this.UserID, this.TenantName, this.Language);

                XDocument xDoc = XDocument.Parse(AllocationXML);

                #region ResourceCreate
                IEnumerable<XElement> xResCreatedAllocList = xDoc.Root.XPathSelectElements("ALLOCATION[@operation='create']");
                // Creates are grouped by activityid; each group's key, passed through
                // TrimAndReplaceSpecialChars, links its requests to the activity.
                var resourceCreateGrpByAct =
                    from item in xResCreatedAllocList
                    group item by item.Attribute("activityid").Value into groupData
                    select new GroupByQueryResult { GroupByColumnValue = groupData.Key, groupData = groupData };

                StringBuilder strInputXML = new StringBuilder();

                if (resourceCreateGrpByAct != null)
                {
                    if (resourceCreateGrpByAct != null && resourceCreateGrpByAct.ToArray().Length > 0)
                    {
                        // colHorObjectsRef maps each client id attribute to its newly generated
                        // request id. Hashtable.Add throws on a repeated key, so client ids must
                        // be unique among the creates.
                        colHorObjectsRef = new Hashtable();
                        // ResourceCategoryList is parsed only when there are creates, and must
                        // then be well-formed XML.
                        XDocument xdocResourceToAllocs = XDocument.Parse(ResourceCategoryList);

                        strInputXML.Append("<RESOURCEREQUESTCOLLECTION>");
                        foreach (GroupByQueryResult group in resourceCreateGrpByAct)
                        {
                            activityId = group.GroupByColumnValue.TrimAndReplaceSpecialChars();
                            foreach (XElement item in group.groupData)
                            {
                                // ALCommon.GenerateUniqueID fills resourceRequestID through ref;
                                // the id is then recorded in the map and written as
                                // RESOURCEREQUESTID.
                                ALCommon.GenerateUniqueID(ref resourceRequestID);
                                colHorObjectsRef.Add(item.Attribute("id").Value, resourceRequestID);
                                string rescatId = item.Attribute("rescatid").Value;
                                string percentComplete = item.Attribute("percentcomplete").Value;
                                string startDate = item.Attribute("startdate").Value;
                                string endDate = item.Attribute("enddate").Value;
                                string allocation = item.Attribute("allocation") == null ? "" : item.Attribute("allocation").Value;
                                string comments = item.Attribute("comments") == null ? "" : item.Attribute("comments").Value.TrimAndReplaceSpecialChars();
                                xdocResourceToAllocs.Root.XPathSelectElement("Event[@id='" + rescatId + "']");
                                // Each create becomes a RESOURCEREQUEST measured in hours with
                                // status INPROGRESS, related to its resource category and its
                                // activity.
                                strInputXML.Append("<RESOURCEREQUEST>");
                                strInputXML.AppendFormat("<RESOURCEREQUESTID>{0}</RESOURCEREQUESTID>", resourceRequestID.ToString());
                                // Client date strings are converted to the stored date form.
                                // Allocation is sent as given, and is empty when the attribute is
                                // absent.
                                strInputXML.AppendFormat("<FROMDATE>{0}</FROMDATE>", Helper.ConvertStringToDateXML(startDate));
                                strInputXML.AppendFormat("<TODATE>{0}</TODATE>", Helper.ConvertStringToDateXML(endDate));
                                strInputXML.AppendFormat("<ALLOCATION>{0}</ALLOCATION>", allocation);
                                strInputXML.Append("<UNITOFMEASURE>HOUR</UNITOFMEASURE>");
                                strInputXML.AppendFormat("<COMMENTS>{0}</COMMENTS>", comments);
                                strInputXML.AppendFormat("<STATUS>{0}</STATUS>", "INPROGRESS");
                                strInputXML.AppendFormat("<RESCAT_RESREQUEST TYPE='RELATION' PARENTID='True'>{0}</RESCAT_RESREQUEST>", rescatId);
                                strInputXML.AppendFormat("<MA_RESOURCEREQUEST TYPE='RELATION' PARENTID='True'>{0}</MA_RESOURCEREQUEST>", activityId);
                                strInputXML.Append("</RESOURCEREQUEST>");
                            }
                        }
                        strInputXML.Append("</RESOURCEREQUESTCOLLECTION>");

                        resourceRequestXml = strInputXML.ToString();

                        // A non-null result from CreateResourceRequests marks failure. It is kept
                        // in res, and at the end it also means no id mapping is returned.
                        res = objResourceRequest.CreateResourceRequests(ref resourceRequestXml);
                    }
                }
                #endregion

                #region ResourceRequestUpdate

                // Updates send only the attributes named in the switch, in the order they appear
                // on the element. Other attributes, such as activityid or operation, are ignored,
                // so an update can change just some fields.
                IEnumerable<XElement> xResourceUpdateList = xDoc.Root.XPathSelectElements("ALLOCATION[@operation='update']");

                if (xResourceUpdateList != null && xResourceUpdateList.Count() > 0)
                {
                    strInputXML = new StringBuilder();
                    strInputXML.Append("<RESOURCEREQUESTCOLLECTION>");
                    foreach (XElement item in xResourceUpdateList)
                    {
                        strInputXML.Append("<RESOURCEREQUEST>");
                        IEnumerable<XAttribute> collAttributes = item.Attributes();
                        foreach (XAttribute xat in collAttributes)
                        {
                            switch (xat.Name.LocalName)
                            {
                                case "id":
                                    strInputXML.AppendFormat("<RESOURCEREQUESTID>{0}</RESOURCEREQUESTID>", xat.Value);
                                    break;
                                case "startdate":
                                    strInputXML.AppendFormat("<FROMDATE>{0}</FROMDATE>", Helper.ConvertStringToDateXML(xat.Value));
                                    break;
                                case "enddate":
                                    strInputXML.AppendFormat("<TODATE>{0}</TODATE>", Helper.ConvertStringToDateXML(xat.Value));
                                    break;
                                case "allocation":
                                    strInputXML.AppendFormat("<ALLOCATION>{0}</ALLOCATION>", xat.Value);
                                    break;
                                case "comments":
                                    strInputXML.AppendFormat("<COMMENTS>{0}</COMMENTS>", xat.Value.TrimAndReplaceSpecialChars());
                                    break;
                            }
                        }
                        strInputXML.Append("</RESOURCEREQUEST>");
                    }
                    strInputXML.Append("</RESOURCEREQUESTCOLLECTION>");

                    resourceRequestXml = strInputXML.ToString();

                    string updateRes = objResourceRequest.UpdateResourceRequests(ref resourceRequestXml);
                    // An update result replaces res only when the create step left it null, so the
                    // first error reported is the one kept.
                    if (res == null)
                    {
                        res = updateRes;
                    }
                }
                #endregion

                #region ResourceRequestDelete
                IEnumerable<XElement> xResourceDeleteList = xDoc.Root.XPathSelectElements("ALLOCATION[@operation='delete']");

                // Deletes are grouped by activity, but all their ids end up in one comma list; ids
                // a, b and c give one RESOURCEREQUESTID value of a,b,c, sent in a single call.
                var resourceDeleteGrpByAct =
                    from item in xResourceDeleteList
                    group item by item.Attribute("activityid").Value into groupData
                    select new GroupByQueryResult { GroupByColumnValue = groupData.Key, groupData = groupData };

                if (resourceDeleteGrpByAct != null && resourceDeleteGrpByAct.ToArray().Length > 0)
                {
                    strInputXML = new StringBuilder();
                    string resReqIds = null;
                    foreach (GroupByQueryResult group in resourceDeleteGrpByAct)
                    {
                        activityId = group.GroupByColumnValue.TrimAndReplaceSpecialChars();
                        foreach (XElement item in group.groupData)
                        {
                            if (resReqIds == null)
                            {
                                // Appending to a null string in C# yields the id alone, so the
                                // first id gets no leading comma.
                                resReqIds += item.Attribute("id").Value;
                            }
                            else
                            {
                                resReqIds = resReqIds + "," + item.Attribute("id").Value;
                            }
                        }
                    }
                    strInputXML.Append("<RESOURCEREQUESTCOLLECTION>");
                    strInputXML.AppendFormat("<RESOURCEREQUESTID>{0}</RESOURCEREQUESTID>", resReqIds);
                    strInputXML.Append("</RESOURCEREQUESTCOLLECTION>");

                    resourceRequestXml = strInputXML.ToString();
                    string deleteRes = objResourceRequest.DeleteResourceRequests(resourceRequestXml);
                    if (res == null)
                    {
                        res = deleteRes;
                    }
                }
                #endregion
            }
            // Success with creates returns ALLOCATIONLIST entries, each pairing a client id with
            // its new id as OMID, so the client can match its rows to the stored requests. Success
            // without creates returns an empty RESULT, and any error is wrapped in ERROR.
            if (res == null)
            {
                if (colHorObjectsRef != null && colHorObjectsRef.Count > 0)
                {
                    StringBuilder coObjectNVPairs = new StringBuilder(1024);
                    coObjectNVPairs.Append("<ALLOCATIONLIST>");
                    foreach (string horTemp in colHorObjectsRef.Keys)
                    {
                        coObjectNVPairs.AppendFormat("<ALLOCATION id='{0}' OMID='{1}'></ALLOCATION>", horTemp, colHorObjectsRef[horTemp].ToString());
                    }
                    coObjectNVPairs.Append("</ALLOCATIONLIST>");
                    return "<RESULT>" + coObjectNVPairs.ToString() + "</RESULT>";
                }
                else
                {
                    return "<RESULT></RESULT>";
                }
            }
            else
            {
                return "<RESULT><ERROR>" + res + "</ERROR></RESULT>";
            }
        }

        /// <summary>
        /// Returns one Chart element holding the holidays and weekends for the slider range and the
        /// result of saving that range as slider dates, with empty active dates.
        /// </summary>
        public string GetSTDHolidaysAndWeekends(string SliderStart, string SliderEnd, Session session)
        {
            CommonService objService = new CommonService(session);

            string holidays = objService.GetSTDHolidaysAndWeekends(SliderStart, SliderEnd);
            string dates = objService.PersonalizeSliderDates(SliderStart, SliderEnd, "", "", session);

            return "<Chart>" + holidays + dates + "</Chart>";
        }

        /// <summary>
        /// Saves only the active slider sub-range, passing empty outer dates to
        /// CommonService.PersonalizeSliderDates.
        /// </summary>
        public string PersonalizeSliderDates(string SliderActiveStart, string SliderActiveEnd, Session session)
        {
            CommonService objService = new CommonService(session);
            return objService.PersonalizeSliderDates("", "", SliderActiveStart, SliderActiveEnd, session);
        }
        #region Private Methods

        /// <summary>
        /// Fetches the MARKETINGACTIVITYTYPE named hierarchy, sorts it by NodeData and marks the
        /// types saved in the ACTTYPE filter of the session's personalization. Without
        /// personalization or without that filter, the tree is returned unmarked.
        /// </summary>
        private string GetActivityTypeList(Session session, CommonService serviceObj)
        {
            this.SessionID = session.SessionID;
            this.UserID = session.UserID;
            this.TenantName = session.Tenant;
            this.Language = session.Language;

            string ActTypeXML = serviceObj.GetNHByName("MARKETINGACTIVITYTYPE");
            ActTypeXML = Helper.SortTree(ActTypeXML, "NodeData");
            //Get the personalization xml from session
            string UserPersonalization = session.PersonalizationXML;
            XDocument xDoc = null;
            XElement xEle = null;
            string ActTypeIDList = null;
            if (!string.IsNullOrEmpty(UserPersonalization))
            {
                xDoc = XDocument.Parse(UserPersonalization);
                xEle = xDoc.Root.XPathSelectElement("Filter[@Name='ACTTYPE']");
                if (xEle != null)
                {
                    ActTypeIDList = xEle.Value;
                    SelectActivityTypes(ActTypeIDList, ref ActTypeXML);
                }
            }

            return ActTypeXML;
        }

        private string GetAllResourceCategories(Session session, CommonService serviceObj)
        {
            // Returns all resource categories from CommonService, called with a null first
            // argument and false.
            return serviceObj.GetAllResourceCategories(null, false);
        }

        /// <summary>
        /// For each listed id, sets selected="true" on the first TreeNode anywhere in the tree
        /// whose Value equals it; ids with no matching node are ignored. For example "3,8" marks
        /// the nodes valued 3 and 8 and leaves the rest unchanged.
        /// </summary>
        private void SelectActivityTypes(string ActTypeIDList, ref string ActTypeXML)
        {
            XDocument xDoc = XDocument.Parse(ActTypeXML);
            XElement xEle = null;
            string[] IDArray = ActTypeIDList.Split(new string[] { "," }, StringSplitOptions.None);
            for (int i = 0; i < IDArray.Length; i++)
            {
                xEle = xDoc.XPathSelectElement("//TreeNode[@Value='" + IDArray[i] + "']");
                if (xEle != null)
                {
                    xEle.SetAttributeValue("selected", "true");
                }
            }
            // The rewritten tree replaces the caller's string through ref.
            ActTypeXML = xDoc.ToString();
        }

        #endregion



        #endregion


    }
}
