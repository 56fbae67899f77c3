/*
 * Builds fixed XML templates naming the workflow-process relations to fetch for read-only and
 * editable predecessor views, and checks edited step durations against a reference process to
 * decide whether a recalculated due date falls before today. It also adds missing facet
 * relationships for a process definition, decides whether a task's activity starts automatically
 * with no predecessor other than the start activity, and merges diagram XML (SObjects and
 * SConnections) between a visual editor snapshot and a stored diagram. ValidateDuration calls
 * ValidateDueDate once per active row. The other methods stand alone. Each method builds its own
 * PMFacade, MktgWorkBenchFacade or SearchConfiguration from the base class's session, user, tenant
 * and language values, so none keeps state between calls.
 */
using System;
using FluorineFx;
using System.Text;
using System.Xml.XPath;
using System.Data;
using System.Transactions;
using System.Linq;

using System.Xml;
using System.Xml.Xsl;
using System.IO;


namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MWB_Helper : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        /// <summary>
        /// Get the Association Factes - Predecessors, for Readonly
        /// </summary>
        /// <param name="Attributes_XML"></param>
        /// <param name="Association_XML"></param>
        public void getAssociationXMLForPredecessors_RO(out string Attributes_XML, out string Association_XML)
        {
            // Out parameters must be assigned on every path; they get their real values from the
            // builders at the end of the method.
            Attributes_XML = null;
            Association_XML = null;


            System.Text.StringBuilder sbAttributesXML = null;
            System.Text.StringBuilder sbAssociationXML = null;


            // The capacities are only starting sizes; StringBuilder grows as the templates are
            // appended.
            sbAttributesXML = new System.Text.StringBuilder(25);
            sbAssociationXML = new System.Text.StringBuilder(250);




            // A WORKFLOWPROCESS element with a single empty WORKFLOWPROCESSID child; the tabs and
            // line breaks in the literal are carried into the returned string unchanged.
            sbAttributesXML.Append("<WORKFLOWPROCESS>" + "\r\n" +
							"\t\t\t\t\t\t\t\t\t        <WORKFLOWPROCESSID/>" + "\r\n" +
							"\t\t\t\t\t\t\t              </WORKFLOWPROCESS>");


            // The read-only association nests SUBFLOWACTIVITY, then PROCESS_ACTIVITY, then another
            // PROCESS_ACTIVITY holding the activity fields, dates and PERCENTDONE. A
            // PROCESS_TRANSITION carries only the ACTIVITYID of its FROMACTIVITY and TOACTIVITY.
            // Unlike the editable template, it has no GRAPHICSINFO, no STARTDATELOCKED, no inner
            // SUBFLOWACTIVITY, and no names or status on the transition ends.
            sbAssociationXML.Append("<ASSOCIATION>" + "\r\n" +
                                                "                                            <SUBFLOWACTIVITY Type='RELATION'>" + "\r\n" +
                                                "                                                <ACTIVITYID/>" + "\r\n" +
                                                "                                                <PROCESS_ACTIVITY Type='RELATION'>" + "\r\n" +
                                        "                                                    <WORKFLOWPROCESSID/>" + "\r\n" +
                                        "                                                    <PROCESS_ACTIVITY Type='RELATION'>" + "\r\n" +
                                        "                                                        <ACTIVITYID/>" + "\r\n" +
                                        "                                                        <ACTIVITYNAME/>\r\n" +
                                "                                                        <STATUS/>\r\n" +
                                "                                                        <STARTACTIVITY/>\r\n" +
                                "                                                        <ENDACTIVITY/>\r\n" +
                                "                                                        <STARTDATE/>\r\n" +
                                "                                                        <DUEDATE/>\r\n" +
                                "                                                        <ACTUALENDDATE/>\r\n" +
                                "                                                        <ACTIVITY_INFORMATION Type='RELATION'>\r\n" +
                                        "\t                                                        <PERCENTDONE/>\r\n" +
                                "                                                        </ACTIVITY_INFORMATION>\t\t\t\t" + "\r\n" +
                                        "                                                    </PROCESS_ACTIVITY>" + "\r\n" +
                                        "                                                    <PROCESS_TRANSITION Type='RELATION'>" + "\r\n" +
                                        "                                                        <TRANSITIONID/>" + "\r\n" +
                                        "                                                        <FROMACTIVITY Type='RELATION'>" + "\r\n" +
                                "\t                                                        <ACTIVITYID/>\t\t\t\t\t\r\n" +
                                "                                                        </FROMACTIVITY>" + "\r\n" +
                                "                                                        <TOACTIVITY Type='RELATION'>" + "\r\n" +
                                "\t                                                        <ACTIVITYID/>\t\t\t\t\t\r\n" +
                                "                                                        </TOACTIVITY>" + "\r\n" +
                                        "                                                    </PROCESS_TRANSITION>" + "\r\n" +
                                            "                                                </PROCESS_ACTIVITY>" + "\r\n" +
                                "                                            </SUBFLOWACTIVITY>" + "\r\n" +
                                            "                                        </ASSOCIATION>");



            // Both outputs are plain strings; callers get fresh copies on each call, because the
            // builders are local.
            Attributes_XML = sbAttributesXML.ToString();
            Association_XML = sbAssociationXML.ToString();

        }// End of Function - getAssociationXMLForPredecessors_RO

        /// <summary>
        /// Get the Association Factes - Predecessors, for Editable
        /// </summary>
        /// <param name="Attributes_XML"></param>
        /// <param name="Association_XML"></param>
        public void getAssociationXMLForPredecessors_Editable(out string Attributes_XML, out string Association_XML)
        {
            Attributes_XML = null;
            Association_XML = null;


            System.Text.StringBuilder sbAttributesXML = null;
            System.Text.StringBuilder sbAssociationXML = null;


            sbAttributesXML = new System.Text.StringBuilder(25);
            sbAssociationXML = new System.Text.StringBuilder(250);


            // Same attributes template as the read-only variant.
            sbAttributesXML.Append("<WORKFLOWPROCESS>" + "\r\n" +
                                    "\t\t\t\t\t\t\t\t\t        <WORKFLOWPROCESSID/>" + "\r\n" +
                                    "\t\t\t\t\t\t\t              </WORKFLOWPROCESS>");


            // Extends the read-only shape with STARTDATELOCKED and GRAPHICSINFO under
            // ACTIVITY_INFORMATION, a nested SUBFLOWACTIVITY with its WORKFLOWPROCESSID, and
            // GRAPHICSINFO on each transition. FROMACTIVITY and TOACTIVITY also carry
            // ACTIVITYNAME, STATUS, STARTACTIVITY and ENDACTIVITY.
            sbAssociationXML.Append("<ASSOCIATION>" + "\r\n" +
                                                "                                                <SUBFLOWACTIVITY Type='RELATION'>" + "\r\n" +
                        "                                                    <ACTIVITYID/>" + "\r\n" +
                                "                                                    <PROCESS_ACTIVITY Type='RELATION'>                                                        " + "\r\n" +
                        "                                                        <WORKFLOWPROCESSID/>" + "\r\n" +
                                "                                                        <PROCESS_ACTIVITY Type='RELATION'>" + "\r\n" +
                        "                                                            <ACTIVITYID/>" + "\r\n" +
                                                    "\t\t                                                    <ACTIVITYNAME/>" + "\r\n" +
                                        "\t\t                                                    <STATUS/>" + "\r\n" +
                                        "\t\t                                                    <STARTACTIVITY/>" + "\r\n" +
                                        "\t\t                                                    <ENDACTIVITY/>" + "\r\n" +
                        "                                                            <STARTDATE/>" + "\r\n" +
                        "\t\t                                                    <DUEDATE/>" + "\r\n" +
                        "\t\t                                                    <ACTUALENDDATE/>" + "\r\n" +
                                        "                                                            <ACTIVITY_INFORMATION Type='RELATION'>\r\n" +
                        "\t                                                            <PERCENTDONE/>\r\n" +
                        "\t                                                            <STARTDATELOCKED/>\r\n" +
                                        "                                                                <GRAPHICSINFO/>\r\n" +
                                        "                                                            </ACTIVITY_INFORMATION>\r\n" +
                        "                                                            <SUBFLOWACTIVITY Type='RELATION'>\r\n" +
                        "\t                                                            <WORKFLOWPROCESSID/>\r\n" +
                                        "                                                            </SUBFLOWACTIVITY>\r\n" +
                                "                                                        </PROCESS_ACTIVITY>" + "\r\n" +
                                        "                                                        <PROCESS_TRANSITION Type='RELATION'>" + "\r\n" +
                        "                                                            <TRANSITIONID/>" + "\r\n" +
                                        "                                                            <GRAPHICSINFO/>\r\n" +
                        "\t\t                                                    <FROMACTIVITY Type='RELATION'>\r\n" +
                                            "                                                                <ACTIVITYID/>\r\n" +
                    "\t\t\t                                                    <ACTIVITYNAME/>\r\n" +
                    "\t\t\t                                                    <STATUS/>\r\n" +
                    "\t\t\t                                                    <STARTACTIVITY/>\r\n" +
                    "\t\t\t                                                    <ENDACTIVITY/>\r\n" +
                    "\t\t                                                    </FROMACTIVITY>\r\n" +
                    "\t\t                                                    <TOACTIVITY Type='RELATION'>\r\n" +
                                "                                                                <ACTIVITYID/>\r\n" +
                    "\t\t\t                                                    <ACTIVITYNAME/>\r\n" +
                    "\t\t\t                                                    <STATUS/>\r\n" +
                    "\t\t\t                                                    <STARTACTIVITY/>\r\n" +
                    "\t\t\t                                                    <ENDACTIVITY/>\r\n" +
                    "\t\t                                                    </TOACTIVITY>\r\n" +
                                        "                                                        </PROCESS_TRANSITION>" + "\r\n" +
                    "                                                    </PROCESS_ACTIVITY>" + "\r\n" +
                                "                                                </SUBFLOWACTIVITY>" + "\r\n" +
                                            "                                            </ASSOCIATION>");
            // The literal's embedded tab and space indentation is kept in Association_XML as
            // written.
            Attributes_XML = sbAttributesXML.ToString();
            Association_XML = sbAssociationXML.ToString();
        }// End of Function - getAssociationXMLForPredecessors_Editable
        //Duration
        /// <summary>
        /// Get Step Duration in Days
        /// </summary>
        /// <param name="nav_Activity"></param>
        /// <returns></returns>
        public long GetStepDuration(XPathNavigator nav_Activity)
        {
            XPathNavigator xp_Duration = null;
            string str_Duration = null;
            PMFacade.PMFacadeClass pmfacade = null;
            long l_DurationInMins = 0;
            try
            {
                // A new PMFacade is created per call from the session values held by the base
                // facade.
                pmfacade = new PMFacade.PMFacadeClass(SessionID, UserID, TenantName, base.CurrentLanguage);
                // The path is relative to nav_Activity, so the caller must pass a navigator
                // positioned on an activity node; when the DURATION element is missing the method
                // returns 0.
                xp_Duration = nav_Activity.SelectSingleNode("ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION");
                if (xp_Duration != null)
                {
                    str_Duration = xp_Duration.Value;
                    // Convert.ToInt64 throws a FormatException for non-numeric text, including an
                    // empty DURATION element. The facade's out minutes value is discarded, and
                    // only the facade's return value reaches the caller.
                    return pmfacade.ConvertMinutesToDays(Convert.ToInt64(str_Duration), out l_DurationInMins);
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }// End of GetStepDuration method       
        /// <summary>
        /// Validate Due Date for New Duration whether it's not crossing today's date
        /// </summary>
        /// <param name="xp_Navigator"></param>
        /// <param name="str_NewStepDuration"></param>
        /// <param name="bool_GiveAlert"></param>
        /// <param name="l_StepDurationInMin"></param>
        public void ValidateDueDate(XPathNavigator xp_Navigator, string str_NewStepDuration,
                                    out bool bool_GiveAlert, out long l_StepDurationInMin)
        {
            XPathNavigator xp_StartDate = null;
            PMFacade.PMFacadeClass pmfacade = null;
            DateTime dtOrgStartDate, dtDueDate;
            int iYear, iMonth, iDay, iHour, iMinute, iSeconds;
            MktgWorkBenchFacade.MktgWorkBenchFacadeClass mktFacade = null;
            try
            {
                // Both outputs start at false and 0, so an empty duration or a missing start date
                // returns with no alert and zero minutes.
                bool_GiveAlert = false;
                l_StepDurationInMin = 0;
                dtDueDate = new DateTime();
                dtOrgStartDate = new DateTime();
                pmfacade = new Welbeza.Solutions.Facade.PMFacade.PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                mktFacade = new MktgWorkBenchFacade.MktgWorkBenchFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                // A null or empty new duration skips the whole check, leaving the defaults above.
                if (!string.IsNullOrEmpty(str_NewStepDuration))
                {
                    // The minute value is returned through l_StepDurationInMin even when no start
                    // date is found below, so ValidateDuration can still compare durations.
                    l_StepDurationInMin = pmfacade.ConvertDaysToMinutes(Convert.ToInt64(str_NewStepDuration));
                    // The descendant axis returns the first ORGSTARTDATE in document order
                    // anywhere below the given node, not only a direct child.
                    xp_StartDate = xp_Navigator.SelectSingleNode("descendant::ORGSTARTDATE");
                    // HasChildren skips an empty ORGSTARTDATE element. Once it has children, each
                    // of YEAR, MONTH, DAY, HOUR, MINUTE and SECOND must exist, or reading .Value
                    // on a null node throws.
                    if (xp_StartDate != null && xp_StartDate.HasChildren)
                    {
                        iYear = Convert.ToInt32(xp_StartDate.SelectSingleNode("YEAR").Value);
                        iMonth = Convert.ToInt32(xp_StartDate.SelectSingleNode("MONTH").Value);
                        iDay = Convert.ToInt32(xp_StartDate.SelectSingleNode("DAY").Value);
                        iHour = Convert.ToInt32(xp_StartDate.SelectSingleNode("HOUR").Value);
                        iMinute = Convert.ToInt32(xp_StartDate.SelectSingleNode("MINUTE").Value);
                        iSeconds = Convert.ToInt32(xp_StartDate.SelectSingleNode("SECOND").Value);
                        // The DateTime constructor throws ArgumentOutOfRangeException for
                        // impossible parts such as MONTH 13 or DAY 31 in a 30-day month.
                        dtOrgStartDate = new DateTime(iYear, iMonth, iDay, iHour, iMinute, iSeconds);
                        // The duration in minutes is passed as text; GetDueDate returns the
                        // computed due date through its out parameter.
                        mktFacade.GetDueDate(dtOrgStartDate, l_StepDurationInMin.ToString(), out dtDueDate);
                        // DateTime.Today is local midnight, so a due date at 08:00 today raises no
                        // alert, while one at 23:59 yesterday does.
                        if (dtDueDate < DateTime.Today)
                        {
                            bool_GiveAlert = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }// End of ValidateDueDate method        
        /// <summary>
        /// Validate New duration for Individual Activity edited bagin bagin
        /// </summary>
        /// <param name="str_ListXML"></param>
        /// <param name="str_ReferenceXML"></param>
        /// <param name="bool_ConvertDuration"></param>
        /// <param name="str_Alert"></param>
        /// <param name="str_DurationChangedActivityIDs"></param>
        public void ValidateDuration(string str_ListXML, string str_ReferenceXML, bool bool_ConvertDuration,
                                     ref string str_Alert, ref string str_DurationChangedActivityIDs)
        {
            XPathDocument xpListDoc = null;
            XPathDocument xpReferenceDoc = null;
            XPathNavigator xpReferenceNav = null;
            XPathNavigator xpActivityNav = null;
            XPathNodeIterator xpListIterator = null;
            long l_NewDuration = 0;
            long l_OriginalDuration = 0;
            StringBuilder sbQuery = null;
            StringBuilder sbActivityIDs = null;
            string str_Status = null;
            string str_ActivityID = null;
            bool bool_GiveAlert = false;
            PMFacade.PMFacadeClass pmfacade = null;
            try
            {
                pmfacade = new Welbeza.Solutions.Facade.PMFacade.PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);
                sbQuery = new StringBuilder(25);
                sbActivityIDs = new StringBuilder(10);
                // Each list row must carry Column elements named ACTIVITYID, STATUS and DURATION.
                // A missing ACTIVITYID or STATUS column makes the .Value reads below throw, and a
                // missing DURATION column throws when it is read for the due-date check.
                xpListDoc = new XPathDocument(new StringReader(str_ListXML));
                xpListIterator = xpListDoc.CreateNavigator().Select("List/Data/Group/Row");
                xpReferenceDoc = new XPathDocument(new StringReader(str_ReferenceXML));
                xpReferenceNav = xpReferenceDoc.CreateNavigator();
                // Reading Count does not use up the iterator for the foreach below, because
                // enumeration starts from a clone of the iterator's start position.
                if (xpListIterator.Count != 0)
                {
                    foreach (XPathNavigator xpNavList in xpListIterator)
                    {
                        str_ActivityID = xpNavList.SelectSingleNode("Column[@Name='ACTIVITYID']").Value;
                        str_Status = xpNavList.SelectSingleNode("Column[@Name='STATUS']").Value;
                        // Rules says Conplete Or Rejected Status doesn't need to check
                        if (str_Status.ToUpper() == "ACTIVE")
                        {
                            // The one builder is cleared before each query so the previous row's
                            // XPath never carries over.
                            sbQuery.Remove(0, sbQuery.Length);
                            sbQuery.Append("descendant::ACTIVITY[ACTIVITYID='" + str_ActivityID + "']/" +
                                           "ACTIVITY_INFORMATION/ACTIVITYINFORMATION/DURATION");
                            // An activity with no DURATION in the reference XML is skipped
                            // entirely, so it is neither alerted nor reported as changed.
                            if (xpReferenceNav.SelectSingleNode(sbQuery.ToString()) != null)
                            {
                                l_OriginalDuration = Convert.ToInt64(xpReferenceNav.SelectSingleNode(sbQuery.ToString()).Value);
                                // With bool_ConvertDuration true, the reference value is treated
                                // as days and converted the same way ValidateDueDate converts the
                                // new value. With it false, the reference must already be in
                                // minutes for the comparison to make sense.
                                if (bool_ConvertDuration)
                                    l_OriginalDuration = pmfacade.ConvertDaysToMinutes(Convert.ToInt64(l_OriginalDuration));
                                // Get the Activity Info ID
                                sbQuery.Remove(0, sbQuery.Length);
                                sbQuery.AppendFormat("descendant::ACTIVITY[ACTIVITYID='{0}']/" +
                                                     "ACTIVITY_INFORMATION/ACTIVITYINFORMATION/ACTIVITYINFORMATIONID", str_ActivityID);
                                // The whole ACTIVITY node is passed on because ValidateDueDate
                                // searches its descendants for ORGSTARTDATE.
                                xpActivityNav = xpReferenceNav.SelectSingleNode("descendant::ACTIVITY[ACTIVITYID='" + str_ActivityID + "']");
                                if (xpActivityNav != null)
                                {
                                    // The row's DURATION column is the edited value; l_NewDuration
                                    // receives its minute form for comparison with the original.
                                    ValidateDueDate(xpActivityNav, xpNavList.SelectSingleNode("Column[@Name='DURATION']").Value,
                                                    out bool_GiveAlert, out l_NewDuration);
                                    // An alert needs both a due date before today and an actual
                                    // change in duration, so an unchanged duration with a past due
                                    // date passes silently. The message joins two localized
                                    // resources with the activity's ACTIVITYNAME. The break stops
                                    // at the first offending activity, while IDs gathered from
                                    // earlier rows are still joined below.
                                    if (bool_GiveAlert && l_OriginalDuration != l_NewDuration)
                                    {
                                        str_Alert = Localization.GetString("ALJSResource", TenantName, "Alert_MWB_InvalidDuration_Shared") + " " +
                                                    Localization.GetString("ALJSResource", TenantName, "Alert_InvalidDuration_For_Shared") + " " +
                                                    xpActivityNav.SelectSingleNode("ACTIVITYNAME").Value + ".";
                                        break;
                                    }
                                    else
                                    {
                                        // Get All IDs which are updated but should have not been
                                        if (l_OriginalDuration != l_NewDuration)
                                            sbActivityIDs.Append(str_ActivityID + ",");
                                    }
                                }
                            }
                        }
                    }
                }
                // The trailing comma is dropped, turning "A1,A2," into "A1,A2". When nothing
                // changed, the ref string keeps whatever the caller passed in; str_Alert is
                // likewise untouched when no alert arises.
                if (sbActivityIDs.Length > 0)
                {
                    str_DurationChangedActivityIDs = sbActivityIDs.Remove(sbActivityIDs.Length - 1, 1).ToString();
                }
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }// End of ValidateDurations method 

        /// <summary>
        /// Fetches the process definition through PMFacade and returns the facade's string
        /// unchanged. Only when that string is empty and the process node XML is present does it
        /// append a RELATIONSHIP element with GetAllFacets='TRUE' to str_ProcessAssocatedFacets for
        /// each named facet. Each facet comes from PROCESS_RELATEDFACETS/FACET under the
        /// WORKFLOWPROCESS root.
        /// </summary>
        public string GetProcessAdditionalFacets(string str_PackageDefinitionID, string str_ProcessDefinitionID, ref string str_ProcessAssocatedFacets)
        {
            string str_Process = null;
            XPathDocument xpReferenceDoc = null;
            XPathNavigator xpReferenceNav = null;
            XPathNodeIterator xpIterator = null;
            StringBuilder sbData = null;
            string str_ProcessNode = null;
            string str_ExistCheck = null;
            PMFacade.PMFacadeClass pmfacade = null;

            sbData = new StringBuilder(100);
            pmfacade = new PMFacade.PMFacadeClass(SessionID, UserID, TenantName, CurrentLanguage);

            str_Process = pmfacade.GetProcessDefinitionByID(str_PackageDefinitionID, str_ProcessDefinitionID, out str_ProcessNode);
            // A non-empty str_Process skips the facet merge, as does an empty process node; in
            // either case the ref string is left untouched.
            if (string.IsNullOrEmpty(str_Process) && !string.IsNullOrEmpty(str_ProcessNode))
            {
                xpReferenceDoc = new XPathDocument(new StringReader(str_ProcessNode));
                // The node XML must have WORKFLOWPROCESS as its root element, or nothing is
                // appended.
                xpReferenceNav = xpReferenceDoc.CreateNavigator().SelectSingleNode("WORKFLOWPROCESS");
                if (xpReferenceNav != null)
                {
                    xpIterator = xpReferenceNav.Select("PROCESS_RELATEDFACETS/FACET");
                    while (xpIterator.MoveNext())
                    {
                        // Facets without a RELATIONSHIPNAME element, or with an empty one,
                        // contribute nothing.
                        if (xpIterator.Current.SelectSingleNode("RELATIONSHIPNAME") != null && !string.IsNullOrEmpty(xpIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value))
                        {
                            if (!string.IsNullOrEmpty(str_ProcessAssocatedFacets))
                            {
                                // The duplicate test is a plain substring search on the string as
                                // passed in, not on elements added during this loop. Any existing
                                // text containing NAME='X' therefore suppresses facet X.
                                str_ExistCheck = "NAME='" + xpIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value + "'";
                                if (!str_ProcessAssocatedFacets.Contains(str_ExistCheck))
                                {
                                    sbData.Append("<RELATIONSHIP NAME='" + xpIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value + "' GetAllFacets='TRUE' />");
                                }
                            }
                            else
                            {
                                // With no existing facets, every named facet is appended without
                                // any duplicate check.
                                sbData.Append("<RELATIONSHIP NAME='" + xpIterator.Current.SelectSingleNode("RELATIONSHIPNAME").Value + "' GetAllFacets='TRUE' />");
                            }
                        }
                    }
                    if (sbData.Length > 0)
                    {
                        // New elements go after the existing content; a null ref string
                        // concatenates as empty, so the result is just the new elements.
                        str_ProcessAssocatedFacets = str_ProcessAssocatedFacets + sbData.ToString();
                    }
                }
            }
            return str_Process;
        }

        /// <summary>
        /// Searches for the process whose WORKFLOWPROCESSID equals str_TaskID and whose STARTDATE
        /// is today, then sets b_TaskAutoIndependent. It is true when the activity's start mode is
        /// automatic (or unset) and no transition reaches it from anything but the start activity.
        /// A non-null result from the search is returned at once with the flag untouched; otherwise
        /// the method returns null.
        /// </summary>
        public string CheckForAutoIndependentTask(string str_TaskID, ref bool b_TaskAutoIndependent)
        {
            string templatedata = null;
            string Output = null;
            CommonFacade.SearchConfiguration searchConfiguration = null;
            string str_ActivityIndependent = null;
            System.Xml.Linq.XElement xelProcess = null;
            System.Xml.Linq.XElement xelModeNode = null;
            System.Xml.Linq.XElement xelTransition = null;
            System.Xml.Linq.XElement xelProceedNode = null;
            string str_TaskActivityID = null;
            System.Xml.Linq.XElement xelParent = null;

            // The task ID goes through SecurityElement.Escape so characters such as < and & cannot
            // break the template. The STARTDATE filter uses the current day, month and year, so
            // only a process dated today matches. The relationships request the activity's
            // STARTMODE and each transition's FROM and TO activity IDs with their start and end
            // flags.
            templatedata = @"<SEARCH>
                                        <TARGETOBJECT>WORKFLOWPROCESS</TARGETOBJECT>
                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
                                        <SEARCHALLFACETS>FALSE</SEARCHALLFACETS>
                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <SESSIONINFO Language='" + CurrentLanguage + "' TenantName='" + TenantName + "' UserID='" + UserID + "' SessionID='" + SessionID + @"'/>
                                        <TARGETENTITY>
                                            <PRIVILEGENAME>READ</PRIVILEGENAME>
                                            <SELECTLIST>
                                                <EXPRESSION>
                                                    <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
                                                    <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                                </EXPRESSION>
                                            </SELECTLIST>
                                            <FILTERLIST>
	                                            <FILTER>
		                                            <FILTERID>1</FILTERID>
		                                            <EXPRESSION>WORKFLOWPROCESSID</EXPRESSION>
		                                            <OPERATOR>EQUALTO</OPERATOR>
		                                            <EXPRESSIONVALUE>" + System.Security.SecurityElement.Escape(str_TaskID) + @"</EXPRESSIONVALUE>
		                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                            </FILTER>
                                                <FILTER>
		                                            <FILTERID>2</FILTERID>
		                                            <EXPRESSION>STARTDATE</EXPRESSION>
		                                            <OPERATOR>EQUALTO</OPERATOR>
		                                            <EXPRESSIONVALUE>
			                                            <VALUE>
				                                            <DAY>" + DateTime.Now.Day + @"</DAY>
				                                            <MONTH>" + DateTime.Now.Month + @"</MONTH>
				                                            <YEAR>" + DateTime.Now.Year + @"</YEAR>
			                                            </VALUE>
		                                            </EXPRESSIONVALUE>
		                                            <ISCASESENSITIVE>False</ISCASESENSITIVE>
	                                            </FILTER>
		                                    </FILTERLIST>   
                                            <RELATIONSHIP NAME='SUBFLOWACTIVITY'>
                                                <SELECTLIST>
                                                    <EXPRESSION>
                                                        <FIELDNAME>ACTIVITYID</FIELDNAME>
                                                        <ALIAS>ACTIVITYID</ALIAS>
                                                    </EXPRESSION>				                                                            
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='ACTIVITY_INFORMATION'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>ACTIVITYINFORMATIONID</FIELDNAME>
                                                            <ALIAS>ACTIVITYINFORMATIONID</ALIAS>
                                                        </EXPRESSION>
                                                        <EXPRESSION>
                                                            <FIELDNAME>STARTMODE</FIELDNAME>
                                                            <ALIAS>STARTMODE</ALIAS>
                                                        </EXPRESSION>                                                            
                                                    </SELECTLIST>
                                                </RELATIONSHIP>
                                                <RELATIONSHIP NAME='PROCESS_ACTIVITY'>
                                                    <SELECTLIST>
                                                        <EXPRESSION>
                                                            <FIELDNAME>WORKFLOWPROCESSID</FIELDNAME>
                                                            <ALIAS>WORKFLOWPROCESSID</ALIAS>
                                                        </EXPRESSION>				                                                            
                                                    </SELECTLIST>
                                                    <RELATIONSHIP NAME='PROCESS_TRANSITION'>
			                                            <SELECTLIST>
				                                            <EXPRESSION>
					                                            <FIELDNAME>TRANSITIONID</FIELDNAME>
					                                            <ALIAS>TRANSITIONID</ALIAS>
				                                            </EXPRESSION>
			                                            </SELECTLIST>
                                                        <RELATIONSHIP NAME='FROMACTIVITY'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>ACTIVITYID</FIELDNAME>
						                                            <ALIAS>ACTIVITYID</ALIAS>
					                                            </EXPRESSION>						                                            
					                                            <EXPRESSION>
						                                            <FIELDNAME>STARTACTIVITY</FIELDNAME>
						                                            <ALIAS>STARTACTIVITY</ALIAS>
					                                            </EXPRESSION>
					                                            <EXPRESSION>
						                                            <FIELDNAME>ENDACTIVITY</FIELDNAME>
						                                            <ALIAS>ENDACTIVITY</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
			                                            </RELATIONSHIP>
			                                            <RELATIONSHIP NAME='TOACTIVITY'>
				                                            <SELECTLIST>
					                                            <EXPRESSION>
						                                            <FIELDNAME>ACTIVITYID</FIELDNAME>
						                                            <ALIAS>ACTIVITYID</ALIAS>
					                                            </EXPRESSION>
					                                            <EXPRESSION>
						                                            <FIELDNAME>STARTACTIVITY</FIELDNAME>
						                                            <ALIAS>STARTACTIVITY</ALIAS>
					                                            </EXPRESSION>
					                                            <EXPRESSION>
						                                            <FIELDNAME>ENDACTIVITY</FIELDNAME>
						                                            <ALIAS>ENDACTIVITY</ALIAS>
					                                            </EXPRESSION>
				                                            </SELECTLIST>
                                                        </RELATIONSHIP>
                                                </RELATIONSHIP>
                                            </RELATIONSHIP>       
                                        </RELATIONSHIP>                                
                                    </TARGETENTITY>
                                </SEARCH>";

            searchConfiguration = new CommonFacade.SearchConfiguration(SessionID, UserID, TenantName, CurrentLanguage);
            // GetHierarchialData fills str_ActivityIndependent through the ref parameter; its
            // return value is passed straight back to the caller when it is not null.
            Output = searchConfiguration.GetHierarchialData(templatedata, ref str_ActivityIndependent);
            if (Output != null)
            {
                return Output;
            }

            xelProcess = System.Xml.Linq.XElement.Load(XmlReader.Create(new StringReader(str_ActivityIndependent)));

            // No WORKFLOWPROCESS element means no process matched the ID and today's date, so the
            // task is not treated as auto-independent.
            xelParent = xelProcess.Element("WORKFLOWPROCESS");
            if (xelParent == null)
            {
                b_TaskAutoIndependent = false;
                return Output;
            }

            System.Xml.Linq.XElement xelActivity = null;
            // The first SUBFLOWACTIVITY/ACTIVITY is taken as the task's activity; the result is
            // expected to hold it along with its ACTIVITYID.
            xelActivity = System.Xml.XPath.Extensions.XPathSelectElement(xelProcess, "WORKFLOWPROCESS/SUBFLOWACTIVITY/ACTIVITY");
            str_TaskActivityID = xelActivity.Element("ACTIVITYID").Value;

            //start mode node
            xelModeNode = System.Xml.XPath.Extensions.XPathSelectElement(xelActivity, "ACTIVITY_INFORMATION/ACTIVITYINFORMATION/STARTMODE");
            // A missing STARTMODE element lets the check continue as if automatic. Any value other
            // than AUTOMATIC, compared case-insensitively, returns false.
            if (xelModeNode != null && xelModeNode.Value.ToUpper() != "AUTOMATIC")
            {
                b_TaskAutoIndependent = false;
                return Output;
            }

            //Process work flow transition node
            xelTransition = System.Xml.XPath.Extensions.XPathSelectElement(xelActivity, "PROCESS_ACTIVITY/WORKFLOWPROCESS/PROCESS_TRANSITION");
            // With no PROCESS_TRANSITION at all nothing can precede the activity, so it counts as
            // independent.
            if (xelTransition == null)
            {
                b_TaskAutoIndependent = true;
                return Output;
            }
            // A match is a transition into this activity from one whose STARTACTIVITY is not TRUE.
            // For example, with Start→T and A→T, the Start transition is filtered out and A→T
            // matches, giving false; with only Start→T, nothing matches, giving true. Every
            // TRANSITION must contain the TOACTIVITY ID path, and those passing the first filter
            // must contain the FROMACTIVITY STARTACTIVITY path.
            xelProceedNode = xelTransition.Elements("TRANSITION")
                                            .Where(i => System.Xml.XPath.Extensions.XPathSelectElement(i, "TOACTIVITY/ACTIVITY/ACTIVITYID").Value == str_TaskActivityID)
                                            .Where(i => System.Xml.XPath.Extensions.XPathSelectElement(i, "FROMACTIVITY/ACTIVITY/STARTACTIVITY").Value.ToUpper() != "TRUE")
                                            .FirstOrDefault();

            if (xelProceedNode != null)
            {
                b_TaskAutoIndependent = false;
            }
            else
            {
                b_TaskAutoIndependent = true;
            }
            return Output;
        }


        /// <summary>
        /// This method gets the final snapshot of the Activities to be saved in the database
        /// </summary>
        /// <param name="VEditorSnapshot">Updated Activities from the Visual Workflow Editor</param>
        /// <param name="DelDiagramXML">List of previously added activities that aren't deleted</param>
        /// <returns>string new diagram xml</returns>
        public string GetUpdatedVisualWorkflowData_Ex(string VEditorSnapshot, string DelDiagramXML)
        {
            // Merges the editor snapshot into the stored diagram and returns the stored document.
            // SObjects whose id is absent from the stored diagram are copied in, and those present
            // get their x, y, width and height overwritten. Only SConnections that already exist
            // in the stored diagram are updated; editor-only connections are not added. An empty
            // snapshot returns an empty string without parsing either input.
            XmlDocument VEditordoc = null;
            XmlDocument DelDiagramdoc = null;

            XmlNode DelDiagramSObjectsNode = null;
            XmlNode DelDiagramSConnectionsNode = null;
            XmlNode VEditorSObjectNode = null;
            XmlNode VdEditorSConnectionNode = null;

            XmlNodeList VEditorSConList = null;


            if (!String.IsNullOrEmpty(VEditorSnapshot))
            {
                VEditordoc = new XmlDocument();
                DelDiagramdoc = new XmlDocument();

                // Both strings must be well-formed XML or LoadXml throws XmlException. The stored
                // diagram needs Diagram/SObjects and Diagram/SConnections whenever the snapshot
                // has items to merge.
                DelDiagramdoc.LoadXml(DelDiagramXML);
                VEditordoc.LoadXml(VEditorSnapshot);

                DelDiagramSObjectsNode = DelDiagramdoc.SelectSingleNode("Diagram/SObjects");
                DelDiagramSConnectionsNode = DelDiagramdoc.SelectSingleNode("Diagram/SConnections");

                VEditorSConList = VEditordoc.SelectNodes("Diagram/SObjects/SObject");

                string str_SObjectID = null;
                foreach (XmlNode VEditorSObject in VEditorSConList)
                {
                    // GetAttribute returns an empty string when the id attribute is absent, so the
                    // lookup then searches for SObject[@id=''].
                    str_SObjectID = ((XmlElement)VEditorSObject).GetAttribute("id", "");
                    VEditorSObjectNode = DelDiagramSObjectsNode.SelectSingleNode("SObject[@id='" + str_SObjectID + "']");

                    // New SObject has been added directly by VWE
                    if (VEditorSObjectNode == null)
                    {                                                
                        // ImportNode makes a deep copy owned by the stored document; a node from
                        // the editor document cannot be appended there directly.
                        DelDiagramSObjectsNode.AppendChild(DelDiagramdoc.ImportNode(VEditorSObject, true));
                    }
                    else
                    {
                        ((XmlElement)VEditorSObjectNode).SetAttribute("x", ((XmlElement)VEditorSObject).GetAttribute("x", ""));
                        ((XmlElement)VEditorSObjectNode).SetAttribute("y", ((XmlElement)VEditorSObject).GetAttribute("y", ""));                        
                        ((XmlElement)VEditorSObjectNode).SetAttribute("width", ((XmlElement)VEditorSObject).GetAttribute("width", ""));
                        ((XmlElement)VEditorSObjectNode).SetAttribute("height", ((XmlElement)VEditorSObject).GetAttribute("height", ""));
                    }
                }

                // A matched stored SConnection keeps its own attributes; only its child content is
                // replaced with the editor's.
                VEditorSConList = VEditordoc.SelectNodes("Diagram/SConnections/SConnection");
                foreach (XmlNode VEditorSConnection in VEditorSConList)
                {
                    VdEditorSConnectionNode = DelDiagramSConnectionsNode.SelectSingleNode("SConnection[@id='" + ((XmlElement)VEditorSConnection).GetAttribute("id", "") + "']");
                    if (VdEditorSConnectionNode != null)
                    {
                        VdEditorSConnectionNode.InnerXml = VEditorSConnection.InnerXml;
                    }
                }

                return DelDiagramdoc.OuterXml;
            }
            else
            {
                return string.Empty;
            }
        }



        /// <summary>
        /// This method gets the final snapshot of the Activities to be saved in the database
        /// </summary>
        /// <param name="NewSubflowActID">WorkflowProcessActivityID of the activity to which the updated XML needs to be saved</param>
        /// <param name="VEditorSnapshot">Updated Activities from the Visual Workflow Editor</param>
        /// <param name="DelDiagramXML">List of previously added activities that aren't deleted</param>
        /// <returns>string new diagram xml</returns>
        public string GetUpdatedVisualWorkflowData(string NewSubflowActID, string VEditorSnapshot, string DelDiagramXML)
        {
            // Works the other way round from the _Ex variant: the editor snapshot is the base. The
            // stored diagram's SObject with id NewSubflowActID replaces the editor's copy, and
            // every stored SConnection whose From or To equals that id replaces the editor's
            // connection with the same id, or is added when the editor has none. The method
            // returns the editor document; an empty snapshot returns an empty string.
            XmlDocument VEditordoc = null;
            XmlDocument DelDiagramdoc = null;

            XmlNode VadEditorSObjectNode = null;
            XmlNode VadEditorSConnectionNode = null;
            XmlNode VEditorSConnectionNode = null;

            XmlNodeList DelDiagramSConList = null;

            if (!String.IsNullOrEmpty(VEditorSnapshot))
            {
                VEditordoc = new XmlDocument();
                DelDiagramdoc = new XmlDocument();

                DelDiagramdoc.LoadXml(DelDiagramXML);
                VEditordoc.LoadXml(VEditorSnapshot);

                // The editor snapshot must contain Diagram/SObjects whenever the stored diagram
                // holds the SObject, and Diagram/SConnections whenever any stored connection
                // touches it.
                VadEditorSObjectNode = VEditordoc.SelectSingleNode("Diagram/SObjects");

                System.Xml.XmlNode sObjectSNode = DelDiagramdoc.SelectSingleNode("Diagram/SObjects/SObject[@id='" + NewSubflowActID + "']");
                // When the stored diagram lacks this SObject, the editor's own copy, if any, stays
                // as it is.
                if (sObjectSNode != null)
                {
                    System.Xml.XmlNode foundsObjectSNode = VadEditorSObjectNode.SelectSingleNode("SObject[@id='" + NewSubflowActID + "']");
                    if (foundsObjectSNode != null)
                    {
                        VadEditorSObjectNode.RemoveChild(foundsObjectSNode);
                    }
                    // Removing the old node first and then appending means the replaced SObject
                    // moves to the end of the SObjects list.
                    VadEditorSObjectNode.AppendChild(VEditordoc.ImportNode(sObjectSNode, true));
                }
                

                // A connection counts as touching the activity when either its From or its To
                // attribute matches the id.
                DelDiagramSConList = DelDiagramdoc.SelectNodes("Diagram/SConnections/SConnection[@From='" + NewSubflowActID + "' or @To='" + NewSubflowActID + "']");
                //Get the modified SConnections and delete it in the VEditordoc 
                VadEditorSConnectionNode = VEditordoc.SelectSingleNode("Diagram/SConnections");

                foreach (XmlNode VdEditorSConnectionNode in DelDiagramSConList)
                {
                    VEditorSConnectionNode = VadEditorSConnectionNode.SelectSingleNode("SConnection[@id='" + ((XmlElement)VdEditorSConnectionNode).GetAttribute("id", "") + "']");

                    if (VEditorSConnectionNode != null)
                    {
                        VadEditorSConnectionNode.RemoveChild(VEditorSConnectionNode);
                    }
                    // The connection is appended whether or not an editor copy was removed, so
                    // stored-only connections are added and replaced ones move to the end of
                    // SConnections.
                    VadEditorSConnectionNode.AppendChild(VEditordoc.ImportNode(VdEditorSConnectionNode, true));
                }

                return VEditordoc.OuterXml;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// This method gets the graphics info xml from the diagram xml for an SObject
        /// </summary>
        /// <param name="SObjectID">id of the sobject whose graphic info is required</param>
        /// <param name="DiagramXML">xml containing all sobjects and sconnections</param>
        public string GetGraphicsInfoXMLForSObject(string SObjectID, string DiagramXML)
        {
            // Builds an ACTIVITY fragment whose GRAPHICSINFO holds one NodeGraphicsInfo sized and
            // positioned from the SObject's attributes. For example, SObject id='A1' with x='10'
            // y='20' width='100' height='40' yields Width="100" Height="40" and XCoordinate="10"
            // YCoordinate="20" under ACTIVITYID A1. A missing attribute comes out as an empty
            // string, and an unknown id returns an empty string.
            XPathDocument diagramDoc = null;
            XPathNavigator SObjectNav = null;
            StringBuilder graphicsInfo = null;

            diagramDoc = new System.Xml.XPath.XPathDocument(new StringReader(DiagramXML));
            graphicsInfo = new StringBuilder(10);
            SObjectNav = diagramDoc.CreateNavigator().SelectSingleNode("Diagram/SObjects/SObject[@id='" + SObjectID + "']");
            if (SObjectNav != null)
            {
                graphicsInfo.AppendFormat("<ACTIVITY><ACTIVITYID>{0}</ACTIVITYID><ACTIVITY_INFORMATION><ACTIVITYINFORMATION>", SObjectID);
                graphicsInfo.Append("<GRAPHICSINFO><NodeGraphicsInfos><NodeGraphicsInfo Width=\"" + SObjectNav.GetAttribute("width", ""));
                graphicsInfo.Append("\" Height=\"" + SObjectNav.GetAttribute("height", "") + "\">");
                graphicsInfo.Append("<Coordinates XCoordinate=\"" + SObjectNav.GetAttribute("x", "") + "\" YCoordinate=\"" + SObjectNav.GetAttribute("y", "") + "\"/>");
                graphicsInfo.Append("</NodeGraphicsInfo></NodeGraphicsInfos></GRAPHICSINFO>");
                graphicsInfo.Append("</ACTIVITYINFORMATION></ACTIVITY_INFORMATION></ACTIVITY>");
                return graphicsInfo.ToString();
            }
            else
            {
                return string.Empty;
            }

        }
    }//End of class MWB_Helper
}//End of namespace
