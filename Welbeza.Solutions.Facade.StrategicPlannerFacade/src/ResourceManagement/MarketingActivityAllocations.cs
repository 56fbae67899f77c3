/*
 * Builds, for one marketing activity, the XML that a resource-allocation calendar chart reads, and
 * a flat string of localized chart labels. GetCategoryWiseResourceAllocationdetailsForMA copies
 * the session into instance fields and sends one hierarchical search for the activity, its owner,
 * its in-progress resource requests with their categories, and each request's allocations with
 * their resource definitions. It then walks the result and builds string event lists. The request
 * dates give a range widened to whole months, which feeds the holidays-and-weekends call and the
 * unavailability search. GetUnavailabilityList and DateToString read the session fields and tenant
 * that the main method sets before calling them, and everything ends up in one ROOT string.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Security;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.ResourceManagementFacade;
using FluorineFx;
namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement
{
    /// <summary>
    /// Marks the class for FluorineFx remoting, so its public methods can be called by remote
    /// clients through the remoting gateway.
    /// </summary>
    [RemotingService]
    public class MarketingActivityAllocations
    {
        /// <summary>
        /// The session id is written into the SESSIONINFO element of both search requests and
        /// passed to every SearchConfiguration; it is also the session label in the exception log.
        /// </summary>
        private String m_SessionID;
        /// <summary>
        /// The user id goes only into SESSIONINFO and the SearchConfiguration constructors.
        /// </summary>
        private String m_UserID;
        /// <summary>
        /// The tenant name selects the date and number format settings, the format XML path for
        /// every date conversion, and the localization resources. It also goes into both searches
        /// and the log.
        /// </summary>
        private String m_TenantName;
        /// <summary>
        /// The language goes into both searches and is passed to Localization.SetCultureForPage
        /// before the number format is read.
        /// </summary>
        private String m_Language;
        /// <summary>
        /// Starts as "StrategicPlanner" and is replaced by the session's solution name on each main
        /// call; here it is read only as the solution label in the exception log.
        /// </summary>
        private String m_SolutionName = "StrategicPlanner";

        /// <summary>
        /// Plain get/set wrappers over the m_ fields above. The main method assigns all five from
        /// its Session argument, so values set from outside last only until the next call.
        /// </summary>
        public String SessionID
        {
            get
            {
                return m_SessionID;
            }
            set
            {
                m_SessionID = value;
            }
        }
        public String UserID
        {
            get
            {
                return m_UserID;
            }
            set
            {
                m_UserID = value;
            }
        }
        public String TenantName
        {
            get
            {
                return m_TenantName;
            }
            set
            {
                m_TenantName = value;
            }
        }
        public String Language
        {
            get
            {
                return m_Language;
            }
            set
            {
                m_Language = value;
            }
        }
        public String SolutionName
        {
            get { return m_SolutionName; }
            set { m_SolutionName = value; }
        }

        /// <summary>
        /// Copies session values onto instance fields that the search XML and logging use, so one
        /// instance shared by concurrent calls could mix tenants. The method returns the ROOT XML
        /// on success and logs then rethrows on any failure.
        /// </summary>
        public string GetCategoryWiseResourceAllocationdetailsForMA(Session session, String str_MarketingActivityID)
        {
                 // These property setters write the m_ fields that the search XML and
                 // SearchConfiguration read directly, so they have to run before the request below
                 // is built.
                 SessionID=session.SessionID;
                 Language=session.Language;
                 TenantName=session.Tenant;
                 UserID=session.UserID;
                 SolutionName = session.SolutionName;

            // Created after the request text is complete and used for a single GetHierarchialData
            // call.
            SearchConfiguration objSearchConfig = null;
            String result = null;
            string strResult = null;
            // The allocation, request, category, resource definition and unavailability lists
            // start as null and grow by concatenation. A list that gets no event stays null, and
            // concatenating null gives an empty string, so its wrapper element comes out empty in
            // the final XML.
            String allocationList = null;
            String requestList = null;
            String categoryList = null;
            String resourceDefList = null;
            String unavailabilityList = null;
            // Holds the single activity event wrapped in ACTIVITYLIST; it is appended to the chart
            // after the Data element.
            String activityList=null;
            String startDate = null;
            String endDate = null;
            String responseXML = null;
            String activityid = null;
            String activitypath = null;
            String ownername = null;
            String activityname = null;
            String resourcecatid = null;
            String resourcedefid = null;
            String requestid = null;
            // Despite its name, this collects a comma-separated list of resource definition ids,
            // one entry per allocation that has a definition. It becomes the IN filter of the
            // unavailability search.
            String resultXML = null;
            String comments = null;
            String categoryLevel = null;
            String dateformat = null;
            // Receives whatever XML the common service returns for holidays and weekends in the
            // computed range; it goes into the chart unchanged.
            String sutdholidaysandweekends = null;
            StringBuilder sbMess = null;
            // Holds the planned start date as year/month/day, not only a month and year; it stays
            // null when the search has no planned start.
            String startMonthYear = null;
            String endMonthYear = null;
            // One array reused for every split of a year/month/day string below; its index 0 is
            // the year, 1 the month and 2 the day.
            String[] Date;
            // Collects the Chart element: Data, then ACTIVITYLIST, then the holidays XML.
            String strTestMessage = null;

            XPathDocument xpathDocSearchOutput = null;
            XPathNavigator xPathNavSearchOutput = null;
            XPathNodeIterator xpathNdeIterRoot = null;
            XPathNodeIterator xpathNdeIterChild = null;
            XPathDocument xpathDoc = null;
            XPathNodeIterator xpathIterChild = null;

            CultureInfo cultInfo = null;

            // isDate records that the first dated request has seeded both bounds. isMinMaxFound
            // records that some source, whether a request or a planned date, produced a range.
            bool isDate = false;
            bool isMinMaxFound = false;
            // These are not initialised here; each is assigned before it is read on the paths
            // below, which the compiler's definite-assignment check requires.
            DateTime minDate, maxDate, dtFromDate, dtToDate;

            try
            {

                // The request is written as search XML in three appends: the fixed header, the
                // session attributes, then the activity's select list and the formatted remainder.
                sbMess = new StringBuilder();
                //Get Activity details, Resource Request, Resource Category of a given marketing activity ID
                sbMess.Append(@"<SEARCH>
                                                <TARGETOBJECT>MARKETINGACTIVITY</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <SEARCHALLFACETS>FALSE</SEARCHALLFACETS>
                                                <AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
                // Session values are inserted into attributes without escaping; only the activity
                // id is escaped with SecurityElement.Escape.
                sbMess.AppendFormat(@"<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", m_SessionID, m_UserID, m_TenantName, m_Language);
                // This part goes through Append, not AppendFormat, so it is taken literally; it
                // selects the activity's id, name, path and planned start and end dates.
                sbMess.Append(@"<TARGETENTITY>
                                                <SELECTLIST>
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
		                                        </SELECTLIST>");
                // Everything from the filter down to the closing SEARCH goes through AppendFormat
                // with the escaped activity id as {0}, so any literal brace added to this template
                // must be doubled. The nesting runs activity → owner user, and activity → requests
                // with STATUS INPROGRESS → category (TOPDOWN) and allocations → resource
                // definition (BOTTOMUP) with its seven day-availability flags.
                sbMess.AppendFormat(@"<FILTERLIST>
                                                    <FILTER>
			                                            <FILTERID>1</FILTERID>
			                                            <EXPRESSION>MARKETINGACTIVITYID</EXPRESSION>
			                                            <OPERATOR>EQUALTO</OPERATOR>
			                                            <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>				                                
		                                            </FILTER>
                                                </FILTERLIST>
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
				                                                <FIELDNAME>COMMENTS</FIELDNAME>
				                                                <ALIAS>COMMENTS</ALIAS>
			                                                </EXPRESSION>
                                                            <EXPRESSION>
				                                                <FIELDNAME>UNITOFMEASURE</FIELDNAME>
				                                                <ALIAS>UNITOFMEASURE</ALIAS>
			                                                </EXPRESSION>
		                                                </SELECTLIST>
                                                        <FILTERLIST>
                                                            <FILTER>
			                                                    <FILTERID>1</FILTERID>
			                                                    <EXPRESSION>STATUS</EXPRESSION>
			                                                    <OPERATOR>EQUALTO</OPERATOR>
			                                                    <EXPRESSIONVALUE>INPROGRESS</EXPRESSIONVALUE>				                                
		                                                    </FILTER>
                                                        </FILTERLIST>
                                                        <RELATIONSHIP NAME='RESCAT_RESREQUEST' HIERARCHY='TOPDOWN'>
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
				                                                    <FIELDNAME>RESCATPATH</FIELDNAME>
				                                                    <ALIAS>RESCATPATH</ALIAS>
			                                                    </EXPRESSION>
                                                                <EXPRESSION>
				                                                    <FIELDNAME>RESCATLEVEL</FIELDNAME>
				                                                    <ALIAS>RESCATLEVEL</ALIAS>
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
	                                                                <FIELDNAME>PERCENTAGEALLOCATION</FIELDNAME>
	                                                                <ALIAS>PERCENTAGEALLOCATION</ALIAS>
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
                                                            <RELATIONSHIP NAME='RESOURCEDEFALLOCATION' HIERARCHY='BOTTOMUP'>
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
                                                                </SELECTLIST>
                                                            </RELATIONSHIP>
                                                        </RELATIONSHIP>
                                                </RELATIONSHIP>
                                            </TARGETENTITY>
                                        </SEARCH>", SecurityElement.Escape(str_MarketingActivityID));

                // The search object gets the same four session values that were written into
                // SESSIONINFO.
                objSearchConfig = new SearchConfiguration(m_SessionID, m_UserID, m_TenantName, m_Language);

                // The request text goes in and the result XML comes back through strResult by
                // reference; the return value carries the error text.
                result = objSearchConfig.GetHierarchialData(sbMess.ToString(), ref strResult);

                // A null result means the search succeeded and strResult holds the XML; any other
                // value is treated as the error message.
                if (result == null)
                {
                    // Parsing the search output; malformed XML makes XPathDocument throw, and the
                    // catch block logs it together with the raw text.
                    xpathDocSearchOutput = new XPathDocument(new StringReader(strResult));
                    xPathNavSearchOutput = xpathDocSearchOutput.CreateNavigator();

                    // The tenant's format setting gives the culture used for date formatting
                    // below; an unknown culture name makes the CultureInfo constructor throw.
                    ALCommon.GetFormatDetails(TenantName, ref dateformat);
                    // This culture is passed to every FormatDateTimeField call in this method and,
                    // through DateToString and GetUnavailabilityList, to the range and
                    // unavailability dates.
                    cultInfo = new CultureInfo(dateformat);

                    //Get Activity details
                    if (xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDSTARTDATE/YEAR") != null)
                    {
                        // Built as year/month/day so later splits read the parts in the same order
                        // as the "yyyy/MM/dd" request dates. It assumes MONTH and DAY exist
                        // whenever YEAR does.
                        startMonthYear = xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDSTARTDATE/YEAR").Value
                            + "/" + xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDSTARTDATE/MONTH").Value
                            + "/" + xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDSTARTDATE/DAY").Value;
                    }

                    // Same construction for the planned end date; endMonthYear stays null when the
                    // end date has no YEAR node.
                    if (xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDENDDATE/YEAR") != null)
                    {
                        endMonthYear = xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDENDDATE/YEAR").Value
                            + "/" + xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDENDDATE/MONTH").Value
                            + "/" + xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/PLANNEDENDDATE/DAY").Value;
                    }

                    // These three nodes are read without a null check, so a missing activity in
                    // the search result ends in a NullReferenceException caught below.
                    activityid = xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/MARKETINGACTIVITYID").Value;
                    // The activity path feeds the name attribute and the activity name feeds
                    // objectname of the activity event; both are encoded below before use.
                    activitypath = xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/ACTIVITYPATH").Value;
                    activityname = xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/NAME").Value;

                    // Without an owner node, ownername stays null and the activity event gets an
                    // empty owner attribute.
                    if (xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/MARKETING_ACTIVITY_OWNER/USER") != null)
                    {
                        ownername = ALCommon.GetFormattedUserName(xPathNavSearchOutput.SelectSingleNode(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/MARKETING_ACTIVITY_OWNER/USER"));
                    }
                    // Names and paths go into single-quoted XML attributes built by string
                    // concatenation, so they are encoded first; a null owner stays as passed
                    // through the encoder.
                    ALSolutionCommon.EncodeSpecialCharacters(ref ownername);
                    // Encoding happens after every read and before every concatenation, because a
                    // quote or angle bracket in a value would break the single-quoted attributes.
                    ALSolutionCommon.EncodeSpecialCharacters(ref activitypath);
                    ALSolutionCommon.EncodeSpecialCharacters(ref activityname);
                    // Both inmarketdate and startdate carry the planned start. These are the raw
                    // year/month/day values from the search, not passed through the tenant date
                    // format, and a missing planned date leaves the attribute empty.
                    activityList = "<ACTIVITYLIST><Event id='" + activityid + "' name='" + activitypath + "' objectname='" + activityname + "' "
                        + "inmarketdate='" + startMonthYear + "' startdate='" + startMonthYear + "' enddate='" + endMonthYear + "' owner='" + ownername + "'></Event></ACTIVITYLIST>";

                    //Get Resource Category and Resource Request details
                    xpathNdeIterRoot = xPathNavSearchOutput.Select(@"MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/MA_RESOURCEREQUEST/RESOURCEREQUEST");

                    // One pass per resource request; each pass can add a request event, a category
                    // event, any number of allocation events and resource definition events.
                    while (xpathNdeIterRoot.MoveNext())
                    {
                        // Cleared first so a category id from the previous request does not carry
                        // over into this one.
                        resourcecatid = null;
                        if ((xpathNdeIterRoot.Current.SelectSingleNode(@"RESCAT_RESREQUEST/RESOURCECAT/RESOURCECATID")) != null)
                        {
                            // resourcecatid is reset per request, so a request without a
                            // category has no category id in its request and allocation events.
                            resourcecatid = xpathNdeIterRoot.Current.SelectSingleNode(@"RESCAT_RESREQUEST/RESOURCECAT/RESOURCECATID").Value;
                        }

                        // A request without a RESOURCEREQUESTID node adds no request event, but
                        // its category and allocations are still processed below.
                        if ((xpathNdeIterRoot.Current.SelectSingleNode(@"RESOURCEREQUESTID")) != null)
                        {
                            // requestid is kept after the request block because every allocation
                            // event of this request is stamped with it.
                            requestid = xpathNdeIterRoot.Current.SelectSingleNode(@"RESOURCEREQUESTID").Value;
                            // Duplicate check matches the exact id attribute of the events in the
                            // request XML built so far.
                            if (requestList == null || (!requestList.Contains("<Event id='" + requestid + "'")))
                            {
                                // Turns the request's FROMDATE parts into a "yyyy/MM/dd" string
                                // through the tenant's format settings. The min/max scan later
                                // splits this string by "/" and depends on that output pattern.
                                // Any missing part node makes .Value throw, which the outer catch
                                // handles.
                                startDate = ALCommon.FormatDateTimeField(ALCommon.GetFormatXMLPath(TenantName),
                                xpathNdeIterRoot.Current.SelectSingleNode(@"FROMDATE/DAY").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"FROMDATE/MONTH").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"FROMDATE/YEAR").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"FROMDATE/HOUR").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"FROMDATE/MINUTE").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"FROMDATE/SECOND").Value,
                                cultInfo, "yyyy/MM/dd");

                                // The TODATE parts are converted the same way, so start and end
                                // can be compared after splitting.
                                endDate = ALCommon.FormatDateTimeField(ALCommon.GetFormatXMLPath(TenantName),
                                xpathNdeIterRoot.Current.SelectSingleNode(@"TODATE/DAY").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"TODATE/MONTH").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"TODATE/YEAR").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"TODATE/HOUR").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"TODATE/MINUTE").Value,
                                xpathNdeIterRoot.Current.SelectSingleNode(@"TODATE/SECOND").Value,
                                cultInfo, "yyyy/MM/dd");

                                // COMMENTS is read with no null check, so a request without that
                                // node throws into the outer catch.
                                comments = xpathNdeIterRoot.Current.SelectSingleNode(@"COMMENTS").Value;
                                ALSolutionCommon.EncodeSpecialCharacters(ref comments);
                                //Create xml string from Resource Request details
                                requestList = requestList + "<Event id='" + requestid + "' resourcecatid='" + resourcecatid + "' startdate='" + startDate + "' "
                                + "enddate='" + endDate + "' allocation='" + xpathNdeIterRoot.Current.SelectSingleNode(@"ALLOCATION").Value + "' "
                                + "comments='" + comments + "' "
                                + "unitofmeasure='" + xpathNdeIterRoot.Current.SelectSingleNode(@"UNITOFMEASURE").Value + "' />";
                            }
                        }

                        // The category block depends only on the RESOURCECAT node being present,
                        // not on the request id, so a category can be listed even when its request
                        // was skipped above.
                        if (xpathNdeIterRoot.Current.SelectSingleNode(@"RESCAT_RESREQUEST/RESOURCECAT") != null)
                        {
                            // Same exact-id duplicate test as for requests; the category is
                            // added only when no event in categoryList has its id.
                            if (categoryList == null || (!categoryList.Contains("<Event id='" + resourcecatid + "'")))
                            {
                                // ownername and activitypath are reused here to hold the category
                                // name and category path; the activity event built above already
                                // captured their earlier values.
                                ownername = xpathNdeIterRoot.Current.SelectSingleNode(@"RESCAT_RESREQUEST/RESOURCECAT/RESOURCECATNAME").Value;
                                // The category path and level are read here without null checks;
                                // all three values are encoded before they go into attributes.
                                activitypath = xpathNdeIterRoot.Current.SelectSingleNode(@"RESCAT_RESREQUEST/RESOURCECAT/RESCATPATH").Value;
                                categoryLevel = xpathNdeIterRoot.Current.SelectSingleNode(@"RESCAT_RESREQUEST/RESOURCECAT/RESCATLEVEL").Value;
                                ALSolutionCommon.EncodeSpecialCharacters(ref ownername);
                                ALSolutionCommon.EncodeSpecialCharacters(ref activitypath);
                                // An example event: id='7' objectname='Design' resourcecatpath='…'
                                // resourcecatlevel='2', with the values encoded.
                                ALSolutionCommon.EncodeSpecialCharacters(ref categoryLevel);
                                //Create xml string from Resource Category details
                                categoryList = categoryList + "<Event id='" + resourcecatid + "' objectname='" + ownername + "' resourcecatpath='" + activitypath + "' resourcecatlevel='" + categoryLevel + "' />";
                            }
                        }

                        //Get allocation details

                        xpathNdeIterChild = xpathNdeIterRoot.Current.Select(@"RESREQUEST_ALLOCATION/ALLOCATION");
                        // One pass per allocation under the current request; allocations are not
                        // checked for duplicates, so every ALLOCATION node adds an event.
                        while (xpathNdeIterChild.MoveNext())
                        {
                            // Allocation dates use the same "yyyy/MM/dd" output as requests,
                            // although only request dates take part in the range calculation
                            // below.
                            startDate = ALCommon.FormatDateTimeField(ALCommon.GetFormatXMLPath(TenantName),
                            xpathNdeIterChild.Current.SelectSingleNode(@"FROMDATE/DAY").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"FROMDATE/MONTH").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"FROMDATE/YEAR").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"FROMDATE/HOUR").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"FROMDATE/MINUTE").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"FROMDATE/SECOND").Value,
                            cultInfo, "yyyy/MM/dd");

                            endDate = ALCommon.FormatDateTimeField(ALCommon.GetFormatXMLPath(TenantName),
                            xpathNdeIterChild.Current.SelectSingleNode(@"TODATE/DAY").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"TODATE/MONTH").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"TODATE/YEAR").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"TODATE/HOUR").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"TODATE/MINUTE").Value,
                            xpathNdeIterChild.Current.SelectSingleNode(@"TODATE/SECOND").Value,
                            cultInfo, "yyyy/MM/dd");

                            // Reset per allocation so a previous allocation's resource definition
                            // id cannot leak into this event.
                            resourcedefid = null;
                            if ((xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/RESOURCEDEFID")) != null)
                            {
                                // resourcedefid is reset per allocation; an allocation with no
                                // resource definition has an empty id in its allocation event.
                                resourcedefid = xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/RESOURCEDEFID").Value;
                            }
                            // The id is appended once for each allocation that has a resource
                            // definition, even when the definition is already listed. So two
                            // allocations of definition 12 add "12," twice to the IN list.
                            if ((xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF")) != null)
                            {
                                //Get Resource Definition IDs
                                resultXML = resultXML + resourcedefid + ",";
                                // Exact-id duplicate test: a resource definition already listed
                                // with this id suppresses the new entry.
                                if ((resourceDefList == null) || (!resourceDefList.Contains("<Event id='" + resourcedefid + "'")))
                                {
                                    // ownername is reused again, now for the resource definition
                                    // name.
                                    ownername = xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/RESDEFNAME").Value;
                                    // Each resource definition event takes resourcecatid from the
                                    // request being walked when the definition first appears, and
                                    // the seven availability flags are copied as the search
                                    // returned them.
                                    ALSolutionCommon.EncodeSpecialCharacters(ref ownername);
                                    //Create xml string from Resource Definition details
                                    resourceDefList = resourceDefList + "<Event id='" + resourcedefid + "' resourcecatid='" + resourcecatid + "' objectname='" + ownername + "'"
                                        + " availsunday='" + xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/AVAIL_ON_SUNDAY").Value + "'"
                                        + " availmonday='" + xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/AVAIL_ON_MONDAY").Value + "'"
                                        + " availtuesday='" + xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/AVAIL_ON_TUESDAY").Value + "'"
                                        + " availwednesday='" + xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/AVAIL_ON_WEDNESDAY").Value + "'"
                                        + " availthursday='" + xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/AVAIL_ON_THURSDAY").Value + "'"
                                        + " availfriday='" + xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/AVAIL_ON_FRIDAY").Value + "'"
                                        + " availsaturday='" + xpathNdeIterChild.Current.SelectSingleNode(@"RESOURCEDEFALLOCATION/RESOURCEDEF/AVAIL_ON_SATURDAY").Value + "' />";
                                }
                            }
                            // Allocation COMMENTS is read with no null check, like the request's,
                            // and is encoded before concatenation.
                            comments = xpathNdeIterChild.Current.SelectSingleNode(@"COMMENTS").Value;
                            ALSolutionCommon.EncodeSpecialCharacters(ref comments);
                            //Create xml string from Resource Allocation details
                            allocationList = allocationList + "<Event id='" + xpathNdeIterChild.Current.SelectSingleNode(@"ALLOCATIONID").Value + "' resourcecatid='" + resourcecatid + "' resourcedefid='" + resourcedefid + "' "
                            + "percentcomplete='" + xpathNdeIterChild.Current.SelectSingleNode(@"PERCENTAGEALLOCATION").Value + "' "
                            + "startdate='" + startDate + "' enddate='" + endDate + "' "
                            + "allocation='" + xpathNdeIterChild.Current.SelectSingleNode(@"ALLOCATION").Value + "' "
                            + "comments='" + comments + "' hoursperday='" + xpathNdeIterChild.Current.SelectSingleNode(@"HOURSPERDAY").Value + "' requestid='" + requestid + "'/>";
                        }
                    }

                    //Get the min and max date

                    isDate = false;
                    // Both flags are cleared before the scan of request events below.
                    isMinMaxFound = false;

                    // The request events are reparsed as XML to read back their formatted dates;
                    // this relies on every request having been written with the "yyyy/MM/dd"
                    // output format, since the split below takes year, month, day by position.
                    xpathDoc = new XPathDocument(new StringReader("<RESOURCEREQUESTLIST>" + requestList + "</RESOURCEREQUESTLIST>"));
                    // Only Event elements directly under the wrapper are iterated, which are the
                    // request events in the order they were added.
                    xpathIterChild = xpathDoc.CreateNavigator().Select(@"RESOURCEREQUESTLIST/Event");
                    // Default DateTime values, year 1, serve only as placeholders; they are
                    // overwritten before use on every path that sets isMinMaxFound.
                    maxDate = new DateTime();
                    minDate = new DateTime();

                    // Computes the earliest request start and latest request end. Example:
                    // requests 2023/03/10–2023/04/05 and 2023/02/20–2023/03/15 give min 2023/02/20
                    // and max 2023/04/05.
                    while (xpathIterChild.MoveNext())
                    {
                        // GetAttribute returns an empty string when the attribute is absent, which
                        // the emptiness check below treats like a missing date.
                        startDate = xpathIterChild.Current.GetAttribute("startdate", "");
                        endDate = xpathIterChild.Current.GetAttribute("enddate", "");

                        // Requests missing either date are ignored for the range; if all are
                        // missing, the range falls back to the activity's planned dates.
                        if (!String.IsNullOrEmpty(startDate) && (!String.IsNullOrEmpty(endDate)))
                        {
                            // The first dated request seeds both bounds; later ones only widen
                            // them.
                            if (!isDate)
                            {
                                // Year, month and day are taken by position from the "yyyy/MM/dd"
                                // string. A non-numeric part makes Convert.ToInt32 throw and an
                                // out-of-range part makes the DateTime constructor throw; both
                                // reach the outer catch.
                                Date = startDate.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                                minDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), Convert.ToInt32(Date[2]));

                                Date = endDate.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                                maxDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), Convert.ToInt32(Date[2]));

                                // dtFromDate and dtToDate get the same values as the bounds here,
                                // so both are assigned on every pass that reads them.
                                dtFromDate = minDate;
                                dtToDate = maxDate;
                                isDate = true;
                            }
                            else
                            {
                                // Later requests are parsed into the temporary pair and then
                                // compared, so the bounds only move outward.
                                Date = startDate.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                                dtFromDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), Convert.ToInt32(Date[2]));

                                Date = endDate.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                                dtToDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), Convert.ToInt32(Date[2]));

                                // The start bound moves only to an earlier start, e.g. min
                                // 2023/03/10 and this start 2023/02/20 gives 2023/02/20.
                                if (minDate > dtFromDate)
                                    minDate = dtFromDate;

                                // The end bound moves only to a later end, e.g. max 2023/03/15 and
                                // this end 2023/04/05 gives 2023/04/05.
                                if (maxDate < dtToDate)
                                    maxDate = dtToDate;
                            }
                            // Set on each dated request, so one request with both dates is enough
                            // to skip the planned-date fallback.
                            isMinMaxFound = true;
                        }
                    }

                    // No dated request: use the activity's planned start and end months. With only
                    // one of them, the range is that single month.
                    if (!isMinMaxFound)
                    {
                        // Both planned dates present: the range runs from the first of the start
                        // month to the end of the end month.
                        if (!String.IsNullOrEmpty(startMonthYear) && (!String.IsNullOrEmpty(endMonthYear)))
                        {
                            startDate = startMonthYear;
                            endDate = endMonthYear;

                            Date = startMonthYear.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            // Only year and month are used; the day is forced to 1, so a planned
                            // start of 2023/03/17 gives 2023/03/01.
                            minDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), 1);

                            Date = endMonthYear.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            // For example, a planned end of 2023/06/09 gives 2023/06/01, and the
                            // next line turns it into 2023/06/30.
                            maxDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), 1);
                            // Last day of the end month: first of the month plus one month minus
                            // one day, e.g. 2023/02/01 gives 2023/02/28.
                            maxDate = maxDate.AddMonths(1).AddDays(-1);
                            // Marks the planned-date range as found so the normalisation below
                            // runs on it.
                            isMinMaxFound = true;
                        }
                        else if (!String.IsNullOrEmpty(startMonthYear) && String.IsNullOrEmpty(endMonthYear))
                        {
                            // Only a planned start: the range is that start month alone, e.g.
                            // 2023/03/17 gives 2023/03/01–2023/03/31.
                            Date = startMonthYear.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            minDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), 1);
                            maxDate = minDate.AddMonths(1).AddDays(-1);
                            isMinMaxFound = true;
                        }
                        else if (String.IsNullOrEmpty(startMonthYear) && (!String.IsNullOrEmpty(endMonthYear)))
                        {
                            // Only a planned end: the range is the end month alone, built the same
                            // way as the start-only case.
                            Date = endMonthYear.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            minDate = new DateTime(Convert.ToInt32(Date[0]), Convert.ToInt32(Date[1]), 1);
                            maxDate = minDate.AddMonths(1).AddDays(-1);
                            isMinMaxFound = true;
                        }

                        // These strings come from DateToString so they share the "yyyy/MM/dd"
                        // output; the blocks below rebuild them from the normalised bounds.
                        startDate = DateToString(minDate, cultInfo);
                        endDate = DateToString(maxDate, cultInfo);
                    }

                    // The range is always widened to whole months: min goes to day 1 of its month
                    // and max to that month's last day, e.g. 2023/02/20–2023/04/05 becomes
                    // 2023/02/01–2023/04/30.
                    if (isMinMaxFound)
                    {
                        // Reapplying day 1 and month end is harmless for ranges that already cover
                        // whole months; for request-derived ranges it does the widening.
                        minDate = new DateTime(minDate.Year, minDate.Month, 1);
                        maxDate = new DateTime(maxDate.Year, maxDate.Month, 1);
                        maxDate = maxDate.AddMonths(1).AddDays(-1);

                        startDate = DateToString(minDate, cultInfo);
                        endDate = DateToString(maxDate, cultInfo);
                    }
                    else
                    {
                        // Neither requests nor planned dates give a range, so the current month is
                        // shown.
                        minDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                        // The current-month fallback, e.g. any day in 2023/09 gives
                        // 2023/09/01–2023/09/30; DateTime.Now is read twice, so a call made
                        // exactly at a month change can mix two months.
                        maxDate = minDate.AddMonths(1).AddDays(-1);
                        startDate = DateToString(minDate, cultInfo);
                        endDate = DateToString(maxDate, cultInfo);
                    }

                    //Get holidays and weekends
                    sutdholidaysandweekends = GetSTDHolidaysAndWeekends(startDate, endDate, session);

                    // Unavailability is fetched only when at least one allocation has a resource
                    // definition; otherwise the list stays empty in the output.
                    if (!String.IsNullOrEmpty(resultXML))
                    {
                        // Removes the final comma left by the append loop, e.g. "12,15,12,"
                        // becomes "12,15,12". This runs only when at least one id was collected,
                        // so LastIndexOf never returns -1 here.
                        resultXML = resultXML.Substring(0, resultXML.LastIndexOf(','));
                        //Get unavailability details
                        unavailabilityList = GetUnavailabilityList(resultXML, startDate, endDate, cultInfo);
                    }

                    //Create the XML to display calendar
                    responseXML = "<Data Start='" + startDate + "' End='" + endDate + "' ActiveStart='" + startDate + "' ActiveEnd='" + endDate + "' >";
                    // The sections are appended in a fixed order: allocations, categories,
                    // resource definitions, requests, unavailability. Each wraps a list that can
                    // be empty.
                    responseXML = responseXML + "<ALLOCATIONLIST>" + allocationList + "</ALLOCATIONLIST>";
                    responseXML = responseXML + "<RESOURCECATEGORY>" + categoryList + "</RESOURCECATEGORY>";
                    responseXML = responseXML + "<RESOURCEDEFLIST>" + resourceDefList + "</RESOURCEDEFLIST>";
                    responseXML = responseXML + "<REQUESTLIST>" + requestList + "</REQUESTLIST>";
                    responseXML = responseXML + "<UNAVAILABILITYLIST>" + unavailabilityList + "</UNAVAILABILITYLIST>";
                    // Start/End and ActiveStart/ActiveEnd all carry the same month-aligned range.
                    responseXML = responseXML + "</Data>";

                    // The Chart element wraps Data, the activity list and the
                    // holidays-and-weekends XML, in that order.
                    strTestMessage = "<Chart>";
                    strTestMessage += responseXML;
                    strTestMessage += activityList;
                    strTestMessage += sutdholidaysandweekends;
                    strTestMessage += "</Chart>";

                    // The page culture is set before the number format is read; the separators
                    // come from the tenant's format culture, and DecimalDigits is fixed at 2.
                    Localization.SetCultureForPage(Language, TenantName);
                    // numberFormat and cultureInformation are used only to read the two separators
                    // below.
                    String numberFormat = null;
                    CultureInfo cultureInformation = null;

                    ALCommon.GetFormatDetails(TenantName, ref numberFormat);
                    // The format setting is read with the same call that gave the date culture
                    // above; an unrecognised culture name makes the constructor throw into the
                    // outer catch.
                    cultureInformation = new CultureInfo(numberFormat);
                    // Writes the separators as attribute values, e.g. a culture with "," as
                    // decimal separator and "." as group separator gives DecimalSeparator=','
                    // GroupSeparator='.'.
                    string strNumberFormat = @"<NumberFormatting DecimalSeparator='" + cultureInformation.NumberFormat.NumberDecimalSeparator +
                    @"' GroupSeparator='" + cultureInformation.NumberFormat.NumberGroupSeparator + @"' DecimalDigits='2'/>";

                    // Final shape: ROOT holds NumberFormatting, then Chart with Data, ACTIVITYLIST
                    // and the holidays-and-weekends XML, in that order.
                    strResult = @"<ROOT>" + strNumberFormat + strTestMessage + "</ROOT>";
                }

                else
                {
                    // Turns the search error text into an exception so the catch block logs it
                    // together with the raw search output.
                    Exception objException = new Exception(result);
                    // Thrown inside the try, so the catch below logs this search error like any
                    // other failure before rethrowing.
                    throw objException;
                }
                // strResult first held the raw search output and is overwritten with the ROOT
                // document only on success, so on this path it always returns the built XML.
                return strResult;
            }
            catch (Exception objException)
            {
                // Logs both the exception and the raw search output; strResult may still be null
                // if the failure happened before the search returned.
                ALCommon.WriteLog(TenantName, SolutionName, "Strategic Planner Resource Tab",
                SessionID, "Exception : " + objException.Message + "\r\n" + objException.StackTrace.ToString());
                // Written as a second log entry after the exception entry, under the same tenant,
                // solution, screen label and session.
                ALCommon.WriteLog(TenantName, SolutionName, "Strategic Planner Resource Tab",
                SessionID, "Search Result :" + strResult);
                // Rethrowing the caught variable resets the stack trace seen by callers; the
                // original trace is kept only in the log written above.
                throw objException;
            }
        }

        /// <summary>
        /// Public, so remote callers can reach it as well; it creates a CommonService from the
        /// session on each call and passes the two range strings through unchanged.
        /// </summary>
        public String GetSTDHolidaysAndWeekends(String startDate, String endDate, Session session)
        {
            // A new CommonService is built per call from the caller's Session, not from the
            // instance fields.
            CommonService objMSPObject = new CommonService(session);
            // The main method passes the month-aligned "yyyy/MM/dd" range here; the returned XML
            // is appended to the chart as is.
            return objMSPObject.GetSTDHolidaysAndWeekends(startDate, endDate);
        }


        /// <summary>
        /// Returns key/value pairs joined as key$ALSEP$value$ALNXT$, with a trailing $ALNXT$ after
        /// the last pair. Uses the TenantName property, so it reflects whatever tenant the previous
        /// call set on this instance.
        /// </summary>
        public string GetLocalizedStringsForFlexControl()
        {

            // Collects sixty-two key/value pairs in a fixed order; each key is written literally
            // and is the same key passed to Localization.GetString with the "ALResource" resource
            // set and the current tenant.
            StringBuilder localizestring = new StringBuilder();

            // The first seven pairs are the two-letter weekday labels from Sunday to Saturday; the
            // fourth argument of each GetString call is the text given with the key.
            localizestring.Append("Sunday_Su_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Sunday_Su_Shared", "Su1") + "$ALNXT$");
            localizestring.Append("Monday_Mo_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Monday_Mo_Shared", "Mo1") + "$ALNXT$");
            localizestring.Append("Tuesday_Tu_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Tuesday_Tu_Shared", "Tu1") + "$ALNXT$");
            localizestring.Append("Wednesday_We_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Wednesday_We_Shared", "We1") + "$ALNXT$");
            localizestring.Append("Thursday_Th_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Thursday_Th_Shared", "Th1") + "$ALNXT$");
            localizestring.Append("Friday_Fr_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Friday_Fr_Shared", "Fr1") + "$ALNXT$");
            localizestring.Append("Saturday_Sa_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Saturday_Sa_Shared", "Sa1") + "$ALNXT$");
            // The single-letter weekday labels also run Sunday first, giving keys S, M, T, W, T,
            // F, S in that order.
            localizestring.Append("S_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "S_Shared", "S1") + "$ALNXT$");
            localizestring.Append("M_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "M_Shared", "M1") + "$ALNXT$");
            localizestring.Append("T_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "T_Shared", "T1") + "$ALNXT$");
            localizestring.Append("W_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "W_Shared", "W1") + "$ALNXT$");
            // T_Shared and S_Shared each appear twice because two weekday initials share the same
            // key; the reader receives both duplicate pairs.
            localizestring.Append("T_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "T_Shared", "T1") + "$ALNXT$");
            localizestring.Append("F_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "F_Shared", "F1") + "$ALNXT$");
            localizestring.Append("S_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "S_Shared", "S1") + "$ALNXT$");
            // Twelve full month names follow, January to December.
            localizestring.Append("January_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "January_Shared", "January1") + "$ALNXT$");
            // The key is spelled Febuary_Shared; it has to match the resource key and the key the
            // chart looks up, so correcting the spelling on one side only would break the lookup.
            localizestring.Append("Febuary_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Febuary_Shared", "February1") + "$ALNXT$");
            localizestring.Append("March_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "March_Shared", "March1") + "$ALNXT$");
            localizestring.Append("April_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "April_Shared", "April1") + "$ALNXT$");
            localizestring.Append("May_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "May_Shared", "May1") + "$ALNXT$");
            localizestring.Append("June_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "June_Shared", "June1") + "$ALNXT$");
            localizestring.Append("July_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "July_Shared", "July1") + "$ALNXT$");
            localizestring.Append("August_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "August_Shared", "August1") + "$ALNXT$");
            localizestring.Append("September_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "September_Shared", "September1") + "$ALNXT$");
            localizestring.Append("October_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "October_Shared", "October1") + "$ALNXT$");
            localizestring.Append("November_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "November_Shared", "November1") + "$ALNXT$");
            localizestring.Append("December_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "December_Shared", "December1") + "$ALNXT$");
            // Twelve short month names follow; the February key keeps the same Febuary spelling as
            // the full name, and May passes the same text for both forms.
            localizestring.Append("January_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "January_Short_Shared", "Jan1") + "$ALNXT$");
            localizestring.Append("Febuary_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Febuary_Short_Shared", "Feb1") + "$ALNXT$");
            localizestring.Append("March_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "March_Short_Shared", "Mar1") + "$ALNXT$");
            localizestring.Append("April_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "April_Short_Shared", "Apr1") + "$ALNXT$");
            localizestring.Append("May_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "May_Short_Shared", "May1") + "$ALNXT$");
            localizestring.Append("June_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "June_Short_Shared", "Jun1") + "$ALNXT$");
            localizestring.Append("July_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "July_Short_Shared", "Jul1") + "$ALNXT$");
            localizestring.Append("August_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "August_Short_Shared", "Aug1") + "$ALNXT$");
            localizestring.Append("September_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "September_Short_Shared", "Sep1") + "$ALNXT$");
            localizestring.Append("October_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "October_Short_Shared", "Oct1") + "$ALNXT$");
            localizestring.Append("November_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "November_Short_Shared", "Nov1") + "$ALNXT$");
            localizestring.Append("December_Short_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "December_Short_Shared", "Dec1") + "$ALNXT$");
            // Four quarter labels, Q1 to Q4.
            localizestring.Append("Q1_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Q1_Shared", "Q11") + "$ALNXT$");
            localizestring.Append("Q2_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Q2_Shared", "Q21") + "$ALNXT$");
            localizestring.Append("Q3_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Q3_Shared", "Q31") + "$ALNXT$");
            localizestring.Append("Q4_Shared$ALSEP$" + Localization.GetString("ALResource", TenantName, "Q4_Shared", "Q41") + "$ALNXT$");

            // From here the keys are RM_ and Go_ labels for buttons, filters, tooltips and the
            // legend; each pair is written as key, "$ALSEP$", text, "$ALNXT$".
            localizestring.Append("RM_BUTTON_OK" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_BUTTON_OK", "Ok1") + "$ALNXT$");
            localizestring.Append("Go_Shared" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "Go_Shared", "Go") + "$ALNXT$");
            localizestring.Append("RM_LABEL_ALLOCATION_DATE" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LABEL_ALLOCATION_DATE", "Allocation Start Date1") + "$ALNXT$");
            localizestring.Append("RM_FILTER_INMARKET_FROM" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_FILTER_INMARKET_FROM", "From1") + "$ALNXT$");
            localizestring.Append("RM_FILTER_INMARKET_TO" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_FILTER_INMARKET_TO", "To1") + "$ALNXT$");
            localizestring.Append("RM_WIP_LOADING_DATA" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_WIP_LOADING_DATA", "Loading Data1") + "$ALNXT$");
            localizestring.Append("RM_MESSAGE_HEADER_ALERT" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_MESSAGE_HEADER_ALERT", "Alert1") + "$ALNXT$");
            // RM_MESSAGEBOX_BUTTON_OK is looked up separately from RM_BUTTON_OK, so the two
            // buttons can get different texts even though both pass "Ok1".
            localizestring.Append("RM_MESSAGEBOX_BUTTON_OK" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_MESSAGEBOX_BUTTON_OK", "Ok1") + "$ALNXT$");
            localizestring.Append("RM_MESSAGE_ALERT_INVALIDRANGE" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_MESSAGE_ALERT_INVALIDRANGE", "Invalid range1") + "$ALNXT$");
            localizestring.Append("RM_LABEL_HEADER_RESOURCES" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LABEL_HEADER_RESOURCES", "Resources1") + "$ALNXT$");
            localizestring.Append("RM_UNASSIGNED_LABEL" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_UNASSIGNED_LABEL", "Unassigned1") + "$ALNXT$");
            localizestring.Append("RM_LABEL_TOOLTIP_ALLOCATIONSTARTDATE" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LABEL_TOOLTIP_ALLOCATIONSTARTDATE", "Allocation Start Date1") + "$ALNXT$");
            localizestring.Append("RM_LABEL_TOOLTIP_ALLOCATIONENDDATE" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LABEL_TOOLTIP_ALLOCATIONENDDATE", "Allocation End Date1") + "$ALNXT$");
            localizestring.Append("RM_LABEL_TOOLTIP_HOURSREQUIRED" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LABEL_TOOLTIP_HOURSREQUIRED", "Total Number of hours required1") + "$ALNXT$");
            localizestring.Append("RM_LABEL_TOOLTIP_HOURSALLOCATED" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LABEL_TOOLTIP_HOURSALLOCATED", "Total Number of hours allocated1") + "$ALNXT$");
            localizestring.Append("RM_LEGEND_ALLOCATIONS" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LEGEND_ALLOCATIONS", "Allocations1") + "$ALNXT$");
            localizestring.Append("RM_LEGEND_UNASSIGNED" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LEGEND_UNASSIGNED", "Unassigned1") + "$ALNXT$");
            localizestring.Append("RM_LEGEND_UNAVAILABLE" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LEGEND_UNAVAILABLE", "Unavailable1") + "$ALNXT$");
            localizestring.Append("RM_LEGEND_TITLE" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LEGEND_TITLE", "Legend1") + "$ALNXT$");
            localizestring.Append("RM_LABEL_NO_RESOURCES_ASSIGNED" + "$ALSEP$" + Localization.GetString("ALResource", TenantName, "RM_LABEL_NO_RESOURCES_ASSIGNED", "No resources are assigned.1") + "$ALNXT$");

            // The result is never empty because the keys are constant. A reader that splits on
            // "$ALNXT$" gets an empty final piece after the last pair unless it drops empty
            // entries.
            return localizestring.ToString();

        }

        /// <summary>
        /// Returns unavailability events for the given resource definitions whose whole period lies
        /// inside the range: FROMDATE on or after the range start and TODATE on or before the range
        /// end. Periods crossing a range boundary are not returned. Returns null when nothing
        /// matches or the search fails.
        /// </summary>
        private String GetUnavailabilityList(String ResourceDefIdList, String RangeStartDate, String RangeEndDate, CultureInfo cultInfo)
        {
            // Each call builds and sends its own search; nothing here is kept between calls except
            // the instance fields it reads.
            SearchConfiguration objSearchConfig = null;
            StringBuilder sbMess = null;
            String result = null;
            string strResult = null;
            String startDate = null;
            String endDate = null;
            String resultXML = null;
            XPathDocument xpathDocSearchOutput = null;
            XPathNodeIterator xpathIterRoot = null;
            XPathNodeIterator xpathIterChild = null;
            // These hold the year, month and day parts of the two range strings, in that order.
            String[] rangStartDate;
            String[] rangEndDate;
            String unavailabilityid = null;
            String reason = null;

            // Both range strings must be in year/month/day order; index 0 is year and index 2 is
            // day when they fill the DAY, MONTH and YEAR filter values.
            rangStartDate = RangeStartDate.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            // A range string with fewer than three parts makes the indexing in the format call
            // below throw; the exception is not caught here and reaches the main method's catch.
            rangEndDate = RangeEndDate.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);

            // Built as one search on resource definitions, with the unavailability records as a
            // filtered child relationship.
            sbMess = new StringBuilder();
            sbMess.Append(@"<SEARCH>
                                            <TARGETOBJECT>RESOURCEDEF</TARGETOBJECT>
                                            <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                            <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>");
            // Unlike the activity search, this search runs with authorization turned off.
            sbMess.AppendFormat(@"<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}' />", m_SessionID, m_UserID, m_TenantName, m_Language);
            // The comma-separated id list goes between parentheses as the IN value, e.g.
            // "12,15,12" gives "(12,15,12)". Repeated ids are sent as they are.
            sbMess.AppendFormat(@"<TARGETENTITY>
                                                 <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>RESOURCEDEFID</FIELDNAME>
                                                        <ALIAS>RESOURCEDEFID</ALIAS>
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
                                                </FILTERLIST>
                                           ", ResourceDefIdList);
            // Arguments {0} to {5} are the start day, month and year, then the end day, month and
            // year. For example, 2023/02/01–2023/04/30 gives 01, 02, 2023 for the FROMDATE filter
            // and 30, 04, 2023 for the TODATE filter, combined with AND.
            sbMess.AppendFormat(@"<RELATIONSHIP NAME='RESOURCEDEF_UNAVAILABILITY'>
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
	                                                    <FIELDNAME>CALYEAR</FIELDNAME>
	                                                    <ALIAS>CALYEAR</ALIAS>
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
                                                                <DAY>{0}</DAY>
                                                                <MONTH>{1}</MONTH>
                                                                <YEAR>{2}</YEAR>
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
                                                                <DAY>{3}</DAY>
                                                                <MONTH>{4}</MONTH>
                                                                <YEAR>{5}</YEAR>
                                                            </VALUE>
                                                        </EXPRESSIONVALUE>
                                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>  
                                                    </FILTER>
                                                    <FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION>
                                                </FILTERLIST>
                                            </RELATIONSHIP>
                                        </TARGETENTITY>
                                    </SEARCH>", rangStartDate[2], rangStartDate[1], rangStartDate[0], rangEndDate[2], rangEndDate[1], rangEndDate[0]);


            // Uses the same session fields the main method set, so it runs under that tenant and
            // user.
            objSearchConfig = new SearchConfiguration(m_SessionID, m_UserID, m_TenantName, m_Language);

            // As in the main search, the request text goes in and the XML comes back through
            // strResult by reference; an empty or null return means success.
            result = objSearchConfig.GetHierarchialData(sbMess.ToString(), ref strResult);

            // A failed search is not raised here; the caller just gets no unavailability events.
            if (String.IsNullOrEmpty(result))
            {
                // Parse errors and missing nodes from here on are not caught in this method and
                // propagate to the main method's catch.
                xpathDocSearchOutput = new XPathDocument(new StringReader(strResult));
                // Outer loop over the matched resource definitions; each supplies the
                // resourcedefid attribute for its own unavailability events.
                xpathIterRoot = xpathDocSearchOutput.CreateNavigator().Select(@"RESOURCEDEFCOLLECTION/RESOURCEDEF");
                while (xpathIterRoot.MoveNext())
                {
                    xpathIterChild = xpathIterRoot.Current.Select(@"RESOURCEDEF_UNAVAILABILITY/UNAVAILABILITY");
                    // Inner loop over the unavailability records that passed the date filters for
                    // this definition.
                    while (xpathIterChild.MoveNext())
                    {
                        // The id and the date parts are read without null checks, so an incomplete
                        // record throws.
                        unavailabilityid = xpathIterChild.Current.SelectSingleNode(@"UNAVAILABILITYID").Value;

                        // Converted to "yyyy/MM/dd" with the same tenant format path and culture
                        // as the chart's other dates, so the client compares like with like.
                        startDate = ALCommon.FormatDateTimeField(ALCommon.GetFormatXMLPath(TenantName),
                        xpathIterChild.Current.SelectSingleNode(@"FROMDATE/DAY").Value,
                        xpathIterChild.Current.SelectSingleNode(@"FROMDATE/MONTH").Value,
                        xpathIterChild.Current.SelectSingleNode(@"FROMDATE/YEAR").Value,
                        xpathIterChild.Current.SelectSingleNode(@"FROMDATE/HOUR").Value,
                        xpathIterChild.Current.SelectSingleNode(@"FROMDATE/MINUTE").Value,
                        xpathIterChild.Current.SelectSingleNode(@"FROMDATE/SECOND").Value,
                        cultInfo, "yyyy/MM/dd");

                        // End dates are converted the same way.
                        endDate = ALCommon.FormatDateTimeField(ALCommon.GetFormatXMLPath(TenantName),
                        xpathIterChild.Current.SelectSingleNode(@"TODATE/DAY").Value,
                        xpathIterChild.Current.SelectSingleNode(@"TODATE/MONTH").Value,
                        xpathIterChild.Current.SelectSingleNode(@"TODATE/YEAR").Value,
                        xpathIterChild.Current.SelectSingleNode(@"TODATE/HOUR").Value,
                        xpathIterChild.Current.SelectSingleNode(@"TODATE/MINUTE").Value,
                        xpathIterChild.Current.SelectSingleNode(@"TODATE/SECOND").Value,
                        cultInfo, "yyyy/MM/dd");

                        // The reason is encoded before it goes into a single-quoted attribute; id,
                        // dates and resource definition id are written unencoded.
                        reason = xpathIterChild.Current.SelectSingleNode(@"REASON").Value;
                        ALSolutionCommon.EncodeSpecialCharacters(ref reason);

                        //Create xml string from fetched unavailability records
                        resultXML = resultXML + "<Event id='" + unavailabilityid + "' resourcedefid='" + xpathIterRoot.Current.SelectSingleNode(@"RESOURCEDEFID").Value + "' startdate='" + startDate + "' enddate='" + endDate + "' reason='" + reason + "' />";
                    }
                }
            }
            // Null when the search failed or matched nothing; the caller concatenates it into an
            // empty UNAVAILABILITYLIST.
            return resultXML;
        }

        /// <summary>
        /// Formats a date through the tenant's format settings in "yyyy/MM/dd" so it matches the
        /// other range strings and can be split by "/" later. Time parts are passed through, but
        /// the range dates built above are always at midnight.
        /// </summary>
        private String DateToString(DateTime dt, CultureInfo cultInfo)
        {
            // The date parts are passed as unpadded strings, e.g. 2023-02-01 at midnight gives
            // "1", "2", "2023", "0", "0", "0". The formatter produces the "yyyy/MM/dd" text, which
            // GetUnavailabilityList later splits by position.
            return (ALCommon.FormatDateTimeField(ALCommon.GetFormatXMLPath(TenantName), dt.Day.ToString(), dt.Month.ToString(), dt.Year.ToString(), dt.Hour.ToString(), dt.Minute.ToString(), dt.Second.ToString(), cultInfo, "yyyy/MM/dd"));
        }
    }
}
