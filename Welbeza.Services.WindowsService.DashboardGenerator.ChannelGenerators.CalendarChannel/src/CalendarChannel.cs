/*
 * Builds and runs the search behind a dashboard calendar channel, then renders its result. Invoke
 * clones the configured search input, lets the calendar type strip or add user, group and plan
 * filters, appends date-range filters and fills session and user placeholders. It then runs the
 * search and cleans the output into SearchOutputDoc. The date range comes from request parameters,
 * fiscal dates or the current month. Render draws that document, or a localized error when
 * ErrorXML holds text, so Invoke must run first. ErrorXML and SearchOutputDoc are overwritten by
 * several helper searches along the way, and some filter strings are handed to CalendarRendition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welbeza.Services.Engines;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.XPath;

namespace Welbeza.Services.WindowsService.DashboardGenerator.ChannelGenerators
{
    /// <summary>
    /// Calendar channel generator built on ChannelBase. Invoke prepares the data and Render draws
    /// it. Both work through CalendarRenditionObj, which is recreated on every Invoke and carries
    /// state from the filter-building steps into RenderFlexCalendar: the holiday, event and
    /// allocation filter strings and the complete-access flag.
    /// </summary>
    public class CalendarChannel : ChannelBase
    {
        private ChannelContextData MyContent;
        /// <summary>
        /// Working copy of CONFIGURATION/SEARCHINPUT/INPUTXML. The helpers edit it in place through
        /// ref, and the privilege helpers also read this field directly, so it must be assigned
        /// before any of them runs.
        /// </summary>
        private XmlNode SearchInputNode;
        /// <summary>
        /// Document that Render hands to RenderFlexCalendar. GetUserIDFromResourceID also loads its
        /// lookup output into this field. Invoke assigns a fresh document once the main search
        /// succeeds, which replaces that lookup output.
        /// </summary>
        private XmlDocument SearchOutputDoc;
        /// <summary>
        /// Created per Invoke. It receives flags and filter strings from the helpers below,
        /// supplies fiscal dates and user groups, and draws the calendar in Render.
        /// </summary>
        private CalendarRendition CalendarRenditionObj;
        /// <summary>
        /// Event log object for the "Dashboard Service" log, created only inside
        /// saveCalendarPersonalization. Every WriteEntry on it is wrapped in an empty catch, so a
        /// logging failure never stops the save.
        /// </summary>
        System.Diagnostics.EventLog EventLogObj;

        /// <summary>
        /// Main data step. Calendar-type privilege filters come first, then date filters, then
        /// placeholder resolution in ProcessSearchInputParametersEx. The search follows, then the
        /// optional personalization save, then output cleanup. The order matters: date filter IDs
        /// are numbered after whatever filters the privilege step added, and placeholders inserted
        /// by that step are only filled later. Every exception is caught at the bottom and reported
        /// through PrepareError, so callers never see it thrown.
        /// </summary>
        public override void Invoke(object Context)
        {
            WelbezaSearch WelbezaSearchObj = null;
            string SearchXML = null;
            string OutputXML = null;
            XmlAttribute CalendarTypeAttr = null;
            XmlNode SearchTargetNode = null;
            XmlNode NodeAdditionalInfo = null;
            XmlNode NodeUpdatePersonalization = null;
            XmlAttribute StartDateFieldNameAttr = null;
            XmlAttribute EndDateFieldNameAttr = null;
            string StartDateValue = null;
            string EndDateValue = null;
            string FiscalYearStartDateStr = null;
            string FiscalYearEndDateStr = null;
            string FiscalQuarterStartDateStr = null;
            string FiscalQuarterEndDateStr = null;
            XmlNodeList ActivityPathNodeList = null;
            XmlAttribute PathSeparatorAttr = null;
            string ActivityPathSeparator = null;

            XPathDocument XPathDocObj = null;
            XPathNavigator TenantXMLNode = null;
            XPathNavigator SeparatorList = null;
            string TenantXMLSeparatorValue = null;
            string TenantPath = null;

            try
            {
                Welbeza.Localization.SetCultureForPage(MyContextData.InputData.Standardparameters.Language, MyContextData.InputData.Standardparameters.TenantName);
                // A new rendition object on every call, so filters and flags set on it during an
                // earlier invocation of this channel do not carry over.
                CalendarRenditionObj = new CalendarRendition(this);
                //Retrieving Passed Context into local ChannelContextData object
                MyContent = (ChannelContextData)Context;

                //Check for the Calendar type to do the special processing
                CalendarTypeAttr = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout").Attributes["CalendarID"];

                //Retrieving required nodes
                SearchTargetNode = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/SearchTarget");
                // XmlNode.Clone is a deep copy, so every filter edit below lands on a private copy
                // and the channel definition keeps its configured input for later invocations. A
                // missing DisplayLayout or INPUTXML node makes the lines above throw, and control
                // goes to the catch at the bottom.
                SearchInputNode = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/SEARCHINPUT/INPUTXML").Clone();

                //Depending on options configured like Month, Quarter or Year, date filter will be added to the search
                //input XML node to retrieve the processes occuring in that range only.
                if (AdditionalInfoNode != null)
                {
                    // Remove all the filters if it is not personalize in Operational Actvities calendar in Offer & Marketing Activity case
                    // For Below Calendar Types, we need to remove all filters added for activity privileges
                    // when it is not personalize.
                    if (CalendarTypeAttr != null)
                    {
                        // The type name is compared after ToUpper, so any letter case matches.
                        // Both planner types share one path. Other types, EVENTCALENDAR included,
                        // get no privilege filter changes. This runs before the date filters, so
                        // their numbering starts above any IDs added here: after the planner path
                        // adds 201 and 202, the date filters start at 203.
                        switch (CalendarTypeAttr.Value.ToUpper())
                        {
                            case "PLANNERMARKETINGCALENDAR":
                            case "PLANNERACTIVITYTYPECALENDAR":
                                removeFiltersForPlannerActivitiesCalendar(ref SearchInputNode);
                                break;
                            case "OFFERCALENDAR":
                                // Remove filter if not planner user of the activities.
                                removeFiltersForOffersCalendar(ref SearchInputNode);
                                break;
                        }
                    }
                    
                    // If additioanl info is passed, then take the start and end date from it.
                    // Else take the fiscal dates from the dashboard and assign it.
                    if (AdditionalInfoNode.SelectSingleNode("Params") != null)
                    {
                        // When a Params element is present, STARTDATE and ENDDATE must both exist,
                        // or SelectSingleNode returns null and InnerText throws. An empty value is
                        // still allowed: addDateFiltersToSearchXML then uses the first or last day
                        // of the current month for that end.
                        StartDateValue = AdditionalInfoNode.SelectSingleNode("Params/STARTDATE").InnerText;
                        StartDateFieldNameAttr = SearchTargetNode.Attributes["StartDateField"];

                        EndDateValue = AdditionalInfoNode.SelectSingleNode("Params/ENDDATE").InnerText;
                        EndDateFieldNameAttr = SearchTargetNode.Attributes["EndDateField"];

                        // Both StartDateField and EndDateField must be set on SearchTarget here,
                        // or .Value is read on null and throws into the catch below.
                        addDateFiltersToSearchXML(StartDateFieldNameAttr.Value, EndDateFieldNameAttr.Value, StartDateValue, EndDateValue, ref SearchInputNode);
                    }
                    else
                    {
                        StartDateFieldNameAttr = SearchTargetNode.Attributes["StartDateField"];
                        EndDateFieldNameAttr = SearchTargetNode.Attributes["EndDateField"];
                        // Date filtering is skipped entirely when either field attribute is
                        // absent, so the search then is not limited to any date range.
                        if ((StartDateFieldNameAttr != null) && (EndDateFieldNameAttr != null))
                        {
                            NodeAdditionalInfo = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout");
                            // To display only holidays based on Fiscal Year
                            if (NodeAdditionalInfo != null)
                            {
                                // Fiscal dates are fetched only when DisplayLayout has
                                // FiscalMonthXMLPath. Otherwise both fiscal-year strings stay null
                                // and the range falls back to the current month, from day 1 to the
                                // month's last day, for example day 30 in a 30-day month. The
                                // quarter dates are filled but only the year pair is passed on.
                                if (((XmlElement)NodeAdditionalInfo).HasAttribute("FiscalMonthXMLPath"))
                                {
                                    //Retreiving the Fiscal Start and End Dates by using the Method
                                    CalendarRenditionObj.RetrieveFiscalStartEndDates(MyContextData.InputData.Standardparameters.TenantName, ref FiscalYearStartDateStr, ref FiscalYearEndDateStr, ref FiscalQuarterStartDateStr, ref FiscalQuarterEndDateStr);
                                }
                            }

                            //Adding the Filter to Search Input XMl By using the Method
                            addDateFiltersToSearchXML(StartDateFieldNameAttr.Value, EndDateFieldNameAttr.Value, FiscalYearStartDateStr, FiscalYearEndDateStr, ref SearchInputNode);
                        }
                    }
                }
                else
                {
                    // Remove all the filters if it is not personalize in Operational Actvities calendar in Offer & Marketing Activity case
                    // For Below Calendar Types, we need to remove all filters added for activity privileges
                    // when it is not personalize.
                    if (CalendarTypeAttr != null)
                    {
                        // Without AdditionalInfoNode the same calendar-type changes apply. The
                        // date range then always comes from fiscal dates or the current month,
                        // never from request parameters.
                        switch (CalendarTypeAttr.Value.ToUpper())
                        {
                            case "PLANNERMARKETINGCALENDAR":
                            case "PLANNERACTIVITYTYPECALENDAR":
                                removeFiltersForPlannerActivitiesCalendar(ref SearchInputNode);
                                break;
                            case "OFFERCALENDAR":
                                // Remove filter if not planner user of the activities.
                                removeFiltersForOffersCalendar(ref SearchInputNode);
                                break;
                        }
                    }

                    StartDateFieldNameAttr = SearchTargetNode.Attributes["StartDateField"];
                    EndDateFieldNameAttr = SearchTargetNode.Attributes["EndDateField"];
                    // Same rule as in the branch above: both field attributes must be present or
                    // no date filter is added.
                    if ((StartDateFieldNameAttr != null) && (EndDateFieldNameAttr != null))
                    {
                        NodeAdditionalInfo = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout");
                        // To display only holidays based on Fiscal Year
                        if (NodeAdditionalInfo != null)
                        {
                            // FiscalMonthXMLPath again decides between fiscal-year dates and the
                            // current-month default.
                            if (((XmlElement)NodeAdditionalInfo).HasAttribute("FiscalMonthXMLPath"))
                            {
                                //Retreiving the Fiscal Start and End Dates by using the Method
                                CalendarRenditionObj.RetrieveFiscalStartEndDates(MyContextData.InputData.Standardparameters.TenantName, ref FiscalYearStartDateStr, ref FiscalYearEndDateStr, ref FiscalQuarterStartDateStr, ref FiscalQuarterEndDateStr);
                            }
                        }

                        //Adding the Filter to Search Input XMl By using the Method
                        addDateFiltersToSearchXML(StartDateFieldNameAttr.Value, EndDateFieldNameAttr.Value, FiscalYearStartDateStr, FiscalYearEndDateStr, ref SearchInputNode);
                    }
                }

                // Placeholders are resolved only after every filter exists. Group tokens written
                // into new filters by removeFiltersForOffersCalendar are therefore filled in by
                // ProcessSearchInputParametersEx in the same pass as the configured ones.
                if (SearchInputNode != null)
                {
                    //Preparing the Search Input Parameters by adding the required infor into the node
                    ProcessSearchInputParametersEx(ref SearchInputNode, out SearchXML);

                    //Creating the WelbezaSearch instance for using the Search method to retrieve the instances
                    WelbezaSearchObj = new WelbezaSearch();

                    // GetHierarchialData returns error text, empty on success, and fills OutputXML
                    // through ref. This assignment replaces any ErrorXML value left by the
                    // privilege checks or the resource lookup, so Render judges only this main
                    // search.
                    ErrorXML = WelbezaSearchObj.GetHierarchialData(SearchXML, ref OutputXML);

                    //Checking the Invocation was successful or not
                    if (string.IsNullOrEmpty(ErrorXML) && !string.IsNullOrEmpty(OutputXML))
                    {
                        //If AdditionalInfoNode not null and Update Personalization tag is provided save the additional info
                        if (AdditionalInfoNode != null)
                        {
                            // Personalization is saved only after a successful search. It is saved
                            // when UPDATEPERSONALIZATION is absent or holds anything but FALSE in
                            // any letter case: 'false' skips the save, while 'true' or an empty
                            // tag saves.
                            NodeUpdatePersonalization = AdditionalInfoNode.SelectSingleNode("Params/UPDATEPERSONALIZATION");
                            // Update Personalization value is Null or not FALSE, save the changes.
                            if ((NodeUpdatePersonalization == null) || ((NodeUpdatePersonalization != null) && (!NodeUpdatePersonalization.InnerXml.Equals("FALSE", StringComparison.CurrentCultureIgnoreCase))))
                            {
                                // The whole AdditionalInfo content, Params included, is handed
                                // over as the personalization text to store.
                                saveCalendarPersonalization(AdditionalInfoNode.InnerXml);
                            }
                        }

                        // A new document is created before the type-specific step, because the
                        // planner branch parses into it and the final LoadXml below reuses it.
                        SearchOutputDoc = new XmlDocument();

                        if (CalendarTypeAttr != null)
                        {
                            switch (CalendarTypeAttr.Value.ToUpper())
                            {
                                case "PLANNERMARKETINGCALENDAR":
                                case "PLANNERACTIVITYTYPECALENDAR":
                                    //Get the activity path nodes.
                                    SearchOutputDoc.LoadXml(OutputXML);
                                    // Planner output is parsed so that the separator is replaced
                                    // only inside ACTIVITYPATH text and not elsewhere in the XML.
                                    // With no ACTIVITYPATH nodes, or no PathSeparator attribute,
                                    // OutputXML keeps its returned text.
                                    ActivityPathNodeList = SearchOutputDoc.SelectNodes("MARKETINGACTIVITYCOLLECTION/MARKETINGACTIVITY/ACTIVITYPATH");

                                    if (ActivityPathNodeList.Count > 0)
                                    {
                                        PathSeparatorAttr = SearchTargetNode.Attributes["PathSeparator"];
                                        if (PathSeparatorAttr != null)
                                        {
                                            ActivityPathSeparator = PathSeparatorAttr.Value;
                                            foreach (XmlNode ActivityPath in ActivityPathNodeList)
                                            {
                                                //Replace the separator.
                                                ActivityPath.InnerText = ActivityPath.InnerText.Replace("$ALP$", ActivityPathSeparator);
                                            }

                                            // Serialises the edited document back into OutputXML
                                            // so the string replacements below work on the
                                            // substituted text.
                                            OutputXML = SearchOutputDoc.OuterXml;
                                        }
                                    }
                                    break;
                                case "EVENTCALENDAR":
                                    // For EVENTCALENDAR every $AL$ token is removed from the raw
                                    // output text.
                                    OutputXML = OutputXML.Replace("$AL$", "");
                                    break;
                            }
                        }

                        //Replace the remaining path separator placeholders with '-'
                        OutputXML = OutputXML.Replace("$ALP$", "-");

                        //Remove the multi-select separator next to the XML tags
                        TenantPath = Welbeza.ALCommon.GetTenantXMLPath(MyContextData.InputData.Standardparameters.TenantName);
                        // Runs for every calendar type, after any $ALP$ still present, for example
                        // when PathSeparator is absent, has been turned into '-'. The tenant XML
                        // is read from disk on each call. An empty path or absent file skips this
                        // cleanup.
                        if (!string.IsNullOrEmpty(TenantPath) && File.Exists(TenantPath))
                        {
                            XPathDocObj = new XPathDocument(new StringReader(File.ReadAllText(TenantPath)));
                            // Only the first MULTISELECTSEPARATOR anywhere in the tenant XML is
                            // used, and its SEPARATORVALUE is taken as raw inner XML.
                            TenantXMLNode = XPathDocObj.CreateNavigator().SelectSingleNode("//SEPARATOR/MULTISELECTSEPARATOR");
                            if (TenantXMLNode != null)
                            {
                                SeparatorList = TenantXMLNode.SelectSingleNode("SEPARATORVALUE");
                                if (SeparatorList != null)
                                {
                                    TenantXMLSeparatorValue = SeparatorList.InnerXml;
                                    if (!string.IsNullOrEmpty(TenantXMLSeparatorValue))
                                    {
                                        // Trims the separator where it touches a tag. With
                                        // separator ';', the text >;a;b;< becomes >a;b<. Only one
                                        // separator next to each tag is removed, and separators
                                        // between values stay.
                                        OutputXML = OutputXML.Replace(">" + TenantXMLSeparatorValue, ">");
                                        OutputXML = OutputXML.Replace(TenantXMLSeparatorValue + "<", "<");
                                    }
                                }
                            }
                        }

                        // Final load of the cleaned text. This is the document Render draws. If
                        // any step above throws, SearchOutputDoc is left as it was before this
                        // point.
                        SearchOutputDoc.LoadXml(OutputXML);
                    }
                    else
                    {
                        // A failed search, or one that returns empty output, is reported with the
                        // engine's error text and no exception.
                        PrepareError(null, ErrorXML, "Invoke");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the steps above ends here. This covers unreadable date text,
                // a non-numeric FILTERID, absent configuration nodes and reflection failures in
                // the privilege helpers.
                PrepareError(ex, null, "Invoke");
            }
        }

        /// <summary>
        /// Draws SearchOutputDoc into ChannelBodyHTML through CalendarRenditionObj, so Invoke must
        /// have run first to create that object. When ErrorXML holds text, a localized error row is
        /// appended instead.
        /// </summary>
        public override void Render(object Context)
        {
            try
            {
                if (string.IsNullOrEmpty(ErrorXML))
                {
                    //Rendering the searched data to the instance
                    CalendarRenditionObj.RenderFlexCalendar(ChannelDefinitionNode, SearchOutputDoc, ref ChannelBodyHTML);
                }
                else
                {
                    // The same generic channel-definition message is shown whatever ErrorXML
                    // contains. The error text itself is not written into the HTML.
                    ChannelBodyHTML.Append("<table><tr><td class=\"Text\">" + Welbeza.Localization.GetStringByPath("ALErrorResource", MyContextData.InputData.Standardparameters.TenantName, MyContextData.InputData.Standardparameters.Language, "ERR_DB_DashboardMain_ChannelDefnNotProper") + "</td></tr></table>");
                }
            }
            catch (Exception ex)
            {
                // A rendering exception is reported through PrepareError and does not escape
                // Render.
                PrepareError(ex, null, "Render");
            }
        }

        // Process Required Channel Parameters for Calculating the Return AdditionalInfo XML

        public void ProcessSearchInputParametersEx(ref XmlNode PassedSearchInputNode, out string SearchInput)
        {
            // Turns the edited search input into the string sent to WelbezaSearch. It sets the
            // result cap, takes the SEARCHCOLLECTION content, adds SESSIONINFO to each SEARCH and
            // resolves the login-user and user-group tokens. SearchInput stays null when the node
            // passed in is null.
            XmlNode MaxResultSizeNode = null;
            string SessionNodeStr = null;
            string sUserGroupIDs = null;
            SearchInput = null;

            if (PassedSearchInputNode != null)
            {
                MaxResultSizeNode = PassedSearchInputNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/MAXRESULTSIZE");

                if (MaxResultSizeNode == null)
                {
                    // An absent MAXRESULTSIZE is created under SEARCHCOLLECTION/SEARCH, which must
                    // exist. The cap is then set to MaxResultAllowed plus 10, whatever value was
                    // configured, so a limit of 100 asks for up to 110 results.
                    MaxResultSizeNode = PassedSearchInputNode.OwnerDocument.CreateElement("MAXRESULTSIZE");
                    PassedSearchInputNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH").AppendChild(MaxResultSizeNode);
                }
                //Fetching One additional Value for indicating the UI that More Instances are available,
                //if Query Returns Maximum Instances 
                MaxResultSizeNode.InnerText = Convert.ToString(MyContextData.Cachemanger.MaxResultAllowed + 10);

                PassedSearchInputNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");
                // The session element is built from the request's standard parameters and is
                // attached to the search text in the next step.
                SessionNodeStr = "<SESSIONINFO Language=\"" + MyContextData.InputData.Standardparameters.Language + "\" TenantName=\"" + MyContextData.InputData.Standardparameters.TenantName + "\" UserID=\"" + MyContextData.InputData.Standardparameters.UserID + "\" " + "SessionID=\"" + MyContextData.InputData.Standardparameters.SessionID + "\" />";

                // InnerXml drops the SEARCHCOLLECTION wrapper, so the string starts at SEARCH.
                // Replace acts on every </SEARCH>, so each search in the collection gets the
                // session element as its last child.
                SearchInput = PassedSearchInputNode.SelectSingleNode("SEARCHCOLLECTION").InnerXml;
                SearchInput = SearchInput.Replace("</SEARCH>", SessionNodeStr + "</SEARCH>");


                // In Personalization Mode i.e. USER_PERSONALIZATION or ADMIN_PERSONALIZATION Replace $AL... by respective UserID
                if ((ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/PERSONALIZATION") != null) || ((XmlElement)ChannelDefinitionNode.SelectSingleNode("CONFIGURATION")).HasAttribute("IsPersonalizationMode"))
                {
                    // Only in personalization mode is $ALLOGINUSERAL$ resolved here. That mode
                    // means a PERSONALIZATION node or an IsPersonalizationMode attribute on
                    // CONFIGURATION; otherwise the token passes through unchanged. The resource's
                    // user replaces the token when AdditionalInfo names a ResourceID linked to a
                    // user. Every other case uses the logged-in UserID.
                    string strResourceUserID = null;
                    string strResourceID = null;

                    // Get the resourceID from additionalinfo node and then get userID from it
                    if (AdditionalInfoNode != null)
                    {
                        if (AdditionalInfoNode.SelectSingleNode("ResourceID") != null)
                        {
                            strResourceID = AdditionalInfoNode.SelectSingleNode("ResourceID").InnerText;
                            if (!string.IsNullOrEmpty(strResourceID))
                            {
                                // GetUserIDFromResourceID returns the ResourceID itself when no
                                // user is linked, and null when the lookup search reports an
                                // error. A failed lookup therefore falls back to the logged-in
                                // UserID. A found value is escaped because it lands inside element
                                // text.
                                GetUserIDFromResourceID(strResourceID, out strResourceUserID);
                                if (!string.IsNullOrEmpty(strResourceUserID))
                                {
                                    SearchInput = SearchInput.Replace("$ALLOGINUSERAL$", System.Security.SecurityElement.Escape(strResourceUserID));
                                }
                                else
                                {
                                    SearchInput = SearchInput.Replace("$ALLOGINUSERAL$", MyContextData.InputData.Standardparameters.UserID);
                                }
                            }
                            else
                            {
                                SearchInput = SearchInput.Replace("$ALLOGINUSERAL$", MyContextData.InputData.Standardparameters.UserID);
                            }
                        }
                        else
                        {
                            SearchInput = SearchInput.Replace("$ALLOGINUSERAL$", MyContextData.InputData.Standardparameters.UserID);
                        }
                    }
                    else
                    {
                        SearchInput = SearchInput.Replace("$ALLOGINUSERAL$", MyContextData.InputData.Standardparameters.UserID);
                    }
                }

                // This runs outside the personalization test, so any group token is replaced,
                // including those added by removeFiltersForOffersCalendar. With no groups, the
                // literal (0) is put in its place.
                if (SearchInput.Contains("$ALLOGINUSERGROUPSAL$"))
                {
                    
                    // The logged-in UserID is passed twice, once as the user whose groups are
                    // wanted and once as the caller.
                    sUserGroupIDs = CalendarRenditionObj.GetAssociatedGroupsForUser(MyContextData.InputData.Standardparameters.UserID, MyContextData.InputData.Standardparameters.Language, 
                                                                                                    MyContextData.InputData.Standardparameters.TenantName, MyContextData.InputData.Standardparameters.SessionID, 
                                                                                                    MyContextData.InputData.Standardparameters.UserID);
                    if (!string.IsNullOrEmpty(sUserGroupIDs))
                        SearchInput = SearchInput.Replace("$ALLOGINUSERGROUPSAL$", sUserGroupIDs);
                    else
                        SearchInput = SearchInput.Replace("$ALLOGINUSERGROUPSAL$", "(0)");
                }
            }
        }

        /// <summary>
        /// Add the filters to fetch the instances whose start or end date fall in the range or
        /// ends before the start date but starts after the end date to the passed search XML.
        /// </summary>
        /// <param name="SearchXMLNode">Search XML node to modify with filters</param>
        /// <param name="StartDateFieldName">Name of field to apply filter on start date range.</param>
        /// <param name="EndDateFieldName">Name of field to apply filter on end date range.</param>
        /// <param name="StartDateValue">Starting date to check with.</param>
        /// <param name="EndDateValue">End date to check with.</param>

        private void addDateFiltersToSearchXML(string StartDateFieldName, string EndDateFieldName, string StartDateValue, string EndDateValue, ref XmlNode SearchXMLNode)
        {
            // Builds the range start and end as VALUE fragments. It then appends six filters
            // numbered after the highest FILTERID and ANDs their combination onto any existing
            // one. For each DisplayLayout flag set to Yes it also builds a separate holiday, event
            // or allocation filter string and stores it on CalendarRenditionObj. Those strings are
            // built even when the search has no FILTERLIST.
            XmlNode FilterListNode = null;
            XmlNode FilterCombNode = null;
            XmlNode ConfigColNode = null;
            XmlNode ConfigDateNode = null;
            XmlNode AddHolidaysAttr = null;
            int iFilterID = 0;

            string StartDateFilterValue = null;
            string EndDateFilterValue = null;
            string StartDateRelName = null;
            string EndDateRelName = null;
            string StartDateRelationship = null;
            string EndDateRelationship = null;
            string[] StartDate = null;
            string[] EndDate = null;

            StringBuilder NewFilters = new StringBuilder();
            StringBuilder NewFilterCombination = null;

            if (!string.IsNullOrEmpty(StartDateValue))
            {
                StartDate = new string[3];
                // Convert.ToDateTime parses with the current culture and throws FormatException on
                // unreadable text. Only year, month and day are kept and the time is fixed at
                // 00:00:00, so day 15 of month 3 gives DAY 15, MONTH 3 and a zero time.
                StartDate[0] = Convert.ToDateTime(StartDateValue).Year.ToString();
                StartDate[1] = Convert.ToDateTime(StartDateValue).Month.ToString();
                StartDate[2] = Convert.ToDateTime(StartDateValue).Day.ToString();
                StartDateFilterValue = "<VALUE><DAY>" + StartDate[2] + "</DAY><MONTH>" + StartDate[1] + "</MONTH><YEAR>" + StartDate[0] + "</YEAR><HOUR>0</HOUR><MINUTE>0</MINUTE><SECOND>0</SECOND></VALUE>";
            }
            else
            { //Default Start Date - First day of the current Month
                // An empty start means day 1 of the current month by the local clock.
                StartDateFilterValue = "<VALUE><DAY>1</DAY><MONTH>" + DateTime.Now.Month.ToString() + "</MONTH><YEAR>" + DateTime.Now.Year.ToString() + "</YEAR><HOUR>0</HOUR><MINUTE>0</MINUTE><SECOND>0</SECOND></VALUE>";
            }

            if (!string.IsNullOrEmpty(EndDateValue))
            {
                EndDate = new string[3];
                EndDate[0] = Convert.ToDateTime(EndDateValue).Year.ToString();
                EndDate[1] = Convert.ToDateTime(EndDateValue).Month.ToString();
                EndDate[2] = Convert.ToDateTime(EndDateValue).Day.ToString();
                // The end VALUE carries Order='2'. In the INRANGE expressions below the start
                // fragment is always written first and this one second.
                EndDateFilterValue = "<VALUE Order='2'><DAY>" + EndDate[2] + "</DAY><MONTH>" + EndDate[1] + "</MONTH><YEAR>" + EndDate[0] + "</YEAR><HOUR>0</HOUR><MINUTE>0</MINUTE><SECOND>0</SECOND></VALUE>";
            }
            else
            { //Default End Date - Last day of the current Month
                // An empty end means the last day of the current month. DaysInMonth gives 28 to
                // 31, for example 29 for February in a leap year.
                EndDateFilterValue = "<VALUE Order='2'><DAY>" + DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month).ToString() +
                                            "</DAY><MONTH>" + DateTime.Now.Month.ToString() + "</MONTH><YEAR>" + DateTime.Now.Year.ToString() +
                                            "</YEAR><HOUR>0</HOUR><MINUTE>0</MINUTE><SECOND>0</SECOND></VALUE>";
            }

            // Without a FILTERLIST none of the six range filters is added, and only the holiday,
            // event and allocation strings further down are built.
            FilterListNode = SearchXMLNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");

            if (FilterListNode != null)
            {
                foreach (XmlNode FilterNode in FilterListNode.SelectNodes("FILTER/FILTERID"))
                {
                    // iFilterID ends as the largest existing FILTERID, or 0 when there are none.
                    // With IDs 1, 2 and 5 the new filters get 6 to 11. Convert.ToInt32 throws on a
                    // non-numeric ID.
                    if (Convert.ToInt32(FilterNode.InnerText) > iFilterID)
                    {
                        iFilterID = Convert.ToInt32(FilterNode.InnerText);
                    }
                }

                ConfigColNode = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout/SeriesCollection/CalendarDatesConfig/CONFIGCOLUMNSCOLLECTION");
                if (ConfigColNode != null)
                {
                    // The CONFIGCOLUMNS entry whose CONFIGUREDATE reads exactly 'Start Date' names
                    // the relationship holding the start field. Its RELATIONSHIPNAME and
                    // OBJECTNAME children must exist. When the two differ, the start filters get a
                    // RELATIONSHIPNAME element, and the relationship prefix is always cut from the
                    // field name, so REL.STARTDATE becomes STARTDATE.
                    ConfigDateNode = ConfigColNode.SelectSingleNode("CONFIGCOLUMNS[CONFIGUREDATE[text()='Start Date']]");
                    if (ConfigDateNode != null)
                    {
                        StartDateRelName = ConfigDateNode.SelectSingleNode("RELATIONSHIPNAME").InnerXml;
                        if (!ConfigDateNode.SelectSingleNode("OBJECTNAME").InnerXml.Equals(StartDateRelName))
                        {
                            StartDateRelationship = "<RELATIONSHIPNAME>" + StartDateRelName + "</RELATIONSHIPNAME>";
                        }
                        StartDateFieldName = StartDateFieldName.Replace(StartDateRelName + ".", "");
                    }

                    // Same lookup for the entry reading 'End Date', which sets the relationship
                    // and bare field name used by the end-date filters.
                    ConfigDateNode = ConfigColNode.SelectSingleNode("CONFIGCOLUMNS[CONFIGUREDATE[text()='End Date']]");
                    if (ConfigDateNode != null)
                    {
                        EndDateRelName = ConfigDateNode.SelectSingleNode("RELATIONSHIPNAME").InnerXml;
                        if (!ConfigDateNode.SelectSingleNode("OBJECTNAME").InnerXml.Equals(EndDateRelName))
                        {
                            EndDateRelationship = "<RELATIONSHIPNAME>" + EndDateRelName + "</RELATIONSHIPNAME>";
                        }
                        EndDateFieldName = EndDateFieldName.Replace(EndDateRelName + ".", "");
                    }
                }

                NewFilters = new StringBuilder();

                // Filters +1 and +2 test whether the start field, or the end field, lies inside
                // the range. Each puts the start VALUE before the end VALUE in its
                // EXPRESSIONVALUE.
                NewFilters.AppendFormat(@"<FILTER>
				            <FILTERID>{0}</FILTERID>
				            <EXPRESSION>{1}</EXPRESSION>
				            <OPERATOR>INRANGE</OPERATOR>
				            <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
				            <ISCASESENSITIVE>False</ISCASESENSITIVE>{4}
			            </FILTER>", iFilterID + 1, StartDateFieldName, StartDateFilterValue, EndDateFilterValue, StartDateRelationship);

                NewFilters.AppendFormat(@"<FILTER>
				            <FILTERID>{0}</FILTERID>
				            <EXPRESSION>{1}</EXPRESSION>
				            <OPERATOR>INRANGE</OPERATOR>
				            <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
				            <ISCASESENSITIVE>False</ISCASESENSITIVE>{4}
			            </FILTER>", (iFilterID + 2), EndDateFieldName, StartDateFilterValue, EndDateFilterValue, EndDateRelationship);

                // Filters +3 and +4 together select items that start before the range and end
                // after it, so a span covering the whole range is also matched.
                NewFilters.AppendFormat(@"<FILTER>
				            <FILTERID>{0}</FILTERID>
				            <EXPRESSION>{1}</EXPRESSION>
				            <OPERATOR>LESSTHAN</OPERATOR>
				            <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
				            <ISCASESENSITIVE>False</ISCASESENSITIVE>{3}
			            </FILTER>", (iFilterID + 3), StartDateFieldName, StartDateFilterValue, StartDateRelationship);

                NewFilters.AppendFormat(@"<FILTER>
						    <FILTERID>{0}</FILTERID>
						    <EXPRESSION>{1}</EXPRESSION>
						    <OPERATOR>GREATERTHAN</OPERATOR>
						    <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
						    <ISCASESENSITIVE>False</ISCASESENSITIVE>{3}
					    </FILTER>", (iFilterID + 4), EndDateFieldName, EndDateFilterValue, EndDateRelationship);

                //Retain the instances even if start date is null if end date falls in range
                NewFilters.AppendFormat(@"<FILTER>
				            <FILTERID>{0}</FILTERID>
				            <EXPRESSION>{1}</EXPRESSION>
				            <OPERATOR>IS NOT</OPERATOR>
				            <EXPRESSIONVALUE><VALUE>NULL</VALUE></EXPRESSIONVALUE>
				            <ISCASESENSITIVE>False</ISCASESENSITIVE>{2}
			            </FILTER>", (iFilterID + 5), StartDateFieldName, StartDateRelationship);

                //Retain the instances even if end date is null if start date falls in range
                NewFilters.AppendFormat(@"<FILTER>
				            <FILTERID>{0}</FILTERID>
				            <EXPRESSION>{1}</EXPRESSION>
				            <OPERATOR>IS NOT</OPERATOR>
				            <EXPRESSIONVALUE><VALUE>NULL</VALUE></EXPRESSIONVALUE>
				            <ISCASESENSITIVE>False</ISCASESENSITIVE>{2}
			            </FILTER>", (iFilterID + 6), EndDateFieldName, EndDateRelationship);

                // A list with exactly one filter and no combination gets an explicit one first.
                // That filter's ID is the maximum, so with ID 1 the combination starts as (1) and
                // is widened below to ((1) AND ...).
                if ((FilterListNode.SelectNodes("FILTER").Count == 1) && (FilterListNode.SelectSingleNode("FILTERCOMBINATION") == null))
                {
                    FilterListNode.InnerXml = FilterListNode.InnerXml + "<FILTERCOMBINATION>(" + iFilterID.ToString() + ")</FILTERCOMBINATION>";
                }

                // Assigning InnerXml reparses the whole list. FilterListNode keeps its identity,
                // but any child node fetched before this line would be a detached copy, which is
                // why the combination node is selected again afterwards.
                FilterListNode.InnerXml = FilterListNode.InnerXml + NewFilters.ToString();

                //Retain the instances that ends before the start date but starts after the end date
                NewFilterCombination = new StringBuilder();

                // With iFilterID 3 the text reads ((4) OR (5) OR ((6) AND (7))AND (8) AND(9)). The
                // IS NOT NULL filters 8 and 9 are joined with AND after the range tests.
                NewFilterCombination.AppendFormat("(({0}) OR ({1}) OR (({2}) AND ({3}))" //Original Condition
                                                   + "AND ({4}) AND({5}))", //To retain instances with start or end date being NULL
                                                   (iFilterID + 1), (iFilterID + 2), (iFilterID + 3), (iFilterID + 4), (iFilterID + 5), (iFilterID + 6));
                FilterCombNode = FilterListNode.SelectSingleNode("FILTERCOMBINATION");

                // An existing non-empty combination X becomes (X AND new). When the element is
                // absent or empty, a FILTERCOMBINATION holding only the new expression is appended
                // to the list.
                if ((FilterCombNode != null) && !string.IsNullOrEmpty(FilterCombNode.InnerText))
                {
                    FilterCombNode.InnerText = "(" + FilterCombNode.InnerText + " AND " + NewFilterCombination + ")";
                }
                else
                {
                    FilterListNode.InnerXml = FilterListNode.InnerXml + "<FILTERCOMBINATION>" + NewFilterCombination.ToString() + "</FILTERCOMBINATION>";
                }
            }

            // Add holidays filter if AddHolidays attribute is set to 'Yes'
            AddHolidaysAttr = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout").Attributes.GetNamedItem("AddHolidays");
            // The value test is exact and case-sensitive, so only 'Yes' enables the holiday
            // filters. DisplayLayout must exist, or reading its Attributes throws.
            if (AddHolidaysAttr != null)
            {
                if (AddHolidaysAttr.Value == "Yes")
                {
                    // Clearing the builder discards only the string copy of the range filters.
                    // They are already part of FilterListNode.
                    NewFilters.Remove(0, NewFilters.Length);
                    // Add from date filter
                    NewFilters.AppendFormat(@"<FILTER>
    											    <FILTERID>{0}</FILTERID>
    											    <EXPRESSION>{1}</EXPRESSION>
    											    <OPERATOR>INRANGE</OPERATOR>
    											    <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
    											    <ISCASESENSITIVE>False</ISCASESENSITIVE>
    										    </FILTER>", "2", "FROMDATE", StartDateFilterValue, EndDateFilterValue);
                    // Add to date filter
                    NewFilters.AppendFormat(@"<FILTER>
    											    <FILTERID>{0}</FILTERID>
    											    <EXPRESSION>{1}</EXPRESSION>
    											    <OPERATOR>INRANGE</OPERATOR>
    											    <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
    											    <ISCASESENSITIVE>False</ISCASESENSITIVE>
    										    </FILTER>", "3", "TODATE", StartDateFilterValue, EndDateFilterValue);
                    // Retain the holidays even if from date is null if end date falls in range
                    NewFilters.AppendFormat(@"<FILTER>
				                                    <FILTERID>{0}</FILTERID>
				                                    <EXPRESSION>{1}</EXPRESSION>
				                                    <OPERATOR>LESSTHAN</OPERATOR>
				                                    <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
				                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                    </FILTER>", "4", "FROMDATE", StartDateFilterValue);
                    //Retain the holidays even if to date is null if from date falls in range
                    NewFilters.AppendFormat(@"<FILTER>
						                                <FILTERID>{0}</FILTERID>
						                                <EXPRESSION>{1}</EXPRESSION>
						                                <OPERATOR>GREATERTHAN</OPERATOR>
						                                <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
						                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                                </FILTER>", "5", "TODATE", EndDateFilterValue);
                    // Handed to the rendition object as plain FILTER elements, independent of the
                    // activity search built above.
                    CalendarRenditionObj.HolidayFilter = NewFilters.ToString();
                }
            }

            // Add events filter if AddEvents attribute is set to 'Yes'
            AddHolidaysAttr = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout").Attributes.GetNamedItem("AddEvents");
            // The same variable now holds the AddEvents attribute. Event filters mirror the
            // holiday set, on EVENTSTARTDATE and EVENTENDDATE.
            if (AddHolidaysAttr != null)
            {
                if (AddHolidaysAttr.Value == "Yes")
                {
                    NewFilters.Remove(0, NewFilters.Length);
                    //Add from date filter
                    NewFilters.AppendFormat(@"<FILTER>
    											    <FILTERID>{0}</FILTERID>
    											    <EXPRESSION>{1}</EXPRESSION>
    											    <OPERATOR>INRANGE</OPERATOR>
    											    <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
    											    <ISCASESENSITIVE>False</ISCASESENSITIVE>
    										    </FILTER>", "2", "EVENTSTARTDATE", StartDateFilterValue, EndDateFilterValue);
                    //Add to date filter
                    NewFilters.AppendFormat(@"<FILTER>
    											    <FILTERID>{0}</FILTERID>
    											    <EXPRESSION>{1}</EXPRESSION>
    											    <OPERATOR>INRANGE</OPERATOR>
    											    <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
    											    <ISCASESENSITIVE>False</ISCASESENSITIVE>
    										    </FILTER>", "3", "EVENTENDDATE", StartDateFilterValue, EndDateFilterValue);
                    //Retain the events even if from date is null if end date falls in range
                    NewFilters.AppendFormat(@"<FILTER>
				                                    <FILTERID>{0}</FILTERID>
				                                    <EXPRESSION>{1}</EXPRESSION>
				                                    <OPERATOR>LESSTHAN</OPERATOR>
				                                    <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
				                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                    </FILTER>", "4", "EVENTSTARTDATE", StartDateFilterValue);
                    //Retain the events even if to date is null if from date falls in range
                    NewFilters.AppendFormat(@"<FILTER>
						                                <FILTERID>{0}</FILTERID>
						                                <EXPRESSION>{1}</EXPRESSION>
						                                <OPERATOR>GREATERTHAN</OPERATOR>
						                                <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
						                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                                </FILTER>", "5", "EVENTENDDATE", EndDateFilterValue);
                    // Handed to the rendition object like the holiday string. It is set only when
                    // AddEvents is exactly 'Yes'.
                    CalendarRenditionObj.EventFilter = NewFilters.ToString();
                }
            }

            // Add Allocations Filter If AddAllocations Attribute is set to 'Yes'
            AddHolidaysAttr = ChannelDefinitionNode.SelectSingleNode("CONFIGURATION/DisplayLayout").Attributes.GetNamedItem("AddAllocations");
            if (AddHolidaysAttr != null)
            {
                if (AddHolidaysAttr.Value == "Yes")
                {
                    // The allocation set differs: its IDs start at 1 and the string is a complete
                    // FILTERLIST with its own combination ((1) OR (2) OR ((3) AND (4))).
                    NewFilters.Remove(0, NewFilters.Length);
                    // Add from date filter
                    NewFilters.AppendFormat(@"<FILTERLIST>
                                        <FILTER>
    											    <FILTERID>{0}</FILTERID>
    											    <EXPRESSION>{1}</EXPRESSION>
    											    <OPERATOR>INRANGE</OPERATOR>
    											    <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
    											    <ISCASESENSITIVE>False</ISCASESENSITIVE>
    										    </FILTER>", "1", "FROMDATE", StartDateFilterValue, EndDateFilterValue);
                    // Add to date filter
                    NewFilters.AppendFormat(@"<FILTER>
    											    <FILTERID>{0}</FILTERID>
    											    <EXPRESSION>{1}</EXPRESSION>
    											    <OPERATOR>INRANGE</OPERATOR>
    											    <EXPRESSIONVALUE>{2}{3}</EXPRESSIONVALUE>
    											    <ISCASESENSITIVE>False</ISCASESENSITIVE>
    										    </FILTER>", "2", "TODATE", StartDateFilterValue, EndDateFilterValue);
                    // Retain the holidays even if from date is null if end date falls in range
                    NewFilters.AppendFormat(@"<FILTER>
				                                    <FILTERID>{0}</FILTERID>
				                                    <EXPRESSION>{1}</EXPRESSION>
				                                    <OPERATOR>LESSTHAN</OPERATOR>
				                                    <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
				                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                    </FILTER>", "3", "FROMDATE", StartDateFilterValue);
                    //Retain the holidays even if to date is null if from date falls in range
                    NewFilters.AppendFormat(@"<FILTER>
						                                <FILTERID>{0}</FILTERID>
						                                <EXPRESSION>{1}</EXPRESSION>
						                                <OPERATOR>GREATERTHAN</OPERATOR>
						                                <EXPRESSIONVALUE>{2}</EXPRESSIONVALUE>
						                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
					                                </FILTER>
                                        <FILTERCOMBINATION>((1) OR (2) OR ((3) AND (4)))</FILTERCOMBINATION>
                                    </FILTERLIST>", "4", "TODATE", EndDateFilterValue);
                    // The full FILTERLIST text is handed to the rendition object. Like the holiday
                    // and event strings, it is built even when the activity search had no
                    // FILTERLIST.
                    CalendarRenditionObj.AllocationFilterList = NewFilters.ToString();
                }
            }
        }

        /// <summary>
        /// Remove a filter in FilterCombination
        /// </summary>
        /// <param name="str_FilterCombination"></param>
        /// <param name="str_FilterID"></param>
        private void removeFilterIDFromCombination(ref string str_FilterCombination, string str_FilterID)
        {
            // Deletes one filter reference, together with the AND or OR joining it to a neighbour,
            // from a combination string, and writes the result back through ref. Spaces are
            // removed before the search, and the ID is wrapped in parentheses and located by its
            // first occurrence. Whether the operator to its right or to its left is cut depends on
            // where the ID sits.
            string strLeftPart = null;
            string strRightPart = null;
            int iLeftCloseBracketCount = 0;
            int iRightCloseBracketCount = 0;

            // if str_FilterCombination or str_FilterID empty, return.
            if (string.IsNullOrEmpty(str_FilterCombination) || string.IsNullOrEmpty(str_FilterID))
            {
                // An empty combination or ID leaves the string untouched, spaces included.
                return;
            }

            // Remove blank spaces
            str_FilterCombination = str_FilterCombination.Replace(" ", "");

            // If not present, then return
            if (!str_FilterCombination.Contains(str_FilterID))
            {
                // An ID not found leaves the string without spaces but otherwise unchanged.
                return;
            }

            // Add paranthesis around str_FilterID
            str_FilterID = "(" + str_FilterID + ")";

            // A combination no longer than the wrapped ID, such as (3) alone, is left unchanged:
            // strLeftPart stays null and the next check returns.
            if (str_FilterCombination.Length > str_FilterID.Length)
            {
                strLeftPart = str_FilterCombination.Substring(0, str_FilterCombination.IndexOf(str_FilterID));
            }

            // No left part taken, then there is nothing else to remove.
            if (strLeftPart == null)
            {
                return;
            }

            // ID at the very start or right after '(': the joining operator lies on its right.
            // With (1)AND(2) and ID 1, the left part is empty, the next character is 'A', (1)AND
            // is cut and (2) remains.
            if (strLeftPart.Length == 0 || strLeftPart.EndsWith("("))
            {
                strRightPart = str_FilterCombination.Substring(str_FilterCombination.IndexOf(str_FilterID) + str_FilterID.Length, 1);
                switch (strRightPart)
                {
                    // Right is ')' then continue checking.
                    case ")":
                        // A ')' right after the ID means it sits in its own extra parentheses. The
                        // recursion wraps it again and retries: with ((1))AND(2), the second pass
                        // finds ((1)), sees 'A' next and cuts ((1))AND, leaving (2).
                        removeFilterIDFromCombination(ref str_FilterCombination, str_FilterID);
                        break;
                    case "A":
                        str_FilterID = str_FilterID + "AND";
                        // Replace removes every occurrence of the joined text, not only the one
                        // located above.
                        str_FilterCombination = str_FilterCombination.Replace(str_FilterID, "");
                        break;
                    case "O":
                        str_FilterID = str_FilterID + "OR";
                        str_FilterCombination = str_FilterCombination.Replace(str_FilterID, "");
                        break;
                    // Any other following character leaves the combination as it is.
                    default:
                        break;
                }
                return;
            }
            else
            {
                // ID further in: the operator on its left is cut with it. With (1)AND(2) and ID 2,
                // the left part is (1)AND, so AND(2) is cut and (1) remains. The ends-with tests
                // ignore case.
                if (strLeftPart.EndsWith("AND", StringComparison.CurrentCultureIgnoreCase))
                {
                    str_FilterID = "AND" + str_FilterID;
                }
                else if (strLeftPart.EndsWith("OR", StringComparison.CurrentCultureIgnoreCase))
                {
                    str_FilterID = "OR" + str_FilterID;
                }

                // Get left and right close bracket count
                iLeftCloseBracketCount = str_FilterCombination.Length - str_FilterCombination.Replace("(", string.Empty).Length;
                // The two counts are the numbers of '(' and ')' in the whole string. Only when ')'
                // outnumbers '(' by exactly one and a ')' follows the match is that ')' cut as
                // well.
                iRightCloseBracketCount = str_FilterCombination.Length - str_FilterCombination.Replace(")", string.Empty).Length;

                // left is before ')' the we need to remove '(' symbo.
                if ((iRightCloseBracketCount - iLeftCloseBracketCount) == 1)
                {
                    if (str_FilterCombination.Substring(str_FilterCombination.IndexOf(str_FilterID) + str_FilterID.Length, 1) == ")")
                    {
                        str_FilterID = str_FilterID + ")";
                    }
                }
                // When the left part ends with neither AND nor OR, only the bare (ID) is removed.
                str_FilterCombination = str_FilterCombination.Replace(str_FilterID, "");
            }
        }

        /// <summary>
        /// Add Plan User & Group ID filter.
        /// </summary>
        /// <param name="SearchXMLNode"></param>
        private void addPlanUserFilters(ref XmlNode SearchXMLNode)
        {
            // Runs the RELATEDPLANUSERSSEARCH sub-search stored in the input to find the plans the
            // user may see. It adds two PLANID filters, 201 and 202, to the activity search and
            // links them into its combination. That node sits beside SEARCHCOLLECTION, so its own
            // edits never reach the main search string.
            WelbezaSearch WelbezaSearchObj = null;
            XPathDocument XPathDoc = null;
            XPathNavigator XPathNav = null;
            XPathNodeIterator ActivityNodeInterator = null;
            XmlNode RelatedPlanUserSearchNode = null;
            XmlNode SearchNode = null;
            XmlNode FilterListNode = null;
            XmlNode FilterCombNode = null;
            XmlNode SingleFilterNode = null;
            string SessionNodeStr = null;
            string Login = null;
            string OuputXML = null;
            string FilterValue = null;
            string Filter = null;
            string UserGroupIDs = null;
            string FilterComb = null;
            string PlannerCoordinatorFilterID = null;

            // Retrieving the Stored Privilege Search Data
            RelatedPlanUserSearchNode = SearchXMLNode.SelectSingleNode("RELATEDPLANUSERSSEARCH");
            if (RelatedPlanUserSearchNode != null)
            {
                SessionNodeStr = "<SESSIONINFO Language='" + MyContextData.InputData.Standardparameters.Language + "' TenantName='" + MyContextData.InputData.Standardparameters.TenantName + "' UserID='" + MyContextData.InputData.Standardparameters.UserID + "' SessionID='" + MyContextData.InputData.Standardparameters.SessionID + "' />";
                SearchNode = RelatedPlanUserSearchNode.SelectSingleNode("SEARCH");
                // The session element is appended inside the sub-search's SEARCH. SEARCH and its
                // TARGETENTITY/FILTERLIST must exist once RELATEDPLANUSERSSEARCH is present.
                SearchNode.InnerXml = SearchNode.InnerXml + SessionNodeStr;
                Login = RelatedPlanUserSearchNode.SelectSingleNode("SEARCH/TARGETENTITY/FILTERLIST").InnerXml;

                Login = Login.Replace("$ALLOGINUSERAL$", MyContextData.InputData.Standardparameters.UserID);
                UserGroupIDs = CalendarRenditionObj.GetAssociatedGroupsForUser(MyContextData.InputData.Standardparameters.UserID, MyContextData.InputData.Standardparameters.Language,
                                                                                                MyContextData.InputData.Standardparameters.TenantName, MyContextData.InputData.Standardparameters.SessionID,
                                                                                                MyContextData.InputData.Standardparameters.UserID);
                if (string.IsNullOrEmpty(UserGroupIDs))
                {
                    UserGroupIDs = "(0)";
                }

                // The sub-search filter list is edited as text. $ALLOGINUSERAL$ becomes the
                // logged-in UserID and $ALUSERGROUPIDSAL$ the user's groups or (0). The text is
                // then written back as the list's content.
                Login = Login.Replace("$ALUSERGROUPIDSAL$", UserGroupIDs);
                SearchNode = RelatedPlanUserSearchNode.SelectSingleNode("SEARCH/TARGETENTITY/FILTERLIST");
                SearchNode.InnerXml = Login;

                // Invoking the Method
                WelbezaSearchObj = new WelbezaSearch();
                // Passing InnerXml sends the SEARCH element itself, session info included. The
                // result overwrites ErrorXML. On error or empty output no plan filters are added.
                ErrorXML = WelbezaSearchObj.GetHierarchialData(RelatedPlanUserSearchNode.InnerXml, ref OuputXML);
                if (string.IsNullOrEmpty(ErrorXML) && !string.IsNullOrEmpty(OuputXML))
                {
                    //Forming the Date filters
                    XPathDoc = new XPathDocument(new StringReader(OuputXML));
                    XPathNav = XPathDoc.CreateNavigator();
                    ActivityNodeInterator = XPathNav.Select("PLANCOLLECTION/PLAN/PLANID");
                    if (ActivityNodeInterator.Count > 0)
                    {
                        foreach (XPathNavigator Navigator in ActivityNodeInterator)
                        {
                            FilterValue += Navigator.InnerXml + ",";
                        }
                        // Plan IDs are joined by commas and the trailing comma is dropped, so
                        // plans 7 and 9 give 7,9. With no plans the list is just 0, so both IN
                        // filters still hold a value.
                        FilterValue = FilterValue.Remove(FilterValue.LastIndexOf(","));
                    }
                    else
                    {
                        FilterValue = "0";
                    }

                    // Fixed IDs 201 and 202 test the same plan list through the two relationships
                    // MARKETING_ACTIVITIES_FOR_PLAN and PLAN_MARKETINGACTIVITIES.
                    Filter = "<FILTER>" +
                                        "<FILTERID>201</FILTERID>" +
                                        "<EXPRESSION>PLANID</EXPRESSION>" +
                                        "<OPERATOR>IN</OPERATOR>" +
                                        "<EXPRESSIONVALUE>(" + FilterValue + ")</EXPRESSIONVALUE>" +
                                        "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                        "<RELATIONSHIPNAME>MARKETING_ACTIVITIES_FOR_PLAN</RELATIONSHIPNAME>" +
                                    "</FILTER>";


                    Filter += "<FILTER>" +
                                        "<FILTERID>202</FILTERID>" +
                                        "<EXPRESSION>PLANID</EXPRESSION>" +
                                        "<OPERATOR>IN</OPERATOR>" +
                                        "<EXPRESSIONVALUE>(" + FilterValue + ")</EXPRESSIONVALUE>" +
                                        "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                        "<RELATIONSHIPNAME>PLAN_MARKETINGACTIVITIES</RELATIONSHIPNAME>" +
                                    "</FILTER>";

                    FilterListNode = SearchXMLNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");
                    if (FilterListNode != null)
                    {
                        FilterListNode.InnerXml += Filter;

                        FilterCombNode = FilterListNode.SelectSingleNode("FILTERCOMBINATION");
                        // Without a FILTERCOMBINATION element, 201 and 202 are added to the list
                        // but the combination is not touched.
                        if (FilterCombNode != null)
                        {
                            FilterComb = FilterCombNode.InnerXml;

                            // If filter is not empty, add it to existing filter combination
                            if (!string.IsNullOrEmpty(FilterComb))
                            {
                                // Get any one of the filter for planner's coordinator, reader, creator and
                                // Remove the existing planner and its children filter.
                                SingleFilterNode = FilterListNode.SelectSingleNode("FILTER[RELATIONSHIPNAME/text()='MARKETING_ACTIVITY_COORDINATOR']");
                                // The first filter found for coordinator, readers, creator or
                                // owner, checked in that order, supplies the anchor ID.
                                if (SingleFilterNode == null)
                                {
                                    SingleFilterNode = FilterListNode.SelectSingleNode("FILTER[RELATIONSHIPNAME/text()='MARKETING_ACTIVITY_READERS']");
                                    if (SingleFilterNode == null)
                                    {
                                        SingleFilterNode = FilterListNode.SelectSingleNode("FILTER[RELATIONSHIPNAME/text()='MARKETING_ACTIVITY_CREATOR']");
                                        if (SingleFilterNode == null)
                                        {
                                            SingleFilterNode = FilterListNode.SelectSingleNode("FILTER[RELATIONSHIPNAME/text()='MARKETING_ACTIVITY_OWNER']");
                                        }
                                    }
                                }

                                if (SingleFilterNode != null)
                                {
                                    if (SingleFilterNode.SelectSingleNode("FILTERID") != null)
                                    {
                                        PlannerCoordinatorFilterID = "(" + SingleFilterNode.SelectSingleNode("FILTERID").InnerXml + ")";
                                    }
                                   
                                }

                                if (!string.IsNullOrEmpty(PlannerCoordinatorFilterID))
                                {
                                    // The plan test joins the anchor's OR group just before its
                                    // last occurrence. With (1)AND((3)OR(4)) and anchor 3, the
                                    // result is (1)AND((201)OR(202)OR(3)OR(4)).
                                    FilterComb = FilterComb.Insert(FilterComb.LastIndexOf(PlannerCoordinatorFilterID), "(201)OR(202)OR");
                                }
                                else
                                {
                                    // With no anchor the plan test is ANDed on the end: (1)AND(2)
                                    // becomes (1)AND(2)AND((201)OR(202)).
                                    FilterComb += "AND((201)OR(202))";
                                }
                            }
                            else
                            {
                                // An empty combination becomes the plan test alone.
                                FilterComb = "((201)OR(202))";
                            }

                            // Save it in FilterCombination
                            FilterCombNode.InnerXml = FilterComb;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the plan id filter of the fiscal year / BUIDs
        /// </summary>
        /// <param name="BUIDs"></param>
        /// <param name="FiscalYears"></param>
        /// <param name="SearchXMLNode"></param>
        private void addPlanIDFilters(string BUIDs, string FiscalYears, ref XmlNode SearchXMLNode)
        {
            // Runs the RELATEDENTITYSEARCH sub-search for plans of the given business units and
            // fiscal years. It then narrows the activity search to those plans with filters 101
            // and 102. Only the argument values that are set become sub-search filters.
            WelbezaSearch WelbezaSearchObj = null;
            XPathDocument XPathDoc = null;
            XPathNavigator XPathNav = null;
            XPathNodeIterator ActivityNodeInterator = null;
            XmlNode RelatedEntitySearchNode = null;
            XmlNode SearchNode = null;
            XmlNode FilterListNode = null;
            XmlNode FilterCombNode = null;
            string SessionNodeStr = null;
            string OuputXML = null;
            string FilterValue = null;
            string Filter = null;

            // Retrieving the Stored Privilege Search Data
            RelatedEntitySearchNode = SearchXMLNode.SelectSingleNode("RELATEDENTITYSEARCH");
            if (RelatedEntitySearchNode != null)
            {
                SessionNodeStr = "<SESSIONINFO Language='" + MyContextData.InputData.Standardparameters.Language + "' TenantName='" + MyContextData.InputData.Standardparameters.TenantName + "' UserID='" + MyContextData.InputData.Standardparameters.UserID + "' SessionID='" + MyContextData.InputData.Standardparameters.SessionID + "' />";
                SearchNode = RelatedEntitySearchNode.SelectSingleNode("SEARCH");
                // The session element is appended inside the sub-search's SEARCH, as in
                // addPlanUserFilters.
                SearchNode.InnerXml = SearchNode.InnerXml + SessionNodeStr;
                Filter = "<FILTERLIST>";
                // BUIDs and FiscalYears are inserted exactly as given. The caller strips single
                // quotes first, so a value written as '5','6' arrives as 5,6.
                if (!string.IsNullOrEmpty(BUIDs))
                {
                    Filter += "<FILTER>" +
                                            "<FILTERID>1</FILTERID>" +
                                            "<EXPRESSION>BUSINESSUNITID</EXPRESSION>" +
                                            "<OPERATOR>IN</OPERATOR>" +
                                            "<EXPRESSIONVALUE>" + BUIDs + "</EXPRESSIONVALUE>" +
                                            "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                            "<RELATIONSHIPNAME>BUSINESSUNIT_FOR_PLAN</RELATIONSHIPNAME>" +
                                        "</FILTER>";
                }

                if (!string.IsNullOrEmpty(FiscalYears))
                {
                    Filter += "<FILTER>" +
                                            "<FILTERID>2</FILTERID>" +
                                            "<EXPRESSION>FISCALYEAR</EXPRESSION>" +
                                            "<OPERATOR>IN</OPERATOR>" +
                                            "<EXPRESSIONVALUE>" + FiscalYears + "</EXPRESSIONVALUE>" +
                                            "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                       "</FILTER>";
                }

                Filter += "</FILTERLIST>";
                SearchNode = RelatedEntitySearchNode.SelectSingleNode("SEARCH/TARGETENTITY");
                // The new FILTERLIST carries no FILTERCOMBINATION of its own. It is appended
                // inside TARGETENTITY, which must exist.
                SearchNode.InnerXml += Filter;

                // Invoking the Method
                WelbezaSearchObj = new WelbezaSearch();
                // The result overwrites ErrorXML. On error or empty output the activity search
                // gets no plan filters.
                ErrorXML = WelbezaSearchObj.GetHierarchialData(RelatedEntitySearchNode.InnerXml, ref OuputXML);
                if (string.IsNullOrEmpty(ErrorXML) && !string.IsNullOrEmpty(OuputXML))
                {
                    //Forming the Date filters
                    XPathDoc = new XPathDocument(new StringReader(OuputXML));
                    XPathNav = XPathDoc.CreateNavigator();
                    ActivityNodeInterator = XPathNav.Select("PLANCOLLECTION/PLAN/PLANID");
                    if (ActivityNodeInterator.Count > 0)
                    {
                        foreach (XPathNavigator Navigator in ActivityNodeInterator)
                        {
                            FilterValue += Navigator.InnerXml + ",";
                        }
                        // Plan IDs are collected as in addPlanUserFilters, with 0 when none match.
                        FilterValue = FilterValue.Remove(FilterValue.LastIndexOf(","));
                    }
                    else
                    {
                        FilterValue = "0";
                    }

                    // Fixed IDs 101 and 102 test the plan list through the same two relationships
                    // as 201 and 202.
                    Filter = "<FILTER>" +
                                        "<FILTERID>101</FILTERID>" +
                                        "<EXPRESSION>PLANID</EXPRESSION>" +
                                        "<OPERATOR>IN</OPERATOR>" +
                                        "<EXPRESSIONVALUE>(" + FilterValue + ")</EXPRESSIONVALUE>" +
                                        "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                        "<RELATIONSHIPNAME>MARKETING_ACTIVITIES_FOR_PLAN</RELATIONSHIPNAME>" +
                                    "</FILTER>";

                    Filter += "<FILTER>" +
                                        "<FILTERID>102</FILTERID>" +
                                        "<EXPRESSION>PLANID</EXPRESSION>" +
                                        "<OPERATOR>IN</OPERATOR>" +
                                        "<EXPRESSIONVALUE>(" + FilterValue + ")</EXPRESSIONVALUE>" +
                                        "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                        "<RELATIONSHIPNAME>PLAN_MARKETINGACTIVITIES</RELATIONSHIPNAME>" +
                                    "</FILTER>";

                    FilterListNode = SearchXMLNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");
                    if (FilterListNode != null)
                    {
                        FilterListNode.InnerXml += Filter;

                        FilterCombNode = FilterListNode.SelectSingleNode("FILTERCOMBINATION");
                        if (FilterCombNode != null)
                        {
                            // The combination X becomes (XAND((101)OR(102))) with no space added:
                            // (1)OR(2) turns into ((1)OR(2)AND((101)OR(102))). Without a
                            // FILTERCOMBINATION element both filters are added uncombined.
                            FilterCombNode.InnerXml = "(" + FilterCombNode.InnerXml + "AND((101)OR(102)))";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the filter of planner calendar if the user does not have to see it
        /// </summary>
        private void removeFiltersForPlannerActivitiesCalendar(ref XmlNode SearchXMLNode)
        {
            // Adjusts planner calendar filters to the user's planner rights. Complete-access users
            // lose the user and group conditions. Other users get plan-membership filters. In both
            // cases business-unit and fiscal-year conditions move into a plan-level sub-search.
            bool CompleteAccessUser = false;

            //Variables for getting the Planner Setup Invoke Description
            Assembly PlannerAssemblyObj = null;
            Type PlannerTypeObj = null;
            object PlannerObject = null;
            string PlannerDLLPath = null;
            object[] PlannerParams = null;

            //xml nodes & filter details
            XmlNodeList FilterNodes;
            XmlNode FilterListNode;
            XmlNode FilterCombinationNode;
            XmlNode ExpressionNode;
            XmlNode FilterIDNode;
            string FilterComb = "";
            string BUIDs = "";
            string FiscalYears = "";

            //Get the value of the installation path from tenant cache
            PlannerDLLPath = MyContextData.Cachemanger.InstallationPath + "ALServices\\bin\\PlannerEngine.dll";

            // Load the DLL into memory
            PlannerAssemblyObj = Assembly.LoadFrom(PlannerDLLPath);
            // The planner engine is loaded by reflection from ALServices\bin\PlannerEngine.dll
            // appended directly to InstallationPath, so that path must end with a separator. An
            // absent file or type throws, and the exception reaches Invoke's catch.
            PlannerTypeObj = PlannerAssemblyObj.GetType("Welbeza.Services.Engines.PlannerEngine.StrategicPlannerEngine");
            //Create an Object of the class named  StrategicPlannerEngine in PlannerEngine.DLL
            PlannerObject = PlannerTypeObj.InvokeMember("StrategicPlannerEngine", BindingFlags.CreateInstance, null, null, new object[] { Convert.ToUInt64(MyContextData.InputData.Standardparameters.UserID), MyContextData.InputData.Standardparameters.Language, MyContextData.InputData.Standardparameters.TenantName });
            // InvokeMember copies any by-reference result back into this array, so the flag is
            // read from PlannerParams[1] after the call. The call's error text lands in ErrorXML,
            // which the main search later replaces.
            PlannerParams = new object[2] { MyContextData.InputData.Standardparameters.UserID, CompleteAccessUser };

            //Invoking the Method to find if the user is complete access member of the planner
            ErrorXML = (string)PlannerTypeObj.InvokeMember("IsUserCompleteAccessGroupMember", BindingFlags.InvokeMethod, null, PlannerObject, PlannerParams);

            //Checks for the complete access user value
            CompleteAccessUser = (bool)PlannerParams[1];

            // The rendition object receives the same complete-access flag.
            CalendarRenditionObj.CompleteAccessUser = CompleteAccessUser;

            // Check for the complete access user flag - if the user is complete access then skip applying the filters
            if (CompleteAccessUser)
            {
                // Filter entry for plan user and group.
                FilterListNode = SearchInputNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");
                // This branch reads the SearchInputNode field, which is the node Invoke passes in.
                // $ALPLANUSERSAL$ and spaces are stripped, and each GROUPID or USERID filter ID is
                // removed from the combination. Those FILTER elements stay in the list but are no
                // longer referenced.
                if (FilterListNode != null)
                {
                    // Read Filter Combination Entry - If exist, replace it...
                    FilterCombinationNode = FilterListNode.SelectSingleNode("FILTERCOMBINATION");
                    if (FilterCombinationNode != null)
                    {

                        FilterComb = FilterCombinationNode.InnerText.Replace("$ALPLANUSERSAL$", "");
                        FilterComb = FilterComb.Replace(" ", "");

                        // Remove Usergroid and UserId Fitler Entries
                        FilterNodes = FilterListNode.SelectNodes("FILTER[EXPRESSION/text()='GROUPID' or EXPRESSION/text()='USERID']");
                        foreach (XmlNode Node in FilterNodes)
                        {
                            // Get the expression node 
                            ExpressionNode = Node.SelectSingleNode("EXPRESSION");
                            if (ExpressionNode != null)
                            {
                                // Get the filter ID node
                                FilterIDNode = Node.SelectSingleNode("FILTERID");
                                if (FilterIDNode != null)
                                {
                                    // Remove the filter node from filter combiniation recursively.
                                    removeFilterIDFromCombination(ref FilterComb, FilterIDNode.InnerText);
                                }
                            }
                        }

                        // The combination is written back without spaces.
                        FilterCombinationNode.InnerText = FilterComb;
                    }
                }
            }
            else
            {
                // Adding the Plan Level Filter so as to reduce the instances searched
                addPlanUserFilters(ref SearchXMLNode);

                // Adding Filter that resolves $ALPLANUSERSAL$
                FilterCombinationNode = SearchXMLNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST/FILTERCOMBINATION");
                // Other users first get the plan filters from addPlanUserFilters. After that,
                // $ALPLANUSERSAL$ is deleted from the combination text.
                if (FilterCombinationNode != null)
                {
                    FilterCombinationNode.InnerXml = FilterCombinationNode.InnerXml.Replace("$ALPLANUSERSAL$", "");
                }
            }

            // Remove the users business unit and fiscal year filter - Append them as Plan Level Filters

            FilterListNode = SearchXMLNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");
            if (FilterListNode != null)
            {
                // Only the first BUSINESSUNIT filter is handled. Its value is kept with single
                // quotes removed, the FILTER is taken out of the list and its ID out of the
                // combination. A FILTERCOMBINATION must exist once such a filter is found.
                ExpressionNode = FilterListNode.SelectSingleNode("FILTER/EXPRESSION[text()='BUSINESSUNIT']");
                if (ExpressionNode != null)
                {
                    BUIDs = ExpressionNode.ParentNode.SelectSingleNode("EXPRESSIONVALUE").InnerText.Replace("'", "");

                    FilterListNode.RemoveChild(ExpressionNode.ParentNode);

                    // ExpressionNode still belongs to the detached FILTER, so its FILTERID can be
                    // read after RemoveChild.
                    FilterIDNode = ExpressionNode.ParentNode.SelectSingleNode("FILTERID");
                    FilterComb = FilterListNode.SelectSingleNode("FILTERCOMBINATION").InnerXml;
                    removeFilterIDFromCombination(ref FilterComb, FilterIDNode.InnerText);

                    FilterListNode.SelectSingleNode("FILTERCOMBINATION").InnerXml = FilterComb;
                }

                // Same move for the first FISCALYEAR filter.
                ExpressionNode = FilterListNode.SelectSingleNode("FILTER/EXPRESSION[text()='FISCALYEAR']");
                if (ExpressionNode != null)
                {
                    FiscalYears = ExpressionNode.ParentNode.SelectSingleNode("EXPRESSIONVALUE").InnerText.Replace("'", "");

                    FilterListNode.RemoveChild(ExpressionNode.ParentNode);

                    FilterIDNode = ExpressionNode.ParentNode.SelectSingleNode("FILTERID");
                    FilterComb = FilterListNode.SelectSingleNode("FILTERCOMBINATION").InnerXml;
                    removeFilterIDFromCombination(ref FilterComb, FilterIDNode.InnerText);

                    FilterListNode.SelectSingleNode("FILTERCOMBINATION").InnerXml = FilterComb;
                }

                // The plan-ID sub-search runs only when at least one of the two values was found.
                // That sub-search adds filters 101 and 102.
                if ((!string.IsNullOrEmpty(BUIDs) || (!string.IsNullOrEmpty(FiscalYears))))
                {
                    addPlanIDFilters(BUIDs, FiscalYears, ref SearchXMLNode);
                }
            }
        }

        /// <summary>
        /// Removes the filter of offer calendar if the user does not have to see it
        /// </summary>
        private void removeFiltersForOffersCalendar(ref XmlNode SearchXMLNode)
        {
            // Adjusts offer calendar filters to whether the user is an offer manager. Managers
            // lose the user and group conditions. Other users get author-group and reader-group
            // conditions OR-ed next to an existing user or group filter.
            bool IsUserOfferManager = false;
            XmlNodeList FilterNodes;
            XmlNode FilterListNode;
            XmlNode FilterCombinationNode;
            XmlNode ExpressionNode;
            XmlNode FilterIDNode;
            string FilterComb = "";
            //Variables for getting the Offer Invoke Description
            Assembly CampaignManagerAssemblyObj = null;
            Type CampaignManagerTypeObj = null;
            object OfferObject = null;
            string CampaignManagerDLLPath = null;
            object[] OfferParams = null;
            StringBuilder oFilterListNodePath = null;
            XmlNode oFilterListNodeTemp = null;
            string sFilterlist = "";
            string sFilterids = "";
            int iFilterId = 0;

            //Get the value of the installation path from tenant cache
            CampaignManagerDLLPath = MyContextData.Cachemanger.InstallationPath + "ALServices\\bin\\CampaignManagerEngine.dll";

            // Load the DLL into memory
            CampaignManagerAssemblyObj = Assembly.LoadFrom(CampaignManagerDLLPath);
            // The campaign engine is loaded by reflection from
            // ALServices\bin\CampaignManagerEngine.dll under InstallationPath. Failures throw into
            // Invoke's catch.
            CampaignManagerTypeObj = CampaignManagerAssemblyObj.GetType("Welbeza.Services.Engines.CampaignManagerEngine.Offer");
            //Create an Object of the class named  Offer in CampaignManagerEngine.DLL
            OfferObject = CampaignManagerTypeObj.InvokeMember("Offer", BindingFlags.CreateInstance, null, null, new object[] { Convert.ToUInt64(MyContextData.InputData.Standardparameters.UserID), MyContextData.InputData.Standardparameters.Language, MyContextData.InputData.Standardparameters.TenantName });
            // The manager flag is read back from OfferParams[1] after the call, since InvokeMember
            // copies by-reference results into this array.
            OfferParams = new object[2] { MyContextData.InputData.Standardparameters.UserID, IsUserOfferManager };

            //Invoking the Method to find if the user is Offer Manager
            ErrorXML = (string)CampaignManagerTypeObj.InvokeMember("IsUserOfferManager", BindingFlags.InvokeMethod, null, OfferObject, OfferParams);

            //Checks for the offer manager flag
            IsUserOfferManager = (bool)OfferParams[1];

            // Check for the OfferManager flag - if the user is Offer Manager then skip applying the filters
            if (IsUserOfferManager)
            {
                // Manager branch: same removal of GROUPID and USERID IDs from the combination as
                // for planner complete-access users. Spaces are stripped and the FILTER elements
                // stay.
                FilterListNode = SearchInputNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");
                if (FilterListNode != null)
                {
                    // Read Filter Combination Entry - if exist, replace it...
                    FilterCombinationNode = FilterListNode.SelectSingleNode("FILTERCOMBINATION");
                    if (FilterCombinationNode != null)
                    {
                        FilterComb = FilterCombinationNode.InnerText;
                        FilterComb = FilterComb.Replace(" ", "");

                        //remove Filter node for filter ids containing 'GROUPID' and 'USERID'
                        FilterNodes = FilterListNode.SelectNodes("FILTER[EXPRESSION/text()='GROUPID' or EXPRESSION/text()='USERID']");
                        foreach (XmlNode Node in FilterNodes)
                        {
                            // Get the expression node
                            ExpressionNode = Node.SelectSingleNode("EXPRESSION");
                            if (ExpressionNode != null)
                            {
                                // Get the filter ID node
                                FilterIDNode = Node.SelectSingleNode("FILTERID");
                                if (FilterIDNode != null)
                                {
                                    // Remove the filter node from filter combiniation recursively.
                                    removeFilterIDFromCombination(ref FilterComb, FilterIDNode.InnerText);
                                }
                            }
                        }

                        FilterCombinationNode.InnerText = FilterComb;
                        return;
                    }
                }
            }
            else
            {
                // Non-manager branch. FILTERLIST must exist here. New IDs count from the current
                // maximum FILTERID, as in addDateFiltersToSearchXML.
                FilterListNode = SearchInputNode.SelectSingleNode("SEARCHCOLLECTION/SEARCH/TARGETENTITY/FILTERLIST");

                //Add filter node for offer author and readers so that only offers 
                //for which logged user is author or reader are retrieved
                foreach (XmlNode FilterNode in FilterListNode.SelectNodes("FILTER/FILTERID"))
                {
                    if (Convert.ToInt32(FilterNode.InnerText) > iFilterId)
                    {
                        iFilterId = Convert.ToInt32(FilterNode.InnerText);
                    }
                }

                oFilterListNodePath = new StringBuilder(100);

                // An author-group filter is added only when none for OFFER_AUTHORGROUPS exists.
                // Its value is the $ALLOGINUSERGROUPSAL$ token, filled later by
                // ProcessSearchInputParametersEx. sFilterids gathers the new IDs: with maximum 5
                // and both filters added it reads OR(6)OR(7), and with only the reader filter it
                // reads (7).
                oFilterListNodeTemp = FilterListNode.SelectSingleNode("FILTER[EXPRESSION/text()='GROUPID' and RELATIONSHIPNAME/text()='OFFER_AUTHORGROUPS']");
                if (oFilterListNodeTemp == null)
                {
                    oFilterListNodePath.AppendFormat(@"<FILTER>
																<FILTERID>{0}</FILTERID>
																<EXPRESSION>GROUPID</EXPRESSION>
																<OPERATOR>IN</OPERATOR>
																<EXPRESSIONVALUE>$ALLOGINUSERGROUPSAL$</EXPRESSIONVALUE>
																<ISCASESENSITIVE>False</ISCASESENSITIVE>
																<RELATIONSHIPNAME>OFFER_AUTHORGROUPS</RELATIONSHIPNAME>
															</FILTER>", iFilterId + 1);
                    sFilterids = "OR(" + (iFilterId + 1) + ")";
                }

                oFilterListNodeTemp = FilterListNode.SelectSingleNode("FILTER[EXPRESSION/text()='GROUPID' and RELATIONSHIPNAME/text()='OFFER_READERGROUPS']");
                if (oFilterListNodeTemp == null)
                {
                    oFilterListNodePath.AppendFormat(@"<FILTER>
																<FILTERID>{0}</FILTERID>
																<EXPRESSION>GROUPID</EXPRESSION>
																<OPERATOR>IN</OPERATOR>
																<EXPRESSIONVALUE>$ALLOGINUSERGROUPSAL$</EXPRESSIONVALUE>
																<ISCASESENSITIVE>False</ISCASESENSITIVE>
																<RELATIONSHIPNAME>OFFER_READERGROUPS</RELATIONSHIPNAME>
															</FILTER>", iFilterId + 2);

                    if (!string.IsNullOrEmpty(sFilterids))
                    {
                        sFilterids = sFilterids + "OR(" + (iFilterId + 2) + ")";
                    }
                    else
                    {
                        sFilterids = "(" + (iFilterId + 2) + ")";
                    }
                }
                //No filter is required if logged user belongs to groups 

                if (!string.IsNullOrEmpty(oFilterListNodePath.ToString()))
                {
                    // The combination changes only when at least one group filter was added. When
                    // both already exist, nothing is changed.
                    FilterListNode.InnerXml = FilterListNode.InnerXml + oFilterListNodePath.ToString();

                    // Read Filter Combination Entry - if exist, append it...
                    FilterCombinationNode = FilterListNode.SelectSingleNode("FILTERCOMBINATION");
                    if (FilterCombinationNode != null)
                    {
                        FilterComb = FilterCombinationNode.InnerText;
                        FilterComb = FilterComb.Replace(" ", "");

                        // The anchor is the first USERID filter, else the first GROUPID filter,
                        // which may be one of those just appended.
                        oFilterListNodeTemp = FilterListNode.SelectSingleNode("FILTER[EXPRESSION/text()='USERID']");

                        if (oFilterListNodeTemp == null)
                        {
                            oFilterListNodeTemp = FilterListNode.SelectSingleNode("FILTER[EXPRESSION/text()='GROUPID']");
                        }

                        if (oFilterListNodeTemp != null)
                        {
                            FilterIDNode = oFilterListNodeTemp.SelectSingleNode("FILTERID");
                            // The anchor's (ID) and the new IDs go to ALCommon.InsertAfter. A
                            // non-empty result becomes the combination, and an empty one leaves
                            // the element unchanged.
                            sFilterlist = Welbeza.ALCommon.InsertAfter(ref FilterComb, "(" + FilterIDNode.InnerText + ")", ref sFilterids);
                            if (!string.IsNullOrEmpty(sFilterlist))
                            {
                                FilterCombinationNode.InnerText = sFilterlist;
                                return;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(FilterComb))
                            {
                                if (sFilterids.StartsWith("OR"))
                                {
                                    sFilterids = sFilterids.Substring(2, sFilterids.Length - 2);
                                }

                                // The leading OR is dropped and the new group wrapped: (1)AND(2)
                                // with OR(6)OR(7) becomes (1)AND(2)AND((6)OR(7)).
                                FilterCombinationNode.InnerText = FilterComb + "AND(" + sFilterids + ")";
                            }
                            else
                            {
                                if (sFilterids.StartsWith("OR"))
                                {
                                    // An empty combination becomes the new IDs alone, for example
                                    // (6)OR(7).
                                    FilterCombinationNode.InnerText = sFilterids.Substring(2, sFilterids.Length - 2);
                                    return;
                                }
                                else
                                {
                                    FilterCombinationNode.InnerText = sFilterids;
                                }
                            }
                            return;
                        }
                    }
                }
            }
        }

        // Save the personalized - AdditionalInfsoXML
        private void saveCalendarPersonalization(string AdditionalInfoXML)
        {
            // Stores AdditionalInfo in the user's channel personalization through the
            // DashboardEngine Channel object. It reuses ChannelUserPersonalizationXML when set, or
            // fetches and creates the personalization otherwise. Errors are written to the event
            // log and never thrown from the engine calls.
            Welbeza.Services.Engines.DashboardEngine.Channel ChannelObject = null;
            XmlDocument PersonalizationXMLDoc = null;
            XmlNode AddInfoNode = null;
            XmlNode ParentNode = null;
            XmlElement NewEle = null;
            string ErrorMessage = null;
            bool NewFlag = true;
            EventLogObj = new System.Diagnostics.EventLog("Dashboard Service");
            // Save personlized Preference.
            ChannelObject = new Welbeza.Services.Engines.DashboardEngine.Channel(Convert.ToUInt64(MyContextData.InputData.Standardparameters.UserID), MyContextData.InputData.Standardparameters.Language, MyContextData.InputData.Standardparameters.TenantName);

            // If there is no user personalization set yet, Add the User Personalization to the ChannelUserPersonalizationXML
            if (string.IsNullOrEmpty(ChannelUserPersonalizationXML))
            {
                // With no cached personalization, the stored one is fetched. An error or null
                // document is logged and the save is abandoned.
                ErrorMessage = ChannelObject.GetChannelUserPersonalization(ChannelID, null, ref PersonalizationXMLDoc, ref NewFlag);
                if (!string.IsNullOrEmpty(ErrorMessage) || PersonalizationXMLDoc == null)
                {
                    try
                    {
                        EventLogObj.WriteEntry("Error while getting channel user personalization in saveCalendarPersonalization", System.Diagnostics.EventLogEntryType.Error);
                    }
                    catch { }
                    return;
                }
                else
                {
                    // Only the root's content is kept. CreateChannelUserPersonalization receives
                    // it by ref, and its returned text is what gets parsed next.
                    ChannelUserPersonalizationXML = PersonalizationXMLDoc.DocumentElement.InnerXml;

                    ErrorMessage = ChannelObject.CreateChannelUserPersonalization(ChannelID, ref ChannelUserPersonalizationXML);
                    if (!string.IsNullOrEmpty(ErrorMessage) || PersonalizationXMLDoc == null)
                    {
                        try
                        {
                            EventLogObj.WriteEntry("Error while creating channel user personalization in saveCalendarPersonalization", System.Diagnostics.EventLogEntryType.Error);
                        }
                        catch { }
                        return;
                    }

                    PersonalizationXMLDoc = new XmlDocument();
                    PersonalizationXMLDoc.LoadXml(ChannelUserPersonalizationXML);

                    // Remove channel and used-channel persoanlization XML from output
                    ParentNode = PersonalizationXMLDoc.DocumentElement.SelectSingleNode("CHANNEL_PERSONALIZATION");
                    // On this path both the channel-level and the user-channel sections are
                    // removed from the root before the additional info is stored.
                    if (ParentNode != null)
                    {
                        PersonalizationXMLDoc.DocumentElement.RemoveChild(ParentNode);
                    }

                    ParentNode = PersonalizationXMLDoc.DocumentElement.SelectSingleNode("USER_CHANNEL_PERSONALIZATION");
                    if (ParentNode != null)
                    {
                        PersonalizationXMLDoc.DocumentElement.RemoveChild(ParentNode);
                    }
                }
            }
            else
            {
                // Convert the ChannelUserPersonalizationXML to XmlDocument format
                PersonalizationXMLDoc = new XmlDocument();
                // The cached string is reused. Only the channel-level section is removed, and the
                // user-channel section stays and is marked below.
                PersonalizationXMLDoc.LoadXml(ChannelUserPersonalizationXML);
                // Remove the Channel Level Personalization if exists, since it wont need to
                // be modified after user changes the calendar.
                ParentNode = PersonalizationXMLDoc.SelectSingleNode("OBJECTPERSONALIZATION/CHANNEL_PERSONALIZATION");
                if (ParentNode != null)
                {
                    ParentNode.ParentNode.RemoveChild(ParentNode);
                }
            }

            // Set the Search Input Field Value for updating the personalized data
            AdditionalInfoXML = AdditionalInfoXML.Replace("XMLDATA", "COMPLETE");

            // Select the AddtionalInfo node of the display layout
            AddInfoNode = PersonalizationXMLDoc.DocumentElement.SelectSingleNode("OBJPERSONALIZATIONDETAILS/CONFIGURATION/DisplayLayout/AddtionalInfo");
            // Before this point, each XMLDATA in the additional info text became COMPLETE. Absent
            // OBJPERSONALIZATIONDETAILS, CONFIGURATION and DisplayLayout levels are created one by
            // one. Then a new AddtionalInfo element wraps the text in AdditionalInfoRendition.
            if (AddInfoNode == null)
            {
                ParentNode = PersonalizationXMLDoc.DocumentElement.SelectSingleNode("OBJPERSONALIZATIONDETAILS");
                if (ParentNode == null)
                {
                    NewEle = PersonalizationXMLDoc.CreateElement("OBJPERSONALIZATIONDETAILS");
                    PersonalizationXMLDoc.DocumentElement.AppendChild(NewEle);
                }

                ParentNode = PersonalizationXMLDoc.DocumentElement.SelectSingleNode("OBJPERSONALIZATIONDETAILS/CONFIGURATION");
                if (ParentNode == null)
                {
                    NewEle = PersonalizationXMLDoc.CreateElement("CONFIGURATION");
                    PersonalizationXMLDoc.DocumentElement.SelectSingleNode("OBJPERSONALIZATIONDETAILS").AppendChild(NewEle);
                }

                ParentNode = PersonalizationXMLDoc.DocumentElement.SelectSingleNode("OBJPERSONALIZATIONDETAILS/CONFIGURATION/DisplayLayout");
                if (ParentNode == null)
                {
                    NewEle = PersonalizationXMLDoc.CreateElement("DisplayLayout");
                    PersonalizationXMLDoc.DocumentElement.SelectSingleNode("OBJPERSONALIZATIONDETAILS/CONFIGURATION").AppendChild(NewEle);
                }

                NewEle = PersonalizationXMLDoc.CreateElement("AddtionalInfo");
                NewEle.InnerXml = "<AdditionalInfoRendition>" + AdditionalInfoXML + "</AdditionalInfoRendition>";
                PersonalizationXMLDoc.DocumentElement.SelectSingleNode("OBJPERSONALIZATIONDETAILS/CONFIGURATION/DisplayLayout").AppendChild(NewEle);

            }
            else
            {
                // An existing AddtionalInfo keeps its other children. Only AdditionalInfoRendition
                // is created or overwritten.
                ParentNode = AddInfoNode.SelectSingleNode("AdditionalInfoRendition");
                if (ParentNode == null)
                {
                    NewEle = PersonalizationXMLDoc.CreateElement("AdditionalInfoRendition");
                    NewEle.InnerXml = AdditionalInfoXML;
                    AddInfoNode.AppendChild(NewEle);
                }
                else
                {
                    ParentNode.InnerXml = AdditionalInfoXML;
                }
            }

            // Removing the PERSONALIZATIONFILTERS - Specifically for the Calendar
            ParentNode = PersonalizationXMLDoc.SelectSingleNode("OBJECTPERSONALIZATION/OBJPERSONALIZATIONDETAILS/CONFIGURATION/PersonalizationFilters");
            // Any PersonalizationFilters under CONFIGURATION is removed before saving.
            if (ParentNode != null)
            {
                ParentNode.ParentNode.RemoveChild(ParentNode);
            }

            // Append the Relationship Attribute Value
            ParentNode = PersonalizationXMLDoc.SelectSingleNode("OBJECTPERSONALIZATION/USER_CHANNEL_PERSONALIZATION");
            // When a USER_CHANNEL_PERSONALIZATION section remains, it is tagged TYPE=RELATION and
            // its USER child MODIFIED=TRUE.
            if (ParentNode != null)
            {
                ((XmlElement)ParentNode).SetAttribute("TYPE", "RELATION");
            }

            // Append the Modified Flag
            ParentNode = PersonalizationXMLDoc.SelectSingleNode("OBJECTPERSONALIZATION/USER_CHANNEL_PERSONALIZATION/USER");
            if (ParentNode != null)
            {
                ((XmlElement)ParentNode).SetAttribute("MODIFIED", "TRUE");

            }

            // The field is refreshed before the update and passed to
            // UpdateChannelUserPersonalization by ref. Later saves on this object start from that
            // text.
            ChannelUserPersonalizationXML = PersonalizationXMLDoc.OuterXml;

            // Update the channel user personalization
            ErrorMessage = ChannelObject.UpdateChannelUserPersonalization(ref ChannelUserPersonalizationXML);
            // Check Error
            if (!string.IsNullOrEmpty(ErrorMessage))
            {
                try
                {
                    EventLogObj.WriteEntry("Error while updating channel user personalization in saveCalendarPersonalization", System.Diagnostics.EventLogEntryType.Error);
                }
                catch { }
            }
        }

        /// <summary>
        /// This method gets the userID based on resource ID
        /// </summary>
        /// <param name="ResourceID"></param>
        /// <param name="ResourceUserID"></param>
        private void GetUserIDFromResourceID(string ResourceID, out string ResourceUserID)
        {
            // Maps a resource to its linked user with a RESOURCEDEF search. It returns the user's
            // USERID when found, the ResourceID itself when no user is linked, and null when the
            // search reports an error.
            StringBuilder SearchXMLStr = null;
            WelbezaSearch SearchObj = null;
            string OutputStr = null;
            ResourceUserID = null;
            SearchXMLStr = new StringBuilder();
            // The ResourceID is escaped because it is placed in element text. The search filters
            // RESOURCEDEFID by equality and follows RESOURCEDEF_USER to select USERID.
            SearchXMLStr.AppendFormat("<SEARCH>" +
                        "<TARGETOBJECT>RESOURCEDEF</TARGETOBJECT>" +
                        "<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>" +
                        "<SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>" +
                        "<TARGETENTITY>" +
                             "<PRIVILEGENAME>READ</PRIVILEGENAME>" +
                             "<FILTERLIST>" +
                                "<FILTER>" +
                                    "<FILTERID>1</FILTERID>" +
                                    "<EXPRESSION>RESOURCEDEFID</EXPRESSION>" +
                                    "<OPERATOR>EQUALTO</OPERATOR>" +
                                    "<EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>" +
                                    "<ISCASESENSITIVE>False</ISCASESENSITIVE>" +
                                "</FILTER>" +
                            "</FILTERLIST>" +
                            "<SELECTLIST>" +
                                "<EXPRESSION>" +
					                "<FIELDNAME>RESOURCEDEFID</FIELDNAME>" +
                                    "<ALIAS>RESOURCEDEFID</ALIAS>" +
				                "</EXPRESSION>" +
                            "</SELECTLIST>" +
                            "<RELATIONSHIP NAME='RESOURCEDEF_USER'>" +
                                "<SELECTLIST>" +
                                    "<EXPRESSION>" +
                                        "<FIELDNAME>USERID</FIELDNAME>" +
                                        "<ALIAS>USERID</ALIAS>" +
                                    "</EXPRESSION>" +
                                "</SELECTLIST>" +
                            "</RELATIONSHIP>" +
                        "</TARGETENTITY>" +
                  "</SEARCH>", MyContextData.InputData.Standardparameters.Language, MyContextData.InputData.Standardparameters.TenantName, MyContextData.InputData.Standardparameters.UserID, MyContextData.InputData.Standardparameters.SessionID, System.Security.SecurityElement.Escape(ResourceID));

            SearchObj = new WelbezaSearch();

            // This overwrites ErrorXML and, on success, SearchOutputDoc. Invoke later assigns
            // ErrorXML from its main search and replaces SearchOutputDoc when that search
            // succeeds.
            ErrorXML = SearchObj.GetHierarchialData(SearchXMLStr.ToString(), ref OutputStr);
            if (string.IsNullOrEmpty(ErrorXML))
            {
                SearchOutputDoc = new XmlDocument();

                SearchOutputDoc.LoadXml(OutputStr);
                if (SearchOutputDoc.SelectSingleNode("RESOURCEDEFCOLLECTION/RESOURCEDEF/RESOURCEDEF_USER/USER/USERID") != null)
                {
                    ResourceUserID = SearchOutputDoc.SelectSingleNode("RESOURCEDEFCOLLECTION/RESOURCEDEF/RESOURCEDEF_USER/USER/USERID").InnerText;
                }
                else
                {
                    // With no linked user, the ResourceID itself comes back and is then used as
                    // the user ID in the calendar search.
                    ResourceUserID = ResourceID;
                }
            }
        }
    }
}
