/*
 * Builds the XML that planning screens show for one user session: a business-unit and plan tree
 * for a year, a resource category tree, named-hierarchy lists such as fiscal years, a country's
 * holidays and weekend days, and saved slider dates. The constructor copies the session's
 * identity, tenant, language, solution, screen, control and personalization values into
 * properties, and each public method passes them to the facade or search service it calls. Most
 * methods build a search request as an XML string, run it, and walk the result with XPath. The two
 * tree builders recurse one level per call, matching children on the parent path plus "$". The
 * plan and resource category methods return null when their search reports failure.
 */
#region References

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.Solutions.Facade.InfrastructureFacade;
using Welbeza.Solutions.Facade.TMSFacade;
using Welbeza.Solutions.Facade.UGMFacade;
using Welbeza.Solutions.Facade.CurrencyConversionFacade;
using System.IO;
using SolutionCommon = Welbeza.ALSolutionCommon;

#endregion //References

///<summary>
///Purpose       : Facade Service class for Organizational related funtionalities
///</summary>

namespace Welbeza.Solutions.Facade.StrategicPlannerFacade.ResourceManagement
{
    #region Class CommonService

    /// <summary>
    /// Each method reads the session values from the properties at call time, so setting a property
    /// after construction changes the identity sent with every later request from this instance.
    /// </summary>
    internal class CommonService
    {
        #region Variables

        /// <summary>
        /// Session id copied from the session; it goes into every SESSIONINFO element and into most
        /// facade and helper constructors, together with the user id, tenant and language.
        /// </summary>
        private string m_SessionID;
        /// <summary>
        /// Must hold a numeric id wherever GetUser is called, because ulong.Parse throws on any
        /// other text; it is also compared as plain text with category head user ids.
        /// </summary>
        private string m_UserID;
        /// <summary>
        /// Besides the facade constructors, the tenant chooses the solution configuration in
        /// GetCurrentFiscalYear and the localization resources for the obsolete suffix on resource
        /// categories.
        /// </summary>
        private string m_TenantName;
        private string m_Language;
        /// <summary>
        /// Together with the control id, this names the place where GetPlanListforFiscalYr saves
        /// new personalization; PersonalizeSliderDates uses the session's screen and control
        /// instead.
        /// </summary>
        private string m_ScreenName;
        private string m_ControlID;
        /// <summary>
        /// Personalization XML captured at construction. GetPlanListforFiscalYr works on a local
        /// copy, so when it saves new personalization this field keeps its old value.
        /// </summary>
        private string m_PersonalizationXML;

        /// <summary>
        /// The constructor, the class's only one, always overwrites this default with
        /// session.SolutionName, even when the session carries null.
        /// </summary>
        private string m_SolutionName = "StrategicPlanner";
        #endregion

        #region Properties

        // <property name="m_SessionID">
        /// <summary>
        /// Property holds the user session id.
        /// </summary>
        public string SessionID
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

        // </property>

        // <property name="UserID">
        /// <summary>
        /// Property to hold the logged in user id
        /// </summary>
        public string UserID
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

        // </property>

        // <property name="TenantName">
        /// <summary>
        /// Property to hold the tenantname
        /// </summary>
        public string TenantName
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

        // </property>

        // <property name="Language">
        /// <summary>
        /// Property to hold the language name
        /// </summary>
        public string Language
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

        // </property>

        // <property name="SolutionName">
        /// <summary>
        /// Property to hold the solution name
        /// </summary>
        public string SolutionName
        {
            get
            {
                return m_SolutionName;
            }
            set
            {
                m_SolutionName = value;
            }
        }

        // </property>

        // <property name="ScreenName">
        /// <summary>
        /// Property to hold the screen name
        /// </summary>
        public string ScreenName
        {
            get
            {
                return m_ScreenName;
            }
            set
            {
                m_ScreenName = value;
            }
        }

        // </property>

        // <property name="ControlID">
        /// <summary>
        /// Property to hold the control id
        /// </summary>
        public string ControlID
        {
            get
            {
                return m_ControlID;
            }
            set
            {
                m_ControlID = value;
            }
        }

        // </property>

        // <property name="PersonalizationXML">
        /// <summary>
        /// Property to hold the personalization XML
        /// </summary>
        public string PersonalizationXML
        {
            get
            {
                return m_PersonalizationXML;
            }
            set
            {
                m_PersonalizationXML = value;
            }
        }
        // </property>

        #endregion Properties

        #region Methods

        #region Public Methods



        public CommonService(Session session)
        {
            // Each value is copied once here; if the session object's properties change later,
            // this instance keeps the values it had at construction.
            SessionID = session.SessionID;
            UserID = session.UserID;
            Language = session.Language;
            TenantName = session.Tenant;
            SolutionName = session.SolutionName;
            ScreenName = session.ScreenName;
            ControlID = session.ControlID;
            PersonalizationXML = session.PersonalizationXML;
        }

        /// <summary>
        /// Returns the fiscal year that covers the current moment, as the helper computes it from
        /// the tenant's solution configuration.
        /// </summary>
        public string GetCurrentFiscalYear()
        {
            // The helper gets all five session values, SolutionName included, while the
            // configuration it reads is fetched separately by tenant through the static Helper.
            StrategicPlanner_Helper solutionHelper = new StrategicPlanner_Helper(SessionID, UserID, TenantName, Language, SolutionName);
            XPathNavigator xpNavSolConfig = Helper.GetSolutionConfigNav(TenantName);
            // Uses the server's local clock to pick the current fiscal year under the tenant's
            // solution configuration.
            DateTime curDateTime = DateTime.Now;
            return solutionHelper.CalculateFisalYear_Year(xpNavSolConfig, curDateTime);
        }

