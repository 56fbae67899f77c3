/*
 * Builds process-transition XML for a task's workflow and forwards marketing-workbench requests
 * for briefs, brief types, deliverables and tasks to a web service proxy. The two private builders
 * read the task's current PROCESS_ACTIVITY and PROCESS_TRANSITION nodes through an XPathNavigator.
 * They emit new TRANSITION links, plus DISASSOCIATE entries that carry the TRANSITIONID of links
 * to remove, as one string of sibling PROCESS_TRANSITION elements. Most public methods resolve the
 * ALMarketingWorkBenchWS address, assign it to the shared ALMktWorkbenchWSObj proxy and then call
 * it, returning the service's error XML; when no address is found they return a localized error
 * XML instead. GetRolesGroupSearchXML also collects performers from a process definition and saves
 * that definition to a session temp file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.XPath;
using System.Xml.Linq;
using System.Xml.Schema;
using System.IO;
using Welbeza.Solutions.Facade.CommonFacade;

namespace Welbeza.Solutions.Facade.MktgWorkBenchFacade
{
    public partial class MktgWorkBenchFacadeClass : BaseFacade
    {
        #region Private Methods

        /// <summary>
        /// Produces the transition changes for a discussion-style task, where each new activity
        /// sits in parallel between the start and end activities. Links are added only when
        /// NewActAdded is true and the new-ID array is non-empty. For every deleted activity ID, it
        /// looks up the existing links that leave or enter that activity and marks them for
        /// disassociation. If nothing is added and nothing is deleted, TransitionXML is an empty
        /// string.
        /// </summary>
        private void GetUpdateXMLForDiscussionTask(XPathNavigator TaskNav, string StartActID, string EndActID, string[] strArr_NewActID,
                                                   string[] strArr_DelActID, bool NewActAdded, out string TransitionXML)
        {
            StringBuilder sb_TransitionXML = new StringBuilder(10);
            XPathNavigator sTransitionNav = null;
            TransitionXML = string.Empty;

            // Length is read without a null check, so this array must not be null, even when
            // NewActAdded is false.
            if (strArr_NewActID.Length > 0)
            {
                if (NewActAdded)
                {
                    sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION'>");
                    for (int iCount = 0; iCount < strArr_NewActID.Length; iCount++)
                    {
                        // Empty entries are skipped, but the wrapper element is still written. For
                        // IDs ["A", "", "B"] with start S and end E, the output holds S→A, A→E,
                        // S→B and B→E inside one PROCESS_TRANSITION. If every entry is empty, the
                        // PROCESS_TRANSITION element is written with no TRANSITION inside it.
                        if (!string.IsNullOrEmpty(strArr_NewActID[iCount]))
                        {
                            sb_TransitionXML.Append("<TRANSITION>");
                            sb_TransitionXML.AppendFormat("<FROMACTIVITY TYPE='RELATION'>{0}</FROMACTIVITY>", StartActID);
                            sb_TransitionXML.AppendFormat("<TOACTIVITY TYPE='RELATION'>{0}</TOACTIVITY>", strArr_NewActID[iCount]);
                            sb_TransitionXML.Append("</TRANSITION>");

                            sb_TransitionXML.Append("<TRANSITION>");
                            sb_TransitionXML.AppendFormat("<FROMACTIVITY TYPE='RELATION'>{0}</FROMACTIVITY>", strArr_NewActID[iCount]);
                            sb_TransitionXML.AppendFormat("<TOACTIVITY TYPE='RELATION'>{0}</TOACTIVITY>", EndActID);
                            sb_TransitionXML.Append("</TRANSITION>");
                        }
                    }
                    sb_TransitionXML.Append("</PROCESS_TRANSITION>");
                }
            }

            // A null deleted-ID array is treated like an empty one by the loop condition.
            for (int iCount = 0; strArr_DelActID != null && iCount < strArr_DelActID.Length; iCount++)
            {
                // SelectSingleNode returns only the first matching transition in document order,
                // so at most one outgoing link is removed per deleted activity.
                sTransitionNav = TaskNav.SelectSingleNode("PROCESS_TRANSITION/TRANSITION[FROMACTIVITY/ACTIVITY/ACTIVITYID='" + strArr_DelActID[iCount] + "']");

                if (sTransitionNav != null)
                {
                    // A disassociate entry holds just the TRANSITIONID text of the existing link,
                    // not a TRANSITION element.
                    sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" +
                        sTransitionNav.SelectSingleNode("TRANSITIONID").Value + "</PROCESS_TRANSITION>");
                }

                // This is the same lookup on the incoming side, so a deleted activity that has
                // both links yields two disassociate entries.
                sTransitionNav = TaskNav.SelectSingleNode("PROCESS_TRANSITION/TRANSITION[TOACTIVITY/ACTIVITY/ACTIVITYID='" + strArr_DelActID[iCount] + "']");

                if (sTransitionNav != null)
                {
                    sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" +
                        sTransitionNav.SelectSingleNode("TRANSITIONID").Value + "</PROCESS_TRANSITION>");
                }
            }
            TransitionXML = sb_TransitionXML.ToString();
        }

        /// <summary>
        /// Rebuilds a task's transitions when its route method changes between SIMULTANEOUS and
        /// sequential, or when new activities are inserted. The comparisons are case-insensitive.
        /// Intermediate activities are addressed by SEQUENCENUMBER: number 2 is treated as the
        /// first activity after the start, and the number just below the end activity's as the
        /// last. The result is a run of sibling PROCESS_TRANSITION elements with no enclosing root,
        /// and it is empty when no branch applies.
        /// </summary>
        private string GetTransitionXML(XPathNavigator TaskNav, string TaskType, string StartActID, string EndActID, string str_RouteMethod,
                                       string str_NewRouteMethod, string[] strArr_NewActID, bool NewActAdded)
        {
            string str_StartAct = null;
            string str_LastAct = null;
            string str_ActID = null;

            XPathNavigator sActivityNav = null;
            int ActSeqNo = 0;

            StringBuilder sb_TransitionXML = new StringBuilder(100);
            StringBuilder sb_XPath = new StringBuilder(10);
            // The end activity is the one whose ENDACTIVITY text is exactly "True". Its
            // SEQUENCENUMBER bounds every loop below. If no activity carries that flag, ActSeqNo
            // stays 0 and the loops that run to ActSeqNo - 1 do not run.
            sActivityNav = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[ENDACTIVITY/text()='True']");

            if (sActivityNav != null)
            {
                ActSeqNo = Convert.ToInt32(sActivityNav.SelectSingleNode("SEQUENCENUMBER").Value);
            }

            // In this branch, new activities become parallel branches between start and end, just
            // as in GetUpdateXMLForDiscussionTask.
            if (str_NewRouteMethod.ToUpper() == "SIMULTANEOUS")
            {
                if (strArr_NewActID.Length > 0)
                {
                    if (NewActAdded)
                    {
                        sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION'>");

                        for (int iCount = 0; iCount < strArr_NewActID.Length; iCount++)
                        {
                            if (!string.IsNullOrEmpty(strArr_NewActID[iCount]))
                            {
                                sb_TransitionXML.Append("<TRANSITION>");
                                sb_TransitionXML.AppendFormat("<FROMACTIVITY TYPE='RELATION'>{0}</FROMACTIVITY>", StartActID);
                                sb_TransitionXML.AppendFormat("<TOACTIVITY TYPE='RELATION'>{0}</TOACTIVITY>", strArr_NewActID[iCount]);
                                sb_TransitionXML.Append("</TRANSITION>");

                                sb_TransitionXML.Append("<TRANSITION>");
                                sb_TransitionXML.AppendFormat("<FROMACTIVITY TYPE='RELATION'>{0}</FROMACTIVITY>", strArr_NewActID[iCount]);
                                sb_TransitionXML.AppendFormat("<TOACTIVITY TYPE='RELATION'>{0}</TOACTIVITY>", EndActID);
                                sb_TransitionXML.Append("</TRANSITION>");
                            }
                        }
                        sb_TransitionXML.Append("</PROCESS_TRANSITION>");

                        // Once parallel branches exist, a direct start→end link is disassociated
                        // if the task has one.
                        sb_XPath.Remove(0, sb_XPath.Length);
                        sb_XPath.AppendFormat("PROCESS_TRANSITION/TRANSITION[(FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{0}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{1}')]",
                                              StartActID, EndActID);

                        XPathNavigator sTransitionNav = TaskNav.SelectSingleNode(sb_XPath.ToString());
                        if (sTransitionNav != null)
                        {
                            sb_TransitionXML.AppendFormat("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>{0}</PROCESS_TRANSITION>",
                                                         sTransitionNav.SelectSingleNode("TRANSITIONID").Value);
                        }
                    }
                }

                // Switching from SEQUENTIAL to SIMULTANEOUS turns the chain start→A2→…→An→end into
                // a fan start→Ai→end for each intermediate activity.
                if (String.Compare(str_RouteMethod, str_NewRouteMethod, true) != 0)
                {
                    if (str_RouteMethod.ToUpper() == "SEQUENTIAL")
                    {
                        // This and the next lookup use .Value directly, so activities numbered 2
                        // and ActSeqNo - 1 must exist.
                        str_StartAct = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='2']/ACTIVITYID").Value;

                        sb_XPath.Remove(0, sb_XPath.Length);
                        sb_XPath.AppendFormat("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='{0}']/ACTIVITYID", ActSeqNo - 1);

                        str_LastAct = TaskNav.SelectSingleNode(sb_XPath.ToString()).Value;

                        sb_XPath.Remove(0, sb_XPath.Length);
                        // The query selects every existing transition except start→first and
                        // last→end. Those two are kept because they are already part of the fan.
                        // All the inner chain links are disassociated.
                        sb_XPath.AppendFormat("PROCESS_TRANSITION/TRANSITION[not(((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{0}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{1}')) or ((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{2}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{3}')))]",
                                              StartActID, str_StartAct, str_LastAct, EndActID);
                        XPathNodeIterator sTransitionNav = TaskNav.Select(sb_XPath.ToString());
                        string Result;

                        if (sTransitionNav.Count > 0)
                        {
                            while (sTransitionNav.MoveNext())
                            {
                                Result = sTransitionNav.Current.SelectSingleNode("TRANSITIONID").Value;
                                sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" + Result + "</PROCESS_TRANSITION>");
                            }
                        }

                        StringBuilder sbTransitionXML = new StringBuilder(100);
                        // Each branch adds only the links that the kept transitions do not cover.
                        // Example with ActSeqNo 5 and activities A2, A3, A4: i=2 adds A2→end,
                        // because start→A2 is kept; i=3 adds start→A3 and A3→end; i=4 adds
                        // start→A4, because A4→end is kept. Together these give start→Ai→end for i
                        // = 2, 3 and 4.
                        for (int i = 2; i <= ActSeqNo - 1; i++)
                        {
                            sb_XPath.Remove(0, sb_XPath.Length);
                            sb_XPath.Append("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER/text() = '" + i.ToString() + "']/ACTIVITYID");
                            str_ActID = TaskNav.SelectSingleNode(sb_XPath.ToString()).Value;

                            if (i == 2)
                            {
                                sbTransitionXML.Append("<TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + str_ActID + "</FROMACTIVITY>" +
                                                "<TOACTIVITY TYPE='RELATION'>" + EndActID + "</TOACTIVITY></TRANSITION>");
                            }
                            else if (i == ActSeqNo - 1)
                            {
                                sbTransitionXML.Append("<TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + StartActID + "</FROMACTIVITY>" +
                                                "<TOACTIVITY TYPE='RELATION'>" + str_ActID + "</TOACTIVITY></TRANSITION>");
                            }
                            else
                            {
                                sbTransitionXML.Append("<TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + StartActID + "</FROMACTIVITY>" +
                                                "<TOACTIVITY TYPE='RELATION'>" + str_ActID + "</TOACTIVITY></TRANSITION>\r\n                                            <TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + str_ActID + "</FROMACTIVITY>" +
                                                "<TOACTIVITY TYPE='RELATION'>" + EndActID + "</TOACTIVITY></TRANSITION>");
                            }
                        }

                        // The PROCESS_TRANSITION wrapper is written only when at least one link
                        // was produced.
                        if (sbTransitionXML.Length > 0)
                        {
                            sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION'>");
                            sb_TransitionXML.Append(sbTransitionXML.ToString());
                            sb_TransitionXML.Append("</PROCESS_TRANSITION>");
                        }
                    }
                }
            }
            else
            {
                // The first and last intermediate activities, and the transitions outside
                // start→first and last→end, are looked up here for both sub-branches below. The
                // iterator is only consumed when the old method was SIMULTANEOUS.
                str_StartAct = TaskNav.SelectSingleNode("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='2']/ACTIVITYID").Value;

                sb_XPath.Remove(0, sb_XPath.Length);
                sb_XPath.AppendFormat("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER='{0}']/ACTIVITYID", ActSeqNo - 1);

                str_LastAct = TaskNav.SelectSingleNode(sb_XPath.ToString()).Value;

                sb_XPath.Remove(0, sb_XPath.Length);
                sb_XPath.AppendFormat("PROCESS_TRANSITION/TRANSITION[not(((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{0}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{1}')) or ((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{2}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{3}')))]",
                                      StartActID, str_StartAct, str_LastAct, EndActID);
                XPathNodeIterator sTransitionNav = TaskNav.Select(sb_XPath.ToString());

                // Switching from SIMULTANEOUS to a non-simultaneous method first disassociates
                // every fan link except start→first and last→end, then chains the intermediate
                // activities in sequence order.
                if (str_RouteMethod.ToUpper() == "SIMULTANEOUS")
                {
                    string Result;
                    if (sTransitionNav.Count > 0)
                    {
                        while (sTransitionNav.MoveNext())
                        {
                            Result = sTransitionNav.Current.SelectSingleNode("TRANSITIONID").Value;
                            sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" + Result + "</PROCESS_TRANSITION>");
                        }
                    }
                    int iSeqNo = 0;
                    StringBuilder sbTXML = null;
                    sbTXML = new StringBuilder();

                    // The loop stops one short of the last intermediate activity, because each
                    // step links activity i to activity i+1. With ActSeqNo 5 it emits A2→A3 and
                    // A3→A4. The kept start→A2 and A4→end then complete the chain.
                    for (int i = 2; i < ActSeqNo - 1; i++)
                    {
                        iSeqNo = i + 1;

                        sb_XPath.Remove(0, sb_XPath.Length);
                        sb_XPath.Append("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER/text() = '" + i.ToString() + "']/ACTIVITYID");
                        sbTXML.Append("<TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + TaskNav.SelectSingleNode(sb_XPath.ToString()).Value + "</FROMACTIVITY>");

                        sb_XPath.Remove(0, sb_XPath.Length);
                        sb_XPath.Append("PROCESS_ACTIVITY/ACTIVITY[SEQUENCENUMBER/text() = '" + iSeqNo.ToString() + "']/ACTIVITYID");
                        sbTXML.Append("<TOACTIVITY TYPE='RELATION'>" + TaskNav.SelectSingleNode(sb_XPath.ToString()).Value + "</TOACTIVITY></TRANSITION>");
                    }

                    if (sbTXML.Length > 0)
                    {
                        sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION'>");
                        sb_TransitionXML.Append(sbTXML.ToString());
                        sb_TransitionXML.Append("</PROCESS_TRANSITION>");
                    }
                }
                else if (String.Compare(str_NewRouteMethod, str_RouteMethod, true) != 0)
                {
                    // For any other change of method, only the last→end link is disassociated,
                    // which leaves room for new activities to be appended after the last one.
                    sb_XPath.Remove(0, sb_XPath.Length);
                    sb_XPath.AppendFormat("PROCESS_TRANSITION/TRANSITION[((FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{0}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{1}'))]",
                                          str_LastAct, EndActID);

                    XPathNavigator sLastTransitionNav = TaskNav.SelectSingleNode(sb_XPath.ToString());
                    if (sLastTransitionNav != null)
                    {
                        string Result = sLastTransitionNav.SelectSingleNode("TRANSITIONID").Value;
                        sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>" + Result + "</PROCESS_TRANSITION>");
                    }
                }

                // New activities are appended to the end of the sequence: last→N1→…→Nk→end. Unlike
                // the simultaneous branch, empty IDs are not skipped here.
                if (strArr_NewActID.Length > 0)
                {
                    if (NewActAdded)
                    {
                        sb_XPath.Remove(0, sb_XPath.Length);
                        sb_XPath.AppendFormat("PROCESS_TRANSITION/TRANSITION[(FROMACTIVITY/ACTIVITY/ACTIVITYID/text() = '{0}') and (TOACTIVITY/ACTIVITY/ACTIVITYID/text() = '{1}')]", StartActID, EndActID);
                        // A direct start→end link is disassociated if it exists, before the new
                        // chain is written.
                        XPathNavigator sStartEndTransitionNav = TaskNav.SelectSingleNode(sb_XPath.ToString());

                        if (sStartEndTransitionNav != null)
                        {
                            sb_TransitionXML.AppendFormat("<PROCESS_TRANSITION TYPE='RELATION' DISASSOCIATE='TRUE'>{0}</PROCESS_TRANSITION>", sStartEndTransitionNav.SelectSingleNode("TRANSITIONID").Value);
                        }

                        sb_TransitionXML.Append("<PROCESS_TRANSITION TYPE='RELATION'>");

                        // The loop runs to Length - 1 so that each step can link entry i to entry
                        // i+1. For [N1, N2, N3] it emits N1→N2 and N2→N3. A single new ID yields
                        // no links here.
                        for (int iCount = 0; iCount < strArr_NewActID.Length - 1; iCount++)
                        {
                            sb_TransitionXML.Append("<TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + strArr_NewActID[iCount] + "</FROMACTIVITY>");
                            sb_TransitionXML.Append("<TOACTIVITY TYPE='RELATION'>" + strArr_NewActID[iCount + 1] + "</TOACTIVITY></TRANSITION>");
                        }

                        // This link joins the existing last intermediate activity to the first new
                        // one. The next link joins the last new one to the end. For [N1, N2] with
                        // last activity A4, the full set is N1→N2, A4→N1 and N2→end.
                        sb_TransitionXML.Append("<TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + str_LastAct + "</FROMACTIVITY>");
                        sb_TransitionXML.Append("<TOACTIVITY TYPE='RELATION'>" + strArr_NewActID[0] + "</TOACTIVITY></TRANSITION>");

                        sb_TransitionXML.Append("<TRANSITION>\r\n                                                <FROMACTIVITY TYPE='RELATION'>" + strArr_NewActID[strArr_NewActID.Length - 1] + "</FROMACTIVITY>");
                        sb_TransitionXML.Append("<TOACTIVITY TYPE='RELATION'>" + EndActID + "</TOACTIVITY></TRANSITION>");

                        sb_TransitionXML.Append("</PROCESS_TRANSITION>");
                    }
                }
            }

            return sb_TransitionXML.ToString();
        }

        /// <summary>
        /// Builds the link for a project's e-mail screen. The inner handler page and an encrypted
        /// Param are nested inside the query string of the tenant's default.aspx.
        /// </summary>
        private string GetEmailScreenURLForProject(string str_ProjectID)
        {
            string str_Mode = null;
            string protocol = null;
            string urldefined = null;

            StringBuilder sb_url = null;
            StringBuilder sb_Param = null;
            StringBuilder sb_solutionPage = null;
            StringBuilder sb_EncryptQueryString = null;

            str_Mode = "EMAIL";
            protocol = Welbeza.ALCommon.GetCommunicationProtocol();
            urldefined = Welbeza.ALCommon.GetInternetAddress();
            sb_solutionPage = new StringBuilder();
            // The handler address is built from the configured protocol and internet address
            // followed by the tenant and solution segments. The outer URL repeats the same
            // protocol and address with the tenant only.
            sb_solutionPage.AppendFormat("{0}{1}/{2}/{3}/ASPX/WorkBenchLinkHandler.ashx", protocol, urldefined, TenantName, SolutionName);

            sb_Param = new StringBuilder();
            // Only this parameter string is passed to Welbeza.ALCommon.Encrypt. Language, Mode and
            // SolutionPage stay readable in the query string.
            sb_Param.AppendFormat("Mode=MANAGE&SourceID={0}&SourceType=PROJECT", str_ProjectID);

            sb_EncryptQueryString = new StringBuilder();
            sb_EncryptQueryString.AppendFormat("Language={0}&Mode={1}&SolutionPage={2}&Param={3}",
                                                 CurrentLanguage, str_Mode, sb_solutionPage, Welbeza.ALCommon.Encrypt(sb_Param.ToString()));

            sb_url = new StringBuilder();
            sb_url.AppendFormat("{0}{1}/{2}/default.aspx?{3}", protocol, urldefined, TenantName, sb_EncryptQueryString.ToString());
            // Every '&' in the finished URL becomes "%26", including the ones between the
            // Language, Mode, SolutionPage and Param pairs. Only the '?' after default.aspx is
            // left as a query separator.
            sb_url = sb_url.Replace("&", "%26");

            return sb_url.ToString();
        }

        /// <summary>
        /// Tells whether filePath, once resolved to an absolute path, lies strictly inside folder.
        /// Relative segments are resolved first, so "Temp\..\x.xml" is compared as the sibling path
        /// rather than as text under Temp. The comparison ignores case.
        /// </summary>
        private static bool IsWithinFolder(string folder, string filePath)
        {
            // An empty or null folder means the current directory.
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            // When the caller's folder ends in a separator, or is empty, the resolved folder is
            // made to end in the platform separator. This way "C:\Temp\" will not match a prefix
            // of "C:\TempOld\a.xml".
            if (string.IsNullOrEmpty(folder) || folder.EndsWith(Path.DirectorySeparatorChar.ToString()) ||
                folder.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                if (!fullFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    fullFolder += Path.DirectorySeparatorChar;
                }
            }
            string fullPath = Path.GetFullPath(filePath);
            // The strict length check rejects the folder path itself. For example, with folder
            // "C:\Temp\", "C:\Temp\a.xml" returns true, while "C:\Temp\" and "C:\Other\a.xml"
            // return false.
            return fullPath.Length > fullFolder.Length && fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// Asks the workbench service to consolidate the documents of the given task and returns
        /// its error XML.
        /// </summary>
        public string ConsolidateDocument(string TaskID)
        {
            string ErrorXML = null;
            try
            {
                // Unlike the brief methods, this assigns the resolved address without first
                // checking it for an empty value.
                ALMktWorkbenchWSObj.Url = GetWebServiceURL("ALMarketingWorkBenchWS");
                ErrorXML = ALMktWorkbenchWSObj.ConsolidateDocument(TaskID);
                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Creates a brief type through the workbench service. Because the input XML is passed by
        /// ref, the caller's string is replaced with whatever the service returns in it.
        /// </summary>
        public string CreateBriefType(ref string BriefTypeInputXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                // Each public wrapper re-resolves the address and sets it on the shared proxy
                // right before the call, so the proxy always targets the current configuration.
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.CreateBriefType(ref BriefTypeInputXML);
                }
                else
                {
                    // With no service address, nothing is sent and the caller gets an error XML
                    // built from the localized "service not found" resource instead.
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }


                return ErrorXML;
            }
            catch (Exception Exp)
            {
                // Exceptions are caught only to be thrown again, so callers see the same exception
                // object.
                throw Exp;
            }
        }

        /// <summary>
        /// Fetches a brief type. The service fills BriefTypeXML and returns error XML.
        /// </summary>
        public string GetBriefType(string BriefTypeID, out string BriefTypeXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                // The out value is set to null first, so it is defined even when no service
                // address is found.
                BriefTypeXML = null;
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.GetBriefType(BriefTypeID, out BriefTypeXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Updates a brief type. The input XML is passed by ref and may come back changed by the
        /// service.
        /// </summary>
        public string UpdateBriefType(ref string BriefTypeInputXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.UpdateBriefType(ref BriefTypeInputXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Deletes a brief type by ID and returns the service's error XML.
        /// </summary>
        public string DeleteBriefType(string BriefTypeID)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.DeleteBriefType(BriefTypeID);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Searches briefs with the given search XML. The matching collection is returned through
        /// BriefCollXML.
        /// </summary>
        public string GetAllBriefs(string SearchXML, out string BriefCollXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                // The out value is null if no service address is found.
                BriefCollXML = null;
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.GetAllBriefs(SearchXML, out BriefCollXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Collects the RELATIONSHIPNAME of every FACET under any RELATEDFACETS element in the
        /// brief-type XML into one semicolon-delimited string. Invalid XML makes XPathDocument
        /// throw, and that exception is rethrown.
        /// </summary>
        public void GetRelatedFacetList(string BriefTypeXML, out string RelationshipNameList)
        {
            StringBuilder sb_RelaionshipNameList = null;
            XPathDocument ABriefTypeDoc = null;
            StringReader xmlreader = null;
            XPathNavigator ABriefTypeNav = null;
            XPathNodeIterator itFacet = null;

            try
            {
                sb_RelaionshipNameList = new StringBuilder();
                xmlreader = new StringReader(BriefTypeXML);
                ABriefTypeDoc = new XPathDocument(xmlreader);
                ABriefTypeNav = ABriefTypeDoc.CreateNavigator();
                // The leading ';' plus a ';' after every name wraps each name in delimiters. For
                // facets Owner and Reviewer the result is ";Owner;Reviewer;", and with no facets
                // it is ";". A search for ";Owner;" therefore matches only a whole name.
                sb_RelaionshipNameList.Append(";");
                itFacet = ABriefTypeNav.Select("descendant::RELATEDFACETS/FACET");

                while (itFacet.MoveNext())
                {
                    ABriefTypeNav = itFacet.Current;
                    // Each FACET must have a RELATIONSHIPNAME child, because .Value is read
                    // without a null check.
                    sb_RelaionshipNameList.AppendFormat("{0};", ABriefTypeNav.SelectSingleNode("RELATIONSHIPNAME").Value);
                }

                RelationshipNameList = sb_RelaionshipNameList.ToString();
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Creates a brief. The input XML is passed by ref and may be rewritten by the service.
        /// </summary>
        public string CreateBrief(ref string InputXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.CreateBrief(ref InputXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Creates a deliverable for a brief from the given package and process definitions. The
        /// call goes to the service's CreateDeliverableForBrief operation.
        /// </summary>
        public string CreateDeliverable(string PackageDefinitionID, string ProcessDefinitionID, ref string InputXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");
                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.CreateDeliverableForBrief(PackageDefinitionID, ProcessDefinitionID, ref InputXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Fetches a brief using BriefID and the extra InputXML. The brief comes back through
        /// BriefXML, which is null when no service address is found.
        /// </summary>
        public string GetBrief(string BriefID, string InputXML, out string BriefXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                BriefXML = null;
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.GetBrief(BriefID, InputXML, out BriefXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Deletes a brief by ID and returns the service's error XML.
        /// </summary>
        public string DeleteBrief(string BriefID)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.DeleteBrief(BriefID);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Updates a brief. The input XML is passed by ref, so the caller receives the service's
        /// version of it.
        /// </summary>
        public string UpdateBrief(ref string BriefInputXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!String.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.UpdateBrief(ref BriefInputXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Submits a gather-information task. CalculateTimeLineFlag, the timeline event and the
        /// activity table string are forwarded unchanged, and the input XML is passed by ref.
        /// </summary>
        public string SubmitGatherInfoTask(string TaskID, bool CalculateTimeLineFlag,
                                            MWB_TimeLineEvents TimeLineEvent,
                                            string Activity_ActivityInfoID_Table,
                                            ref string InputXML)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.SubmitGatherInfoTask(TaskID, CalculateTimeLineFlag,
                                                                TimeLineEvent,
                                                                Activity_ActivityInfoID_Table,
                                                                ref InputXML);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                }


                return ErrorXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }

        /// <summary>
        /// Returns the earliest start date the service allows for a deliverable within a project.
        /// The date comes back through StartDateForDeliverable.
        /// </summary>
        public string GetAllowedStartDateForDeliverable(string DeliverableID, string ProjectID, out DateTime StartDateForDeliverable)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.GetAllowedStartDateForDeliverable(DeliverableID, ProjectID, out StartDateForDeliverable);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    // If no service address is found, the out date is set to 1 January of year 1,
                    // which equals DateTime.MinValue.
                    StartDateForDeliverable = new DateTime(1, 1, 1);
                }

                return ErrorXML;
            }
            catch (Exception Exp)
            {
                // The out date is assigned before rethrowing, so the caller's variable holds 1
                // January of year 1 even when the call fails.
                StartDateForDeliverable = new DateTime(1, 1, 1);
                throw Exp;
            }
        }

        /// <summary>
        /// Forwards TaskID and DeliverableID to the service's GetAllowedStartDateForDeliverable
        /// operation, and uses the same year-1 default date on the no-address and exception paths.
        /// </summary>
        public string GetAllowedStartDateForTask(string TaskID, string DeliverableID, out DateTime StartDateForTask)
        {
            string ErrorXML = null;
            string l_URL = null;

            try
            {
                l_URL = GetWebServiceURL("ALMarketingWorkBenchWS");

                if (!string.IsNullOrEmpty(l_URL))
                {
                    ALMktWorkbenchWSObj.Url = l_URL;
                    ErrorXML = ALMktWorkbenchWSObj.GetAllowedStartDateForDeliverable(TaskID, DeliverableID, out StartDateForTask);
                }
                else
                {
                    ErrorXML = ALSolutionCommon.PrepareErrorXML(Welbeza.Localization.GetString("ALErrorResource", TenantName, "ERR_MWB_Facade_WorkbenchServiceNotFound_Shared"));
                    StartDateForTask = new DateTime(1, 1, 1);
                }


                return ErrorXML;
            }
            catch (Exception Exp)
            {
                StartDateForTask = new DateTime(1, 1, 1);
                throw Exp;
            }
        }

        /// <summary>
        /// Reads the process definition behind a package and process, and lists each distinct
        /// performer ID together with its participant type. When at least one matching subflow is
        /// found, the definition is also written to TempFileName in the session's temp folder. The
        /// returned string is the return value of GetTaskTypesForDeliverable.
        /// </summary>
        public string GetRolesGroupSearchXML(string PackageDefinitionID, string ProcessDefinitionID, string TempFileName, out List<ModifyContributor> ModContList)
        {
            string ErrorXML = null;
            string strPerformerID = null;
            string strParticipantType = null;
            StringReader itemReader = null;
            StringBuilder stbTempProcessFilePath = null;
            XPathDocument xPathDoc = null;
            XPathNavigator xPathNavProcess = null;
            XPathNavigator xPathNavProcessSubFlow = null;
            XPathNavigator xPathNavProcessActivity = null;
            XPathNavigator xPathNavActivityPartPanrt = null;
            XPathNavigator xPathNavResultParticipant = null;
            XPathNavigator xPathNavParticipant = null;
            XPathNodeIterator xPathNavItProcessSubFlow = null;
            XPathNodeIterator xPathNavItProcessActivity = null;
            string RoleGrpSearchXML = null;
            ModifyContributor modContributor = null;

            try
            {
                stbTempProcessFilePath = new StringBuilder();

                // The list is created up front, so the out value is an empty list, never null,
                // when nothing is found.
                ModContList = new List<ModifyContributor>();
                // The XML parsed below is the out value of this call, and it is parsed only when
                // the return value is null or empty.
                RoleGrpSearchXML = GetTaskTypesForDeliverable(PackageDefinitionID, ProcessDefinitionID, out ErrorXML);

                if (string.IsNullOrEmpty(RoleGrpSearchXML))
                {
                    itemReader = new StringReader(ErrorXML);
                    xPathDoc = new XPathDocument(itemReader);
                    xPathNavProcess = xPathDoc.CreateNavigator();
                    // Only subflow processes that have at least one activity with a PERFORMER are
                    // visited. The participants are then looked up in each subflow's own
                    // PROCESS_PARTICIPANT list.
                    xPathNavItProcessSubFlow = xPathNavProcess.Select("ACTIVITYCOLLECTION/ACTIVITY/SUBFLOWACTIVITY/WORKFLOWPROCESS[PROCESS_ACTIVITY/ACTIVITY/ACTIVITY_PERFORMER/PERFORMER]");

                    if (xPathNavItProcessSubFlow.Count > 0)
                    {
                        while (xPathNavItProcessSubFlow.MoveNext())
                        {
                            xPathNavProcessSubFlow = xPathNavItProcessSubFlow.Current;
                            xPathNavResultParticipant = xPathNavProcessSubFlow.SelectSingleNode("PROCESS_PARTICIPANT");

                            if (xPathNavResultParticipant != null)
                            {
                                xPathNavItProcessActivity = xPathNavProcessSubFlow.Select("PROCESS_ACTIVITY/ACTIVITY[ACTIVITY_PERFORMER/PERFORMER]");

                                if (xPathNavItProcessActivity.Count > 0)
                                {
                                    while (xPathNavItProcessActivity.MoveNext())
                                    {
                                        xPathNavProcessActivity = xPathNavItProcessActivity.Current;
                                        xPathNavActivityPartPanrt = xPathNavProcessActivity.SelectSingleNode("ACTIVITY_PERFORMER");

                                        if (xPathNavActivityPartPanrt != null)
                                        {
                                            // This moves to the first child of ACTIVITY_PERFORMER,
                                            // so only that child's PERFORMERID is read. Any
                                            // further performers of the same activity are ignored.
                                            xPathNavActivityPartPanrt.MoveToFirstChild();
                                            strPerformerID = xPathNavActivityPartPanrt.SelectSingleNode("PERFORMERID").Value;
                                            // The matching participant must exist and have a
                                            // PARTICIPANTTYPE, because both values are read
                                            // without a null check.
                                            xPathNavParticipant = xPathNavResultParticipant.SelectSingleNode("PARTICIPANT[PARTICIPANTID = '" + strPerformerID + "']");
                                            strParticipantType = xPathNavParticipant.SelectSingleNode("PARTICIPANTTYPE").Value;

                                            modContributor = new ModifyContributor(strPerformerID, strParticipantType);

                                            // Contains uses ModifyContributor's equality, so that
                                            // type decides which performer and type pairs count as
                                            // duplicates.
                                            if (!ModContList.Contains(modContributor))
                                            {
                                                ModContList.Add(modContributor);
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The file path is the temp folder text with TempFileName appended
                        // directly. A TempFileName such as "..\x.xml" resolves outside the folder
                        // and makes the method throw before anything is written.
                        string tempFolder = ALSolutionCommon.GetTempPath(SessionID);
                        stbTempProcessFilePath.AppendFormat("{0}{1}", tempFolder, TempFileName);
                        if (!IsWithinFolder(tempFolder, stbTempProcessFilePath.ToString()))
                        {
                            throw new ArgumentException("The file name must refer to a file in the temporary folder.", "TempFileName");
                        }
                        // The whole parsed document is saved, not just the matching subflows.
                        System.IO.File.WriteAllText(stbTempProcessFilePath.ToString(), xPathNavProcess.OuterXml);
                    }
                }

                // On the path that parses the definition, this is null or empty, and the useful
                // output is ModContList plus the temp file.
                return RoleGrpSearchXML;
            }
            catch (Exception Exp)
            {
                throw Exp;
            }
        }
        #endregion Public Methods
    }
}
