/*
 * Helpers on MWB_Helper that turn user XML into display names, build emailed links into the
 * workbench, rewrite saved search filters as FILTERLIST XML, strip Operation attributes from a
 * binder file, load a solution's configuration, wrap group names in XML, and look up a project's
 * managers. Several instance methods read the object's TenantName, UserID, SessionID and
 * CurrentLanguage rather than taking them as arguments. Names are formatted through
 * ALCommon.FormatUserName. Link parameters are encrypted through ALCommon.Encrypt before the URL
 * is assembled. The manager lookup composes one SEARCH request and runs it through
 * SearchConfiguration.GetHierarchialData, reads user IDs from the reply, then hands that same
 * reply to MktgWorkBenchFacadeClass.
 */
using System;
using System.Data;
using System.Web;
using System.IO;
using System.Text;
using System.Web.SessionState;
using System.Xml;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Xml.Schema;

using Welbeza.Solutions.Facade.CommonFacade;

using INF = Welbeza.Solutions.Facade.InfrastructureFacade;
using NF = Welbeza.Solutions.Facade.NotificationFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MWB_Helper : BaseFacade
    {
        /// <summary>
        /// Returns the formatted display name for the user described at or under ParentNav, using
        /// the same formatting rule as getLogedInUserName. All four name fields must be present.
        /// SelectSingleNode returns null for a missing element, and reading .Value on that null
        /// throws a NullReferenceException, which the catch passes on to the caller.
        /// </summary>
        public string getUserName(XPathNavigator ParentNav)
        {
            string LoginName = null;
            string FirstName = null;
            string MiddleInitial = null;
            string LastName = null;

            string DisplayName = null;

            XPathNavigator UserNav = null;
            try
            {
                UserNav = ParentNav.SelectSingleNode("USER");
                // The USER child wins when present: all four fields are then read from it, and any
                // same-named children of ParentNav itself are ignored. Without USER, ParentNav is
                // treated as the user element.
                if (UserNav != null)
                {
                    LoginName = UserNav.SelectSingleNode("LOGINNAME").Value;
                    FirstName = UserNav.SelectSingleNode("FIRSTNAME").Value;
                    MiddleInitial = UserNav.SelectSingleNode("MIDDLEINITIAL").Value;
                    LastName = UserNav.SelectSingleNode("LASTNAME").Value;
                }
                else
                {
                    LoginName = ParentNav.SelectSingleNode("LOGINNAME").Value;
                    FirstName = ParentNav.SelectSingleNode("FIRSTNAME").Value;
                    MiddleInitial = ParentNav.SelectSingleNode("MIDDLEINITIAL").Value;
                    LastName = ParentNav.SelectSingleNode("LASTNAME").Value;
                }

                // FormatUserName takes first name, last name, middle initial and login in that
                // order, which is not the order they were read. The layout comes from
                // ALCommon.GetUserNameFormat on each call, so both name methods here follow the
                // same setting.
                DisplayName = ALCommon.FormatUserName(FirstName, LastName, MiddleInitial, LoginName, ALCommon.GetUserNameFormat());
                return DisplayName;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Reads the current user's name from a per-user XML file in the tenant data folder and
        /// formats it like getUserName. Returns null, not an empty string, when that file does not
        /// exist, so callers must handle a null name.
        /// </summary>
        public string getLogedInUserName()
        {
            StringBuilder MyUser_Filename = null;
            XPathDocument MyUser_XPathDoc = null;
            XPathNavigator MyUser_XPathNavigator = null;
            string LoginName = null;
            string FirstName = null;
            string MiddleInitial = null;
            string LastName = null;

            string DisplayName = null;
            try
            {
                MyUser_Filename = new StringBuilder();
                // The folder path is joined directly to the user ID and '.xml', and no separator
                // is added here. For UserID '42', the file name is whatever GetDataFolderPath
                // returns for this tenant and user, followed immediately by '42.xml'.
                MyUser_Filename.Append(ALSolutionCommon.GetDataFolderPath(this.TenantName, this.UserID) + this.UserID + ".xml");

                if (File.Exists(MyUser_Filename.ToString()))
                {
                    MyUser_XPathDoc = new XPathDocument(MyUser_Filename.ToString());
                    MyUser_XPathNavigator = MyUser_XPathDoc.CreateNavigator();
                    // These paths start at the document root, so the file's root element must be
                    // USER. If the root differs, or any of the four elements is missing, .Value is
                    // read on null and throws a NullReferenceException.
                    LoginName = MyUser_XPathNavigator.SelectSingleNode("USER/LOGINNAME").Value;
                    FirstName = MyUser_XPathNavigator.SelectSingleNode("USER/FIRSTNAME").Value;
                    MiddleInitial = MyUser_XPathNavigator.SelectSingleNode("USER/MIDDLEINITIAL").Value;
                    LastName = MyUser_XPathNavigator.SelectSingleNode("USER/LASTNAME").Value;

                    DisplayName = ALCommon.FormatUserName(FirstName, LastName, MiddleInitial, LoginName, ALCommon.GetUserNameFormat());
                }

                return DisplayName;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Builds an emailed link that enters through the tenant's default.aspx. Its query carries
        /// the solution's WorkBenchLinkHandler.ashx page plus an encrypted task parameter string.
        /// ScreenName is compared case-insensitively with RESPONSE and READONLY only. Any other
        /// value leaves Param null, and Param.ToString() below then throws a
        /// NullReferenceException. A null ScreenName throws on ToUpper.
        /// </summary>
        public string GetEmailScreenURL(string SolutionName, string TaskID, string ScreenName, string ActivityID)
        {
            string Mode = null;
            string Protocol = null;
            string IPAddress = null;
            StringBuilder Param = null;
            StringBuilder SolutionPage = null;
            StringBuilder RawData = null;
            StringBuilder URL = null;
            try
            {
                Mode = "EMAIL";
                Protocol = ALCommon.GetCommunicationProtocol();
                IPAddress = ALCommon.GetInternetAddress();
                SolutionPage = new StringBuilder();

                SolutionPage.AppendFormat("{0}{1}/{2}/{3}/ASPX/WorkBenchLinkHandler.ashx", Protocol, IPAddress, this.TenantName, SolutionName);

                // RESPONSE sends Mode=PERFORM with the step ID and PrevScreen=PERFORMLIST.
                // READONLY sends Mode=MANAGE with TaskReader=YES and does not use ActivityID.
                if (ScreenName.ToUpper() == "RESPONSE")
                {
                    Param = new StringBuilder();
                    Param.AppendFormat("Mode=PERFORM&SourceID={0}&SourceType=TASK&StepID={1}&PrevScreen=PERFORMLIST", TaskID, ActivityID);
                }
                else if (ScreenName.ToUpper() == "READONLY")
                {
                    Param = new StringBuilder();
                    Param.AppendFormat("Mode=MANAGE&SourceID={0}&SourceType=TASK&TaskReader=YES", TaskID);
                }
                RawData = new StringBuilder();
                // Two Mode values travel in the link: the outer Mode is always EMAIL, while
                // PERFORM or MANAGE sits inside Param. Param is encrypted as a whole, so its own
                // '&'-separated pairs are not written into the outer query as plain keys.
                RawData.AppendFormat("Language={0}&Mode={1}&SolutionPage={2}&Param={3}", this.CurrentLanguage, Mode, SolutionPage, ALCommon.Encrypt(Param.ToString()));

                URL = new StringBuilder();
                URL.AppendFormat("{0}{1}/{2}/default.aspx?{3}", Protocol, IPAddress, this.TenantName, RawData.ToString());
                // Every '&' in the whole URL becomes '%26', including the ones separating
                // Language, Mode, SolutionPage and Param. For language 'en' the query then reads
                // 'default.aspx?Language=en%26Mode=EMAIL%26SolutionPage=...%26Param=...'. Only '&'
                // is encoded; '=', '/', ':' and every other character, in the encrypted text too,
                // is left as it is.
                URL = URL.Replace("&", "%26");
                return URL.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same link layout as GetEmailScreenURL, but for a brief. Param is always built from the
        /// caller's Mode and BriefID with SourceType=BRIEF, so there is no screen-name branch and
        /// no null Param case. The caller's Mode goes only inside the encrypted Param; the outer
        /// Mode stays EMAIL.
        /// </summary>
        public string GetEmailScreenURLForBrief(string SolutionName, string BriefID, string Mode)
        {
            string LinkMode = null;
            string Protocol = null;
            string IPAddress = null;
            StringBuilder Param = null;
            StringBuilder SolutionPage = null;
            StringBuilder RawData = null;
            StringBuilder URL = null;
            try
            {
                LinkMode = "EMAIL";
                Protocol = ALCommon.GetCommunicationProtocol();
                IPAddress = ALCommon.GetInternetAddress();
                SolutionPage = new StringBuilder();

                SolutionPage.AppendFormat("{0}{1}/{2}/{3}/ASPX/WorkBenchLinkHandler.ashx", Protocol, IPAddress, this.TenantName, SolutionName);

               
                Param = new StringBuilder(); 
                Param.AppendFormat("Mode={0}&BriefID={1}&SourceType=BRIEF",Mode,BriefID);
               
                RawData = new StringBuilder();
                RawData.AppendFormat("Language={0}&Mode={1}&SolutionPage={2}&Param={3}", this.CurrentLanguage, LinkMode, SolutionPage, ALCommon.Encrypt(Param.ToString()));

                URL = new StringBuilder();
                URL.AppendFormat("{0}{1}/{2}/default.aspx?{3}", Protocol, IPAddress, this.TenantName, RawData.ToString());
                // As in GetEmailScreenURL, every '&' in the finished URL, separators included, is
                // turned into '%26'.
                URL = URL.Replace("&", "%26");
                return URL.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Translates a saved search definition into a FILTERLIST document. Each Filter element
        /// found at any depth becomes zero or one FILTER, chosen by its UIType attribute and by
        /// SearchType. FILTERID and EXPRESSION are copied from the FilterID and Name attributes. A
        /// null or empty PredefinedSearchXML returns an empty string with no FILTERLIST wrapper,
        /// while input with no usable filters returns '&lt;FILTERLIST&gt;&lt;/FILTERLIST&gt;'.
        /// </summary>
        public string GetNSearchFilterXML(String PredefinedSearchXML, String SearchType)
        {
            XPathDocument MyFilter_XPathDoc = null;
            XPathNavigator MyFilter_XPathNavigator = null;
            XPathNavigator MyFilterInnerNode_XPATHNavigator = null;
            XPathNavigator MyFilterInnerValue_XPATHNavigator = null;
            XPathNavigator XPATHNode_DateRange_StartDate = null;
            XPathNavigator XPATHNode_DateRange_EndDate = null;

            XPathNodeIterator MyFilter_XPathNodeIterator = null;
            StringReader sr = null;

            String UIType = null;
            String Operator = null;


            StringBuilder FilterXMLBlder = null;
            String FilterXMLString = null;

            try
            {
                FilterXMLBlder = new StringBuilder();

                if (!string.IsNullOrEmpty(PredefinedSearchXML))
                {
                    FilterXMLBlder.AppendFormat("<FILTERLIST>");
                    sr = new StringReader(PredefinedSearchXML);
                    // The reader prohibits DTD processing and has no resolver. Input containing a
                    // DOCTYPE is therefore rejected with an XmlException, and nothing outside the
                    // string is loaded.
                    MyFilter_XPathDoc = new XPathDocument(XmlReader.Create(sr, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }));
                    MyFilter_XPathNavigator = MyFilter_XPathDoc.CreateNavigator();
                    // descendant::Filter matches Filter elements at every depth below the root, in
                    // document order. Nested Filter elements are each processed, and the output
                    // keeps that order.
                    MyFilter_XPathNodeIterator = MyFilter_XPathNavigator.Select("descendant::Filter");

                    while (MyFilter_XPathNodeIterator.MoveNext())
                    {
                        MyFilterInnerNode_XPATHNavigator = MyFilter_XPathNodeIterator.Current;
                        // GetAttribute returns an empty string, not null, when an attribute is
                        // missing. A Filter without UIType therefore reaches the switch as '',
                        // matches no case and adds nothing. The Operator attribute is used only by
                        // LISTBOX filters.
                        UIType = MyFilterInnerNode_XPATHNavigator.GetAttribute("UIType", "");
                        Operator = MyFilterInnerNode_XPATHNavigator.GetAttribute("Operator", "");

                        switch (UIType.ToUpper())
                        {
                            case "LISTBOX":

                                // SearchType is uppercased only when a LISTBOX or DATERANGE filter
                                // is reached. A null SearchType therefore throws there, but not
                                // for input holding only EDITBOX filters. A LISTBOX under any
                                // search type not listed here, such as BRIEFLIST, adds nothing.
                                switch (SearchType.ToUpper())
                                {
                                    case "PROJECTLIST":

                                        // Only the first FilterValue and its first Value child
                                        // count. The filter is skipped when that FilterValue has
                                        // no children or its inner XML is exactly NONE in any
                                        // case. It is also skipped when the Value text, once
                                        // uppercased, is neither ACTIVE nor INACTIVE.
                                        MyFilterInnerValue_XPATHNavigator = MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue");
                                        if (MyFilterInnerValue_XPATHNavigator != null && MyFilterInnerValue_XPATHNavigator.HasChildren && !MyFilterInnerValue_XPATHNavigator.InnerXml.ToUpper().Equals("NONE"))
                                        {
                                            XPathNavigator ValuelistXpathNav = MyFilterInnerValue_XPATHNavigator.SelectSingleNode("Value");
                                            if (ValuelistXpathNav != null)
                                            {
                                                switch (ValuelistXpathNav.InnerXml.ToUpper())
                                                {
                                                    case "ACTIVE":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        // The chosen keyword expands to a fixed,
                                                        // already-parenthesised list of quoted statuses. The
                                                        // filter's Operator attribute is copied unchanged
                                                        // alongside it, so whatever operator the saved
                                                        // filter holds is applied to that list.
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Active','Draft','New','onHold')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                    case "INACTIVE":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Completed','Cancelled')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                    // Matches only a SearchType spelled PERFOMRLIST, both here and
                                    // in the DATERANGE cases below.
                                    case "PERFOMRLIST":

                                        MyFilterInnerValue_XPATHNavigator = MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue");
                                        if (MyFilterInnerValue_XPATHNavigator != null && MyFilterInnerValue_XPATHNavigator.HasChildren && !MyFilterInnerValue_XPATHNavigator.InnerXml.ToUpper().Equals("NONE"))
                                        {
                                            XPathNavigator ValuelistXpathNav = MyFilterInnerValue_XPATHNavigator.SelectSingleNode("Value");
                                            if (ValuelistXpathNav != null)
                                            {
                                                switch (ValuelistXpathNav.InnerXml.ToUpper())
                                                {
                                                    case "ACTIVE":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        // Here ACTIVE expands to only Active and OnHold, a
                                                        // narrower set than the project and deliverable
                                                        // lists use. INACTIVE keeps the same Completed and
                                                        // Cancelled pair.
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Active', 'OnHold')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                    case "INACTIVE":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Completed','Cancelled')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                   
                                    // Brief requests use their own keywords, ACTIVEBRIEFS and
                                    // INACTIVEBRIEFS. Plain ACTIVE or INACTIVE adds nothing under
                                    // this search type.
                                    case "BRIEFREQUESTLIST":

                                        MyFilterInnerValue_XPATHNavigator = MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue");
                                        if (MyFilterInnerValue_XPATHNavigator != null && MyFilterInnerValue_XPATHNavigator.HasChildren && !MyFilterInnerValue_XPATHNavigator.InnerXml.ToUpper().Equals("NONE"))
                                        {
                                            XPathNavigator ValueListXpathNav = MyFilterInnerValue_XPATHNavigator.SelectSingleNode("Value");
                                            if (ValueListXpathNav != null)
                                            {
                                                switch (ValueListXpathNav.InnerXml.ToUpper())
                                                {
                                                    case "ACTIVEBRIEFS":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Project Deleted','ASSIGNED TO PROJECT','REJECTED','SUBMITTED','SUBMITTED FOR REVIEW','REVIEW CLOSED','DRAFT', 'Project OnHold', 'Project Resumed')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                    case "INACTIVEBRIEFS":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Project Cancelled','Project Completed')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                    // Deliverable lists expand ACTIVE and INACTIVE to the same
                                    // status sets as PROJECTLIST. DELIVERABLELIST is not among the
                                    // DATERANGE search types, so date filters are dropped for it.
                                    case "DELIVERABLELIST":

                                        MyFilterInnerValue_XPATHNavigator = MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue");
                                        if (MyFilterInnerValue_XPATHNavigator != null && MyFilterInnerValue_XPATHNavigator.HasChildren && !MyFilterInnerValue_XPATHNavigator.InnerXml.ToUpper().Equals("NONE"))
                                        {
                                            XPathNavigator ValueListXpathNav = MyFilterInnerValue_XPATHNavigator.SelectSingleNode("Value");
                                            if (ValueListXpathNav != null)
                                            {
                                                switch (ValueListXpathNav.InnerXml.ToUpper())
                                                {
                                                    case "ACTIVE":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Active','Draft','New','onHold')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                    case "INACTIVE":
                                                        FilterXMLBlder.Append("<FILTER>");
                                                        FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                        FilterXMLBlder.AppendFormat("<OPERATOR>{0}</OPERATOR>", Operator);
                                                        FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                        FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>('Completed','Cancelled')</EXPRESSIONVALUE>");
                                                        FilterXMLBlder.Append("</FILTER>");
                                                        break;
                                                }
                                            }
                                        }
                                        break;
                                }
                                break;

                            case "DATERANGE":

                                MyFilterInnerValue_XPATHNavigator = MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue");

                                // These lookups run before the null check on FilterValue. A
                                // DATERANGE filter that has no FilterValue leaves both date nodes
                                // null, and the check below skips the filter.
                                XPATHNode_DateRange_StartDate = MyFilterInnerValue_XPATHNavigator != null ? MyFilterInnerValue_XPATHNavigator.SelectSingleNode("StartDate") : null;
                                XPATHNode_DateRange_EndDate = MyFilterInnerValue_XPATHNavigator != null ? MyFilterInnerValue_XPATHNavigator.SelectSingleNode("EndDate") : null;

                                // The filter's Operator attribute is not used for date ranges. The
                                // operator follows from which of StartDate and EndDate exist, and
                                // with neither present nothing is added.
                                switch (SearchType.ToUpper())
                                {
                                    case "PROJECTLIST":
                                    case "BRIEFSFORREVIEW":
                                    case "BRIEFLIST":
                                    case "BRIEFREQUESTLIST":
                                    case "PERFOMRLIST":

                                        if (MyFilterInnerValue_XPATHNavigator != null)
                                        {
                                            // With both dates the FILTER uses INRANGE and two
                                            // ordered VALUEs. Each VALUE is the date element's
                                            // whole inner XML, uppercased, so
                                            // '<Day>5</Day><Month>3</Month>...' becomes
                                            // '<DAY>5</DAY><MONTH>3</MONTH>...'. That matches the
                                            // tag names the single-date branches write out. The
                                            // paths re-select the first StartDate and EndDate,
                                            // which are the same nodes already held in the two
                                            // navigators.
                                            if (XPATHNode_DateRange_StartDate != null && XPATHNode_DateRange_EndDate != null)
                                            {
                                                FilterXMLBlder.Append("<FILTER>");
                                                FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                FilterXMLBlder.AppendFormat("<OPERATOR>INRANGE</OPERATOR>");
                                                FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>");
                                                FilterXMLBlder.AppendFormat("<VALUE Order='1'>{0}</VALUE>", Convert.ToString(MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue/StartDate").InnerXml.ToUpper()));
                                                FilterXMLBlder.AppendFormat("<VALUE Order='2'>{0}</VALUE>", Convert.ToString(MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue/EndDate").InnerXml.ToUpper()));
                                                FilterXMLBlder.AppendFormat("</EXPRESSIONVALUE>");
                                                FilterXMLBlder.Append("</FILTER>");
                                            }
                                            else if (XPATHNode_DateRange_StartDate != null)
                                            {

                                                // With only StartDate the FILTER becomes
                                                // GREATERTHANEQUALTO, with one VALUE built from
                                                // StartDate's Day, Month and Year children. A
                                                // missing child makes SelectSingleNode return null,
                                                // and .InnerXml then throws. The verbatim template
                                                // keeps its line breaks and indentation inside
                                                // VALUE.
                                                FilterXMLBlder.Append("<FILTER>");
                                                FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                FilterXMLBlder.AppendFormat("<OPERATOR>GREATERTHANEQUALTO</OPERATOR>");
                                                FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>");
                                                FilterXMLBlder.AppendFormat(@"<VALUE>
                                                                        <DAY>{0}</DAY>
                                                                        <MONTH>{1}</MONTH>
                                                                        <YEAR>{2}</YEAR>
                                                                    </VALUE>", XPATHNode_DateRange_StartDate.SelectSingleNode("Day").InnerXml, XPATHNode_DateRange_StartDate.SelectSingleNode("Month").InnerXml, XPATHNode_DateRange_StartDate.SelectSingleNode("Year").InnerXml);
                                                FilterXMLBlder.AppendFormat("</EXPRESSIONVALUE>");
                                                FilterXMLBlder.Append("</FILTER>");
                                            }
                                            else if (XPATHNode_DateRange_EndDate != null)
                                            {
                                                // With only EndDate the FILTER becomes
                                                // LESSTHANEQUALTO, built the same way from EndDate's
                                                // Day, Month and Year children.
                                                FilterXMLBlder.Append("<FILTER>");
                                                FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                                FilterXMLBlder.AppendFormat("<OPERATOR>LESSTHANEQUALTO</OPERATOR>");
                                                FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                                FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>");
                                                FilterXMLBlder.AppendFormat(@"<VALUE>
                                                                        <DAY>{0}</DAY>
                                                                        <MONTH>{1}</MONTH>
                                                                        <YEAR>{2}</YEAR>
                                                                    </VALUE>", XPATHNode_DateRange_EndDate.SelectSingleNode("Day").InnerXml, XPATHNode_DateRange_EndDate.SelectSingleNode("Month").InnerXml, XPATHNode_DateRange_EndDate.SelectSingleNode("Year").InnerXml);
                                                FilterXMLBlder.AppendFormat("</EXPRESSIONVALUE>");
                                                FilterXMLBlder.Append("</FILTER>");
                                            }
                                        }


                                        break;
                                }
                                break;

                            case "EDITBOX":

                                // An EDITBOX filter is written for every SearchType, always with
                                // the LIKE operator. Its value is the whole text content of the
                                // first FilterValue, passed through
                                // ALCommon.TrimAndReplaceSpecialChars. There is no null check, so
                                // an EDITBOX without FilterValueList/FilterValue throws a
                                // NullReferenceException. An empty FilterValue is not skipped.
                                MyFilterInnerValue_XPATHNavigator = MyFilterInnerNode_XPATHNavigator.SelectSingleNode("FilterValueList/FilterValue");

                                FilterXMLBlder.Append("<FILTER>");
                                FilterXMLBlder.AppendFormat("<FILTERID>{0}</FILTERID>", MyFilterInnerNode_XPATHNavigator.GetAttribute("FilterID", ""));
                                FilterXMLBlder.AppendFormat("<OPERATOR>LIKE</OPERATOR>");
                                FilterXMLBlder.AppendFormat("<EXPRESSION>{0}</EXPRESSION>", MyFilterInnerNode_XPATHNavigator.GetAttribute("Name", ""));
                                FilterXMLBlder.AppendFormat("<EXPRESSIONVALUE>{0}", ALCommon.TrimAndReplaceSpecialChars(MyFilterInnerValue_XPATHNavigator.Value));
                                
                                FilterXMLBlder.AppendFormat("</EXPRESSIONVALUE>");
                                FilterXMLBlder.Append("</FILTER>");
                                break;
                        }
                    }
                    // The closing tag is appended only inside the non-empty branch, which keeps
                    // the result for empty input an empty string.
                    FilterXMLBlder.AppendFormat("</FILTERLIST>");
                }

                FilterXMLString = FilterXMLBlder.ToString();

                return FilterXMLString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Removes the Operation attribute from every FILE element anywhere in the XML file at
        /// FileName, then writes the document back to the same path. '//FILE' searches the whole
        /// document even though it is called on the root element. The file is re-saved even when no
        /// element had the attribute. A missing or malformed file throws from Load, and nothing is
        /// written.
        /// </summary>
        public static void DeleteOperationFromBinder(string FileName)
        {
            XmlDocument BinderXmlDoc = null;
            XmlNodeList FileNodeList = null;
            try
            {
                BinderXmlDoc = new XmlDocument();
                BinderXmlDoc.Load(FileName);

                FileNodeList = BinderXmlDoc.DocumentElement.SelectNodes("//FILE");
                foreach (XmlElement Node in FileNodeList)
                {
                    if (Node.HasAttribute("Operation"))
                    {
                        Node.RemoveAttribute("Operation");
                    }
                }
                BinderXmlDoc.Save(FileName);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Loads the tenant's SolutionConfiguration XML for SolutionName into a new XmlDocument and
        /// returns the whole document, not a navigator, through the out parameter. The path comes
        /// from ALSolutionCommon.GetConfigurationXMLPath with an empty third argument. Load
        /// failures propagate to the caller.
        /// </summary>
        public static void GetSolutionConfigXMLNavigator(string TenantName, string SolutionName, out XmlDocument SolutionConfigDoc)
        {
            string SolutionConfigFileName = null;
            try
            {
                // Get Solution Configuration
                SolutionConfigFileName = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "SolutionConfiguration");

                SolutionConfigDoc = new XmlDocument();
                SolutionConfigDoc.Load(SolutionConfigFileName);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Wraps each ';'-separated entry of ResourceTypeList in GROUPNAME inside one GROUPLIST, so
        /// 'A;B' gives
        /// '&lt;GROUPLIST&gt;&lt;GROUPNAME&gt;A&lt;/GROUPNAME&gt;&lt;GROUPNAME&gt;B&lt;/GROUPNAME&gt;&lt;/GROUPLIST&gt;'.
        /// Entries are not trimmed or filtered. An empty string gives one empty GROUPNAME, 'A;'
        /// adds an empty one after A, and 'A; B' keeps the space before B. A null list throws on
        /// Split.
        /// </summary>
        public void GetGroupListXML(string ResourceTypeList, out string GroupListXML)
        {
            char[] delimiters = new char[] { ';' };
            string[] ParsedValues = null;

            StringBuilder RetString = null;
            try
            {
                RetString = new StringBuilder();

                ParsedValues = ResourceTypeList.Split(delimiters);
                RetString.Append("<GROUPLIST>");

                for (int i = 0; i < ParsedValues.Length; i++)
                {
                    RetString.AppendFormat("<GROUPNAME>{0}</GROUPNAME>", ParsedValues[i]);
                }
                RetString.Append("</GROUPLIST>");
                GroupListXML = RetString.ToString();

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Looks up the manager user IDs for a project, and for one of its deliverables when
        /// DeliverableID is given, through a single hierarchical search. Returns a navigator over
        /// the search reply. PMID, APMID and DMID come back as user ID strings, with '0' meaning
        /// not set. b_PCAU is whatever MktgWorkBenchFacadeClass reports for the current user
        /// against that reply.
        /// </summary>
        public XPathNavigator GetPM_APM_and_DM(string ProjectID, string DeliverableID, out string PMID, out string APMID, out string DMID, out bool b_PCAU)
        {
            SearchConfiguration MyConfig = null;
            string SearchResult = null;
            string SearchResult4HierarchialLevel = null;
            StringBuilder SearchXML = new StringBuilder();

            StringReader sr4ProjectManagerDoc = null;
            XPathDocument ProjectManagerDoc = null;
            XPathNavigator ProjectManagerNav = null;

            MktgWorkBenchFacadeClass StdPrivMgr = null;

            try
            {
                // Defaults are set before the search because they are what the caller gets when
                // the reply is not parsed: every ID '0', b_PCAU false, and a null return.
                b_PCAU = false;
                PMID = "0";
                APMID = "0";
                DMID = "0";
                SearchResult4HierarchialLevel = null;

                SearchXML = new StringBuilder();
                // The request targets WORKFLOWPROCESS with WORKFLOWPROCESSID equal to ProjectID,
                // and sets AUTHORIZATIONREQUIRED to FALSE. It asks for PROCESSNAME plus four
                // related sets: PROJECTMANAGER and ACTINGPROJECTMANAGER user IDs,
                // PROCESSCOMPLETEACCESS_USER rows with Active status, and
                // PROCESSCOMPLETEACCESS_GROUP rows with ISDELETED 0. The template is an
                // AppendFormat string, so any literal brace added to it must be doubled.
                SearchXML.AppendFormat(@"<SEARCH>
                                            <SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>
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
			                                            <EXPRESSIONVALUE>{4}</EXPRESSIONVALUE>
			                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                            </FILTER>
	                                            </FILTERLIST>
	                                            <SELECTLIST>
		                                            <EXPRESSION>
			                                            <FIELDNAME>PROCESSNAME</FIELDNAME>
			                                            <ALIAS>PROCESSNAME</ALIAS>
		                                            </EXPRESSION>
	                                            </SELECTLIST>
                                                <RELATIONSHIP NAME='PROJECTMANAGER'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
	                                                        <FIELDNAME>USERID</FIELDNAME>
	                                                        <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='PROCESSCOMPLETEACCESS_USER'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>STATUS</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>Active</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                </RELATIONSHIP>
                                                 <RELATIONSHIP NAME='PROCESSCOMPLETEACCESS_GROUP'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>GROUPID</FIELDNAME>
                                                            <ALIAS>GROUPID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <EXPRESSION>ISDELETED</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='ACTINGPROJECTMANAGER'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>USERID</FIELDNAME>
                                                            <ALIAS>USERID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                </RELATIONSHIP>", this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage, ProjectID);

                // The deliverable relationship goes inside TARGETENTITY, so it has to be appended
                // here, after the fixed relationships and before the closing tags. It narrows
                // PROJECT_DELIVERABLE to DeliverableID and nests DELIVERABLEMANAGER beneath it.
                // The DM lookup below reaches that nested level through descendant::.
                if (!string.IsNullOrEmpty(DeliverableID))
                {
                    SearchXML.AppendFormat(@"<RELATIONSHIP NAME='PROJECT_DELIVERABLE'>
                                                    <FILTERLIST>
		                                                <FILTER>
			                                                <FILTERID>1</FILTERID>
			                                                <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>
	                                                </FILTERLIST>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
                                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                                        </EXPRESSION>
                                                    </SELECTLIST>
                                                    <RELATIONSHIP NAME='DELIVERABLEMANAGER'>
                                                        <SELECTLIST>
                                                            <EXPRESSION>
                                                                <FIELDNAME>USERID</FIELDNAME>
                                                                <ALIAS>USERID</ALIAS>
                                                            </EXPRESSION>
                                                        </SELECTLIST>
                                                    </RELATIONSHIP>
                                                </RELATIONSHIP>", DeliverableID);
                }

                // Closes the TARGETENTITY and SEARCH elements opened in the first template; the
                // request is well-formed only once this runs.
                SearchXML.AppendFormat(@"</TARGETENTITY>
                                        </SEARCH>");

                MyConfig = new SearchConfiguration(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                // GetHierarchialData returns one string and fills SearchResult4HierarchialLevel
                // through ref. Only an empty return string leads to parsing the ref value. Any
                // non-empty return skips the block, leaving the defaults and a null navigator.
                SearchResult = MyConfig.GetHierarchialData(SearchXML.ToString(), ref SearchResult4HierarchialLevel);

                if (string.IsNullOrEmpty(SearchResult))
                {
                    // The ref value is read as the XML reply. If GetHierarchialData left it null,
                    // the StringReader constructor throws an ArgumentNullException.
                    sr4ProjectManagerDoc = new StringReader(SearchResult4HierarchialLevel);
                    ProjectManagerDoc = new XPathDocument(sr4ProjectManagerDoc);
                    ProjectManagerNav = ProjectManagerDoc.CreateNavigator();

                    // Each lookup expects one matching node. A project with no PM, or a
                    // deliverable with no manager, throws a NullReferenceException here rather
                    // than leaving the ID as "0". A project with no acting PM keeps APMID as "0".
                    // Only the first match is used.
                    PMID = ProjectManagerNav.SelectSingleNode("descendant::PROJECTMANAGER/USER/USERID").Value;
                    XPathNavigator APMNav = ProjectManagerNav.SelectSingleNode("descendant::ACTINGPROJECTMANAGER/USER/USERID");
                    if (APMNav != null)
                    {
                        APMID = APMNav.Value;
                    }
                    // DMID is read only when a deliverable was requested, since only then does the
                    // request include DELIVERABLEMANAGER.
                    if (!string.IsNullOrEmpty(DeliverableID))
                    {
                        DMID = ProjectManagerNav.SelectSingleNode("descendant::DELIVERABLEMANAGER/USER/USERID").Value;
                    }
                    else
                    {
                        DMID = "0";
                    }


                    // The same navigator, which carries the PROCESSCOMPLETEACCESS_USER and
                    // PROCESSCOMPLETEACCESS_GROUP data requested above, is passed together with
                    // the current UserID to set b_PCAU.
                    StdPrivMgr = new MktgWorkBenchFacadeClass(this.SessionID, this.UserID, this.TenantName, this.CurrentLanguage);
                    b_PCAU = StdPrivMgr.isUserFromProjectCompleteAccessUserGroup(this.UserID, ProjectManagerNav);


                }
                // The navigator is returned so callers can read other parts of the reply, such as
                // PROCESSNAME. It is null whenever the parse block was skipped.
                return ProjectManagerNav;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }

}