        /// <summary>
        /// Builds a Chart XML of business units and their plans for one year and marks stored
        /// selections. Order: check the year, read the solution configuration, optionally build a
        /// per-user unit filter, build the plan filter, run one hierarchical search, then create or
        /// read personalization and build the sorted tree. Both configuration flags are read before
        /// any filter is built, because they decide which filters exist.
        /// </summary>
        public string GetPlanListforFiscalYr(string str_FiscalYr)
        {
            // Local copy of the stored personalization; it is replaced below when new
            // personalization is created and saved, and it is the XML appended to the chart.
            string str_PersonalizationXML = m_PersonalizationXML;
            SearchConfiguration objSearchConfiguration;
            StringBuilder sb_SearchIP;
            StringBuilder sb_BUFilterSet;
            StringBuilder sb_FilterSet;
            String strSearchOP_BU;
            // Passed by ref to the search; it starts null and on success carries the result XML
            // that the tree is built from.
            String strErrorXML_BU = null;
            XPathDocument xDoc_SearchOP = null;
            XPathNavigator xpNav_SearchOPXml = null;
            string fromDateXML = null;
            string toDateXML = null;
            StrategicPlanner_Helper solutionHelper = null;
            XPathNavigator xpNavSolConfig = null;
            bool boolIsFisYearRequired = false;
            bool boolIsBUUnivReq = false;
            UserFacade objUserServicesFacade;
            InfrastructureFacadeClass objIS_General;
            String strPersonalizationXML;
            StrategicPlanner_Helper objStrategicPlanner;
            GroupFacade objGroupFacade;
            string strAccessGroupList;
            string strParentGroups;
            string strHierarchyXML;
            XPathDocument xDoc_SearchOP_BU;
            XPathNavigator xpNavOutputDoc_BU;
            XPathNavigator xpNavOutput_BU;
            XPathNodeIterator xpnoderesult;
            // Set only when one of the user's hierarchy groups is in the special access group
            // list; it decides whether the business-unit filter is left out.
            bool isGroupFound = false;

            if (!String.IsNullOrEmpty(str_FiscalYr)) //str_FiscalYr entered if Planning screen is working on seperate fiscal years and this inputspanel is required.
            {
                // The converted value is discarded; the call only makes a non-numeric or
                // out-of-range year throw a FormatException or OverflowException before any
                // service is called.
                Convert.ToInt32(str_FiscalYr);

            }
            // The configuration navigator read through this helper drives both flags below, so
            // both branches follow the same configuration.
            solutionHelper = new StrategicPlanner_Helper(SessionID, UserID, TenantName, Language, SolutionName);
            xpNavSolConfig = solutionHelper.GetSolutionConfigNav();
            // True selects the FISCALYEAR equality filter for plans; false selects the
            // calendar-year date-overlap filter further down.
            boolIsFisYearRequired = solutionHelper.IsFiscalYrRequired(xpNavSolConfig);
            boolIsBUUnivReq = this.IsBUUniverseRequired(xpNavSolConfig);

            sb_SearchIP = new StringBuilder();
            // Stays empty, and so adds nothing to the search, when the unit universe is off or the
            // user is found in a special access group.
            sb_BUFilterSet = new StringBuilder();

            if (boolIsBUUnivReq)
            {
                // The user's groups gathered here feed only the IN filter of the business-unit
                // filter built further down.
                objUserServicesFacade = new UserFacade(SessionID, UserID, TenantName, Language);
                // Restricts GetUser to the user id and asks, through the association, for each
                // group's GROUPID.
                string strRestrictions = "<USER><USERID/></USER>";
                string strAssociations = "<ASSOCIATION><GROUP_MEMBERUSER Type='RELATION'><GROUPID/></GROUP_MEMBERUSER></ASSOCIATION>";
                string strErrorXML = null;
                // GetUser returns the user XML through its out parameter, named strErrorXML here.
                // That XML lists the user's direct group memberships.
                objUserServicesFacade.GetUser(ulong.Parse(UserID), strRestrictions, strAssociations, out strErrorXML);
                XDocument xmlDocUserGroups = XDocument.Parse(strErrorXML);
                // Selects only the groups listed directly on the user; the parent groups used in
                // the access check below come from a separate hierarchy lookup.
                IEnumerable<XElement> xElemGroups = xmlDocUserGroups.XPathSelectElements("USERCOLLECTION/USER/GROUP_MEMBERUSER/GROUP");
                string strUserGroups = "";
                foreach (XElement xElemGroup in xElemGroups)
                {
                    // Each id is followed by a comma; for example groups 4 and 9 give "4,9,"
                    // before the trim below.
                    strUserGroups = strUserGroups + xElemGroup.Element("GROUPID").Value + ",";
                }
                // Trims the trailing comma so the list fits the IN (...) filter below. With no
                // groups the list stays empty.
                if (strUserGroups.Length > 0)
                { strUserGroups = strUserGroups.Substring(0, strUserGroups.Length - 1); }

                //Check has special group acceess
                objStrategicPlanner = new StrategicPlanner_Helper(SessionID, UserID, TenantName, Language);
                // A null or empty list skips the hierarchy lookup, so isGroupFound stays false and
                // the user gets the business-unit filter.
                strAccessGroupList = objStrategicPlanner.GetCompleteAccessGroupsList();
                if (!String.IsNullOrEmpty(strAccessGroupList))
                {
                    objGroupFacade = new GroupFacade(SessionID, UserID, TenantName, Language);
                    // The returned string is read as an error signal; on success the hierarchy XML
                    // arrives through the out parameter strHierarchyXML.
                    strParentGroups = objGroupFacade.GetHierarchyForUser(UserID, out strHierarchyXML);
                    // An empty return means the hierarchy lookup succeeded and strHierarchyXML
                    // holds the user's group hierarchy.
                    if (String.IsNullOrEmpty(strParentGroups))
                    {
                        xDoc_SearchOP_BU = new XPathDocument(new StringReader(strHierarchyXML));
                        xpNavOutputDoc_BU = xDoc_SearchOP_BU.CreateNavigator();
                        xpNavOutput_BU = xpNavOutputDoc_BU.SelectSingleNode("GROUPCOLLECTION");
                        // Visits the GROUPID of every GROUP under GROUPCOLLECTION, so each group
                        // in the returned hierarchy is checked against the access list.
                        xpnoderesult = xpNavOutput_BU.Select("GROUP/GROUPID");
                        // The access group list is bracketed, so both brackets become commas. For
                        // example "(12,34)" becomes ",12,34,", and the Contains test below then
                        // matches whole ids only: ",34," matches, but "134" does not.
                        strAccessGroupList = strAccessGroupList.Replace("(", ",");
                        strAccessGroupList = strAccessGroupList.Replace(")", ",");
                        String str_BUGroupID = "";

                        // Stops at the first matching group; when none of the hierarchy groups
                        // matches, isGroupFound stays false.
                        while (xpnoderesult.MoveNext())
                        {
                            str_BUGroupID = xpnoderesult.Current.Value;
                            if (strAccessGroupList.Contains("," + str_BUGroupID + ","))
                            {
                                isGroupFound = true;
                                break;
                            }
                        }
                    }
                }
                // A user in a special access group gets no business-unit filter and sees every
                // unit the search's own authorization allows. Everyone else sees only units linked
                // to their user id or to one of their direct groups.
                if (!isGroupFound)
                {
                    // Filter 1 keeps units related to this user id through BUUNIVERSE_USER, filter
                    // 2 keeps units related to any listed group through BUUNIVERSE_GROUP, and the
                    // two are joined with OR. With no direct groups, filter 2's value becomes
                    // "()".
                    sb_BUFilterSet.AppendFormat(@"<FILTERLIST>
                                                <FILTER>
                                                    <FILTERID>1</FILTERID>
                                                    <EXPRESSION>USERID</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME>BUUNIVERSE_USER</RELATIONSHIPNAME>
                                                </FILTER>
                                                <FILTER>
                                                    <FILTERID>2</FILTERID>
                                                    <EXPRESSION>GROUPID</EXPRESSION>
                                                    <OPERATOR>IN</OPERATOR>
                                                    <EXPRESSIONVALUE>({1})</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                    <RELATIONSHIPNAME>BUUNIVERSE_GROUP</RELATIONSHIPNAME>
                                                </FILTER>
                                            <FILTERCOMBINATION>((1)OR(2))</FILTERCOMBINATION>
                                            </FILTERLIST>", UserID, strUserGroups);
                }
            }

            // When the solution keeps plans per fiscal year, plans match on their FISCALYEAR
            // field. Otherwise they match by date overlap with calendar year str_FiscalYr.
            if (boolIsFisYearRequired)
            {

                // The year text goes into the filter as given; a null year formats as an empty
                // value, because String.Format writes nothing for a null argument.
                sb_FilterSet = new StringBuilder();
                sb_FilterSet.AppendFormat(@"<FILTERLIST>
                                                <FILTER>
                                                    <FILTERID>1</FILTERID>
                                                    <EXPRESSION>FISCALYEAR</EXPRESSION>
                                                    <OPERATOR>EQUALTO</OPERATOR>
                                                    <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                    <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                    
                                                </FILTER>
                                            </FILTERLIST>", str_FiscalYr);
            }

            else
            {
                // A null or empty year, or one outside 1 to 9999, makes this throw before any
                // search runs. A null year converts to 0, which DateTime rejects.
                DateTime alFilterDate_FiscalYStart = new DateTime(Convert.ToInt32(str_FiscalYr), 1, 1);  // First day of the year
                DateTime alFilterDate_FiscalYeEnd = new DateTime(Convert.ToInt32(str_FiscalYr), 12, 31);   // Last day of the year
                // Moves the end to the last millisecond of 31 December. The yyyy/MM/dd format
                // below drops the time, so the end string is still 31 December.
                alFilterDate_FiscalYeEnd = alFilterDate_FiscalYeEnd.AddDays(1);
                alFilterDate_FiscalYeEnd = alFilterDate_FiscalYeEnd.AddMilliseconds(-1);
                // In .NET custom formats "/" stands for the current culture's date separator; with
                // a "/" separator, year 2024 gives "2024/01/01" here and "2024/12/31" on the next
                // line.
                string strFilterDate_FiscalYrStart = string.Format("{0:yyyy/MM/dd}", alFilterDate_FiscalYStart);
                string strFilterDate_FiscalYrEnd = string.Format("{0:yyyy/MM/dd}", alFilterDate_FiscalYeEnd);
                // Both strings become the date XML that the VALUE elements of the filter below
                // hold.
                fromDateXML = Helper.ConvertStringToDateXML(strFilterDate_FiscalYrStart);
                toDateXML = Helper.ConvertStringToDateXML(strFilterDate_FiscalYrEnd);

                sb_FilterSet = new StringBuilder();
                // The placeholders are swapped on purpose: FROMDATE is compared with the year end
                // ({1}) and TODATE with the year start ({0}). This keeps every plan whose span
                // overlaps year Y, not only plans wholly inside it.
                sb_FilterSet.AppendFormat(@"<FILTERLIST>
                                                <FILTER>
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
                                                </FILTER>
                                                <FILTERCOMBINATION>((1)AND(2))</FILTERCOMBINATION>
                                            </FILTERLIST>", fromDateXML, toDateXML);

            }
            // A fresh builder replaces the empty one made earlier; 5000 is only its starting
            // capacity, and it grows as needed.
            sb_SearchIP = new StringBuilder(5000);
            sb_SearchIP.Append("<SEARCH>");
            sb_SearchIP.Append("<TARGETOBJECT>BUSINESSUNIT</TARGETOBJECT>");
            sb_SearchIP.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
            sb_SearchIP.Append("<SEARCHALLFACETS>False</SEARCHALLFACETS>");
            sb_SearchIP.Append("<AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
            sb_SearchIP.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>", SessionID, UserID, TenantName, Language);
            sb_SearchIP.Append("<TARGETENTITY>");
            // {0} filters the business units themselves; {1} filters only the plans under each
            // unit. A unit with no matching plan is still returned.
            sb_SearchIP.AppendFormat(@"<SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>BUSINESSUNITID</FIELDNAME>
                                                    <ALIAS>BUSINESSUNITID</ALIAS>
                                                </EXPRESSION>
                                                <EXPRESSION>
                                                    <FIELDNAME>NAME</FIELDNAME>
                                                    <ALIAS>NAME</ALIAS>
                                                </EXPRESSION>
                                                <EXPRESSION>
                                                    <FIELDNAME>PATH</FIELDNAME>
                                                    <ALIAS>PATH</ALIAS>
                                                </EXPRESSION>
                                                <EXPRESSION>
                                                    <FIELDNAME>BUSINESSUNITLEVEL</FIELDNAME>
                                                    <ALIAS>BUSINESSUNITLEVEL</ALIAS>
                                                </EXPRESSION>
                                            </SELECTLIST>
                                            {0}
                                            <RELATIONSHIP NAME='BUSINESSUNIT_FOR_PLAN'>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>PLANID</FIELDNAME>
                                                        <ALIAS>PLANID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
                                                        <FIELDNAME>TITLE</FIELDNAME>
                                                        <ALIAS>TITLE</ALIAS>
                                                    </EXPRESSION>                                                        
                                                </SELECTLIST>
                                                {1}                                     
                                            </RELATIONSHIP>
                                        </TARGETENTITY>
                                    </SEARCH>", sb_BUFilterSet.ToString(), sb_FilterSet.ToString());

            // The result nests each business unit's plans under BUSINESSUNIT_FOR_PLAN/PLAN, which
            // is the shape prepareBUTreeNodes reads.
            objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, Language);
            strSearchOP_BU = objSearchConfiguration.GetHierarchialData(sb_SearchIP.ToString(), ref strErrorXML_BU);
            // Stays empty unless a PLANIDLIST filter is stored; when it is empty, no unit or plan
            // in the tree is marked selected.
            string PlanIDList = "";
            // An empty return string means the search succeeded. The result XML then arrives in
            // the out parameter strErrorXML_BU, not in strSearchOP_BU. Any other return means
            // failure, and the method returns null.
            if (string.IsNullOrEmpty(strSearchOP_BU))
            {
                XDocument projectElement = null;
                // With no stored personalization, a new FILTERLIST carrying the fiscal year is
                // built and saved for this screen and control. The PLANIDLIST lookup is then
                // skipped, so nothing is preselected.
                if (string.IsNullOrEmpty(str_PersonalizationXML))
                {
                    //Persist the personalization if not already there.
                    XElement fiscalYrFilter = XElement.Parse("<FILTERLIST/>");

                    // The new FILTERLIST element becomes the document root, so Root below refers
                    // to it.
                    projectElement = new XDocument();
                    projectElement.Add(fiscalYrFilter);

                    // A null year is stored as an empty FISCALYEAR Filter element rather than as a
                    // missing one.
                    XElement xmlFiscalYrFilter = new XElement("Filter", new XAttribute("Name", "FISCALYEAR"), str_FiscalYr ?? "");

                    projectElement.Root.Add(xmlFiscalYrFilter);

                    // Only the root element is serialized, so the saved string starts with
                    // FILTERLIST and carries no XML declaration.
                    string personalizationXML = projectElement.Root.ToString();

                    objIS_General = new InfrastructureFacadeClass(SessionID, UserID, TenantName, Language);

                    // The ref parameter sends personalizationXML and is replaced with what the infrastructure
                    // service returns, and that value is appended to the chart.
                    strSearchOP_BU = objIS_General.UpdateUserPersonalizationForControl(ScreenName, ControlID, Helper.GetColumnNameForSolution(SolutionName), ref personalizationXML);
                    // The XML the service returned through the ref parameter replaces the local
                    // copy, so the chart carries what the service sent back.
                    str_PersonalizationXML = personalizationXML;
                }
                else
                {
                    // Stored personalization must parse as XML, or Parse throws; its root is
                    // expected to hold Filter elements that are told apart by their Name
                    // attribute.
                    projectElement = XDocument.Parse(str_PersonalizationXML);
                    XElement xmlPlanIDFilter = projectElement.Root.XPathSelectElement("Filter[@Name='PLANIDLIST']");
                    if (null != xmlPlanIDFilter)
                    {
                        PlanIDList = xmlPlanIDFilter.Value;
                        // Wraps the stored id list in commas so prepareBUTreeNodes can match whole
                        // ids with ",id,". For example "5,17" becomes ",5,17,".
                        PlanIDList = "," + PlanIDList + ",";
                    }
                }
                // The return value was empty on this path, so the tree data is parsed from the out
                // parameter.
                xDoc_SearchOP = new XPathDocument(new StringReader(strErrorXML_BU));
                xpNav_SearchOPXml = xDoc_SearchOP.CreateNavigator();
                // Both builders are passed by ref to the recursive builder, which appends unit
                // nodes to one and Plan entries to the other in a single pass.
                StringBuilder sb_BUTreeXML = new StringBuilder("<TreeNodes>");
                StringBuilder sb_BUPlanMap = new StringBuilder("<BUPlanMap>");

                // Tree building starts at level 0 only when at least one unit came back; otherwise
                // the chart holds an empty TreeNodes and an empty BUPlanMap.
                if (xpNav_SearchOPXml.Select("BUSINESSUNITCOLLECTION/BUSINESSUNIT").Count > 0)
                {
                    prepareBUTreeNodes(xpNav_SearchOPXml, ref sb_BUTreeXML, 0, null, PlanIDList, ref sb_BUPlanMap);
                }
                // Closing tags are added only after the recursion, so both elements are well
                // formed even when no unit came back.
                sb_BUPlanMap.Append("</BUPlanMap>");
                sb_BUTreeXML.Append("</TreeNodes>");
                string strBUTreeXML = sb_BUTreeXML.ToString();
                // Sorting runs on the finished tree string by its NodeData attribute, which holds
                // the encoded unit or plan name.
                strBUTreeXML = Helper.SortTree(strBUTreeXML, "NodeData");
                // The chart combines the sorted tree, the flat plan-to-unit map and the
                // personalization XML, in that order.
                return ("<Chart>" + strBUTreeXML + sb_BUPlanMap.ToString() + str_PersonalizationXML + "</Chart>");
            }
            // Reached only when the search returned a non-empty string, which this method treats
            // as failure; no personalization is created or read on this path.
            return null;
        }

        /// <summary>
        /// Builds a Chart of resource categories as a nested tree plus a flat list. SelResCatIDList
        /// marks selected categories and must be comma-wrapped. When isResCatHeadCheckReqd is true,
        /// the search also fetches each category's head user, and categories not headed by the
        /// current user come back disabled.
        /// </summary>
        public string GetAllResourceCategories(string SelResCatIDList, bool isResCatHeadCheckReqd)
        {
            SearchConfiguration objSearchConfiguration;
            StringBuilder sb_SearchIP;
            string strSearchOP;
            string strErrorXML = null;
            XPathDocument xDoc_SearchOP;
            XPathNavigator xpNav_SearchOPXml;
            StringBuilder sb_TreeXML = null;
            StringBuilder sb_ResCatXML = null;

            sb_SearchIP = new StringBuilder(5000);
            sb_SearchIP.Append("<SEARCH>");
            sb_SearchIP.Append("<TARGETOBJECT>RESOURCECAT</TARGETOBJECT>");
            sb_SearchIP.Append("<TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>");
            sb_SearchIP.Append("<SEARCHALLFACETS>False</SEARCHALLFACETS>");
            sb_SearchIP.Append("<AUTHORIZATIONREQUIRED>True</AUTHORIZATIONREQUIRED>");
            sb_SearchIP.AppendFormat("<SESSIONINFO SessionID='{0}' UserID='{1}' TenantName='{2}' Language='{3}'/>", SessionID, UserID, TenantName, Language);
            sb_SearchIP.Append("<TARGETENTITY>");
            // Requests every category's id, name, level, path and obsolete flag, plus, through
            // RESOURCECAT_RESOURCE, only resources whose ISUNKNOWNRESOURCE equals 1.
            sb_SearchIP.AppendFormat(@"<SELECTLIST>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESOURCECATID</FIELDNAME>
	                                                    <ALIAS>RESOURCECATID</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESOURCECATNAME</FIELDNAME>
	                                                    <ALIAS>RESOURCECATNAME</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESCATLEVEL</FIELDNAME>
	                                                    <ALIAS>RESCATLEVEL</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>RESCATPATH</FIELDNAME>
	                                                    <ALIAS>RESCATPATH</ALIAS>
                                                    </EXPRESSION>
                                                    <EXPRESSION>
	                                                    <FIELDNAME>ISOBSOLETE</FIELDNAME>
	                                                    <ALIAS>ISOBSOLETE</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='RESOURCECAT_RESOURCE'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>RESOURCEDEFID</FIELDNAME>
                                                            <ALIAS>RESOURCEDEFID</ALIAS>
                                                        </EXPRESSION>                                                        
                                                    </SELECTLIST>
                                                    <FILTERLIST>
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>ISUNKNOWNRESOURCE</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>1</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                    </FILTERLIST>                                                    
                                                </RELATIONSHIP>");
            // The head relationship is requested only with the check on, matching
            // prepareResourceCatTreeNodes, which reads RESOURCECATHEAD only in that case.
            if (isResCatHeadCheckReqd)
            {
                sb_SearchIP.Append(@"<RELATIONSHIP NAME='RESOURCECATHEAD'>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>USERID</FIELDNAME>
                                                        <ALIAS>USERID</ALIAS>
                                                    </EXPRESSION>
                                                </SELECTLIST>
                                            </RELATIONSHIP>");
            }
            // Closes TARGETENTITY after the optional relationship, so the head relationship, when
            // added, sits inside the target entity.
            sb_SearchIP.Append("</TARGETENTITY></SEARCH>");

            objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, Language);

            // Same convention as the plan search: an empty return means success, and strErrorXML
            // then holds the result XML parsed below.
            strSearchOP = objSearchConfiguration.GetHierarchialData(sb_SearchIP.ToString(), ref strErrorXML);

            if (string.IsNullOrEmpty(strSearchOP))
            {

                xDoc_SearchOP = new XPathDocument(new StringReader(strErrorXML));
                xpNav_SearchOPXml = xDoc_SearchOP.CreateNavigator();
                sb_TreeXML = new StringBuilder("<TreeNodes>");
                ulong iTreeNodeID = 0;
                // The root node gets a generated unique id as its Value, so it cannot collide with
                // a category id.
                ALCommon.GenerateUniqueID(ref iTreeNodeID);
                // This root node wraps every level 0 category; its NodeData is the literal
                // RESCATLIST and its Value is the generated id.
                sb_TreeXML.Append("<TreeNode Value='" + iTreeNodeID + "' NodeData='RESCATLIST'>");
                sb_ResCatXML = new StringBuilder("<RESOURCECATLIST>");
                // Starts at level 0 with a null parent path; the path test is skipped at level 0,
                // so the null is never used there.
                prepareResourceCatTreeNodes(xpNav_SearchOPXml, ref sb_TreeXML, ref sb_ResCatXML, 0, SelResCatIDList, null, isResCatHeadCheckReqd);
                sb_ResCatXML.Append("</RESOURCECATLIST>");
                // Closes the root node opened before the recursion, then the TreeNodes wrapper.
                sb_TreeXML.Append("</TreeNode>");
                sb_TreeXML.Append("</TreeNodes>");
            }
            else
            {
                return null;
            }
            string strTreeXML = sb_TreeXML.ToString();
            // The tree is sorted by NodeData, the display name. A failed search has already
            // returned null.
            strTreeXML = Helper.SortTree(strTreeXML, "NodeData");
            // The flat RESOURCECATLIST follows the sorted tree inside Chart; only the tree is
            // sorted, and the flat list keeps search order.
            return "<Chart>" + strTreeXML + sb_ResCatXML.ToString() + "</Chart>";
        }

        public string GetFiscalYearList()
        {
            // Fiscal years come from the named hierarchy FISCALYEAR, in the same tree form
            // GetNHByName gives for any other hierarchy.
            return GetNHByName("FISCALYEAR");
        }

        /// <summary>
        /// Returns the named hierarchy's values as tree XML ready for the client.
        /// </summary>
        public string GetNHByName(string NHName)
        {
            string strNHValuesXML = null;
            string strNHXML = null;
            NHFacade nhFacade = new NHFacade(SessionID, UserID, TenantName, Language);
            // Both flags are passed as false; the hierarchy values come back through the out
            // parameter and are not checked before conversion.
            nhFacade.GetNamedHierarchyValues(NHName, false, false, out strNHValuesXML);
            // Converts the values XML into tree XML; an empty string is passed as the second
            // argument, and the tree XML comes back through the out parameter.
            nhFacade.prepareTreeXMLFromNamedHierarchy(strNHValuesXML, "", out strNHXML);
            return strNHXML;
        }

        /// <summary>
        /// Returns a Holidays element for the user's country: the weekend days as a comma list in
        /// its every attribute, and one Event per holiday in the given range. Holidays sharing both
        /// dates are merged into one event carrying a comma list of reasons. The arguments must be
        /// date strings that Helper.ConvertStringToDateXML accepts.
        /// </summary>
        public string GetSTDHolidaysAndWeekends(string startDate, string endDate)
        {
            StringBuilder sb_SearchIP;
            // Restricts GetUser to the COUNTRY field; the country is the only user value this
            // method needs.
            string strUserConditionsXML = @"<USER><COUNTRY/></USER>";
            string strErrorXML = null;
            XDocument xmlUser;
            string strCountry = "";
            UserFacade objUserFacade;
            SearchConfiguration objSearchConfiguration;
            string strSearchOP;
            StringBuilder xmlElements;
            XDocument xdoc;
            string strHoildayDate = null;
            string strHoliday_EDate = null;
            string strHolidayDayID = null;
            string strHolidayDaysEvery = "";
            string strHolidayComment = "";
            IEnumerable<XElement> xElemEvents;
            IEnumerable<XElement> xDayEvents;
            objUserFacade = new UserFacade(SessionID, UserID, TenantName, Language);
            // No associations are needed, so null is passed; a non-numeric UserID makes
            // ulong.Parse throw before any request is sent.
            objUserFacade.GetUser(ulong.Parse(UserID), strUserConditionsXML, null, out strErrorXML);
            // GetUser returns the user XML through its out parameter. The user's COUNTRY drives
            // both the holiday and weekend filters.
            xmlUser = XDocument.Parse(strErrorXML);
            // If the result has no USER/COUNTRY element, XPathSelectElement returns null and
            // reading Value throws a NullReferenceException.
            strCountry = xmlUser.Root.XPathSelectElement("USER/COUNTRY").Value;
            // Both bounds are turned into the date XML the search filters expect. FROMDATE must be
            // on or after the start, and TODATE must be strictly before the end.
            startDate = Helper.ConvertStringToDateXML(startDate);
            endDate = Helper.ConvertStringToDateXML(endDate);
            StringBuilder filterELements = new StringBuilder();
            // Filter 1 limits rows to the user's country, and the combination requires all three
            // filters to hold.
            filterELements.AppendFormat(@"<FILTERLIST>                                       
                                        <FILTER>
                                            <FILTERID>1</FILTERID>
                                            <EXPRESSION>COUNTRY</EXPRESSION>
                                            <OPERATOR>EQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        </FILTER>	                                                
                                        <FILTER>
                                            <FILTERID>2</FILTERID>
                                            <EXPRESSION>FROMDATE</EXPRESSION>
                                            <OPERATOR>GREATERTHANEQUALTO</OPERATOR>
                                            <EXPRESSIONVALUE>
	                                            <VALUE>
		                                            {1}
	                                            </VALUE>
                                            </EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        </FILTER>
                                        <FILTER>
                                            <FILTERID>3</FILTERID>
                                            <EXPRESSION>TODATE</EXPRESSION>
                                            <OPERATOR>LESSTHAN</OPERATOR>
                                            <EXPRESSIONVALUE>
	                                            <VALUE>
		                                            {2}                                                                   
	                                            </VALUE>
                                            </EXPRESSIONVALUE>
                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                        </FILTER>
                                        <FILTERCOMBINATION>((1)AND(2)AND(3))</FILTERCOMBINATION>
                                    </FILTERLIST>", strCountry, startDate, endDate);

            // Both searches travel in one SEARCHCOLLECTION request that shares a single
            // SESSIONINFO element.
            sb_SearchIP = new StringBuilder();
            sb_SearchIP.Append("<SEARCHCOLLECTION>");
            sb_SearchIP.AppendFormat("<SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>", Language, TenantName, UserID, SessionID);
            // Holidays are read with authorization off and READ as the privilege, so only country
            // and dates limit the rows.
            sb_SearchIP.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>STDHOLIDAYS</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>                                                
                                                <TARGETENTITY>
                                                   <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                        <FIELDNAME>STDHOLIDAYSID</FIELDNAME>
		                                                        <ALIAS>STDHOLIDAYSID</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
		                                                        <FIELDNAME>COUNTRY</FIELDNAME>
		                                                        <ALIAS>COUNTRY</ALIAS>
                                                        </EXPRESSION>                                                           
                                                        <EXPRESSION>	                            
                                                                <FIELDNAME>FROMDATE</FIELDNAME>
		                                                        <ALIAS>FROMDATE</ALIAS>
                                                        </EXPRESSION>	
                                                        <EXPRESSION>
                                                                <FIELDNAME>REASON</FIELDNAME>
		                                                        <ALIAS>REASON</ALIAS>
                                                        </EXPRESSION>	
                                                        <EXPRESSION>
                                                                <FIELDNAME>TODATE</FIELDNAME>
		                                                        <ALIAS>TODATE</ALIAS>
                                                        </EXPRESSION>	                                                                                                                                                                                                                                           	             
                                                    </SELECTLIST>
                                                    {0}                                                                                                                                                                                                                                                                                                            
                                               </TARGETENTITY>
                                             </SEARCH>", filterELements.ToString());

            // Weekend rows get no date filter; every weekend row for the country is returned
            // whatever the range.
            sb_SearchIP.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>WEEKENDS</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>                                                
                                                <TARGETENTITY>
                                                   <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                        <FIELDNAME>WEEKENDSID</FIELDNAME>
		                                                        <ALIAS>WEEKENDSID</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
		                                                        <FIELDNAME>COUNTRY</FIELDNAME>
		                                                        <ALIAS>COUNTRY</ALIAS>
                                                        </EXPRESSION>                                                           
                                                        <EXPRESSION>	                            
                                                                <FIELDNAME>WEEKENDDAY</FIELDNAME>
		                                                        <ALIAS>WEEKENDDAY</ALIAS>
                                                        </EXPRESSION>                                                                                                                                                                    	             
                                                    </SELECTLIST>
                                                    <FILTERLIST>
		                                                <FILTER>
			                                                <FILTERID>1</FILTERID>
			                                                <EXPRESSION>COUNTRY</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>
	                                                </FILTERLIST>                                                                                                                                                                                                                                                                                                                         
                                               </TARGETENTITY>
                                             </SEARCH>", strCountry);
            sb_SearchIP.Append("</SEARCHCOLLECTION>");
            objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, Language);
            // Both searches run in one request; the result holds one collection per target object,
            // and the weekend and holiday collections are read from it below.
            objSearchConfiguration.GetHierarchialDataEx(sb_SearchIP.ToString(), out strSearchOP);
            xdoc = XDocument.Parse(strSearchOP);           
            xElemEvents = xdoc.Root.XPathSelectElements("WEEKENDSCOLLECTION/WEEKENDS");
            foreach (XElement xElement in xElemEvents)
            {
                // Weekend values are joined in result order; for example two rows a and b give
                // "a,b," before the trim below.
                strHolidayDaysEvery = strHolidayDaysEvery + xElement.Element("WEEKENDDAY").Value + ",";
            }
            if (strHolidayDaysEvery.Length > 0)
            { strHolidayDaysEvery = strHolidayDaysEvery.Substring(0, strHolidayDaysEvery.Length - 1); }
            xmlElements = new StringBuilder();
            // "every" holds the country's weekend days as a comma list, with no trailing comma; it
            // is empty when no weekend rows exist.
            xmlElements.AppendFormat("<Holidays every='{0}'>", strHolidayDaysEvery);
            xDayEvents = xdoc.Root.XPathSelectElements("STDHOLIDAYSCOLLECTION/STDHOLIDAYS");
            foreach (XElement xElement in xDayEvents)
            {
                strHolidayComment = "";
                // Dates are turned back from date XML into strings; the merge below matches events
                // by exact equality of these strings.
                strHoildayDate = Helper.ConvertDateXMLToString(xElement.Element("FROMDATE"));
                strHoliday_EDate = Helper.ConvertDateXMLToString(xElement.Element("TODATE"));
                strHolidayDayID = xElement.Element("STDHOLIDAYSID").Value;
                strHolidayComment = xElement.Element("REASON").Value;
                // The reason is placed inside a single-quoted attribute, so special characters
                // must be encoded before the string is parsed at LoadXml.
                SolutionCommon.EncodeSpecialCharacters(ref strHolidayComment);
                xmlElements.Append("<Event id='" + strHolidayDayID + "' startdate='" + strHoildayDate + "' enddate='" + strHoliday_EDate + "' reason='" + strHolidayComment + "'/>");
            }
            xmlElements.Append("</Holidays>");

            // The markup is parsed again into an XmlDocument because the merge needs an editable
            // navigator to add and change attributes.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(xmlElements.ToString());
            // Walks the Event children of the Holidays root in document order; later events can be
            // marked while earlier ones are processed.
            XPathNodeIterator xpIt = xmlDoc.DocumentElement.CreateNavigator().Select("Event");
            XPathNodeIterator xpItTemp = null;
            while (xpIt.MoveNext())
            {
                // Reset on each pass so that dates from the previous event are not carried into
                // this one.
                strHoildayDate = null;
                strHoliday_EDate = null;
                // An event already merged into an earlier one is skipped so its reason is not
                // merged twice.
                if (xpIt.Current.MoveToAttribute("DeleteNode", ""))
                {
                    xpIt.Current.MoveToParent();
                    continue;//continue the loop if already this node is marked for delelte                    
                }
                strHoildayDate = xpIt.Current.GetAttribute("startdate", "");
                // Events with identical start and end dates are merged below. The first event
                // keeps a comma-joined reason list, and later events with a different reason are
                // marked DeleteNode='Yes'.
                strHoliday_EDate = xpIt.Current.GetAttribute("enddate", "");
                // The query matches the current event too. Its reason equals itself, so it is
                // never marked for deletion.
                xpItTemp = xmlDoc.CreateNavigator().Select("Holidays/Event [@startdate='" + strHoildayDate + "' and @enddate='" + strHoliday_EDate + "']");
                // The reason list starts with this event's own reason; for example events A with
                // reason x and B with reason y on the same dates end as A with reason "x,y", and B
                // is marked.
                strHolidayComment = xpIt.Current.GetAttribute("reason", "");
                while (xpItTemp.MoveNext())
                {
                    string strTempHolidayComment = xpItTemp.Current.GetAttribute("reason", "");
                    // Duplicates with the same reason are neither merged nor marked, so they stay
                    // in the output as separate events.
                    if (!String.Equals(strHolidayComment, strTempHolidayComment, StringComparison.CurrentCulture))
                    {
                        //if the holidays are on the same day and are different then deal as following
                        strHolidayComment = strHolidayComment + "," + strTempHolidayComment;
                        // A node may already carry DeleteNode from an earlier merge, so its value
                        // is set to Yes instead of adding a second attribute.
                        if (xpItTemp.Current.MoveToAttribute("DeleteNode", ""))
                        {
                            xpItTemp.Current.SetValue("Yes");
                        }
                        else
                        {
                            xpItTemp.Current.CreateAttribute("", "DeleteNode", "", "Yes");
                        }

                    }
                }
                // Writes the merged reason back, then returns to the element so the outer iterator
                // goes on from the Event node.
                if (xpIt.Current.MoveToAttribute("reason", ""))
                {
                    xpIt.Current.SetValue(strHolidayComment);
                    xpIt.Current.MoveToParent();
                }
            }
            // Marked events are removed only after the loop. Removing them while the navigator
            // iterates would disturb the iteration.
            XmlNodeList xmlDelteNodes = xmlDoc.DocumentElement.SelectNodes("Event [@DeleteNode='Yes']");
            // The Holidays root is the parent of every marked Event, so each one is removed from
            // it directly.
            XmlNode xmlParent = xmlDoc.SelectSingleNode("Holidays");
            foreach (XmlNode node in xmlDelteNodes)
            {
                xmlParent.RemoveChild(node);
            }
            // Returns the edited document as a string, with reasons still encoded and merged
            // events removed.
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Same output as the range overload, but for one whole year given as text; the year is
        /// placed in the YEAR elements of both date filters as given.
        /// </summary>
        public string GetSTDHolidaysAndWeekends(string year)
        {
            StringBuilder sb_SearchIP;
            string strUserConditionsXML = @"<USER><COUNTRY/></USER>";
            string strErrorXML = null;
            XDocument xmlUser;
            string strCountry = "";
            UserFacade objUserFacade;
            SearchConfiguration objSearchConfiguration;
            string strSearchOP;
            StringBuilder xmlElements;
            XDocument xdoc;
            string strHoildayDate = null;
            string strHoliday_EDate = null;
            string strHolidayDayID = null;
            string strHolidayDaysEvery = "";
            string strHolidayComment = "";
            IEnumerable<XElement> xElemEvents;
            IEnumerable<XElement> xDayEvents;
            objUserFacade = new UserFacade(SessionID, UserID, TenantName, Language);
            // Same country lookup as the range overload; a non-numeric UserID makes ulong.Parse
            // throw, and a missing COUNTRY element makes the read two lines below throw.
            objUserFacade.GetUser(ulong.Parse(UserID), strUserConditionsXML, null, out strErrorXML);
            xmlUser = XDocument.Parse(strErrorXML);
            strCountry = xmlUser.Root.XPathSelectElement("USER/COUNTRY").Value;
            sb_SearchIP = new StringBuilder();
            sb_SearchIP.Append("<SEARCHCOLLECTION>");
            // Holidays and weekends again share one SEARCHCOLLECTION request with one SESSIONINFO
            // element.
            sb_SearchIP.AppendFormat("<SESSIONINFO Language='{0}' TenantName='{1}' UserID='{2}' SessionID='{3}'/>", Language, TenantName, UserID, SessionID);
            // The year is put into both bounds, so only holidays lying wholly inside 1 January to
            // 31 December of that year match. Both bounds are inclusive here, unlike the start/end
            // overload.
            sb_SearchIP.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>STDHOLIDAYS</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>                                                
                                                <TARGETENTITY>
                                                   <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                        <FIELDNAME>STDHOLIDAYSID</FIELDNAME>
		                                                        <ALIAS>STDHOLIDAYSID</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
		                                                        <FIELDNAME>COUNTRY</FIELDNAME>
		                                                        <ALIAS>COUNTRY</ALIAS>
                                                        </EXPRESSION>                                                           
                                                        <EXPRESSION>	                            
                                                                <FIELDNAME>FROMDATE</FIELDNAME>
		                                                        <ALIAS>FROMDATE</ALIAS>
                                                        </EXPRESSION>	
                                                        <EXPRESSION>
                                                                <FIELDNAME>REASON</FIELDNAME>
		                                                        <ALIAS>REASON</ALIAS>
                                                        </EXPRESSION>	
                                                        <EXPRESSION>
                                                                <FIELDNAME>TODATE</FIELDNAME>
		                                                        <ALIAS>TODATE</ALIAS>
                                                        </EXPRESSION>	                                                                                                                                                                                                                                           	             
                                                    </SELECTLIST>
                                                    <FILTERLIST>                                       
                                                        <FILTER>
                                                            <FILTERID>1</FILTERID>
                                                            <EXPRESSION>COUNTRY</EXPRESSION>
                                                            <OPERATOR>EQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
                                                        </FILTER>
                                                        <FILTER>
                                                            <FILTERID>2</FILTERID>
                                                            <EXPRESSION>FROMDATE</EXPRESSION>
                                                            <OPERATOR>GREATERTHANEQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>
                                                                <VALUE>
	                                                                <DAY>1</DAY>
                                                                    <MONTH>1</MONTH>
                                                                    <YEAR>{1}</YEAR>
                                                                </VALUE>
                                                            </EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                        </FILTER>
                                                        <FILTER>
                                                            <FILTERID>3</FILTERID>
                                                            <EXPRESSION>TODATE</EXPRESSION>
                                                            <OPERATOR>LESSTHANEQUALTO</OPERATOR>
                                                            <EXPRESSIONVALUE>
                                                                <VALUE>
	                                                                <DAY>31</DAY>
                                                                    <MONTH>12</MONTH>
                                                                    <YEAR>{1}</YEAR>
                                                                </VALUE>
                                                            </EXPRESSIONVALUE>
                                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>                                                        
                                                        </FILTER>   
                                                        <FILTERCOMBINATION>((1)AND((2)AND(3)))</FILTERCOMBINATION>
                                                    </FILTERLIST>                                                                                                                                                                                                                                                                                                         
                                               </TARGETENTITY>
                                             </SEARCH>", strCountry, year);
            // Weekend search identical to the range overload: country only, with no date limit.
            sb_SearchIP.AppendFormat(@"<SEARCH>
                                                <TARGETOBJECT>WEEKENDS</TARGETOBJECT>
                                                <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                                <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>                                                
                                                <TARGETENTITY>
                                                   <PRIVILEGENAME>READ</PRIVILEGENAME>
                                                    <SELECTLIST>
	                                                    <EXPRESSION>
		                                                        <FIELDNAME>WEEKENDSID</FIELDNAME>
		                                                        <ALIAS>WEEKENDSID</ALIAS>
                                                        </EXPRESSION>
                                                         <EXPRESSION>
		                                                        <FIELDNAME>COUNTRY</FIELDNAME>
		                                                        <ALIAS>COUNTRY</ALIAS>
                                                        </EXPRESSION>                                                           
                                                        <EXPRESSION>	                            
                                                                <FIELDNAME>WEEKENDDAY</FIELDNAME>
		                                                        <ALIAS>WEEKENDDAY</ALIAS>
                                                        </EXPRESSION>                                                                                                                                                                    	             
                                                    </SELECTLIST>
                                                    <FILTERLIST>
		                                                <FILTER>
			                                                <FILTERID>1</FILTERID>
			                                                <EXPRESSION>COUNTRY</EXPRESSION>
			                                                <OPERATOR>EQUALTO</OPERATOR>
			                                                <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                                <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                                </FILTER>
	                                                </FILTERLIST>                                                                                                                                                                                                                                                                                                                         
                                               </TARGETENTITY>
                                             </SEARCH>", strCountry);
            sb_SearchIP.Append("</SEARCHCOLLECTION>");
            objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, Language);
            // The steps from here on repeat the range overload's: collect weekend days, build
            // Event elements, merge same-date events, remove marked ones.
            objSearchConfiguration.GetHierarchialDataEx(sb_SearchIP.ToString(), out strSearchOP);
            xdoc = XDocument.Parse(strSearchOP);
            xElemEvents = xdoc.Root.XPathSelectElements("WEEKENDSCOLLECTION/WEEKENDS");
            foreach (XElement xElement in xElemEvents)
            {
                // Weekend values are joined with commas in result order; the trailing comma is
                // trimmed below.
                strHolidayDaysEvery = strHolidayDaysEvery + xElement.Element("WEEKENDDAY").Value + ",";
            }
            if (strHolidayDaysEvery.Length > 0)
            { strHolidayDaysEvery = strHolidayDaysEvery.Substring(0, strHolidayDaysEvery.Length - 1); }
            xmlElements = new StringBuilder();
            // The every attribute is empty when the country has no weekend rows.
            xmlElements.AppendFormat("<Holidays every='{0}'>", strHolidayDaysEvery);
            xDayEvents = xdoc.Root.XPathSelectElements("STDHOLIDAYSCOLLECTION/STDHOLIDAYS");
            foreach (XElement xElement in xDayEvents)
            {
                strHolidayComment = "";
                // Converted date strings are what the merge below compares, so two holidays merge
                // only when both strings match exactly.
                strHoildayDate = Helper.ConvertDateXMLToString(xElement.Element("FROMDATE"));
                strHoliday_EDate = Helper.ConvertDateXMLToString(xElement.Element("TODATE"));
                strHolidayDayID = xElement.Element("STDHOLIDAYSID").Value;
                strHolidayComment = xElement.Element("REASON").Value;
                // Reasons are encoded because they go straight into a single-quoted attribute.
                SolutionCommon.EncodeSpecialCharacters(ref strHolidayComment);
                xmlElements.Append("<Event id='" + strHolidayDayID + "' startdate='" + strHoildayDate + "' enddate='" + strHoliday_EDate + "' reason='" + strHolidayComment + "'/>");
            }
            xmlElements.Append("</Holidays>");

            XmlDocument xmlDoc = new XmlDocument();
            // Reparsed as an XmlDocument so the navigator below can edit attributes.
            xmlDoc.LoadXml(xmlElements.ToString());
            XPathNodeIterator xpIt = xmlDoc.DocumentElement.CreateNavigator().Select("Event");
            XPathNodeIterator xpItTemp = null;
            while (xpIt.MoveNext())
            {
                // Cleared on each pass so that values from the previous event are not reused.
                strHoildayDate = null;
                strHoliday_EDate = null;
                // Skips events already merged into an earlier one.
                if (xpIt.Current.MoveToAttribute("DeleteNode", ""))
                {
                    xpIt.Current.MoveToParent();
                    continue;//continue the loop if already this node is marked for delelte                    
                }
                strHoildayDate = xpIt.Current.GetAttribute("startdate", "");
                strHoliday_EDate = xpIt.Current.GetAttribute("enddate", "");
                // Same merge as in the start/end overload: one event per start/end pair and reason
                // set, with extra rows marked and then removed.
                xpItTemp = xmlDoc.CreateNavigator().Select("Holidays/Event [@startdate='" + strHoildayDate + "' and @enddate='" + strHoliday_EDate + "']");
                // The reason list starts with the current event's own reason, and different
                // reasons on the same dates are appended to it.
                strHolidayComment = xpIt.Current.GetAttribute("reason", "");
                while (xpItTemp.MoveNext())
                {
                    string strTempHolidayComment = xpItTemp.Current.GetAttribute("reason", "");
                    if (!String.Equals(strHolidayComment, strTempHolidayComment, StringComparison.CurrentCulture))
                    {
                        //if the holidays are on the same day and are different then deal as following
                        strHolidayComment = strHolidayComment + "," + strTempHolidayComment;
                        // Sets the existing DeleteNode value when present; otherwise the attribute
                        // is created on the matched Event.
                        if (xpItTemp.Current.MoveToAttribute("DeleteNode", ""))
                        {
                            xpItTemp.Current.SetValue("Yes");
                        }
                        else
                        {
                            xpItTemp.Current.CreateAttribute("", "DeleteNode", "", "Yes");
                        }

                    }
                }
                // Stores the merged reason list on the current event and returns the navigator to
                // the element.
                if (xpIt.Current.MoveToAttribute("reason", ""))
                {
                    xpIt.Current.SetValue(strHolidayComment);
                    xpIt.Current.MoveToParent();
                }
            }
            // Removal waits until iteration is finished so the navigator is not disturbed.
            XmlNodeList xmlDelteNodes = xmlDoc.DocumentElement.SelectNodes("Event [@DeleteNode='Yes']");
            // Every marked Event is a direct child of Holidays, so it is removed from that root.
            XmlNode xmlParent = xmlDoc.SelectSingleNode("Holidays");
            foreach (XmlNode node in xmlDelteNodes)
            {
                xmlParent.RemoveChild(node);
            }
            return xmlDoc.OuterXml;
        }

        /// <summary>
        /// Stores up to four slider dates in the control's personalization XML and saves it. Unlike
        /// the other methods, it takes the screen, control and XML from the session argument, not
        /// from this instance's properties, while the user, tenant, language and solution still
        /// come from the properties.
        /// </summary>
        public string PersonalizeSliderDates(string SliderStart, string SliderEnd, string SliderActiveStart, string SliderActiveEnd, Session session)
        {
            // Screen and control that key where the updated XML is saved; they can differ from
            // this instance's ScreenName and ControlID.
            string str_ScreenName = session.ScreenName;
            string str_CtrlID = session.ControlID;

            string str_PersonalizationXML = session.PersonalizationXML;

            // The control must already have personalization XML; a null or malformed string makes
            // Parse throw.
            XDocument projXml = XDocument.Parse(str_PersonalizationXML);
            // An empty argument leaves any stored value unchanged. A given value updates the
            // matching Filter element or adds one.
            if (!String.IsNullOrEmpty(SliderStart))
            {
                // Filters are found by their Name attribute among the root's children; each of the
                // four blocks follows the same add-or-update pattern.
                XElement XmlSliderStart = projXml.Root.XPathSelectElement("Filter[@Name = 'SLIDERSTART']");
                if (XmlSliderStart == null)
                {
                    XmlSliderStart = new XElement("Filter", new XAttribute("Name", "SLIDERSTART"), SliderStart);
                    projXml.Root.Add(XmlSliderStart);
                }
                else
                {
                    // XPathSelectElement returns the first match, so only the first of several
                    // filters with the same name is updated.
                    XmlSliderStart.SetValue(SliderStart);
                }
            }

            if (!String.IsNullOrEmpty(SliderEnd))
            {
                XElement XmlSliderEnd = projXml.Root.XPathSelectElement("Filter[@Name = 'SLIDEREND']");
                if (XmlSliderEnd == null)
                {
                    XmlSliderEnd = new XElement("Filter", new XAttribute("Name", "SLIDEREND"), SliderEnd);
                    projXml.Root.Add(XmlSliderEnd);
                }
                else
                {
                    XmlSliderEnd.SetValue(SliderEnd);
                }
            }

            if (!String.IsNullOrEmpty(SliderActiveStart))
            {
                XElement XmlSliderActStart = projXml.Root.XPathSelectElement("Filter[@Name = 'SLIDERACTIVESTART']");
                if (XmlSliderActStart == null)
                {
                    XmlSliderActStart = new XElement("Filter", new XAttribute("Name", "SLIDERACTIVESTART"), SliderActiveStart);
                    projXml.Root.Add(XmlSliderActStart);
                }
                else
                {
                    XmlSliderActStart.SetValue(SliderActiveStart);
                }
            }

            if (!String.IsNullOrEmpty(SliderActiveEnd))
            {
                XElement XmlSliderActEnd = projXml.Root.XPathSelectElement("Filter[@Name = 'SLIDERACTIVEEND']");
                if (XmlSliderActEnd == null)
                {
                    XmlSliderActEnd = new XElement("Filter", new XAttribute("Name", "SLIDERACTIVEEND"), SliderActiveEnd);
                    projXml.Root.Add(XmlSliderActEnd);
                }
                else
                {
                    XmlSliderActEnd.SetValue(SliderActiveEnd);
                }
            }

            // The whole document is serialized; XDocument.ToString writes no XML declaration.
            string personalizationXML = projXml.ToString();

            // Built from this instance's session values, which can differ from the session
            // argument's.
            InfrastructureFacadeClass objIS_General = new InfrastructureFacadeClass(SessionID, UserID, TenantName, Language);

            // The ref parameter sends the XML built above and is replaced with the service's result, which the
            // method returns.
            objIS_General.UpdateUserPersonalizationForControl(str_ScreenName, str_CtrlID, Helper.GetColumnNameForSolution(SolutionName), ref personalizationXML);           

            return personalizationXML;


        }

        #endregion //Public Methods

        #region Private Methods


        /// <summary>
        /// Appends one level of the resource category tree and recurses into each category's
        /// children. ResourceCatLevel is the level read on this call, str_ParentPath the parent's
        /// path, and ResCatIDList the comma-wrapped selection list. Every category visited also
        /// gets a flat entry in sb_ResCatXML. For example, a level 1 category with path "1$2"
        /// becomes a child of the level 0 category whose path is "1".
        /// </summary>
        private void prepareResourceCatTreeNodes(XPathNavigator xpNav_SearchOPXml, ref StringBuilder sb_TreeXML, ref StringBuilder sb_ResCatXML, int ResourceCatLevel, string ResCatIDList, string str_ParentPath, bool isResCatHeadCheckReqd)
        {
            string strResourceCatPath = null;
            string strResourceCatID = null;
            string strResourceCatName = null;
            int iResourceCatLevel;
            XPathNavigator xpUnknownResourceId = null;
            XPathNavigator XpNavResourceCatHead;
            bool isResCatDisabled = false;
            string strResourceCatHead = "";
            string strObsoleteResCat = "";
            // Each call handles one level. Only categories on the next level whose path starts
            // with the parent path plus "$" become children, so deeper descendants wait for their
            // own parent.
            XPathNodeIterator xpResCats = xpNav_SearchOPXml.Select("RESOURCECATCOLLECTION/RESOURCECAT[RESCATLEVEL='" + ResourceCatLevel + "']");
            foreach (XPathNavigator nav in xpResCats)
            {
                // A category without a RESCATPATH element makes Value throw on null, because the
                // path is read before the level test.
                strResourceCatPath = nav.SelectSingleNode("RESCATPATH").Value;
                // The "$" after the parent path stops a parent path "1$2" from claiming a sibling
                // such as "1$23".
                if (ResourceCatLevel == 0 || strResourceCatPath.StartsWith(str_ParentPath + "$"))
                {
                    // The obsolete flag is kept as text; only exactly "1" adds the suffix, and the
                    // same text is written to both outputs.
                    strObsoleteResCat = nav.SelectSingleNode("ISOBSOLETE").Value;
                    strResourceCatName = nav.SelectSingleNode("RESOURCECATNAME").Value;
                    if (strObsoleteResCat == "1")
                    {
                        // Obsolete categories stay in the tree with a localized suffix so existing
                        // selections still show.
                        strResourceCatName = strResourceCatName + " (" + Localization.GetString("ALResource", TenantName, "Obsolete_Shared") + ")";
                    }
                    // Encoding runs after the suffix is added, so the localized suffix is encoded
                    // along with the name.
                    ALSpecialCharHandling.EncodeSpecialCharacters(ref strResourceCatName);
                    strResourceCatID = nav.SelectSingleNode("RESOURCECATID").Value;
                    xpUnknownResourceId = nav.SelectSingleNode("RESOURCECAT_RESOURCE");
                    if (xpUnknownResourceId != null)
                    {
                        xpUnknownResourceId = xpUnknownResourceId.SelectSingleNode("RESOURCEDEF");
                        xpUnknownResourceId = xpUnknownResourceId.SelectSingleNode("RESOURCEDEFID");
                    }
                    // Reset for each category because the flag is shared across loop passes and
                    // the head check may set it.
                    isResCatDisabled = false;
                    // With the head check on, a category is disabled unless its head user is the
                    // current user. A category without a head is disabled.
                    if (isResCatHeadCheckReqd)
                    {
                        isResCatDisabled = true;
                        if (nav.SelectSingleNode("RESOURCECATHEAD/USER/USERID") != null)
                        {
                            XpNavResourceCatHead = nav.SelectSingleNode("RESOURCECATHEAD/USER/USERID");
                            strResourceCatHead = XpNavResourceCatHead.Value;
                            // Ids are compared as strings, so a head id of "07" would not match a
                            // user id of "7".
                            if (strResourceCatHead == UserID)
                            { isResCatDisabled = false; }
                        }
                    }
                    // Every visited category is also listed flat in RESOURCECATLIST for lookup by
                    // id.
                    sb_ResCatXML.AppendFormat("<Event id='{0}' objectname='{1}' unknownresourceid='' isobsolete='{2}'/>", strResourceCatID, strResourceCatName, strObsoleteResCat);
                    bool bIsSelected = false;
                    // ResCatIDList must be comma-wrapped, such as ",3,8,", for whole-id matching.
                    // A null or empty list selects nothing.
                    if (!string.IsNullOrEmpty(ResCatIDList) && ResCatIDList.IndexOf("," + strResourceCatID + ",") >= 0)
                    {
                        bIsSelected = true;
                    }
                    // The children of this category sit one level deeper, and the recursion passes
                    // this category's path as their parent path.
                    iResourceCatLevel = ResourceCatLevel + 1;
                    // selected and disabled are written with bool.ToString, so they read True or
                    // False.
                    sb_TreeXML.AppendFormat("<TreeNode NodeData='{0}' Value='{1}' selected='{2}' disabled='{3}' isobsolete='{4}'>", strResourceCatName, strResourceCatID, bIsSelected.ToString(), isResCatDisabled.ToString(), strObsoleteResCat);
                    // Recursion stops when the next level has no matching category, and the
                    // closing tag is appended after the children.
                    prepareResourceCatTreeNodes(xpNav_SearchOPXml, ref sb_TreeXML, ref sb_ResCatXML, iResourceCatLevel, ResCatIDList, strResourceCatPath, isResCatHeadCheckReqd);
                    sb_TreeXML.Append("</TreeNode>");
                }
            }
        }

        /// <summary>
        /// Reads the BUSINESSUNITUNIVERSEREQUIRED flag from the solution configuration and returns
        /// it as a bool, defaulting to false.
        /// </summary>
        private bool IsBUUniverseRequired(XPathNavigator xpNav_SolutionConfig)
        {
            XPathNavigator namenode = null;
            string strBUUnivRequired = null;
            bool boolBUUnivRequired = false;
            namenode = xpNav_SolutionConfig.SelectSingleNode("SolutionConfiguration/BUSINESSUNITUNIVERSE/BUSINESSUNITUNIVERSEREQUIRED");
            if (null != namenode)
            {
                // InnerXml is the node's content as markup; plain text such as true, True or TRUE
                // all pass the test below.
                strBUUnivRequired = namenode.InnerXml;
                // Compares without regard to case; a missing node or any other text means false.
                if (strBUUnivRequired.ToUpper().Equals("TRUE"))
                {
                    boolBUUnivRequired = true;
                }
            }
            return boolBUUnivRequired;

        }

        /// <summary>
        /// Appends one level of business units, each with its plans as leaf nodes and its child
        /// units after them, and adds a Plan entry to sb_BUPlanMap for every plan under every
        /// visited unit. PlanIDList is the comma-wrapped stored list, or empty. Example: a level 0
        /// unit with path "1" and two plans becomes a TreeNode holding two Plan leaves, then the
        /// nodes of level 1 units whose path starts with "1$".
        /// </summary>
        private void prepareBUTreeNodes(XPathNavigator xpNav_SearchOPXml, ref StringBuilder sb_TreeXML, int BULevel, string str_ParentPath, string PlanIDList, ref StringBuilder sb_BUPlanMap)
        {

            string strBUPath = null;
            string strBUID = null;
            string strBUName = null;
            string strPlanID = null;
            string strPlanName = null;
            int iBULevel = 0;
            // Same level-by-level build as the resource tree: level 0 units are roots, and
            // children match on the parent PATH plus "$".
            foreach (XPathNavigator nav in xpNav_SearchOPXml.Select("BUSINESSUNITCOLLECTION/BUSINESSUNIT[BUSINESSUNITLEVEL='" + BULevel + "']"))
            {
                // Read before the level test; a unit without PATH makes Value throw on null.
                strBUPath = nav.SelectSingleNode("PATH").Value;
                if (BULevel == 0 || strBUPath.StartsWith(str_ParentPath + "$"))
                {
                    strBUName = nav.SelectSingleNode("NAME").Value;
                    // The encoded name goes into both the tree node and the Plan entries of this
                    // unit's plans.
                    ALSpecialCharHandling.EncodeSpecialCharacters(ref strBUName);
                    strBUID = nav.SelectSingleNode("BUSINESSUNITID").Value;
                    // Level passed to the recursive call for this unit's children.
                    iBULevel = BULevel + 1;
                    // The only caller, and the recursion, always pass "" or a wrapped list, never
                    // null, so the IndexOf calls here do not throw.
                    bool bIsSelected = false;
                    // A business unit is selected when its own id is in the stored list.
                    // PlanIDList is empty when no PLANIDLIST filter was stored, and then nothing
                    // matches.
                    if (PlanIDList.IndexOf("," + strBUID + ",") >= 0)
                    {
                        bIsSelected = true;
                    }
                    sb_TreeXML.AppendFormat("<TreeNode NodeData='{0}' Value='{1}' type='BU' selected='{2}'>", strBUName, strBUID, bIsSelected.ToString());
                    // Reads the plans nested under this unit in the search result; a unit with no
                    // plans gets no leaf nodes and no map entries.
                    foreach (XPathNavigator inav in nav.Select("BUSINESSUNIT_FOR_PLAN/PLAN"))
                    {
                        strPlanID = inav.SelectSingleNode("PLANID").Value;
                        bool bIsPlanSelected = false;
                        // Plans are marked the same way as units, by finding their own id in the
                        // comma-wrapped list.
                        if (PlanIDList.IndexOf("," + strPlanID + ",") >= 0)
                        {
                            bIsPlanSelected = true;
                        }
                        strPlanName = inav.SelectSingleNode("TITLE").Value;
                        // Plan titles are encoded because they go into single-quoted attributes of
                        // both the map entry and the tree node.
                        ALSpecialCharHandling.EncodeSpecialCharacters(ref strPlanName);
                        // Each plan is written both as a leaf under its unit and as a flat map
                        // entry that gives its unit id and name.
                        sb_BUPlanMap.AppendFormat("<Plan id='{0}' buid='{1}' buname='{2}' planname='{3}'/>", strPlanID, strBUID, strBUName, strPlanName);
                        sb_TreeXML.AppendFormat("<TreeNode NodeData='{0}' Value='{1}' type='Plan' selected='{2}'></TreeNode>", strPlanName, strPlanID, bIsPlanSelected.ToString());
                    }
                    
                        // Child units are appended after the unit's plans, inside the same
                        // TreeNode.
                        prepareBUTreeNodes(xpNav_SearchOPXml, ref sb_TreeXML, iBULevel, strBUPath, PlanIDList, ref sb_BUPlanMap);
                   
                    // Closes the unit node only after its plans and its child units have been
                    // appended inside it.
                    sb_TreeXML.Append("</TreeNode>");
                }
            }

        }


        #endregion Private Methods

        #endregion Methods
    }
    #endregion Class CommonService
} // StrategicPlanner
