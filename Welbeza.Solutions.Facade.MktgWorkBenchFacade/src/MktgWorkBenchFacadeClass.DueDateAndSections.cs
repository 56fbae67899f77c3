/*
 * Supplies scheduling and process helpers for the marketing workbench facade. GetDueDate turns a
 * start date and a duration in minutes into a working-day due date, using the tenant's
 * DATECALCULATION settings. CreateSectionOnPath and GetDigitalAssetBySectionPath reach the DAM web
 * service or the search layer under the caller's session identity. ReadSolutionConfiguration pulls
 * one value out of a solution configuration file. GetRouteMethodAndActivityInputXML classifies a
 * process as SIMULTANEOUS or SEQUENTIAL and, when asked, calls GetRoutActivityInputXML, which
 * reads the cancel-on-reject flag through ReadSolutionConfiguration.
 */
using System;
using System.Text;
using System.Xml.XPath;
using System.IO;
using System.Linq;

using Welbeza.Solutions.Facade.CommonFacade;
using Welbeza.WebServices.ALDAMWS;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : Welbeza.Solutions.Facade.CommonFacade.BaseFacade
    {
        /// <summary>
        /// This is a generic function to return a due date from
        /// a given start date and a duration 
        /// </summary>
        public void GetDueDate(DateTime StartDate, string DurationInMin, out DateTime DueDate)
        {
            StringBuilder sbConfigPath = null;
            XPathNavigator nav_Config;
            XPathNavigator nav_WorkingDays;
            XPathNavigator nav_WorkingHours;
            
            string strNoofDays = null;
            string strNoofHours = null;
            int minutesInaDay ;
            double dblminutesInaDay, durationindblmin;
            DateTime dueDate1;
            XPathDocument xdoc = null;
            XPathNavigator nav;

            try
            {
                sbConfigPath = new StringBuilder();

                ALCommon.GetInstallationDir();

                // The tenant XML is resolved per TenantName, so each tenant can set its own
                // working week, and the XPath below requires a CONFIGURATION root with a
                // DATECALCULATION child.
                sbConfigPath.Append(ALCommon.GetTenantXMLPath(TenantName));

                xdoc = new XPathDocument(sbConfigPath.ToString());

                nav = xdoc.CreateNavigator();

                nav_Config = nav.SelectSingleNode("CONFIGURATION/DATECALCULATION");

                // A missing or childless DATECALCULATION, or an empty WORKINGDAYS or WORKINGHOURS
                // value, falls back to a 5-day week of 8-hour days; both values stay strings, and
                // only the hours are later parsed as a number.
                if (nav_Config != null && nav_Config.HasChildren)
                {
                    nav_WorkingDays = nav_Config.SelectSingleNode("WORKINGDAYS");
                    if (nav_WorkingDays != null && !string.IsNullOrEmpty(nav_WorkingDays.Value))
                        strNoofDays = nav_WorkingDays.Value;
                    else
                        strNoofDays = "5"; // Defualt value of 5 Working days in a week

                    nav_WorkingHours = nav_Config.SelectSingleNode("WORKINGHOURS");
                    if (nav_WorkingHours != null && !string.IsNullOrEmpty(nav_WorkingHours.Value))
                        strNoofHours = nav_WorkingHours.Value;
                    else
                        strNoofHours = "8"; // Defualt value of 8 Working hours in a day
                }
                else
                {
                    strNoofDays = "5"; // Defualt value of 5 Working days in a week
                    strNoofHours = "8"; // Defualt value of 8 Working hours in a day
                }

                // Hours per day become minutes, so 8 hours gives 480; a non-numeric WORKINGHOURS
                // makes Convert.ToInt32 throw.
                minutesInaDay = Convert.ToInt32(strNoofHours) * 60;

                if (Convert.ToInt32(DurationInMin) > 0)
                {
                    // Dividing and then raising any fraction to the next whole number gives the
                    // ceiling of working days, which Math.Round alone would not, since 1.25 rounds
                    // down and 2.5 rounds to even. With 480 minutes a day, 600 gives 1.25, which
                    // rounds to 1, is raised to 2, and becomes 1 after the start day is removed;
                    // 480 gives exactly 1 and then 0, so the task is due on the start date.
                    dblminutesInaDay = Convert.ToDouble(DurationInMin) / Convert.ToDouble(minutesInaDay);
                    durationindblmin = Math.Round(dblminutesInaDay);

                    if (dblminutesInaDay > durationindblmin)
                        dblminutesInaDay = durationindblmin + 1;
                    else dblminutesInaDay = durationindblmin;
                    //The start date counts as the first working day
                    dblminutesInaDay = dblminutesInaDay - 1;
                }
                else
                    dblminutesInaDay = 0;

                dueDate1 = StartDate;

                // WORKINGDAYS is compared as text, so only "5" and "6" move the date, and any
                // other value leaves the due date equal to StartDate. In this loop a step onto
                // Saturday or Sunday adds a further day without using up a working day: Friday
                // with one day left steps to Saturday, then Sunday, then Monday.
                if (strNoofDays == "5")
                {
                    while (dblminutesInaDay > 0)
                    {
                        dueDate1 = dueDate1.AddDays(1);

                        if (dueDate1.DayOfWeek == DayOfWeek.Saturday || dueDate1.DayOfWeek == DayOfWeek.Sunday)
                            dueDate1 = dueDate1.AddDays(1);
                        else
                            dblminutesInaDay--;
                    }
                }
                else if (strNoofDays == "6")
                {
                    // Here only Sunday is skipped, and every pass uses up one day, so Saturday
                    // with one day left steps to Sunday, moves on to Monday and stops there.
                    while (dblminutesInaDay > 0)
                    {
                        dueDate1 = dueDate1.AddDays(1);

                        if (dueDate1.DayOfWeek== DayOfWeek.Sunday)
                            dueDate1 = dueDate1.AddDays(1);
                        dblminutesInaDay--;
                    }

                }
                
                DueDate = dueDate1;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string CreateSectionOnPath(string SectionPath, ref UInt64 SectionID)
        {
            ALDAMWS ws = null;
            string strOutputXML = null;
            string strDAMWSURL = null;
            ALServiceHeader objALDAMWSHeader;

            try
            {


                // An empty service URL short-circuits to the localized not-found error XML instead
                // of a call, and SectionID then keeps whatever value the caller passed in.
                strDAMWSURL = GetWebServiceURL("ALDAMWS");
                if (!string.IsNullOrEmpty(strDAMWSURL))
                {
                    // The header carries the facade's current session, user, tenant and language
                    // so the service runs under the caller's identity; SessionID and UserID must
                    // convert to UInt64 or Convert throws.
                    objALDAMWSHeader = new ALServiceHeader();
                    objALDAMWSHeader.SessionID = Convert.ToUInt64(SessionID);
                    objALDAMWSHeader.UserID = Convert.ToUInt64(UserID);
                    objALDAMWSHeader.TenantName = TenantName;
                    objALDAMWSHeader.Language = CurrentLanguage;

                    ws = new ALDAMWS();
                    ws.Url = strDAMWSURL;
                    ws.ALServiceHeaderValue = objALDAMWSHeader;
                    // The service returns its result XML and writes the section ID back through
                    // the out argument into the caller's ref variable.
                    strOutputXML = ws.CreateSectionsOnPath(SectionPath, out SectionID);
                }
                else
                {
                    strOutputXML = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_ALDAMWebServiceNotFound_Shared"));
                }

                return strOutputXML;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public string GetDigitalAssetBySectionPath(string SectionPath, ref string OutputXML)
        {
            SearchConfiguration objSearchConfiguration = null;
            StringBuilder sbSearch = null;
            string outputXMLString = null;
            string strDAMWSURL = null;
            try
            {
                // Only the DAM URL's presence is checked here; the search itself goes through
                // SearchConfiguration, and a missing URL yields the same error XML as
                // CreateSectionOnPath.
                strDAMWSURL = GetWebServiceURL("ALDAMWS");
                if (!string.IsNullOrEmpty(strDAMWSURL))
                {
                    sbSearch = new StringBuilder();
                    // The query selects digital assets linked through SECTION_DIGITALASSET to a
                    // section whose PATH equals SectionPath case-insensitively and that are not
                    // marked deleted. It returns each asset with its section's SECTIONID and PATH
                    // and its current revision's CONTENTREVISIONID. SecurityElement.Escape keeps
                    // characters such as < or & in the path from breaking the XML.
                    sbSearch.AppendFormat(@"<SEARCH>
	                                        <TARGETOBJECT>DIGITALASSET</TARGETOBJECT>
	                                        <TARGETOBJECTTYPE>ENTITY</TARGETOBJECTTYPE>
	                                        <AUTHORIZATIONREQUIRED>FALSE</AUTHORIZATIONREQUIRED>
                                        <TARGETENTITY>
	                                        <FILTERLIST>
		                                        <FILTER>
			                                        <EXPRESSION>PATH</EXPRESSION>
			                                        <OPERATOR>EQUALTO</OPERATOR>
			                                        <EXPRESSIONVALUE>{0}</EXPRESSIONVALUE>
			                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
			                                        <RELATIONSHIPNAME>SECTION_DIGITALASSET</RELATIONSHIPNAME>
		                                        </FILTER>
                                                <FILTER>
			                                        <EXPRESSION>MARKEDASDELETED</EXPRESSION>
			                                        <OPERATOR>EQUALTO</OPERATOR>
			                                        <EXPRESSIONVALUE>0</EXPRESSIONVALUE>
			                                        <ISCASESENSITIVE>False</ISCASESENSITIVE>
		                                        </FILTER>
	                                        </FILTERLIST>
                                            <RELATIONSHIP NAME='SECTION_DIGITALASSET'>
                                                <SELECTLIST>
                                                    <EXPRESSION><FIELDNAME>SECTIONID</FIELDNAME><ALIAS>SECTIONID</ALIAS></EXPRESSION>                                                    
                                                    <EXPRESSION><FIELDNAME>PATH</FIELDNAME><ALIAS>PATH</ALIAS></EXPRESSION>
                                                </SELECTLIST>
                                            </RELATIONSHIP>
                                            <RELATIONSHIP NAME='DIGITALASSET_CURRENTREVISION'>
                                                <SELECTLIST>
                                                    <EXPRESSION><FIELDNAME>CONTENTREVISIONID</FIELDNAME><ALIAS>CONTENTREVISIONID</ALIAS></EXPRESSION>
                                                </SELECTLIST>
                                                <RELATIONSHIP NAME='CONTENTREVISION_RENDITION'>
                                                    
                                                </RELATIONSHIP>
                                            </RELATIONSHIP>
                                        </TARGETENTITY><SESSIONINFO TenantName='{1}' Language='English' UserID='{2}' SessionID='{3}' />
                                       </SEARCH>
                                    ", System.Security.SecurityElement.Escape(SectionPath), TenantName, UserID, SessionID);

                    // Language is fixed as English both here and in SESSIONINFO, whatever
                    // CurrentLanguage holds.
                    objSearchConfiguration = new SearchConfiguration(SessionID, UserID, TenantName, "English");

                    // GetHierarchialData supplies the returned string and also fills OutputXML
                    // through the ref parameter.
                    outputXMLString = objSearchConfiguration.GetHierarchialData(sbSearch.ToString(), ref OutputXML);
                }
                else
                {
                    outputXMLString = ALSolutionCommon.PrepareErrorXML(Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_ALDAMWebServiceNotFound_Shared"));
                }

                return outputXMLString;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        public void ReadSolutionConfiguration(string SolutionName, string ConfigurationNode, out string ConfigurationValue)
        {
            string strConfigurationFilePath = null;

            StringBuilder sbNode = null;
            XPathDocument xdoc;
            XPathNavigator nav;
            XPathNavigator nav_Node;

            try
            {
                // The value is cleared first, so it comes back null when the file is missing, the
                // node is absent or its value is empty.
                ConfigurationValue = null;
                strConfigurationFilePath = ALSolutionCommon.GetConfigurationXMLPath(TenantName, SolutionName, "", "SolutionConfiguration");

                if (File.Exists(strConfigurationFilePath))
                {
                    xdoc = new XPathDocument(strConfigurationFilePath);
                    nav = xdoc.CreateNavigator();

                    sbNode = new StringBuilder();
                    // The descendant axis finds the first element of this name anywhere below the
                    // root, in document order, so the node's depth in the file does not matter.
                    sbNode.AppendFormat("descendant::{0}", ConfigurationNode);
                    nav_Node = nav.SelectSingleNode(sbNode.ToString());

                    if (nav_Node != null && !string.IsNullOrEmpty(nav_Node.Value))
                    {
                        ConfigurationValue = nav_Node.Value;
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public string GetRouteMethodAndActivityInputXML(XPathNavigator node_Process, bool bool_GetActivityXML, out string XML_ActivityInputXML)
        {
            // SIMULTANEOUS is returned unchanged when node_Process is null, when there are fewer
            // than two intermediate activities, or when the start or end activity is missing or
            // has an empty ID.
            string RouteMethod = "SIMULTANEOUS";
            string StartActivityID = null;
            string EndActivityID = null;
            XPathNavigator nav = null;
            XPathNodeIterator NodeIter = null;
            XPathNodeIterator NodeIter_StartActivity = null;
            XPathNodeIterator NodeIter_EndActivity = null;

            try
            {
                XML_ActivityInputXML = null;
                if (node_Process != null)
                {
                    // Intermediate activities have STARTACTIVITY and ENDACTIVITY present and not
                    // 'True'; under XPath rules an activity lacking either element fails the !=
                    // test and is not counted.
                    NodeIter = node_Process.Select("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY != 'True' and ENDACTIVITY != 'True']");

                    if (NodeIter.Count > 0)
                    {
                        // XML_ActivityInputXML stays null unless there is at least one
                        // intermediate activity and the caller asked for it.
                        if (bool_GetActivityXML)
                            GetRoutActivityInputXML(node_Process, ref XML_ActivityInputXML);
                    }

                    if (NodeIter.Count > 1)
                    {
                        nav = node_Process.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY = 'True']");
                        if (nav != null)
                            StartActivityID = nav.SelectSingleNode("ACTIVITYID").Value;
                        nav = node_Process.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY = 'True']");
                        if (nav != null)
                            EndActivityID = nav.SelectSingleNode("ACTIVITYID").Value;

                        if (!string.IsNullOrEmpty(StartActivityID) && !string.IsNullOrEmpty(EndActivityID))
                        {
                            // The process stays SIMULTANEOUS only when the start fans out to as
                            // many transitions as there are intermediate activities and the end
                            // receives as many. With three intermediate activities, three
                            // transitions out of the start and three into the end keep
                            // SIMULTANEOUS, while a chain with one transition from the start gives
                            // SEQUENTIAL.
                            NodeIter_StartActivity = node_Process.Select("PROCESS_TRANSITION/TRANSITION[FROMACTIVITY/ACTIVITYID = '" + StartActivityID + "']");
                            NodeIter_EndActivity = node_Process.Select("PROCESS_TRANSITION/TRANSITION[TOACTIVITY/ACTIVITYID = '" + EndActivityID + "']");

                            if (NodeIter_StartActivity.Count != NodeIter.Count || NodeIter_EndActivity.Count != NodeIter.Count)
                                RouteMethod = "SEQUENTIAL";
                        }
                    }
                }

                return RouteMethod;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        void GetRoutActivityInputXML(XPathNavigator nav_Process, ref string XML_ActivityInputXML)
        {
            StringBuilder sbActivityInputXMl = null;
            string CancelApprovalSelectedAll = null;
            XPathNodeIterator NodeIter;
            XPathNavigator nav;

            try
            {
                sbActivityInputXMl = new StringBuilder(100);
                // The flag is read once and applied to every activity; only a case-insensitive
                // TRUE writes 1, and a missing, empty or other value writes 0.
                ReadSolutionConfiguration("MarketingWorkBench", "CANCELAPPROVALIFREJECTEDSELECTALL", out CancelApprovalSelectedAll);

                sbActivityInputXMl.Append("<PROCESS_ACTIVITY TYPE='RELATION'>");
                // The filter is the same one the caller counts with, so one ACTIVITY element is
                // emitted per counted activity, with its ACTIVITYID as ActivityDefinitionID.
                NodeIter = nav_Process.Select("PROCESS_ACTIVITY/ACTIVITY[STARTACTIVITY != 'True' and ENDACTIVITY != 'True']");
                while (NodeIter.MoveNext())
                {
                    nav = NodeIter.Current;

                    sbActivityInputXMl.Append("<ACTIVITY ActivityDefinitionID='" + nav.SelectSingleNode("ACTIVITYID").Value + @"'>
                                                <ACTIVITY_INFORMATION TYPE='RELATION'>
				                                    <ACTIVITYINFORMATION>");
                    if (!string.IsNullOrEmpty(CancelApprovalSelectedAll) && CancelApprovalSelectedAll.ToUpper() == "TRUE")
                        sbActivityInputXMl.Append("<CANCELAPPROVALIFREJECTED>1</CANCELAPPROVALIFREJECTED>");
                    else
                        sbActivityInputXMl.Append("<CANCELAPPROVALIFREJECTED>0</CANCELAPPROVALIFREJECTED>");

                    sbActivityInputXMl.Append(@"</ACTIVITYINFORMATION>
                                            </ACTIVITY_INFORMATION>
                                        </ACTIVITY>");

                }
                sbActivityInputXMl.Append("</PROCESS_ACTIVITY>");
                XML_ActivityInputXML = sbActivityInputXMl.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
